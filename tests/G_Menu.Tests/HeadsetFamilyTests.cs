using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace G_Menu.Tests
{
    /// <summary>The headsets reached through the host's HeadSetHub methods on the selected device.</summary>
    [Collection("Host")]
    public class HeadsetFamilyTests
    {
        private readonly HostFixture host;

        public HeadsetFamilyTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>Selects the connected device whose hardware model is the given one.</summary>
        private async Task SelectModel(string model)
        {
            JObject start = await host.Call("/GtoolHub", "Start", "receive");
            JToken device = start["Tag"].First(d => (string)d["HardwareInformation"]["Model"] == model);
            await host.Call("/GtoolHub", "DeviceChange", "DeviceChange", (string)device["DeviceName"]);
        }

        [Fact]
        public async Task TheGH300VolumeMuteAndVirtualBassSetAreReadBack()
        {
            await SelectModel("GH300");

            await host.Call("/GtoolHub", "VolumeScalarChanged", "GetRenderData", "37", "Left");
            await host.Call("/GtoolHub", "MuteChanged", "GetRenderData", "1");
            await host.Call("/GtoolHub", "VirtualBassChanged", "GetRenderData", "1");
            JToken render = (await host.Call("/GtoolHub", "GetRenderData", "GetRenderData"))["Tag"];

            Assert.Equal(37, (int)render["LeftVolumeScalar"]);
            Assert.True((bool)render["Mute"]);
            Assert.True((bool)render["VirtualBass"]);
        }
    }
}
