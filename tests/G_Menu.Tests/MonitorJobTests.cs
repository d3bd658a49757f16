using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace G_Menu.Tests
{
    /// <summary>The monitor jobs through /GMenuHub (J22, J23), on the DDC/CI stand-in's one monitor.</summary>
    [Collection("Host")]
    public class MonitorJobTests
    {
        private readonly HostFixture host;

        public MonitorJobTests(HostFixture host)
        {
            this.host = host;
        }

        [Fact]
        public async Task DetectionFindsTheMonitorAndALuminanceAndColourTemplateSetAreReadBackFromIt()
        {
            JObject found = await host.Call("/GMenuHub", "GMenuDetection", "GMenuDetection");
            string name = (string)Assert.Single(found["Tag"])["MonitorName"];
            Assert.Equal("LANRALIN 27G2 GamingOSD", name);

            await host.Call("/GMenuHub", "SetLuminance", "GameModeData", "37");
            await host.Call("/GMenuHub", "SetColorTemplate", "GameModeData", "Warm");

            // detecting again reloads the monitor's values over DDC/CI
            await host.Call("/GMenuHub", "GMenuDetection", "GMenuDetection");
            JObject read = await host.Call("/GMenuHub", "GetGameModeData", "GameModeData");
            Assert.Equal(37, (int)read["Tag"]["OP_10_Luminance"]["Value"]);
            Assert.Equal(4, (int)read["Tag"]["OP_14_SelectColorPreset"]["Value"]); // Warm
        }

        [Fact]
        public async Task RescanKeepsTheMonitor()
        {
            await host.Call("/GMenuHub", "SetLuminance", "GameModeData", "37");
            JObject rescanned = await host.Call("/GtoolHub", "Rescan", "GMenuDetection");
            JObject names = await host.Call("/GMenuHub", "GetMonitorName", "MonitorName");

            Assert.Equal(0, (int)rescanned["err_code"]);
            Assert.Equal("LANRALIN 27G2 GamingOSD", (string)Assert.Single(names["Tag"])["MonitorName"]);
        }

        [Fact]
        public async Task AColourSpeedAndBrightnessSetOnTheLightSyncHubAreReadBack()
        {
            await host.Call("/GtoolHub", "Start", "receive");
            JObject chosen = await host.Call("/GtoolHub", "DeviceChange", "DeviceChange", "A3_CDeviceMNTENE6K7750");
            Assert.Equal("A3_CDeviceMNTENE6K7750", (string)chosen["Device"]);

            await host.Call("/GtoolHub", "TrackBarColorChange", "Light", "[{\"R\":10,\"G\":20,\"B\":30}]", "");
            await host.Call("/GtoolHub", "EffectSpeedChanged", "Light", "2", "");
            await host.Call("/GtoolHub", "BrightnessChanged", "Light", "1", "");
            await host.Call("/GtoolHub", "BrightnessChanged", "Light", "3", ""); // the hub's brightness runs to 3
            JObject light = await host.Call("/GtoolHub", "LightData", "Light");

            JToken colour = light["Tag"]["ColorList"][0];
            Assert.Equal(new[] { 10, 20, 30 }, new[] { (int)colour["R"], (int)colour["G"], (int)colour["B"] });
            Assert.Equal(2, (int)light["Tag"]["Speed"]);
            Assert.Equal(3, (int)light["Tag"]["Brightness"]);
        }
    }
}
