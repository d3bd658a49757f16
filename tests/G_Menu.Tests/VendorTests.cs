/*
 * Calls the vendor mouse code directly, with no host. It covers the GM210 controller's DPI path,
 * the macro byte conversion in BeiYingDataConverter in both directions, and the macro cleanup that
 * runs when a key gives up its macro. The cleanup test builds a ButtonSetting by hand with two
 * macros bound to two buttons. It then checks the remaining macro list, the rebuilt button values
 * and the macro data size.
 */
using System.Collections.Generic;
using System.Linq;
using BeiYingUSBLib.Data.Entities;
using GToolBase.Entity;
using GToolBase.Option.BeiYing;
using IxleRel;
using IxleRel.Data;
using IxleRel.Data.Entities;
using Xunit;

namespace G_Menu.Tests
{
    public class VendorTests
    {
        [Fact]
        public void GM210ControllerOpensTheListedMouseAndTheCurrentDPIIsReadBack()
        {
            GM210Controller controller = new GM210Controller();
            Assert.True(controller.Init());

            // CurDPI 2 is read back from the DLL as gear 3.
            controller.SetDPI(new MelviBexDPI { CurDPI = 2 });

            Assert.True(Utils.ResultHandle(DllWrapper.Device_Get_Current_CPI_Gear(out uint gear)));
            Assert.Equal(3u, gear);
        }

        [Fact]
        public void ABeiYingMacroIsReadBackAsItIsWritten()
        {
            MacroList written = new MacroList
            {
                macros_list = new List<MacroInfo>
                {
                    new MacroInfo { MacroEquipment = MacroEquipment.KeyBoard, MacroAction = MacroAction.Dowm, uUsagePageID = 4, DelayTime = 300 },
                    new MacroInfo { MacroEquipment = MacroEquipment.Mouse, MacroAction = MacroAction.Up, uUsagePageID = 1, DelayTime = 300 },
                }
            };

            // The written list goes to bytes and is parsed back as MACRO button data, and only
            // equipment, action and usage are compared element by element.
            List<MacroInfo> read = BeiYingDataConverter.GetMacroList((int)BeiYingButtonDataType.MACRO, BeiYingDataConverter.ConvertMacroListToBytes(written)).macros_list;

            Assert.Equal(written.macros_list.Select(m => (m.MacroEquipment, m.MacroAction, m.uUsagePageID)), read.Select(m => (m.MacroEquipment, m.MacroAction, m.uUsagePageID)));
            // each action is stored with the delay that follows it
            Assert.Equal(300, read[0].DelayTime);
        }

        [Fact]
        public void CleaningTheMacrosOfAKeyDropsItsUnusedMacroAndRepointsTheOthers()
        {
            ButtonSetting setting = new ButtonSetting();
            setting.macroDatas.Add(new MacroData { MacroName = "a", Content = new List<byte> { 0xFD, 1, 0xFC, 0 } });
            setting.macroDatas.Add(new MacroData { MacroName = "b", Content = new List<byte> { 0xFD, 2, 0xFC, 0 } });
            // Button 0 points at macro 0 (a) and button 3 at macro 1 (b).
            setting.buttonValues[0] = Utils.GenerateMacroButtonValue(0, setting.macroDatas);
            setting.buttonValues[3] = Utils.GenerateMacroButtonValue(1, setting.macroDatas);

            // Cleaning button 0 drops macro a, which no other button uses. Macro b shifts to index
            // 0, so button 3's MacroIndex and data2 must match a value generated for index 0, and
            // button 0 goes back to its default data1.
            Utils.CleanMacroData(setting, 0);

            Assert.Equal("b", Assert.Single(setting.macroDatas).MacroName);
            Assert.Equal(0, setting.buttonValues[3].MacroIndex);
            Assert.Equal(Utils.GenerateMacroButtonValue(0, setting.macroDatas).data2, setting.buttonValues[3].data2);
            Assert.Equal(DeviceData.GetDefaultButtonData()[0].data1, setting.buttonValues[0].data1);
            // The size left is that of the single remaining macro.
            Assert.Equal(20, Utils.GetCurMacroDataSize(setting));
        }
    }
}
