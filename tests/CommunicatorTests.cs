/*
 * The fixture runs a Python script as a local HTTP service on a free port. It polls until the port
 * accepts TCP connections, then publishes the base URL in QUADETIA_SERVICE_URL. xUnit shares one
 * fixture across this class and kills the process in Dispose. Each test builds a fresh
 * Communicator from the fixture's key and a version, calls it as a window would, and checks the
 * reply text or objects. The last test depends on a Communicator keeping the URL that was set when
 * it was constructed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using ApplicationBase.WebCommunicator;
using Xunit;

namespace QuadeTia.Explorer8051.Tests
{
    /// <summary>
    /// Starts the product web service stand-in (stubs/ProductService) on a free local port and points
    /// QUADETIA_SERVICE_URL at it.
    /// </summary>
    public sealed class ProductServiceFixture : IDisposable
    {
        /// <summary>
        /// NewestVersion is passed to the script as --version, so update checks compare the client
        /// version against it.
        /// </summary>
        public const string Key = "8051hexExplorer", NewestVersion = "2.0.0";
        private readonly Process _server;

        public ProductServiceFixture()
        {
            var port = FreePort();
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binary folder until the script is found. TrimEnd makes
            // GetDirectoryName return the parent rather than the same folder. If the root is
            // passed, dir becomes null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "stubs", "ProductService", "product_service.py")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            var script = Path.Combine(dir, "stubs", "ProductService", "product_service.py");
            // The script path is quoted so spaces survive, and python3 must be on PATH.
            _server = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" {port} --version {NewestVersion}")
                { UseShellExecute = false, RedirectStandardError = true });
            // Stderr is redirected and drained by an empty handler so the script's output can't
            // fill the pipe and stall it.
            _server.ErrorDataReceived += (s, e) => { };
            _server.BeginErrorReadLine();
            // Retries every 100 ms. Once i reaches 100 the filter fails, so the 101st refused
            // connection throws and the fixture is not built. A successful connect disposes the
            // client and breaks out.
            for (var i = 0; ; i++)
            {
                try { using (new TcpClient("127.0.0.1", port)) break; }
                catch (SocketException) when (i < 100) { Thread.Sleep(100); }
            }
            // Set only after the server accepts connections, with a trailing slash for relative
            // paths.
            Environment.SetEnvironmentVariable("QUADETIA_SERVICE_URL", $"http://127.0.0.1:{port}/");
        }

        public static int FreePort()
        {
            // Port 0 lets the OS pick a free port. The listener is stopped straight away so the
            // caller can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose() => _server.Kill();
    }

    /// <summary>
    /// Communicator's calls, as the windows make them, against the stand-in.
    /// </summary>
    public class CommunicatorTests : IClassFixture<ProductServiceFixture>
    {
        private static Communicator Comm(string version = "1.0.0.0") => new Communicator(ProductServiceFixture.Key, version);

        [Fact]
        public async Task UpdateCheck_FindsANewerVersionOnly()
        {
            var update = await Comm().CheckForUpdateAsync();
            Assert.True(update.HasNewUpdate);
            Assert.Equal(ProductServiceFixture.NewestVersion, update.NewVersion);
            Assert.NotEmpty(update.NewVersionALMInfo.BugFixes);
            Assert.StartsWith(Environment.GetEnvironmentVariable("QUADETIA_SERVICE_URL"), update.NewVersionDownloadPublicUrl);
            // A client already at NewestVersion must be told there is no update.
            Assert.False((await Comm(ProductServiceFixture.NewestVersion).CheckForUpdateAsync()).HasNewUpdate);
        }

        [Fact]
        public async Task Feedback_IsStoredAndAcknowledged()
        {
            Assert.Contains("\"Ribbon is great\"", await Comm().SubmitFeedbackAsync("Ribbon is great", "", ""));
        }

        [Fact]
        public async Task ErrorReport_ArrivesWithTheInnerException()
        {
            var error = new InvalidOperationException("outer failure", new ArgumentException("inner cause"));
            // The reply counts the outer and inner exceptions as 2 entries and names each with its
            // message.
            var reply = await Comm().ReportErrorAsync(error, "", "", "");
            Assert.Contains("2 entries", reply);
            Assert.Contains("InvalidOperationException: outer failure", reply);
            Assert.Contains("ArgumentException: inner cause", reply);
        }

        [Fact]
        public async Task ProjectTemplate_IsSubmittedFoundRetrievedTaggedAndVoted()
        {
            var comm = Comm();
            Assert.Contains("Blinky", await comm.SubmitProductProjectTemplateAsync("Blinky", "Toggles P1", "{\"a\":1}", "Cls", new[] { "led", "timer" }));
            // Tags are stored in lowercase but searched in uppercase, so the search must ignore
            // case. Single matches by title because the service is shared with the other tests.
            var found = (await comm.SearchProductProjectTemplateAsync("TIMER")).Single(t => t.Title == "Blinky");
            Assert.Equal("{\"a\":1}", (await comm.RetrieveProjectTemplatesAsync(found.ID)).TemplateJson);
            Assert.Contains("led", await comm.RetrieveProjectTemplateTagsAsync());
            Assert.Contains("1 votes", await comm.SubmitVoteOnTemplateAsync(found.ID));
            Assert.Equal(1, (await comm.RetrieveProjectTemplatesAsync(found.ID)).VoteCount);
        }

        [Fact]
        public async Task Review_IsAcknowledged()
        {
            Assert.Contains("from Ada", await Comm().SubmitProductReviewAsync("Handy tool", "Ada", "", "", ""));
        }

        [Fact]
        public async Task Call_ToAPortWhereNothingListens_Throws()
        {
            var url = Environment.GetEnvironmentVariable("QUADETIA_SERVICE_URL");
            // A free port with no listener is set only while the Communicator is built, then the
            // real URL is restored for the other tests.
            Environment.SetEnvironmentVariable("QUADETIA_SERVICE_URL", $"http://127.0.0.1:{ProductServiceFixture.FreePort()}/");
            var comm = Comm();
            Environment.SetEnvironmentVariable("QUADETIA_SERVICE_URL", url);
            await Assert.ThrowsAnyAsync<Exception>(() => comm.SubmitFeedbackAsync("lost", "", ""));
        }
    }
}
