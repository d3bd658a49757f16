/*
 * Checks the DTS sound settings through the host, with a separate DTS service process behind it.
 * xUnit creates a new class instance for each test, so each test starts the Python service in the
 * constructor and kills it in Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace G_Menu.Tests
{
    [Collection("Host")]
    public class DtsTests : IDisposable
    {
        private readonly HostFixture host;
        private readonly Process service;

        public DtsTests(HostFixture host)
        {
            this.host = host;
            // The script path is resolved five folders above the test output folder.
            string script = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/dts/dts_service.py"));
            service = Process.Start(new ProcessStartInfo("python3", $"\"{script}\"") { UseShellExecute = false });
            // The loop tries up to 50 times, 100 ms apart, for about five seconds. If port 3000
            // never accepts a connection, the loop simply ends and the test runs anyway.
            for (int i = 0; i < 50; i++) // the service listens a moment after it starts
            {
                try
                {
                    new TcpClient("127.0.0.1", 3000).Dispose();
                    break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        [Fact]
        public async Task SpatialSetIsWhatGetDtsDataAnswers()
        {
            await host.Select(d => (string)d["HardwareInformation"]["Model"] == "GH300");
            await host.Call("/GtoolHub", "SetSpatial", "GetDtsData", "1");

            JObject result = await host.Call("/GtoolHub", "GetDtsData", "GetDtsData");

            Assert.Equal(1, (int)result["Tag"]["Spatial"]);
            Assert.True((bool)result["Tag"]["IsConnection"]);
        }

        [Fact]
        public async Task TenBandGainsRoundTrip()
        {
            await host.Select(d => (string)d["HardwareInformation"]["Model"] == "GH300");
            int[] gains = { 1, -2, 3, -4, 5, -6, 7, -8, 9, -10 };
            // The ten gains are sent as one array text, "[1,-2,...,-10]", and must come back in
            // the same order.
            await host.Call("/GtoolHub", "SetGeqBandGain", "GetDtsData", "[" + string.Join(",", gains) + "]");

            JObject result = await host.Call("/GtoolHub", "GetDtsData", "GetDtsData");

            Assert.Equal(gains, result["Tag"]["GEQ_Band_Gain"].Values<int>().ToArray());
        }

        [Fact]
        public async Task TheAGH600KeepsTheAppliedSettingsAfterCancel()
        {
            await host.Select(d => (string)d["DeviceName"] == "HEADSET_TEAMC");
            await host.Call("/GtoolHub", "SetAPO", "GetDtsData", "1");
            await host.Call("/GtoolHub", "SetSpatial", "GetDtsData", "2");
            // Spatial 2 is applied, then 1 is set and cancelled. The expected 2 shows that Cancel
            // goes back to the last applied value, not to the value before it.
            await host.Call("/GtoolHub", "Apply", "receive", "");
            await host.Call("/GtoolHub", "SetSpatial", "GetDtsData", "1");
            await host.Call("/GtoolHub", "Cancel", "receive", "");
            JObject result = await host.Call("/GtoolHub", "GetDtsData", "GetDtsData");

            Assert.Equal(2, (int)result["Tag"]["Spatial"]);
        }

        public void Dispose()
        {
            service.Kill();
            service.WaitForExit(); // gone before the next test's service starts listening
            service.Dispose();
        }
    }
}
