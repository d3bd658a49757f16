/*
 * Drives the JALBERIO keyboard, mouse and pad devices through the shared host: each test selects a
 * device by name with Select, changes a setting through a /GtoolHub method, and reads it back with
 * the matching Get method or from an exported profile file. The last test needs no host and calls
 * MacroRecordOper directly, checking how a recorded macro becomes the 16-bit words of one key
 * block and how its repeat and steps are read back. Settings changed here stay on the shared host
 * for later tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using DraraNo.GTool.Dev;
using DraraNo.GTool.Main.KeyBoard;
using GToolBase.Entity;
using GToolBase.Entity.KMD;
using GToolBase.Option.Maco;
using Newtonsoft.Json.Linq;
using Xunit;

namespace G_Menu.Tests
{
    /// <summary>The keyboard, mouse and mouse-pad family (JALBERIO) through the host, and its button/macro encoding.</summary>
    [Collection("Host")]
    public class JalberioTests
    {
        private readonly HostFixture host;

        public JalberioTests(HostFixture host)
        {
            this.host = host;
        }

        [Fact]
        public async Task TheAZ2MouseKeepsTheDpiThatIsSet()
        {
            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2");

            // The slot is named by text; the readback indexes DPIList by the DPIType value, so
            // "DPI2" and DPIType.DPI2 must point at the same position.
            await host.Call("/GtoolHub", "DPIChange", "Sensitive", "DPI2", "1650");
            JObject result = await host.Call("/GtoolHub", "GetSensitiveData", "Sensitive");

            JToken dpi2 = result["Tag"]["DPIList"][(int)DPIType.DPI2];
            Assert.Equal(1650, (int)dpi2["DpiValue"]);
            Assert.True((bool)dpi2["isChecked"]);
        }

        [Fact]
        public async Task TheAZ2MouseKeepsTheLightingEffectThatIsSet()
        {
            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2");

            // The effect travels as its enum number in text; each call's own answer is checked, so
            // the Blink answer shows that a later effect replaces the earlier one.
            JObject breath = await host.Call("/GtoolHub", "EffectChanged", "Light", ((int)SYNC_EFFECT.LIGHT_EFFECT_BreathCycle).ToString(), "");
            JObject blink = await host.Call("/GtoolHub", "EffectChanged", "Light", ((int)SYNC_EFFECT.LIGHT_EFFECT_Blink).ToString(), "");

            Assert.Equal((int)SYNC_EFFECT.LIGHT_EFFECT_BreathCycle, (int)breath["Tag"]["Effect"]);
            Assert.Equal((int)SYNC_EFFECT.LIGHT_EFFECT_Blink, (int)blink["Tag"]["Effect"]);
        }

        [Fact]
        public async Task TheAZ7MouseSwitchesToItsSideLightAndBack()
        {
            await host.Select(d => (string)d["DeviceName"] == "AZ7");

            JObject side = await host.Call("/GtoolHub", "LightTypeChange", "Light", "SideLight");
            JObject main = await host.Call("/GtoolHub", "LightTypeChange", "Light", "MainLight");

            // LightType is answered as a number: 1 after SideLight, 0 after MainLight.
            Assert.Equal(1, (int)side["Tag"]["LightType"]);
            Assert.Equal(0, (int)main["Tag"]["LightType"]);
        }

        [Fact]
        public async Task TheAZ2MouseReadsBackTheHotKeyOfAButton()
        {
            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2");

            // Button 2 gets a key combination, passed as a JSON string holding WinKey and the
            // HotKeyList codes.
            await host.Call("/GtoolHub", "HotKeyOK", "key", "2", "k", "{\"WinKey\":4,\"HotKeyList\":[224,226]}");
            JObject hotKey = await host.Call("/GtoolHub", "GetHotKeyList", "HotKey", "2");
            JObject plain = await host.Call("/GtoolHub", "GetHotKeyList", "HotKey", "0");

            Assert.Equal(4, (int)hotKey["Tag"]["WinKey"]);
            Assert.Equal(new[] { 224, 226 }, hotKey["Tag"]["HotKeyList"].Values<int>());
            // Button 0 has no hot key set in this test, so its list is expected to be empty.
            Assert.Empty(plain["Tag"]["HotKeyList"]);
        }

        [Fact]
        public async Task TheKMDKeyboardListsItsKeysAndReadsBackABoundMacro()
        {
            await host.Select(d => (string)d["DeviceName"] == "KEYBOARD_GARNET");
            // The key id sent to the hub is KEY_A's value in the LED index table, as text; the
            // same string finds the key in the GetKeyList answer.
            string key = ((int)LedRgb_apLedIdxTable.KEY_A).ToString();

            // Here Facturer is the text "ENE", unlike the number used in other macro tests; "Dowm"
            // is the MacroAction name as it is spelled in that enum.
            await host.Call("/GtoolHub", "MacroAdd", "Macro", "{\"Facturer\":\"ENE\",\"macro_name\":\"Burst\",\"macros_list\":[" +
                "{\"MacroEquipment\":\"KeyBoard\",\"MacroAction\":\"Dowm\",\"uUsagePageID\":5},{\"MacroEquipment\":\"KeyBoard\",\"MacroAction\":\"Up\",\"uUsagePageID\":5,\"DelayTime\":40}]}");
            // Binds macro Burst to KEY_A with repeat type Count and count 2, which GetKeyList then
            // reports as RepeatCount.
            await host.Call("/GtoolHub", "MacroSumbit", "key", key, "KEY_A", "Burst", "Count", "2");
            JObject keys = await host.Call("/GtoolHub", "GetKeyList", "key");

            Assert.Contains(keys["Tag"]["ButtonList"], b => (string)b["key_name"] == "KEY_ESC");
            JToken a = keys["Tag"]["ButtonList"].First(b => (string)b["key_id"] == key);
            Assert.Equal((int)MacroType.MACRO, (int)a["child_menu"]);
            Assert.Equal("Burst", (string)a["macro_name"]);
            Assert.Equal(2, (int)a["RepeatCount"]);
        }

        [Fact]
        public async Task AKeyColourSetOnTheKMDKeyboardIsHeldByItsProfile()
        {
            await host.Select(d => (string)d["DeviceName"] == "KEYBOARD_GARNET");
            string profile = (string)(await host.Call("/GtoolHub", "GetProfile", "Profile"))["Tag"]["_ProfileName"];
            string export = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

            // Sets KEY_W to R 10, G 20, B 30; Apply writes the change before the export, so the
            // profile file holds the new colour.
            await host.Call("/GtoolHub", "SetKeyColors", "revice", ((int)LedRgb_apLedIdxTable.KEY_W).ToString(), "KEY_W", "10", "20", "30");
            await host.Call("/GtoolHub", "Apply", "receive", "");
            await host.Call("/GtoolHub", "ProfileExport", "revice", profile, export);

            // the user-mode bitmap holds one plane of LEDs (COM x SEG) for each of R, G and B
            byte[] bitmap = Convert.FromBase64String((string)JObject.Parse(File.ReadAllText(export))["device"]["parameterUserMode"]["mode"]["colorBmp"]);
            // With COM x SEG LEDs in a plane, LED i has red at i, green at i + plane and blue at i
            // + 2 * plane; the check accepts any LED holding all three values.
            int plane = CDevice10KMDInfo.MAIN_PIN_LED_RGB_COM_NUM * CDevice10KMDInfo.MAIN_PIN_LED_RGB_SEG_NUM;
            Assert.Contains(Enumerable.Range(0, plane), i => bitmap[i] == 10 && bitmap[i + plane] == 20 && bitmap[i + 2 * plane] == 30);
        }

        [Fact]
        public void ARecordedMacroIsEncodedAsDelayAndKeyWordsAndReadsBack()
        {
            MacroList macro = new MacroList();
            macro.macros_list.Add(new MacroInfo { MacroEquipment = MacroEquipment.KeyBoard, MacroAction = MacroAction.Dowm, uUsagePageID = 0x04 });
            macro.macros_list.Add(new MacroInfo { MacroEquipment = MacroEquipment.KeyBoard, MacroAction = MacroAction.Up, uUsagePageID = 0x04, DelayTime = 30 });
            macro.macros_list.Add(new MacroInfo { MacroEquipment = MacroEquipment.Mouse, MacroAction = MacroAction.Dowm, uUsagePageID = 0x01, DelayTime = 5 });

            // MacroRecord packs the steps together with repeat type Count and count 3 into one
            // parameter item.
            CMainDefine.TMain_ParameterItem item = MacroRecordOper.MacroRecord(macro, RepeatType.Count, 3);

            // key down, 30 ms, key up, 5 ms, mouse button down
            Assert.Equal(5, item.dataCnt);
            // Delay words carry the time in their low bits, 0xC01E ending in 0x1E, which is 30,
            // and 0xC005 in 5; key words carry usage 0x04 and the mouse word usage 0x01.
            Assert.Equal(new ushort[] { 0x0004, 0xC01E, 0x4004, 0xC005, 0x2001 }, item.data.Take(5).ToArray());
            // one key block of the device is the 254-byte item and its 2-byte checksum
            Assert.Equal(254, Marshal.SizeOf<CMainDefine.TMain_ParameterItem>());
            // GetRepeat and GetMacroType read back from the same item what MacroRecord packed into
            // it.
            Assert.Equal(RepeatType.Count, MacroRecordOper.GetRepeat(item, out int count));
            Assert.Equal(3, count);
            MacroRecordOper.GetMacroType(item, out string steps);
            JArray read = (JArray)JObject.Parse(steps)["macros_list"];
            // Delays are not steps of their own in the list read back: three steps return, and the
            // 30 ms delay comes back on the second step, the key up.
            Assert.Equal(new[] { 0x04, 0x04, 0x01 }, read.Select(s => (int)s["uUsagePageID"]));
            Assert.Equal(30, (int)read[1]["DelayTime"]);
        }
    }
}
