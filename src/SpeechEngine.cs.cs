/*
 * Speaks a text through one static path. Say fills in placeholders with SpeechFormat, looks the
 * result up in the shared cache and adds an entry on a miss. It then logs each stage to the debug
 * output, stamps the access time and saves the cache to speech.cah.
 */
using System;
using System.Fire;
using System.Diagnostics;

namespace Speech
{
    public static class SpeechExecute
    {
        public static SpeechCache Cache = new SpeechCache();

        public static void Init()
        {
            Cache.Load("speech.cah");
        }

        /// <summary>
        /// bRaw only matters on a cache miss, where it skips the Pronounce step.
        /// </summary>
        public static void Say(string s, bool bRaw=false)
        {
            string text=SpeechFormat.Format(s);
            string pronounced=text;

            // The cache is keyed on the formatted text, so a text containing {now.minute} yields a
            // new entry each minute.
            SpeechCacheEntry e=Cache.find(text);

            if(e==null)
            {
                if(!bRaw)
                {
                    pronounced=SpeechFormat.Pronounce(pronounced);
                }
                Debug.WriteLine("Generate TTS");
                e=Cache.Add(text);
            }
            else
            {
            }

            Debug.WriteLine("Play TTS");
            Debug.WriteLine("  Raw: "+s);
            Debug.WriteLine("  Formated: "+text);
            Debug.WriteLine("  Pronounced: "+pronounced);
            Debug.WriteLine("  Cache: "+e.File);

            e.LastAccess=DateTime.Now;
            // Save writes speech.cah, creating it on the first call.
            Cache.Save("speech.cah");
        }

    }


}
