/*
 * Starts the speech service. It fills five static text collections from serialized files and uses
 * an empty collection whenever one yields null. It reads the listening port from service.conf,
 * loads the speech cache through SpeechExecute.Init, and starts an HTTP server that serves ./www
 * with simple_say registered. State moves from Starting to Running around this sequence, and the
 * process stays up until a key is pressed on the console.
 */
using System;
using System.Fire;
using System.Fire.Ini;
using System.Fire.Serialize;
using System.Fire.Data;
using System.Net.ApiService;

using System.Fire.Kathara;
using System.Fire.FS;

using System.Fire.Tcp;
using System.Fire.Tcp.Message;
using Leah;


namespace Speech
{
    class Program
    {
        /// <summary>
        /// Byte-backed run state; Main sets only Starting and Running, and Stopped is the initial
        /// value.
        /// </summary>
        public enum eState : byte { Unknown = 0, Stopped = 1, Running = 2, Starting = 3, Closing = 4, Updating = 5 }
        public static eState State = eState.Stopped;
        public static iniHandle config;

        public static Speech.text.Contents Jokes;
        public static Speech.text.Contents Weisheiten;
        public static Speech.text.Contents Heimauto;
        public static Speech.text.Contents Smalltalk;
        public static Speech.text.Contents Eastereggs;


        static void Main(string[] args)
        {


            State = eState.Starting;
            Jokes = Serializer.DeserializeObject<text.Contents>("text/jokes.bpc");
            if(Jokes==null) Jokes=new text.Contents();

            Weisheiten = Serializer.DeserializeObject<text.Contents>("text/knowledge.bpc");
            if(Weisheiten==null) Weisheiten=new text.Contents();

            Heimauto = Serializer.DeserializeObject<text.Contents>("text/knowledge.bpc");
            if(Heimauto==null) Heimauto=new text.Contents();

            Smalltalk = Serializer.DeserializeObject<text.Contents>("text/knowledge.bpc");
            if(Smalltalk==null) Smalltalk=new text.Contents();

            Eastereggs = Serializer.DeserializeObject<text.Contents>("text/knowledge.bpc");
            if(Eastereggs==null) Eastereggs=new text.Contents();

            config =new iniHandle("service.conf");
            // A Port value of 0 is replaced with 8004, so the server always gets a nonzero port.
            ushort port=config["Speech"]["Port"].UInt16;
            if(port==0) port=8004;

            // Init runs before the server starts, so the saved cache is in place before any
            // request reaches SpeechExecute.Say.
            SpeechExecute.Init();

            // create http server
            HttpApiServer www = new HttpApiServer("./www", port);
            www.Request += new EventHandler<RequestEventArgs>(Api_Request);
            www.RegisterClass(typeof(simple_say));
            www.Start();

            State =eState.Running;
            // Main blocks here, and the process ends once a key press lets Main return.
            Console.ReadKey();
        }

        private static void Api_Request(object sender, RequestEventArgs e)
        {

        }
    }

}
