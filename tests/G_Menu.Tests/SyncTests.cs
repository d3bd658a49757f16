using System.Threading.Tasks;
using GToolBase.Entity;
using Newtonsoft.Json.Linq;
using Xunit;

namespace G_Menu.Tests
{
    /// <summary>The light-sync pseudo-device (J17), its CancelAll (J4) and the first selection after start (J2).</summary>
    [Collection("Host")]
    public class SyncTests
    {
        private readonly HostFixture host;

        public SyncTests(HostFixture host)
        {
            this.host = host;
        }

        [Fact]
        public async Task TheSyncDeviceIsListedAndItsAppliedEffectIsReadBackAndRestoredByCancelAll()
        {
            await host.Select(d => (string)d["DeviceName"] == "ZZ_CDeviceSync");

            await host.Call("/GtoolHub", "EffectChanged", "Light", "2", "");
            await host.Call("/GtoolHub", "Apply", "receive", "");
            JObject applied = await host.Call("/GtoolHub", "LightData", "Light");
            await host.Call("/GtoolHub", "EffectChanged", "Light", "1", "");
            await host.Send("/GtoolHub", "CancelAll");
            JObject restored = await host.Call("/GtoolHub", "LightData", "Light");

            Assert.Equal(2, (int)applied["Tag"]["Effect"]);
            Assert.Equal(2, (int)restored["Tag"]["Effect"]);
        }

        [Fact]
        public async Task ChoosingADeviceWhileTheSyncDeviceIsActivePushesItsProfile()
        {
            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2");
            await host.Call("/GtoolHub", "DPIChange", "Sensitive", "DPI2", "1600");
            await host.Call("/GtoolHub", "Apply", "receive", "");
            await host.Call("/GtoolHub", "DPIChange", "Sensitive", "DPI2", "2000");

            // as after start: the sync device is the active device when a device is chosen
            await host.Call("/GtoolHub", "DeviceChange", "DeviceChange", "ZZ_CDeviceSync");
            await host.Call("/GtoolHub", "DeviceChange", "DeviceChange", "MOUSE_AZ2");
            JObject result = await host.Call("/GtoolHub", "GetSensitiveData", "Sensitive");

            Assert.Equal(1600, (int)result["Tag"]["DPIList"][(int)DPIType.DPI2]["DpiValue"]);
        }
    }
}
