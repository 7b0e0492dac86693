/*
 * HTTP handlers under the /simplesay route. say.cgi passes the "say" query value to
 * SpeechExecute.Say and answers "ok", or answers "failed" when the value is absent. The
 * say_<name>.cgi handler only logs the captured name and answers "ok".
 */
using System.Fire;
using System.Fire.Serialize;
using System.Fire.Data;
using System.Net.ApiService;
using System.Text.RegularExpressions;
using System.Diagnostics;

using Leah;

namespace Speech
{
    [Route("/simplesay")]
    internal static class simple_say
    {
        [Route("/say.cgi")]
        public static object Say(RequestHeader r)
        {
            if(r.Query.ContainsKey("say"))
            {
                Debug.WriteLine("I try to say: "+r.Query["say"]);
                // The raw query value goes to Say with bRaw false, so a cache miss runs it through
                // Pronounce.
                SpeechExecute.Say(r.Query["say"]);
                return new SayResponse("ok","");
            }
            else
            {
                Debug.WriteLine("I try to say: ");
                return new SayResponse("failed","");
            }
        }

        [Route(@"say_([a-zA-Z0-9_]+).cgi")]
        public static object SayIt(RequestHeader r, Match mc)
        {
            // Group 1 is the part between "say_" and ".cgi", made of letters, digits and
            // underscores.
            Debug.WriteLine("SayIt: "+mc.Groups[1].Value);
            return new SayResponse("ok","");
        }
    }
}
