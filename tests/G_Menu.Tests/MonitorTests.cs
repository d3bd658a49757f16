/*
 * Drives a connected monitor through the DDC helper and the Windows display-setting wrappers, with
 * no hub host in between. The first test initialises the DDC layer with three DDC types and picks
 * the first listed display. It then writes VCP values and reads them back. DisPlayChange has to
 * run before SetValue and GetValue, because those calls take no display argument and act on the
 * display already chosen. The second test changes mode and orientation on DISPLAY1, reads the
 * current setting back, and ends by setting orientation to 0° again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CSDDCHelperAPILib;
using CSDDCHelperAPILib.VCPCodeCmd;
using CSDDCHelperLib;
using CSDDCHelperLib.Entity;
using CSystemLib.User32;
using CToolClassLib.Sys;
using Xunit;

namespace G_Menu.Tests
{
    public class MonitorTests
    {
        /// <summary>
        /// Device name of the first display output, checked against the DDC name map and passed as
        /// the target of every display-setting call.
        /// </summary>
        private const string Display = @"\\.\DISPLAY1";

        [Fact]
        public void TheMonitorIsFoundAndAVcpValueSetIsReadBack()
        {
            DDCHelAPIOper.DDCHelAPIIni(new List<CSDDCType> { CSDDCType.iMonitoring, CSDDCType.GamingOSD, CSDDCType.iManager }, true);

            string name = DDCHelAPIOper.G_aListDisplayName[0];
            Assert.Equal(Display, DDCHelperAPI.dicDisplayAndDeviceName[name]);
            Assert.Equal(2, DDCHelAPIOper.HDRList.Count); // a display each
            HDRInfo hdr = DDCHelAPIOper.HDRList[0];

            Assert.Equal(0, DDCHelAPIOper.DisPlayChange(name, true).err_code); // the first monitor, chosen by default
            Assert.True(DDCHelAPIOper.G_bSupportDDCCICommand);
            Assert.Equal(hdr.MonitorName, DDCHelAPIOper.DeviceLANRALIN_T.stMonitorEDIDInfo_T.sMonitorName);
            Assert.Contains(DDCHelAPIOper.SupportInfos, s => s.Name == nameof(StandardeVCPOpCode_E.OP_10_Luminance) && s.IsSupport);

            Assert.Equal(0, DDCHelperAttrOper.SetValue(StandardeVCPOpCode_E.OP_10_Luminance, 73).err_code);
            AttributeInfo luminance = DDCHelperAttrOper.GetValue(StandardeVCPOpCode_E.OP_10_Luminance);
            Assert.Equal(73, luminance.Value);
            Assert.Equal(100, luminance.MaxValue);

            // LowBlueMode is written through the eVCPOpCode_E overload but read back by its name
            // as a string, so the assertion holds only if both keys reach the same value.
            DDCHelperAttrOper.SetValue(eVCPOpCode_E.LowBlueMode, (int)LowBlueMode.Office);
            Assert.Equal((int)LowBlueMode.Office, DDCHelperAttrOper.GetValue(nameof(eVCPOpCode_E.LowBlueMode)).Value);
        }

        [Fact]
        public void AResolutionAndOrientationChosenFromTheListBecomeTheCurrentSetting()
        {
            List<string> settings = CWinSysDisplay.getAllDisplaySetting(Display);
            Assert.Contains("1920x1080@120Hz", settings);

            CWinSysDisplay.ChangeScreenDisplaySetting("1920x1080@120Hz", Display);
            CWinSysDisplay.setOrientation("90°", Display);
            CWinSysDisplay.getCurDisplaySetting(ref CWinSysDisplay.CCurDisplaySetting_c, Display);

            // Turning to 90° swaps width and height in the reported mode, so 1920x1080 becomes
            // 1080x1920 while the rate stays 120Hz, yet the active signal resolution at index 0 is
            // still reported unrotated.
            Assert.Equal("1080x1920@120Hz", CWinSysDisplay.CCurDisplaySetting_c.curResolutionDisplayFrequency);
            Assert.Equal("90°", CWinSysDisplay.CCurDisplaySetting_c.curOrientation);
            Assert.Equal("1920x1080", User32Helper.GetActiveSignalResolution(0));
            CWinSysDisplay.setOrientation("0°", Display);
        }
    }
}
