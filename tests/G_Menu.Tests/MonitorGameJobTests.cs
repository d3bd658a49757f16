/*
 * Drives monitor settings through /GMenuHub and game-event lighting through /GameHub on the shared
 * host, checking results in the hub's answers or by reading VCP codes from the monitor with
 * DDCHelperAttrOper. Most monitor tests start with Redetect so the monitor is loaded again from
 * its saved profile before anything changes. The game-sync test waits out the host's 3-second
 * timer, and the lighting tests wait a second after the event, then select MOUSE_AZ2 and read its
 * light data. Tests that switch game sync or the game switch on turn them off again so later tests
 * on the shared host start from the usual state.
 */
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using CSDDCHelperLib;
using Newtonsoft.Json.Linq;
using Xunit;

namespace G_Menu.Tests
{
    /// <summary>The monitor jobs through /GMenuHub on the DDC/CI stand-in's monitor, and game-event lighting through /GameHub.</summary>
    [Collection("Host")]
    public class MonitorGameJobTests
    {
        private readonly HostFixture host;

        public MonitorGameJobTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>Detecting again re-initialises the monitor from its saved profile over DDC/CI.</summary>
        private Task Redetect() => host.Call("/GMenuHub", "GMenuDetection", "GMenuDetection");

        /// <summary>The monitor's own value of a VCP code, read over DDC/CI.</summary>
        private static int Read(string code) => (int)DDCHelperAttrOper.GetValue(code).Value;

        [Fact]
        public async Task InputSourceVolumeAndResolutionAreReadBackFromTheMonitor()
        {
            await Redetect();
            // Input source 17 and volume 23 are checked on the monitor itself, the resolution in
            // the hub's GetDisPlay answer.
            await host.Call("/GMenuHub", "SetSource", "GetDisPlay", "17");
            await host.Call("/GMenuHub", "SetVolume", "GetDisPlay", "23");
            await host.Call("/GMenuHub", "SetScreenDisplaySetting", "GetDisPlay", "1920x1080@60Hz");

            JToken display = (await host.Call("/GMenuHub", "GetDisPlay", "GetDisPlay"))["Tag"]["DisPlay"];
            Assert.Equal(17, Read("OP_60_InputSource"));
            Assert.Equal(23, Read("OP_62_AudioSpeakerVolume"));
            Assert.Equal("1920x1080@60Hz", (string)display["curResolutionDisplayFrequency"]["Value"]);
        }

        [Fact]
        public async Task TheModeSetForTheForegroundApplicationReachesTheMonitorOnlyWhileGameSyncIsOn()
        {
            string me = Process.GetCurrentProcess().ProcessName; // the stand-in's foreground window belongs to this process
            async Task<int> ModeAfterTheTimer()
            {
                await Task.Delay(5000); // the game-sync timer looks at the foreground process every 3 s
                return Read("OP_DC_DisplayApplication");
            }
            await Redetect();
            // Sync starts off (0), so the first reading shows that the mode is not applied while
            // sync is off.
            await host.Call("/GMenuHub", "GameSyncStart", "GameSync", "0");
            await host.Call("/GMenuHub", "GetGameSync", "GameSync");
            await host.Call("/GMenuHub", "GameModeStart", "GameSync", me);
            // This process gets application mode 3; its entry in the answer is kept to check bOpen
            // and the mode text.
            JObject sync = await host.Call("/GMenuHub", "GameModeSet", "GameSync", me, "3");
            JToken app = sync["Tag"]["GameSyncList"]["Value"].Single(x => (string)x["ProccessName"] == me);
            // Waiting 5 s covers at least one 3 s timer tick, so the foreground process has been
            // looked at before the monitor is read.
            int off = await ModeAfterTheTimer();
            await host.Call("/GMenuHub", "GameSyncStart", "GameSync", "1");
            int on = await ModeAfterTheTimer();
            // Sync is turned off again before the assertions so a failure does not leave it
            // running for other tests.
            await host.Call("/GMenuHub", "GameSyncStart", "GameSync", "0");

            Assert.True((bool)app["bOpen"]);
            Assert.Equal("3", (string)app["sApplicationUseMode"]);
            Assert.NotEqual(3, off);
            Assert.Equal(3, on);
        }

        [Fact]
        public async Task LowBlueLevelAndStandbyTimerAreReadBack()
        {
            await Redetect();
            // The standby timer is checked in the hub's ECO data, the low-blue level directly on
            // the monitor.
            await host.Call("/GMenuHub", "SetStandbyTimer", "GetECOModeData", "15");
            Assert.Equal(15, (int)(await host.Call("/GMenuHub", "GetECOModeData", "GetECOModeData"))["Tag"]["StandbyTimer"]["Value"]);

            await host.Call("/GMenuHub", "SetLowBlueModel", "LowBlueModel", "3");
            Assert.Equal(3, Read("LowBlueMode"));
        }

        [Fact]
        public async Task LightModeAndPatternAreReadBackFromTheMonitor()
        {
            await Redetect();
            await host.Call("/GMenuHub", "SetLightFXMode", "GetLightFX", "5");
            await host.Call("/GMenuHub", "SetSetPattern", "GetLightFX", "2");

            // Both values are read from the monitor's own codes, not from a hub answer.
            Assert.Equal(5, Read("LightFXMode"));
            Assert.Equal(2, Read("Pattern"));
        }

        [Fact]
        public async Task AHotKeySetIsReadBackAndLowersTheLuminanceWhenRun()
        {
            await Redetect();
            int before = (int)(await host.Call("/GMenuHub", "GetGameModeData", "GameModeData"))["Tag"]["OP_10_Luminance"]["Value"];
            // F7 is bound to LuminanceUp and the hot keys are enabled; the enable call answers the
            // key list that is checked next.
            await host.Call("/GMenuHub", "SetHotKey", "GetHotKey", "LuminanceUp", "F7");
            JToken keys = (await host.Call("/GMenuHub", "HotKeyEnable", "GetHotKey", "1"))["Tag"];
            Assert.Equal("F7", (string)keys["LuminanceUp"]["Value"]["HotKeyValue"]);

            await host.Call("/GMenuHub", "HotKeyRun", "Refresh", "F7");
            // before comes from the hub's game-mode data and the result from the monitor; a before
            // of 50 expects 49 after running F7.
            Assert.Equal(before - 1, Read("OP_10_Luminance"));
        }

        [Fact]
        public async Task AGameEventLightsTheDeviceOfItsPlan()
        {
            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2"); // not the sync device, whose light the start gives the devices
            await host.Call("/GameHub", "GetBrightness", "GetBrightness"); // first read: the light-sync profile's brightness
            // Brightness 3 is later expected on the mouse, so event lighting uses the brightness
            // set here.
            await host.Call("/GameHub", "SetBrightness", "GetBrightness", "3");
            // The plan is JSON with unquoted keys and single quotes: one Kill event lights
            // MOUSE_AZ2 with effect 0 and colour 40, 50, 60.
            string plan = "[{EventName:'Kill',LightPlanList:[{LightDetailList:[{Device:'MOUSE_AZ2',StopTime:10,"
                + "GameLight:{Effect:0,ColorList:[{R:40,G:50,B:60}]}}]}]}]";
            // Game UNLL is chosen before the plan is sent, so the plan and the Kill event tested
            // below belong to that game.
            await host.Call("/GameHub", "GameChange", "GameChange", "UNLL");
            await host.Call("/GameHub", "LightDataRefush", "LightDataRefush", plan);
            await host.Call("/GameHub", "EventTest", "revice", "UNLL", "Kill", "1");
            // The event light is applied in the background, so one second is given before reading.
            await Task.Delay(1000);

            // Selecting again makes the mouse the chosen device, so LightData answers its light.
            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2");
            JToken light = (await host.Call("/GtoolHub", "LightData", "Light"))["Tag"];
            JToken colour = light["ColorList"][0];
            Assert.Equal(new[] { 40, 50, 60, 3 }, new[] { (int)colour["R"], (int)colour["G"], (int)colour["B"], (int)light["Brightness"] });
        }

        [Fact]
        public async Task TheGameSwitchLightsTheDefaultOfTheLolPlanAfterABrightnessChange()
        {
            string plan = "[{EventName:'DefaultLight',LightPlanList:[{LightDetailList:[{Device:'MOUSE_AZ2',StopTime:10,"
                + "GameLight:{Effect:0,ColorList:[{R:70,G:80,B:90}]}}]}]}]";
            // Here the game is LOL and the plan holds only DefaultLight, which GetDefaultLight
            // must answer as its single event.
            await host.Call("/GameHub", "GameChange", "GameChange", "LOL");
            await host.Call("/GameHub", "LightDataRefush", "LightDataRefush", plan);
            await host.Call("/GameHub", "SetBrightness", "GetBrightness", "3");
            JObject defaults = await host.Call("/GameHub", "GetDefaultLight", "GetDefaultLight");
            // Switching the game on (1) lights the devices with the plan's default light.
            await host.Call("/GameHub", "GameSwitchSet", "GameStatus", "1");
            await Task.Delay(1000);

            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2");
            JToken colour = (await host.Call("/GtoolHub", "LightData", "Light"))["Tag"]["ColorList"][0];
            // The game switch goes off and the game back to UNLL before the assertions, so a
            // failure does not leave game mode on the shared host.
            await host.Call("/GameHub", "GameSwitchSet", "GameStatus", "0");
            await host.Call("/GameHub", "GameChange", "GameChange", "UNLL");
            Assert.Equal("DefaultLight", (string)Assert.Single(defaults["Tag"])["EventName"]);
            Assert.Equal(new[] { 70, 80, 90 }, new[] { (int)colour["R"], (int)colour["G"], (int)colour["B"] });
        }

        [Fact]
        public async Task TheMonitorsSavedAssociationTimerAndHotKeyAreReadBackAfterDetection()
        {
            string me = Process.GetCurrentProcess().ProcessName;
            await Redetect(); // outlasts the return to the saved settings that a game switch's end starts in the background
            // The LANRALIN monitor becomes the chosen device, so Apply below saves the monitor
            // settings set in between.
            await host.Call("/GtoolHub", "DeviceChange", "DeviceChange", "LANRALIN");
            await host.Call("/GMenuHub", "GetGameSync", "GameSync");
            // Mode 2 for this process, shutdown timer 25, F8 on VolumeUp and the Cool template are
            // each checked after detection.
            await host.Call("/GMenuHub", "GameModeSet", "GameSync", me, "2");
            await host.Call("/GMenuHub", "SetShutdownTimer", "GetECOModeData", "25");
            await host.Call("/GMenuHub", "SetHotKey", "GetHotKey", "VolumeUp", "F8");
            await host.Call("/GMenuHub", "SetColorTemplate", "GameModeData", "Cool");
            await host.Call("/GtoolHub", "Apply", "receive", "");

            // Detection reloads the monitor from its saved profile, so each value read afterwards
            // proves it was kept.
            await Redetect();
            JToken app = (await host.Call("/GMenuHub", "GetGameSync", "GameSync"))["Tag"]["GameSyncList"]["Value"].Single(x => (string)x["ProccessName"] == me);
            JToken eco = (await host.Call("/GMenuHub", "GetECOModeData", "GetECOModeData"))["Tag"];
            JToken keys = (await host.Call("/GMenuHub", "GetHotKey", "GetHotKey"))["Tag"];
            Assert.Equal("2", (string)app["sApplicationUseMode"]);
            Assert.Equal(25, (int)eco["ShutdownTimer"]["Value"]);
            Assert.Equal("F8", (string)keys["VolumeUp"]["Value"]["HotKeyValue"]);
            Assert.Equal(8, Read("OP_14_SelectColorPreset")); // Cool
        }
    }
}
