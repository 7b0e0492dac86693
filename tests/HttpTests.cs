/*
 * Starts the HTTP server on a free port with the simple_say routes and checks the JSON replies of
 * the say routes, the cache entry a say leaves, and the 404 for an unknown path.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.ApiService;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

// SpeechExecute keeps one static cache and writes speech.cah in the working folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Speech.Tests
{
    public class HttpTests
    {
        [Fact]
        public async Task SayRoutesAnswerAsMainServesThem()
        {
            // Port 0 makes the system pick a free port, which is read and released for the server.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            ushort port = (ushort)((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            HttpApiServer www = new HttpApiServer("./www", port);
            www.RegisterClass(typeof(simple_say));
            www.Start();

            HttpClient client = new HttpClient();
            string url = "http://localhost:" + port;
            Assert.Equal("{\"Status\":\"ok\",\"Message\":\"\"}", await client.GetStringAsync(url + "/simplesay/say.cgi?say=Hallo%20Http"));
            // Hallo%20Http decodes to "Hallo Http", which the cache holds in lowercase.
            Assert.NotNull(SpeechExecute.Cache.find("hallo http"));
            // Without a say parameter the route still answers, with status failed.
            Assert.Equal("{\"Status\":\"failed\",\"Message\":\"\"}", await client.GetStringAsync(url + "/simplesay/say.cgi"));
            Assert.Equal("{\"Status\":\"ok\",\"Message\":\"\"}", await client.GetStringAsync(url + "/simplesay/say_hallo_welt.cgi"));
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync(url + "/simplesay/unknown.cgi")).StatusCode);
        }
    }
}
