/*
 * Runs device jobs end to end through the host's /GtoolHub methods. Each test first selects a
 * device by name, makes its calls, then checks the hub's answer, the device object's own data, a
 * feature report, device memory or an OS setting. An answer's Tag holds the payload and its
 * err_code the outcome. Some setters answer with the updated list, so no separate read is needed
 * after them.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using CToolClassLib.StructDeal;
using DraraNo.GTool.Dev;
using GtoolBase.DevUSBEvent;
using GToolBase.Entity;
using GToolBase.Entity.KMB;
using GToolBase.Entity.KMD;
using GToolBase.Option.AZ7;
using GToolBase.Option.Mouse;
using USBHIDControl;
using Newtonsoft.Json.Linq;
using Xunit;

namespace G_Menu.Tests
{
    /// <summary>Device jobs through the host: buttons (the AZ7 left-hand list, the GK530's media keys), game mode, input settings, sensor calibration, live key colours, the KMD's report rate.</summary>
    [Collection("Host")]
    public class DeviceJobTests
    {
        /// <summary>
        /// The fixture, and with it the selected device, is shared by every class in the Host
        /// collection, so each test selects its own device first.
        /// </summary>
        private readonly HostFixture host;

        public DeviceJobTests(HostFixture host)
        {
            this.host = host;
        }

        [Fact]
        public async Task TheAZ2MouseKeepsTheFunctionAssignedToAButton()
        {
            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2");

            await host.Call("/GtoolHub", "KeyMacroSet", "key", "2", "k", "Media_Mute", "20");
            JObject result = await host.Call("/GtoolHub", "GetKeyList", "key");

            // The reply's ButtonList is searched for key id 2, the button that was set. Its
            // child_menu holds the assigned function as a MacroType number.
            JToken button = result["Tag"]["ButtonList"].First(b => (int)b["key_id"] == 2);
            Assert.Equal((int)MacroType.Media_Mute, (int)button["child_menu"]);
        }

        [Fact]
        public async Task TheAZ7MouseInLeftHandModeListsEachButtonOnceAndAKeySetReachesTheMouseAtOnce()
        {
            await host.Select(d => (string)d["DeviceName"] == "AZ7");
            MouseAZ7Oper mouse = MouseAZ7Oper.Equipment;

            // The left-hand list comes from the first switch. The mouse is then put back into
            // right-hand mode before the key is set.
            JObject left = await host.Call("/GtoolHub", "LeftHandModeChange", "key", "Left");
            await host.Call("/GtoolHub", "LeftHandModeChange", "key", "Right");
            await host.Call("/GtoolHub", "KeyMacroSet", "key", "3", "k", "SmartKey", "35");
            // the last key written to the mouse: profile, button, the button's item
            var sent = new WindowsUSBAPI.Report(CDevice10AZ7Info.USB_VENDOR_RW_EEPROM_DATA, new byte[Marshal.SizeOf<CDevice10AZ7Info.TMain_SetEepromPacket>()]);
            Assert.True(WindowsUSBAPI.HidD_GetFeatureReport(mouse.G_HidDeviceObject, ref sent));
            // Byte 1 of the report names the button, so the button struct is taken from the
            // mouse's own profile data at that index.
            var button = mouse.DeviceData.parameter.button[sent.reportBuff[1]];

            int[] ids = left["Tag"]["ButtonList"].Select(b => (int)b["key_id"]).ToArray();
            // A repeated key id would make the distinct sequence shorter than the list.
            Assert.Equal(ids.Distinct(), ids);
            Assert.Equal(0x4E, (int)button.item.strIdx); // the smart key
            // From byte 2 on, the report must match that button struct's bytes. This shows the key
            // set was written to the mouse, not only kept in memory.
            Assert.Equal(button.StructToBytes(), sent.reportBuff.Skip(2).Take(button.StructToBytes().Length));
        }

        [Fact]
        public async Task TheGK530KeyboardKeepsTheMediaFunctionAssignedToAKey()
        {
            await host.Select(d => (string)d["DeviceName"] == "HEADSET_SROG");

            // KeyMacroSet answers with the updated ButtonList itself, so that answer is checked
            // directly.
            JObject result = await host.Call("/GtoolHub", "KeyMacroSet", "key", "1", "k", "Mute", "20");

            JToken key = result["Tag"]["ButtonList"].First(b => (int)b["key_id"] == 1);
            Assert.Equal((int)MacroType.Mute, (int)key["child_menu"]);
        }

        [Fact]
        public async Task ADpiStageReportedByTheAZ2MouseReachesTheFrontEnd()
        {
            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2");
            MouseAZ2Oper mouse = MouseAZ2Oper.Equipment;
            byte profile = mouse.DeviceData.golbal.bParamterGroupIdx;
            CDevice10AZ2Info.TMain_ParameterSet set = mouse.DeviceData.parameterNvr[profile].set;
            // The stage sent always differs from a stored 1: a stored 1 gives 2, and any other
            // stored value gives 1.
            byte stage = (byte)(set.mouseCpi == 1 ? 2 : 1);

            // the mouse's state report: report rate, CPI stage, lift-off level, light mode, profile
            byte[] report = { CDevice10AZ2Info.USB_VENDOR_CMD_STATE, set.reportRateTime, stage, set.liftCutLevel, set.tlight.mode, 0, 0, 0, profile };
            // Every other field repeats the stored settings, so the CPI stage is the only new
            // value. Receive hands the report to the mouse's handler and returns the dpi message
            // the host pushes.
            JObject dpi = await host.Receive("/GtoolHub", "dpi", () => mouse.usbHID_DataReceived(mouse, new WindowsUSBAPI.Report(0, report)));

            Assert.Equal(stage, (int)dpi["Tag"]);
        }

        [Fact]
        public async Task TheKMDKeyboardKeepsTheGameModeThatIsSet()
        {
            await host.Select(d => (string)d["DeviceName"] == "KEYBOARD_GARNET");

            // Here the KMD gets the game mode by name, while the GK530 test passes the enum's
            // number.
            await host.Call("/GtoolHub", "SetGameMode", "receive", "NOALTF4", "1");
            JObject on = await host.Call("/GtoolHub", "GetGameMode", "GameMode");
            await host.Call("/GtoolHub", "SetGameMode", "receive", "NOALTF4", "0");
            JObject off = await host.Call("/GtoolHub", "GetGameMode", "GameMode");

            // The flag is read back after each set, so it must follow the change on and then off.
            Assert.True((bool)on["Tag"].First(m => (int)m["gameMode"] == (int)GameMode.DisableAltF4Key)["is_checked"]);
            Assert.False((bool)off["Tag"].First(m => (int)m["gameMode"] == (int)GameMode.DisableAltF4Key)["is_checked"]);
        }

        [Fact]
        public async Task TheInputSettingsAreKeptInTheDeviceProfile()
        {
            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2");

            await host.Call("/GtoolHub", "DelayTimeChanged", "Sensitive", "3");
            await host.Call("/GtoolHub", "DoubleClickChange", "Sensitive", "420");
            JObject result = await host.Call("/GtoolHub", "GetSensitiveData", "Sensitive");

            Assert.Equal(3, (int)result["Tag"]["DelayTime"]);
            Assert.Equal(420, (int)result["Tag"]["DoubleClick"]);
        }

        [Fact]
        public async Task TheAZ2MouseStartsAndEndsASensorCalibration()
        {
            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2");

            JObject started = await host.Call("/GtoolHub", "Calibration", "Calibration");
            JObject reset = await host.Call("/GtoolHub", "CheckReset", "Calibration");

            // the first step is shown at once; the later steps come from the sensor itself
            Assert.Equal("A1_Step1", (string)started["Tag"]);
            // CheckReset answers with err_code 0 when the calibration ends without error.
            Assert.Equal(0, (int)reset["err_code"]);
        }

        [Fact]
        public async Task TheKMDKeyboardReadsBackItsUnlitStateLedsAsOff()
        {
            await host.Select(d => (string)d["DeviceName"] == "KEYBOARD_GARNET");

            // the colour thread's send (GetButtonColor stream); the keyboard's LED buffers are all zero
            JObject result = await host.Call("/GtoolHub", "ButtonColorSend", "GetButtonColor");

            Assert.Equal(0, (int)result["err_code"]);
            // Only keys named STATE_LED are checked. Each colour is given as the text "R, G, B".
            Assert.All(result["Tag"].Where(k => ((string)k["Name"]).StartsWith("STATE_LED")), k => Assert.Equal("0, 0, 0", (string)k["LedColor"]));
        }

        [Fact]
        public async Task ACalibrationReportOfTheAZ2MouseWhileTheKeyboardIsActiveIsLeftAlone()
        {
            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2");
            await host.Call("/GtoolHub", "Calibration", "Calibration");
            MouseAZ2Oper mouse = MouseAZ2Oper.Equipment;
            // The keyboard becomes the selected device while the mouse's calibration is still
            // under way.
            await host.Select(d => (string)d["DeviceName"] == "KEYBOARD_GARNET");

            // the sensor's report that it waits to start, as the mouse's read thread hands it on
            mouse.usbHID_DataReceived(mouse, new WindowsUSBAPI.Report(0, new byte[] { CDevice10AZ2Info.USB_VENDOR_CMD_LIFT_CUT_CAL_STATE, 1, 0, 0, 0 }));
            // GetProfile on the keyboard must still succeed after the mouse's report. This means a
            // report from a device that is no longer selected does not disturb the current job.
            JObject profile = await host.Call("/GtoolHub", "GetProfile", "Profile");

            Assert.Equal(0, (int)profile["err_code"]);
        }

        [Fact]
        public async Task TheGK530KeyboardSetsTheListedGameMode()
        {
            await host.Select(d => (string)d["DeviceName"] == "HEADSET_SROG");
            string altF4 = ((int)GameMode.DisableAltF4Key).ToString();

            // SetGameMode answers with the mode list, so the on and off states are checked from
            // the two replies.
            JObject on = await host.Call("/GtoolHub", "SetGameMode", "receive", altF4, "1");
            JObject off = await host.Call("/GtoolHub", "SetGameMode", "receive", altF4, "0");

            Assert.True((bool)on["Tag"].First(m => (int)m["gameMode"] == (int)GameMode.DisableAltF4Key)["is_checked"]);
            Assert.False((bool)off["Tag"].First(m => (int)m["gameMode"] == (int)GameMode.DisableAltF4Key)["is_checked"]);
        }

        /// <summary>
        /// Calls the Windows SystemParametersInfoW. With action 0x0016 (SPI_GETKEYBOARDDELAY) it
        /// reads the keyboard repeat delay, 0 to 3, into pvParam.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfoW")]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, out uint pvParam, uint fWinIni);

        [Fact]
        public async Task TheKeyboardRepeatDelayReachesTheOSAndANewProfileSetsItsOwn()
        {
            await host.Select(d => (string)d["DeviceName"] == "KEYBOARD_GARNET");

            await host.Call("/GtoolHub", "DelayTimeChanged", "Sensitive", ((int)DelayTime.Delay2).ToString());
            // The OS setting is read right after each host call. The first value shows the changed
            // delay, the second the new profile's delay.
            SystemParametersInfo(0x0016, 0, out uint changed, 0);
            await host.Call("/GtoolHub", "ProfileAdd", "revice", "Typing");
            SystemParametersInfo(0x0016, 0, out uint added, 0);

            Assert.Equal(2u, changed);
            Assert.Equal(1u, added); // a new profile's delay is Delay1
        }

        [Fact]
        public async Task AKeyColourSetOnTheKMBAndKMDKeyboardsShowsInTheLiveColourStream()
        {
            // The KMB and KMD keyboards number their keys by different LED tables, so each board's
            // W key id comes from its own table.
            foreach ((string device, int key) in new[] { ("HEADSET_Groins", (int)CKMB_apLedIdxTable_c.LedRgb_apLedIdxTable.LEDRGB_LED_W), ("KEYBOARD_GARNET", (int)LedRgb_apLedIdxTable.KEY_W) })
            {
                await host.Select(d => (string)d["DeviceName"] == device);

                await host.Call("/GtoolHub", "SetKeyColors", "revice", key.ToString(), "KEY_W", "10", "20", "30");
                JObject result = await host.Call("/GtoolHub", "ButtonColorSend", "GetButtonColor");

                // The colour stream gives each key's colour as "R, G, B" text, found here by key
                // id.
                Assert.Equal("10, 20, 30", (string)result["Tag"].First(k => (int)k["KeyID"] == key)["LedColor"]);
            }
        }

        [Fact]
        public async Task TheKMDKeyboardsReportRateReachesItsOnboardMemory()
        {
            await host.Select(d => (string)d["DeviceName"] == "KEYBOARD_GARNET");

            // Setting 125 first makes 500 a real change, whatever rate was stored before.
            await host.Call("/GtoolHub", "RateChanged", "Sensitive", "125");
            await host.Call("/GtoolHub", "RateChanged", "Sensitive", "500");

            // the KMD writes its settings to the first profile's config block
            byte[] nvr = new byte[Marshal.SizeOf<CDevice10KMDInfo.TMain_ParameterNvr>()];
            // The raw config block is read from the keyboard's memory at its start address, sized
            // to the struct, then converted to the struct to get the report time.
            Assert.True(KMDOper.Equipment(Device_E.KEYBOARD_GARNET).ReadParameter(CDevice10KMDInfo.EEPROM_CONFIG_DATA_SADDR, nvr, nvr.Length));
            Assert.Equal(500, ((CDevice10KMDInfo.TMain_ParameterNvr)CStructDeal.BytesToStruct(nvr, typeof(CDevice10KMDInfo.TMain_ParameterNvr))).set.config.get_reportTime());
        }
    }
}
