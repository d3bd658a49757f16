/*
 * Describes a mouse's USB identity and the packed byte layouts of its per-profile settings and
 * button assignments, and builds default values for them with additive checksums. It also talks to
 * the device over HID feature reports. Every write goes through SpecialSetFeatureCmd, which sends
 * a command report and then polls the process-state report until the device answers with a nonzero
 * byte or the attempts run out. Input reports are hooked up by fnUSBEventIni and filtered by
 * report ID and length. A state report fills the device's CPI table once, then refreshes the
 * current report rate, DPI slot and light mode in both the live data and the profile copy it
 * names. ProfileDataToDeviceParameter has to run before settings are written, so that the
 * DPI-shift and repeat-click bitmasks match the current button assignments.
 */
using CToolClassLib.CCriticalSyncLib;
using System;
using System.Runtime.InteropServices;
using USBHIDControl;
using static USBHIDControl.WindowsUSBAPI;
using CToolClassLib.StructDeal;
using Zenas.ClassLib;
using System.Drawing;
using Gtool.Entity;
using GTool.Core;
using CSystemLib;
using GtoolBase;
using GtoolBase.GTool.Dev;
using GToolBase.Entity;
using GToolBase.Option;
using GToolBase.Option.KMB;
using GToolBase.Option.Maco;
using DraraNo.GTool.Main.KeyBoard;
using System.ComponentModel;

namespace DraraNo.GTool.Dev
{
    /// <summary>
    /// Device class whose data object is a DeviceAZ7_T. usbHID_DataReceived reaches that object
    /// through base.DeviceData and edits its parameterNvr.set directly.
    /// </summary>
    public class CDevice10AZ7Info : SensitiveDevice<CDevice10AZ7Info.DeviceAZ7_T>
    {
        /// <summary>
        /// 单回报模式
        /// </summary>
        public readonly int iDelayNormal = 22;    
        /// <summary>
        /// The vendor ID, product ID, usage page and usage below are handed to the base constructor
        /// to pick out this device's HID interface.
        /// </summary>
        public const int USB_VID = 0x3938;
        public const int USB_PID = 0x1179;
        public const int USB_USAGE_PAGE = 0xFF19;
        public const int USB_USAGE = 0xFF19;
        /// <summary>
        /// usbHID_DataReceived drops any input report whose ID is not this one or whose buffer is
        /// not exactly USB_INPUT_LENGTH bytes long.
        /// </summary>
        public const byte USB_REP_ID = 0x04;
        public const byte USB_INPUT_LENGTH = 63; // Packet Size = 63;
        /// <summary>支持的固件版本范围 min</summary>
        public const ushort SUPPORT_FW_MIN_VER = 0x200;
        /// <summary>支持的固件版本范围 max</summary>
        public const ushort SUPPORT_FW_MAX_VER = 0x199;
        /// <summary>
        /// Starting value for the sum in CalcChecksum, so all-zero data still gives 0x4AB3 rather
        /// than 0.
        /// </summary>
        public const ushort DEVICE_CHECKSM_INIT_VAL = 0x4AB3;
        public const ushort PROFILE_CHECKSUM_INIT_VALUE = 0x4AB1;
        /// <summary>
        /// Payload room per report is the HID capability report length minus five bytes; for
        /// example, a 69-byte input report leaves 64 data bytes.
        /// </summary>
        public ushort USB_INPUT_DATA_LENGTH => (ushort)(hIDP_CAPS.InputReportByteLength - 5);
        public ushort USB_OUTPUT_DATA_LENGTH => (ushort)(hIDP_CAPS.OutputReportByteLength - 5);
        
        #region YUsingPhoInfo

        /// <summary>
        /// The first byte of a filtered input report selects its handling: 0x00 and 0x40 are
        /// ignored, and 0x01 carries device state.
        /// </summary>
        public const byte USB_VENDOR_CMD_NONE = 0x00;
        public const byte USB_VENDOR_CMD_STATE = 0x01;

        /// <summary>當開始傳送畫面的時候，先傳送數據長度.</summary>
        public const byte USB_VENDOR_CMD_UPDATE_START = 0x02;
        /// <summary>
        /// 最後一個 Packt 的話給 Device 啟用...。
        /// </summary>
        public const byte USB_VENDOR_CMD_UPDATE_END = 0x07;
        #endregion
        #region YUsingFMDInfo
        /// <summary>
        /// SpecialSetFeatureCmd reads this report after each write, and a nonzero first byte counts
        /// as the device confirming the write.
        /// </summary>
        public const byte USB_VENDOR_EEPROM_PROCESS_STATE = 0x40;
        public const byte USB_VENDOR_SET_EEPROM_READ = 0x41;
        /// <summary>
        /// Command for writing a single button assignment, sent with a TMain_SetEepromPacket. The
        /// command below it writes the whole TMain_ParameterNvrAll block.
        /// </summary>
        public const byte USB_VENDOR_RW_EEPROM_DATA = 0x42;
        public const byte USB_VENDOR_RW_NVR_ALL_DATA = 0x43;
        #endregion

        /// <summary>
        /// Number of DPI slots per profile. A state report's DPI index is accepted only if it is
        /// below this value.
        /// </summary>
        public const ushort MAIN_MOUSE_SENSOR_CPI_TOTAL_LEVEL = 6;
        /// <summary>
        /// Number of 16-bit CPI values that the first state report copies into deviceCpiValueTab.
        /// </summary>
        public const ushort MAIN_MOUSE_SENSOR_SUPPORT_CPI_TOTAL_LEVEL = 9;

          /// <summary>
          /// Light speed is stored inverted against this maximum, so a raw value of 3 reads back as
          /// speed 0.
          /// </summary>
          public const ushort LIGHT_BRIGHTNESS_MAX_LEVEL = 3;
          public const ushort LIGHT_SPEED_MAX_LEVEL = 3;
        //lightRGB seting max vaule
        public const ushort LIGHT_COLOR_MAX_LEVEL = 255;

        /// <summary>
        /// Five profiles, eight buttons each. Macro data in a single EEPROM packet is at most 256
        /// bytes.
        /// </summary>
        public const int MAIN_PARAMETER_PROFILE_NUM = 5;
        public const int MAIN_PARAMETER_PROFILE_KEY_NUM = 8;
        public const int MAIN_PARAMETER_PROFILE_KEY_DATA_NUM = 125;
        public const int MAIN_PARAMETER_MACRO_ITEM_SIZE = 256;

        public const ushort LIGHT_COLOR2_SIZE = 2;

        /// <summary>
        /// LIGHT TEMP ENABLE PSW
        /// </summary>
        public const ushort LIGHT_TEMP_ENABLE_PSW = 0x3232;

        public const byte USB_VENDOR_S_CONFIG_TEMP_DATA = 0x20;
        public const byte USB_VENDOR_S_SYS_TICK_COUNT_ID = 0x3F;

        public const int APP_PROFILE_NUM = 5;
        public const int MAIN_PIN_KEY_ROW_NUM = 8;
        public const int MAIN_PIN_KEY_COL_NUM = 15;
        public const uint MAIN_PARAMETER_MAX_SIZE = 0x800;
        public const int MAIN_PIN_LED_RGB_COM_NUM = 8;
        public const int MAIN_PIN_LED_RGB_SEG_NUM = 15;
        public const int LEDRGB_SIZE_OF_ONE_SEG = 3;

        /// <summary>
        /// The EEPROM regions are laid end to end. Config data starts at 0x10000 and spans 0x1000
        /// bytes, so user-mode data starts at 0x11000, and the 0x2000 config-plus-user size brings
        /// macro data to 0x12000.
        /// </summary>
        public const uint EEPROM_PAGE_SIZE = 0x100;
        public const uint EEPROM_MAX_SIZE = 0x80000;
        public const uint EEPROM_SECTOR_SIZE = 0x1000;
        public const uint EEPROM_BLOCK_SIZE = 0x10000;
        public const uint EEPROM_COMMON_DATA_SADDR = 0x0;
        public const uint EEPROM_COMMON_DATA_SIZE = 0x10000;
        public const uint EEPROM_CONFIG_DATA_SADDR = 0x10000;
        public const uint EEPROM_CONFIG_DATA_SIZE = 0x1000;
        public const uint EEPROM_USER_MODE_DATA_SADDR = 0x11000;
        public const uint EEPROM_USER_MODE_DATA_SIZE = 360;
        public const uint EEPROM_CONFIG_USER_DATA_SIZE = 0x2000;
        public const uint EEPROM_MACRO_DATA_SADDR = 0x12000;
        public const uint EEPROM_MACRO_DATA_SIZE = 0x1000;
        public const uint EEPROM_PROFILE_DATA_SIZE = 0x10000;

        /// <summary>
        /// Set by usbHID_DataReceived after it has copied the device's CPI table, so later state
        /// reports skip that copy.
        /// </summary>
        public bool deviceCpiValueTabValid = false;
        /// <summary>
        /// Nine-entry CPI table. These defaults hold until the first state report overwrites them
        /// with the device's own values.
        /// </summary>
        public readonly int[] deviceCpiValueTab = new int[] { 200, 400, 800, 1200, 1600, 2400, 3200, 4000, 5000 };

        /// <summary>
        /// Seven-entry table used by TMain_ParameterSetDpi for index-style levels and returned by
        /// GetGear.
        /// </summary>
        public static readonly int[] _deviceCpiValueTab = new int[] { 200, 400, 800, 1600, 2400, 3200, 5000};

        /// <summary>
        /// 各按鍵的預設功能
        /// </summary>
        public static CMainDefine.TMain_ParameterItem[] DefaultButton = new CMainDefine.TMain_ParameterItem[]
        {
            MacroRecordOper.GetDefaultMacro(MacroType.MouseLeft),
            MacroRecordOper.GetDefaultMacro(MacroType.MouseRight),
            MacroRecordOper.GetDefaultMacro(MacroType.MouseMiddle),
            MacroRecordOper.GetDefaultMacro(MacroType.DpiFixed),
            MacroRecordOper.GetDefaultMacro(MacroType.BrowserHome),
            MacroRecordOper.GetDefaultMacro(MacroType.DpiLoop),
            MacroRecordOper.GetDefaultMacro(MacroType.MouseForward),
            MacroRecordOper.GetDefaultMacro(MacroType.MouseBack)
        };

        #region New Gtool 定義
        /// <summary>
        /// An effect's ordinal is the value stored in the low seven bits of Tlight.mode. ZZ_LastOne
        /// only marks the end of the list.
        /// </summary>
        public enum AZ7_EFFECT
        {
            /// <summary>
            /// 全亮
            /// </summary>
            [Description("全亮")]
            LIGHT_EFFECT_FullLight,
            /// <summary>
            /// 呼吸灯
            /// </summary>
            [Description("呼吸灯")]
            LIGHT_EFFECT_BreathCycle,
            /// <summary>
            /// 闪烁
            /// </summary>
            [Description("闪烁")]
            LIGHT_EFFECT_Blink,
            /// <summary>
            /// 流光
            /// </summary>
            [Description("流光")]
            LIGHT_EFFECT_modeWaveColorVertical,
            /// <summary>
            /// DPI
            /// </summary>
            [Description("DPI")]
            LIGHT_EFFECT_DPI,
            /// <summary>Z:Last one.</summary>
            [UnbindEnumExtendedAttribute]
            ZZ_LastOne
        }
        /// <summary>
        /// Button positions in a profile, in the same order as DefaultButton and
        /// TMain_Parameter.button.
        /// </summary>
        public enum EnumMouseIndex
        {
            /// <summary>左鍵正常用途.</summary>
            [Description("左键")]
            ButtonTable_msBtnL,
            /// <summary>右鍵正常用途.</summary>
            [Description("右键")]
            ButtonTable_msBtnR,
            /// <summary>中鍵正常用途.</summary>
            [Description("中键")]
            ButtonTable_msBtnM,
            /// <summary>(特定DPI)前側鍵正常用途.</summary>
            [Description("特定DPI")]
            ButtonTable_msBtn5,
            /// <summary>(浏览器主画面)後側鍵正常用途.</summary>
            [Description("浏览器主画面")]
            ButtonTable_msBtn4,
            /// <summary>DIP切換模式(巡回模式、固定模式).0x85</summary>
            [Description("DPI循环")]
            ButtonTable_userBtnDpiCycle,
            /// <summary>連擊功能按鈕.0x0a</summary>
            [Description("前进")]
            ButtonTable_userBtnMacroGroup,
            /// <summary>DPI輕按功能按鈕.0x88</summary>
            [Description("后退")]
            ButtonTable_userBtnDpiShift,
        }
        /// <summary>
        /// Device AZ7 藍燈情景模式
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Tlight
        {
            /// <summary>燈模式.</summary>
            public byte mode;
            /// <summary>LED light speed.</summary>
            public byte speed;
            /// <summary>LED light brightness.</summary>
            public byte brightness;
            /// <summary>LED light direction.</summary>
            [MarshalAs(UnmanagedType.I1)]
            public bool bool_direction;

            /// <summary>
            /// Before C# 10 a struct cannot declare a parameterless constructor, so the flag only
            /// selects this constructor. The defaults are breathing mode, raw speed 3 (read back as
            /// 0), brightness 3 and direction true.
            /// </summary>
            public Tlight(bool bCreate)
            {
                mode = (byte)AZ7_EFFECT.LIGHT_EFFECT_BreathCycle;
                speed = 3;
                brightness = 3;
                bool_direction = true;
            }
            /// <summary>
            /// Bit 7 of mode is the RGB flag and bits 0 to 6 hold the effect, so this strips the
            /// flag.
            /// </summary>
            public byte fnGet_mode()
            {
                return (byte)(mode & 0x7F);
            }
            /// <summary>
            /// Replaces only the effect bits and keeps the RGB flag. For example, mode 0x81 set to
            /// 2 becomes 0x82.
            /// </summary>
            public void fnSet_mode(byte b)
            {
                b &= 0x7F;
                mode &= 0x80;
                mode |= b;
            }
            /// <summary>
            /// The RGB flag is bit 7 of the same mode byte. Setting or clearing it leaves the
            /// effect bits unchanged.
            /// </summary>
            public bool fnGet_rgbMode()
            {
                if ((mode & 0x80) == 0)
                    return false;
                return true;
            }
            public void fnSet_rgbMode(bool b)
            {
                if (b)
                    mode |= 0x80;
                else
                    mode &= 0x7F;
            }
            /// <summary>
            /// Reads speed back as the maximum minus the stored value. For example, a stored 1
            /// reads as 2.
            /// </summary>
            public int fnGet_speed() { return CDevice10AZ7Info.LIGHT_SPEED_MAX_LEVEL - speed; }
            /// <summary>
            /// Stores 3 minus the given value, the inverse of fnGet_speed, so speed 2 is stored as
            /// 1.
            /// </summary>
            public void fnSet_speed(int iValue)
            {
                speed = (byte)(CDevice10AZ7Info.LIGHT_BRIGHTNESS_MAX_LEVEL - iValue);
            }
            public int fnGet_brightness() { return brightness; }
            /// <summary>
            /// Brightness is stored as given, with no inversion, and is cut to a byte.
            /// </summary>
            public void fnSet_brightness(int iValue) { brightness = (byte)iValue; }
        }

        /// <summary>
        /// DPI 按鍵
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMain_ParameterSetDpi
        {
            /// <summary>開啟鍵能.</summary>
            [MarshalAs(UnmanagedType.I1)]
            public bool bool_enabled;
            /// <summary>DPI LEVEL.</summary>
            public byte level;
            /// <summary>
            /// DPI LED 的 RGB 顏色
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] rgb;

            [MarshalAs(UnmanagedType.I1)]
            public bool bool_smartDpi;
            /// <summary>
            /// Slot i gets level i + 2, an index into _deviceCpiValueTab, so slot 0 reads as 800
            /// and slot 4 as 5000. Slot colours run red, orange, blue, green, magenta, yellow, and
            /// any other index gets red.
            /// </summary>
            public TMain_ParameterSetDpi(int iIdex)
            {
                bool_enabled = true;
                level = (iIdex + 2).ToByte();
                switch (iIdex)
                {
                    case 0: rgb = new byte[3] { 0xff, 0x00, 0x00 }; break;
                    case 1: rgb = new byte[3] { 0xff, 0x7f, 0x00 }; break;
                    case 2: rgb = new byte[3] { 0x00, 0x00, 0xff }; break;
                    case 3: rgb = new byte[3] { 0x00, 0xff, 0x00 }; break;
                    case 4: rgb = new byte[3] { 0xff, 0x00, 0xff }; break;
                    case 5: rgb = new byte[3] { 0xff, 0xff, 0x00 }; break;
                    default: rgb = new byte[3] { 0xff, 0x00, 0x00 }; break;
                }
                bool_smartDpi = false;

            }
            /// <summary>
            /// Returns the shared static table itself, so a caller that changes an entry changes it
            /// for every slot.
            /// </summary>
            public int[] GetGear()
            {
                return _deviceCpiValueTab;
            }
            /// <summary>
            /// 取得 DPI Level
            /// </summary>
            /// <returns></returns>
            public int fnGetLevel()
            {
                // A level of 128 or more is an absolute CPI in hundreds; for example, 144 gives 16
                // × 100 = 1600. A lower level indexes _deviceCpiValueTab, and an index past its
                // end falls back to 1600.
                if (level >= 128)
                {
                    if (level >= 2)
                        return (level - 128) * 100;
                    else
                        return 200;
                }
                else
                {
                    if (level < _deviceCpiValueTab.Length)
                        return _deviceCpiValueTab[level];
                    else
                        return 1600;
                }
            }
            /// <summary>
            /// 設定 DPI 的 Level.
            /// </summary>
            /// <param name="levelTmp"></param>
            public void fnSetLevel(int levelTmp)
            {
                // Always writes the absolute form, 128 plus hundreds, so 1600 becomes 144. Integer
                // division drops the remainder, so 1650 also becomes 144.
                level = (128 + levelTmp / 100).ToByte();
            }
        }

        /// <summary>
        /// II34 軸心設定。
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Taxis
        {
            /// <summary>y軸心反向.</summary>
            public byte enabled;
            public byte x;
            /// <summary>配合使用軸心方向.</summary>
            public byte y;

            /// <summary>
            /// Default axis settings: inversion off and both values 10.
            /// </summary>
            public Taxis(bool bCreate)
            {
                enabled = 0;
                x = 10;
                y = 10;
            }
        }
        [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Tlight2
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] rgb;

            /// <summary>
            /// Two RGB triplets, both red by default. fnGet_rgb and fnSet_rgb address entries as
            /// row × 3 + column.
            /// </summary>
            public Tlight2(bool bCreate)
            {
                rgb = new byte[6];
                rgb[0] = 0xff;
                rgb[1] = 0x00;
                rgb[2] = 0x00;
                rgb[3] = 0xff;
                rgb[4] = 0x00;
                rgb[5] = 0x00;
            }
            /// <summary>
            /// Row 0 or 1 selects the triplet and column 0 to 2 selects the channel. For example,
            /// row 1, column 2 is index 5.
            /// </summary>
            public byte fnGet_rgb(int iRow, int iCol)
            {
                return this.rgb[iRow * 3 + iCol];
            }
            public void fnSet_rgb(int iRow, int iCol, byte bValue)
            {
                this.rgb[iRow * 3 + iCol] = bValue;
            }
        }

        /// <summary>
        /// Pack = 1 and the fixed array sizes leave no padding, so the field order here is the byte
        /// order sent to the device.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMain_ParameterSet
        {

            public byte reportRateTime;
            /// <summary>現在的灵敏度设备.</summary>
            public byte mouseCpi;
            public Tlight tlight;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public TMain_ParameterSetDpi[] dpi;
            public Taxis taxis;
            /// <summary>左右鍵連打操作標誌.</summary>
            public ushort smartKeyBits;
            public byte smartKeyTime;
            /// <summary>DPI 輕切操作標誌.</summary>
            public ushort dpiShiftBits;
            /// <summary>側照燈.</summary>
            public Tlight2 tlight2;
            /// <summary>左撇子的模式設定.</summary>
            public byte leftHandMode;

            /// <summary>
            /// Defaults: report-rate code 1, active DPI slot 1, repeat-click time 20, and no
            /// repeat-click buttons. dpiShiftBits 0x08 sets bit 3, which
            /// ProfileDataToDeviceParameter maps to button 3, the DpiFixed entry in DefaultButton.
            /// </summary>
            public TMain_ParameterSet(bool bCreate)
            {
                reportRateTime = (byte)1;
                mouseCpi = (byte)1;
                tlight = new Tlight(true);
                dpi = new TMain_ParameterSetDpi[6];
                for (int i = 0; i < dpi.Length; i++)
                    dpi[i] = new TMain_ParameterSetDpi(i);
                dpi[0].rgb[0] = 0xff;
                dpi[0].rgb[1] = 0x00;
                dpi[0].rgb[2] = 0x00;
                dpi[1].rgb[0] = 0xff;
                dpi[1].rgb[1] = 0x7f;
                dpi[1].rgb[2] = 0x00;
                dpi[2].rgb[0] = 0x00;
                dpi[2].rgb[1] = 0x00;
                dpi[2].rgb[2] = 0xff;
                dpi[3].rgb[0] = 0x00;
                dpi[3].rgb[1] = 0xff;
                dpi[3].rgb[2] = 0x00;
                dpi[4].rgb[0] = 0xff;
                dpi[4].rgb[1] = 0x00;
                dpi[4].rgb[2] = 0xff;
                dpi[5].rgb[0] = 0xff;
                dpi[5].rgb[1] = 0xff;
                dpi[5].rgb[2] = 0x00;
                taxis = new Taxis(true);
                smartKeyBits = (byte)0;
                smartKeyTime = (byte)20;
                dpiShiftBits = (byte)0x08;
                tlight2 = new Tlight2(true);
                leftHandMode = (byte)0;
            }
        }

        [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMain_ParameterNvr
        {
            public TMain_ParameterSet set;
            public ushort checksum;

            /// <summary>
            /// The checksum covers the bytes of set: the Nvr size minus its own two-byte checksum
            /// is exactly the size of set.
            /// </summary>
            public TMain_ParameterNvr(bool bCreate)
            {
                set = new TMain_ParameterSet(true); ;
                checksum = CalcChecksum(set, Marshal.SizeOf(typeof(TMain_ParameterNvr)) - 2);
            }
        }

        /// <summary>
        /// The whole block written by WriteParameter(TMain_ParameterNvrAll): a profile index, its
        /// companion byte, and five profiles, each followed by its checksum.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMain_ParameterNvrAll
        {
            /// <summary>現在變更到哪個 Profile.</summary>
            public byte profileIdx;
            /// <summary>現在變更到哪個 Profile xor 0xFF.</summary>
            public byte profileIdxInv;
            /// <summary>
            /// TMain_ParameterNvr 資料存至导函人裝置資料
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public TMain_ParameterNvr[] data;

            /// <summary>
            /// Both index bytes start at 0, and every profile gets the TMain_ParameterNvr defaults
            /// and checksum.
            /// </summary>
            public TMain_ParameterNvrAll(bool bCreate)
            {
                profileIdx = 0;
                profileIdxInv = 0;
                data = new TMain_ParameterNvr[MAIN_PARAMETER_PROFILE_NUM];
                for (int i = 0; i < data.Length; i++)
                    data[i] = new TMain_ParameterNvr(true);
            }
        }

        [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMain_Parameter
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public CDeviceKMBInfo.TMain_ProfileItem[] button;

            /// <summary>
            /// Fills each button with a clone of its DefaultButton entry. The checksum sums every
            /// byte of the profile item before its trailing two-byte checksum.
            /// </summary>
            public TMain_Parameter(bool bCreate)
            {
                button = new CDeviceKMBInfo.TMain_ProfileItem[CDevice10AZ7Info.MAIN_PARAMETER_PROFILE_KEY_NUM];
                for (int i = 0; i < DefaultButton.Length; i++)
                {
                    button[i].item = DefaultButton[i].ToCloning();
                    button[i].checksum = CalcChecksum(button[i], Marshal.SizeOf(button[i].GetType()) - 2);
                }
            }
        }
        /// <summary>
        /// Working data for the base device, holding one profile's button table and one profile's
        /// settings. usbHID_DataReceived updates parameterNvr.set from state reports.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class DeviceAZ7_T
        {
            public TMain_Parameter parameter;
            public TMain_ParameterNvr parameterNvr;

            /// <summary>
            /// Replaces the button table built by TMain_Parameter with a new array holding the
            /// DefaultButton entries and their checksums. It then rebuilds the six DPI slots with
            /// their default levels and colours.
            /// </summary>
            public DeviceAZ7_T(bool bCreate)
            {
                parameter = new TMain_Parameter(true);
                parameter.button = new CDeviceKMBInfo.TMain_ProfileItem[8];
                for (int i = 0; i < DefaultButton.Length; i++)
                {
                    parameter.button[i].item = DefaultButton[i];
                    parameter.button[i].checksum = CalcChecksum(parameter.button[i], Marshal.SizeOf(parameter.button[i].GetType()) - 2);
                }
                parameterNvr = new TMain_ParameterNvr(true);
                parameterNvr.set.dpi = new TMain_ParameterSetDpi[6];
                for (int i = 0; i < parameterNvr.set.dpi.Length; i++)
                    parameterNvr.set.dpi[i] = new TMain_ParameterSetDpi(i);
            }
        }

        // 暫時用不上。
        /// <summary>
        /// EEPROM上的Customized 數據
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TApp_SetupData
        {
            /// <summary>一般模式：滑鼠移动速度</summary>            
            public int mouseSpeed;
            /// <summary>一般模式：滑鼠精度启用状态</summary>
            public bool mouseEnhance;
            /// <summary>一般模式：滑鼠双击速度</summary>
            public int mouseDbClickTime;
            /// <summary>一般模式：滑鼠滚轮速度</summary>
            public int mouseWheelLine;
            /// <summary>一般模式：滑鼠滚轮速度方式</summary>
            public bool mouseWheelLinePage;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public TApp_SetupDpiItem[] modeColor;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public TApp_SetupDpiItem[] light2Color;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public int[] cpiVal;
            public TApp_SetupData(bool bNew)
            {
                mouseSpeed = 10;
                mouseEnhance = false;
                mouseDbClickTime = 550;
                mouseWheelLine = 3;
                mouseWheelLinePage = false;
                modeColor = new TApp_SetupDpiItem[6];
                light2Color = new TApp_SetupDpiItem[2];
                cpiVal = new int[6];
            }
        }

        /// <summary>
        /// Payload for a single button write: a profile index byte and a button index byte, then up
        /// to 256 data bytes.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMain_SetEepromPacket
        {
            public TMain_SetEepromParameter param;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = CDevice10AZ7Info.MAIN_PARAMETER_MACRO_ITEM_SIZE)]
            public byte[] data;

            public TMain_SetEepromPacket(bool bCreate)
            {
                param = new TMain_SetEepromParameter();
                data = new byte[MAIN_PARAMETER_MACRO_ITEM_SIZE];
            }
        }
        [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TApp_SetupDpiItem
        {
            public bool customColorEnabled;
            public Color customColor;//custom color
            public byte stdColorIdx;
        }
        /// <summary>
        /// light temperature cal
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Tcal
        {
            public byte bMinSqRun;
            public byte bPixelThd;
        }
        #endregion
        
        [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMain_SetEepromParameter
        {
            public byte profileIdx;
            public byte btnIdx;
        }

        /// <summary>
        /// Passes this device's USB identity to the base class.
        /// </summary>
        public CDevice10AZ7Info() : base(GtoolBase.DevUSBEvent.Device_E.AZ7, USB_VID, USB_PID, USB_USAGE_PAGE, USB_USAGE, true) { }
        /// <summary>
        /// Holds the five profiles plus the index bytes. parameterNvrDevice is the same array, not
        /// a copy, so the profile updates in usbHID_DataReceived are what WriteParameter sends from
        /// this object.
        /// </summary>
        public TMain_ParameterNvrAll parameterNvrDeviceAll = new TMain_ParameterNvrAll(true);
        public TMain_ParameterNvr[] parameterNvrDevice => parameterNvrDeviceAll.data;
        /// <summary>
        /// Button tables for the five profiles, each starting from the DefaultButton assignments.
        /// </summary>
        public TMain_Parameter[] parameterDevice = new TMain_Parameter[MAIN_PARAMETER_PROFILE_NUM]
        {
            new TMain_Parameter(true),
            new TMain_Parameter(true),
            new TMain_Parameter(true),
            new TMain_Parameter(true),
            new TMain_Parameter(true)
        };
        /// <summary>
        /// Serializes the struct and adds its first size bytes into a ushort that starts at 0x4AB3
        /// and wraps at 65536. For example, bytes 01 02 with size 2 give 0x4AB6. The do-while reads
        /// a byte before it tests, so size must be at least 1 and no more than the serialized
        /// length.
        /// </summary>
        public static ushort CalcChecksum(object structObj, int size)
        {
            byte[] p = structObj.StructToBytes();
            var checksum = DEVICE_CHECKSM_INIT_VAL;
            int i = 0;
            do checksum += p[i++]; while (--size != 0);
            return checksum;
        }

        /// <summary>
        /// Sends the host tick count as a feature report, passing 0 as the length argument.
        /// </summary>
        public override void SysTickCountToDevice()
        {
            byte[] tickCount = BitConverter.GetBytes(CSystemLib.Kernel32.Tick.CTick.GetTickCount());
            var report = new Report(USB_VENDOR_S_SYS_TICK_COUNT_ID, tickCount);
            WindowsUSBAPI.HidD_SetFeatureReport(G_HidDeviceObject, ref report, 0);
        }
        /// <summary>
        /// 用來做 ProfileData CheckSum 資料 設定一個 Bit 有設定該功能
        /// </summary>
        public void ProfileDataToDeviceParameter(ref DeviceAZ7_T Device)
        {
            // Each pass shifts the mask right and sets bit 7 for a match, so after eight passes
            // button i ends up in bit i. For example, matches on buttons 3 and 5 give 0x28.
            ushort bits = 0; // 儲存設定欄位的資訊
            for (int i = 0; i < CDevice10AZ7Info.MAIN_PARAMETER_PROFILE_KEY_NUM; i++)
            {
                bits >>= 1;//每個 Bit 代表一個按鈕狀態。
                if ((ushort)Device.parameter.button[i].item.strIdx == 0xad)
                    bits |= (ushort)0x80;
            }
            Device.parameterNvr.set.dpiShiftBits = bits; // 這個是告訴那個按鈕跟 DPI 有關

            // The same bit walk is repeated for strIdx 0x4E to build the repeat-click mask.
            bits = 0; // 儲存設定欄位的資訊
            for (int i = 0; i < CDevice10AZ7Info.MAIN_PARAMETER_PROFILE_KEY_NUM; i++)
            {
                bits >>= 1;//每個 Bit 代表一個按鈕狀態。
                
                if ((ushort)Device.parameter.button[i].item.strIdx == 0x4E)
                    bits |= (ushort)0x80;
            }
            Device.parameterNvr.set.smartKeyBits = bits; // 這個是告訴那個按鈕跟 連點 有關
        }



        /// <summary>
        /// 寫入滑鼠保存參數。
        /// </summary>
        public bool WriteParameter(TMain_ParameterNvrAll dPtr)
        {
            byte[] pData = dPtr.StructToBytes();
            // Sends the whole five-profile block. The 5000 is the number of status polls allowed,
            // not a time.
            return SpecialSetFeatureCmd(USB_VENDOR_RW_NVR_ALL_DATA, pData, Marshal.SizeOf(dPtr), 5000);
        }
        /// <summary>
        /// 寫入裝置按鍵參數
        /// </summary>
        public bool WriteParameter(uint profileIdx, int btnIdx, CDeviceKMBInfo.TMain_ProfileItem dPtr)
        {
            // Builds the packet from the profile and button indexes. Both are cut to a byte, so
            // they must be below 256.
            TMain_SetEepromPacket packet = new TMain_SetEepromPacket(true);
            packet.param.profileIdx = (byte)profileIdx;
            packet.param.btnIdx = (byte)btnIdx;
            byte[] p = dPtr.StructToBytes();
            // The data array is replaced with one exactly the serialized size of a profile item,
            // filled from that item.
            packet.data = new byte[Marshal.SizeOf(typeof(CDeviceKMBInfo.TMain_ProfileItem))];
            Array.Copy(p, packet.data, Marshal.SizeOf(typeof(CDeviceKMBInfo.TMain_ProfileItem)));
            byte[] dPtrEx = packet.StructToBytes();
            return SpecialSetFeatureCmd(USB_VENDOR_RW_EEPROM_DATA, dPtrEx, Marshal.SizeOf(typeof(TMain_SetEepromPacket)));
        }
        /// <summary>
        /// Sends cmd as the report ID with dPtr as its data. Only if that send succeeds does it
        /// poll USB_VENDOR_EEPROM_PROCESS_STATE, up to tmo times with no delay between polls. It
        /// returns true only when a read succeeds with a nonzero first byte, and false if the send
        /// fails or the polls run out.
        /// </summary>
        public bool SpecialSetFeatureCmd(byte cmd, byte[] dPtr, int len, int tmo = 100)
        {
            bool res = false;
            Report report = new Report(cmd, dPtr);
            if (WindowsUSBAPI.HidD_SetFeatureReport(G_HidDeviceObject, ref report, len) == true)
            {
                var arrByte = new byte[1] { 0x00 };
                do
                {
                    Report rp = new Report(USB_VENDOR_EEPROM_PROCESS_STATE, arrByte);
                    // The reply's first byte is read through arrByte. A zero byte means the device
                    // has not finished, so the loop polls again.
                    if (WindowsUSBAPI.HidD_GetFeatureReport(G_HidDeviceObject, ref rp, arrByte.Length) == true && arrByte[0] != 0)
                    {
                        res = true;
                        break;
                    }
                } while ((tmo -= 1) > 0);
            }
            return res;
        }
        /// <summary>
        /// Must run before status reports can update DeviceData, because it attaches the input and
        /// removal handlers.
        /// </summary>
        public override void fnUSBEventIni()
        {
            DataReceived += new EventHandler(usbHID_DataReceived);
            DeviceRemoved += new EventHandler(usbHID_DeviceRemoved);
        }

        public void usbHID_DeviceRemoved(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles device input. Only state reports change data: they update the current report
        /// rate, DPI slot and light mode.
        /// </summary>
        public void usbHID_DataReceived(object sender, EventArgs e)
        {
            // filter out non-relevant or malformed Input reports

            Report report = (Report)(object)e;
            byte[] pData = report.reportBuff;
            // A length or report ID mismatch returns before any byte is read.
            if (report.reportID != USB_REP_ID || report.reportBuff.Length != USB_INPUT_LENGTH)
                return;

            // The state layout is: byte 0 is the command, byte 1 the report-rate code, byte 2 the
            // DPI slot, bytes 3 to 20 the CPI table, and byte 22 the profile index.
            byte bReportID = pData[0];
            byte bReportRate = pData[1];
            byte bDpi = pData[2];
            switch (bReportID)
            {
                case USB_VENDOR_CMD_NONE:
                    break;
                case USB_VENDOR_CMD_STATE:
                    // Byte 22 names the profile in parameterNvrDevice whose copy is updated below.
                    byte newIdx = pData[22];
                    {
                        if(!deviceCpiValueTabValid)
                        {//讀取硬體內部的cpi對應表.
                            // Reads nine 16-bit little-endian values from bytes 3 to 20. For
                            // example, bytes 0x90 0x01 at offset 3 give 400 for entry 0.
                            int offset = 3;
                            int cpi;
                            for (int n = 0; n < MAIN_MOUSE_SENSOR_SUPPORT_CPI_TOTAL_LEVEL; n++)
                            {
                                cpi = ((int)pData[offset+1]<<8 | (int)pData[offset]);
                                deviceCpiValueTab[n] = cpi;
                                offset+=2;
                            }
                            deviceCpiValueTabValid = true;
                        }

                        // Only the rate codes 1, 2, 4 and 8 are accepted. Any other value leaves
                        // the stored rate unchanged.
                        switch (bReportRate) // Report Rate
                        {
                            case 0x01:
                            case 0x02:
                            case 0x04:
                            case 0x08:
                                base.DeviceData.parameterNvr.set.reportRateTime = bReportRate;
                                break;
                        }
                        // A DPI slot of 6 or more is ignored. A valid slot is stored and also
                        // reported through EventOper.CurDPI.
                        if ((ushort)bDpi < MAIN_MOUSE_SENSOR_CPI_TOTAL_LEVEL)
                        {
                            base.DeviceData.parameterNvr.set.mouseCpi = bDpi;
                            EventOper.CurDPI(Device, bDpi);
                        }
                        // The slot the device says is active is marked enabled, even if the host
                        // had disabled it.
                        if(!base.DeviceData.parameterNvr.set.dpi[base.DeviceData.parameterNvr.set.mouseCpi].bool_enabled)
                        { 
                            base.DeviceData.parameterNvr.set.dpi[base.DeviceData.parameterNvr.set.mouseCpi].bool_enabled = true;
                        }
                        // Copies the live DPI slot, report rate and light mode into the profile
                        // named by byte 22, so a later full write carries them back to the device.
                        parameterNvrDevice[newIdx].set.mouseCpi = base.DeviceData.parameterNvr.set.mouseCpi;
                        parameterNvrDevice[newIdx].set.reportRateTime = base.DeviceData.parameterNvr.set.reportRateTime;
						parameterNvrDevice[newIdx].set.tlight.mode = base.DeviceData.parameterNvr.set.tlight.mode;
                    }
                    break;
                case USB_VENDOR_EEPROM_PROCESS_STATE:
                    break;
            }
        }
    }
}
