/*
 * Runs the site as a separate process and checks its HTTP answers end to end. Site finds the serve
 * script, picks two free loopback ports and passes them to the script. It then waits until the
 * site answers before any test runs. Through IClassFixture, xUnit builds one Site for all
 * SiteTests, shares its HttpClient and disposes it after the last test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MvcApplication3.Tests
{
    /// <summary>
    /// Starts the site once with the README's start command on free loopback ports, and stops it
    /// with TERM, which ends both of its servers.
    /// </summary>
    public class Site : IDisposable
    {
        public readonly HttpClient Client = new HttpClient();
        private readonly Process server;

        public Site()
        {
            var root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "serve")))
            {
                // BaseDirectory ends with a separator, so without the trim GetDirectoryName would
                // return the same directory and the walk up would not advance.
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            // Port 0 makes the OS choose a free port. The listeners are stopped before the server
            // starts, so the server can bind those ports.
            var ports = new[] {new TcpListener(IPAddress.Loopback, 0), new TcpListener(IPAddress.Loopback, 0)};
            Array.ForEach(ports, port => port.Start());
            var start = new ProcessStartInfo(Path.Combine(root, "serve")) {UseShellExecute = false};
            start.EnvironmentVariables["PORT"] = ((IPEndPoint) ports[0].LocalEndpoint).Port.ToString();
            start.EnvironmentVariables["FASTCGI_PORT"] = ((IPEndPoint) ports[1].LocalEndpoint).Port.ToString();
            Client.BaseAddress = new Uri("http://127.0.0.1:" + start.EnvironmentVariables["PORT"]);
            Array.ForEach(ports, port => port.Stop());
            server = Process.Start(start);
            // Polls every 500 ms for up to two minutes. Bad Gateway means the front server is up
            // but its backend is not yet answering, and any other status ends the wait. Connection
            // failures arrive as AggregateException from .Result and are retried until the
            // deadline, then thrown.
            for (var stop = DateTime.Now.AddMinutes(2); ; Thread.Sleep(500))
            {
                try
                {
                    var status = Client.GetAsync("/Home/SampleData1").Result.StatusCode;
                    if (status != HttpStatusCode.BadGateway || DateTime.Now > stop) return;
                }
                catch (AggregateException) when (DateTime.Now < stop)
                {
                }
            }
        }

        [DllImport("libc")]
        private static extern int kill(int pid, int signal);

        public void Dispose()
        {
            // Signal 15 is SIGTERM. Calling kill from libc makes this fixture depend on a
            // Unix-like system.
            kill(server.Id, 15);
            server.WaitForExit();
        }
    }

    public class SiteTests : IClassFixture<Site>
    {
        private readonly HttpClient client;

        public SiteTests(Site site)
        {
            client = site.Client;
        }

        [Fact]
        public async Task SampleData1AnswersTheCountriesInOrderWithTheirTotal()
        {
            var answer = JObject.Parse(await client.GetStringAsync("/Home/SampleData1"));
            // The "list" object must hold exactly one property, named with the empty string, whose
            // value is the array of rows.
            var list = Assert.Single(((JObject) answer["list"]).Properties());
            Assert.Equal("", list.Name);
            var rows = (JArray) list.Value;
            Assert.Equal(79, rows.Count);
            // Numbers must run 1 to 79 in array order, so row i carries Number i + 1. Row 54 is
            // checked below as 55.
            for (var i = 0; i < rows.Count; i++)
            {
                Assert.Equal(i + 1, (int) rows[i]["Number"]);
            }
            Assert.Equal("{\"Number\":1,\"Abr\":\"AF\",\"Country\":\"AFGHANISTAN\"}", rows[0].ToString(Formatting.None));
            Assert.Equal("{\"Number\":55,\"Abr\":\"CI\",\"Country\":\"CÔTE D'IVOIRE\"}", rows[54].ToString(Formatting.None));
            Assert.Equal(79, (int) answer["total"]);
        }

        [Fact]
        public async Task AxdRequestsReachTheirHandlerNotAController()
        {
            // Only the body text is checked, not the status code, so an error page carrying that
            // message passes.
            var response = await client.GetAsync("/trace.axd");
            Assert.Contains("Trace.axd is not enabled", await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task HomePageHoldsTheTableAndTheSampleDataUrl()
        {
            var response = await client.GetAsync("/");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var page = await response.Content.ReadAsStringAsync();
            // The quoted URL checks that the page embeds the sample data address as a string
            // literal, beside the table header.
            Assert.Contains("\"/Home/SampleData1\"", page);
            Assert.Contains("<th>Number</th><th>Abr</th><th>Country</th>", page);
        }
    }
}
