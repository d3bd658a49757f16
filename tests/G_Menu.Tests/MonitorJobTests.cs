/*
 * Runs monitor jobs through /GMenuHub on two monitors, First and Second, checking values in hub
 * answers or read straight over DDC/CI. Several tests switch monitors with MonitorChange, because
 * choosing a monitor reloads its values, so going away and back shows what the monitor itself
 * holds. The light-sync hub is reached as a device through /GtoolHub, and the last test checks
 * that DeviceChange accepts the name GetMonitorName gives.
 */
using System.Linq;
using System.Threading.Tasks;
using CSDDCHelperAPILib.VCPCodeCmd;
using CSDDCHelperLib;
using Newtonsoft.Json.Linq;
using Xunit;

namespace G_Menu.Tests
{
    /// <summary>The monitor jobs through /GMenuHub, on the DDC/CI stand-in's two monitors.</summary>
    [Collection("Host")]
    public class MonitorJobTests
    {
        private readonly HostFixture host;
        /// <summary>
        /// Detection is expected to list the monitors in this order and to choose First.
        /// </summary>
        private const string First = "0-LANRALIN 27G2 GamingOSD", Second = "1-LANRALIN AG275QX GamingOSD";

        public MonitorJobTests(HostFixture host)
        {
            this.host = host;
        }

        [Fact]
        public async Task DetectionFindsTheMonitorAndALuminanceAndColourTemplateSetAreReadBackFromIt()
        {
            JObject found = await host.Call("/GMenuHub", "GMenuDetection", "GMenuDetection");
            Assert.Equal(new[] { First, Second }, found["Tag"].Select(m => (string)m["MonitorName"]));
            // GetMonitor gives the chosen monitor's name in err_msg rather than in Tag.
            Assert.Equal(First, (string)(await host.Call("/GMenuHub", "GetMonitor", "Monitor"))["err_msg"]); // the one chosen

            await host.Call("/GMenuHub", "SetLuminance", "GameModeData", "37");
            await host.Call("/GMenuHub", "SetColorTemplate", "GameModeData", "Warm");

            // read back from the monitor over DDC/CI
            Assert.Equal(37, DDCHelperAttrOper.GetValue(StandardeVCPOpCode_E.OP_10_Luminance).Value);
            Assert.Equal(4, DDCHelperAttrOper.GetValue(StandardeVCPOpCode_E.OP_14_SelectColorPreset).Value); // Warm
        }

        [Fact]
        public async Task RescanKeepsTheMonitor()
        {
            await host.Call("/GMenuHub", "SetLuminance", "GameModeData", "37");
            // Rescan is called on /GtoolHub but answers on the GMenuDetection event; afterwards
            // the first name must still be First.
            JObject rescanned = await host.Call("/GtoolHub", "Rescan", "GMenuDetection");
            JObject names = await host.Call("/GMenuHub", "GetMonitorName", "MonitorName");

            Assert.Equal(0, (int)rescanned["err_code"]);
            Assert.Equal(First, (string)names["Tag"][0]["MonitorName"]);
        }

        [Fact]
        public async Task AColourSpeedAndBrightnessSetOnTheLightSyncHubAreReadBack()
        {
            await host.Call("/GtoolHub", "Start", "receive");
            // DeviceChange answers the chosen name in the Device field, outside Tag.
            JObject chosen = await host.Call("/GtoolHub", "DeviceChange", "DeviceChange", "A3_CDeviceMNTENE6K7750");
            Assert.Equal("A3_CDeviceMNTENE6K7750", (string)chosen["Device"]);

            await host.Call("/GtoolHub", "TrackBarColorChange", "Light", "[{\"R\":10,\"G\":20,\"B\":30}]", "");
            await host.Call("/GtoolHub", "EffectSpeedChanged", "Light", "2", "");
            // Setting 1 first means a readback of 3 can only come from the second call.
            await host.Call("/GtoolHub", "BrightnessChanged", "Light", "1", "");
            await host.Call("/GtoolHub", "BrightnessChanged", "Light", "3", ""); // the hub's brightness runs to 3
            JObject light = await host.Call("/GtoolHub", "LightData", "Light");

            JToken colour = light["Tag"]["ColorList"][0];
            Assert.Equal(new[] { 10, 20, 30 }, new[] { (int)colour["R"], (int)colour["G"], (int)colour["B"] });
            Assert.Equal(2, (int)light["Tag"]["Speed"]);
            Assert.Equal(3, (int)light["Tag"]["Brightness"]);
        }

        [Fact]
        public async Task OnTheSecondMonitorLedColourIntensityAndResolutionAreReadBackAndItIsTheGameDisplay()
        {
            // Sets LED colour and intensity on Second and returns them as GetLightFX reports them
            // after reloading, as an array of colour then intensity.
            async Task<int[]> SetAndReadBack(string colour, string intensity)
            {
                await host.Call("/GMenuHub", "SetLEDColor", "GetLightFX", colour);
                await host.Call("/GMenuHub", "SetLEDIntensity", "GetLightFX", intensity);
                await host.Call("/GMenuHub", "MonitorChange", "MonitorChange", First); // choosing it again reloads its values over DDC/CI
                await host.Call("/GMenuHub", "MonitorChange", "MonitorChange", Second);
                JToken light = (await host.Call("/GMenuHub", "GetLightFX", "GetLightFX"))["Tag"];
                return new[] { (int)light["LEDColor"]["Value"], (int)light["LEDIntensity"]["Value"] };
            }
            await host.Select(d => (string)d["DeviceName"] == "A3_CDeviceMNTENE6K7750"); // the light-sync hub is plugged
            await host.Call("/GMenuHub", "MonitorChange", "MonitorChange", Second);
            await host.Call("/GMenuHub", "SetScreenDisplaySetting", "GetDisPlay", "1600x900@60Hz"); // on its own display
            // Two rounds with different values, 3 and 1 then 7 and 3, so values that were never
            // written would fail at least one check.
            int[] blueLow = await SetAndReadBack("3", "1"), whiteHigh = await SetAndReadBack("7", "3");
            JToken display = (await host.Call("/GMenuHub", "GetDisPlay", "GetDisPlay"))["Tag"]["DisPlay"];
            // With Second chosen and the light-sync hub plugged, GameDispaly is expected to answer
            // true.
            JObject game = await host.Call("/GameHub", "GameDispaly", "GameDispaly");
            await host.Call("/GMenuHub", "MonitorChange", "MonitorChange", First);
            // First's display is read to show that the resolution set on Second did not change it.
            JToken first = (await host.Call("/GMenuHub", "GetDisPlay", "GetDisPlay"))["Tag"]["DisPlay"];

            Assert.Equal(new[] { 3, 1 }, blueLow);
            Assert.Equal(new[] { 7, 3 }, whiteHigh);
            Assert.True((bool)game["Tag"]);
            Assert.Equal("1600x900@60Hz", (string)display["curResolutionDisplayFrequency"]["Value"]);
            // The resolution list must still offer 2560x1440@144Hz next to the chosen one.
            Assert.Contains("2560x1440@144Hz", display["curResolutionDisplayList"]["Value"].Values<string>());
            Assert.NotEqual("1600x900@60Hz", (string)first["curResolutionDisplayFrequency"]["Value"]);
        }

        [Fact]
        public async Task AfterAMonitorChangeAndBackTheGameModeDataIsReadFromTheMonitor()
        {
            await host.Call("/GMenuHub", "MonitorChange", "MonitorChange", First);
            // Luminance is changed while game mode 1 is set; mode 0 is restored after reading.
            await host.Call("/GMenuHub", "SetMonitorGameMode", "GameMode", "1", "0"); // FPS
            await host.Call("/GMenuHub", "SetLuminance", "GameModeData", "33");
            await host.Call("/GMenuHub", "MonitorChange", "MonitorChange", Second);
            // Going to Second and back to First makes GetGameModeData read the monitor again.
            await host.Call("/GMenuHub", "MonitorChange", "MonitorChange", First);
            JToken data = (await host.Call("/GMenuHub", "GetGameModeData", "GameModeData"))["Tag"];
            // Game mode goes back to 0 before the assertion so a failure does not leave it set.
            await host.Call("/GMenuHub", "SetMonitorGameMode", "GameMode", "0", "0");

            Assert.Equal(33, (int)data["OP_10_Luminance"]["Value"]);
        }

        [Fact]
        public async Task TheMonitorIsChosenByTheNameThatGetMonitorNameGives()
        {
            string name = (string)(await host.Call("/GMenuHub", "GetMonitorName", "MonitorName"))["Tag"][0]["MonitorName"];
            JObject chosen = await host.Call("/GtoolHub", "DeviceChange", "DeviceChange", name);
            // The unknown name is tried after the real one, so the Device it answers is the one
            // chosen just before.
            JObject unknown = await host.Call("/GtoolHub", "DeviceChange", "DeviceChange", "NoSuchDevice");

            Assert.Equal(0, (int)chosen["err_code"]);
            // The answer names LANRALIN, not the full monitor name that was sent, so DeviceChange
            // maps that name onto the LANRALIN device.
            Assert.Equal("LANRALIN", (string)chosen["Device"]);
            Assert.Equal("LANRALIN", (string)unknown["Device"]); // an unknown name leaves the chosen device
        }
    }
}
