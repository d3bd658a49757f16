/*
 * Talks to one keyboard model through HID feature reports, and gives marshalled struct layouts,
 * packed to one byte, that mirror the keyboard's EEPROM blocks: lighting config, the user-mode
 * colour bitmap, per-key parameters, macros and hotkeys. GetDeviceInfo must run first, because it
 * fills usbVendorDeviceInfo_e, which later reads use for their lengths and which getCurFileIndex
 * checks before it touches EEPROM. Every EEPROM read, write and erase goes through
 * SpecialSetFeatureCmd. It sends a command report, then polls a state report until the keyboard
 * reports completion. ReadParameter and WriteParameter split transfers into chunks of at most
 * 0x800 bytes. Input reports that arrive through usbHID_DataReceived (hooked up by fnUSBEventIni)
 * reload the announced profile's config into parameterNvrDevice and DeviceData, and raise a
 * profile-change event only when the profile number changes.
 */
using GtoolBase.DevUSBEvent;
using GtoolBase.GTool.Dev;
using static GToolBase.Entity.JALBERIO.StractBase;
using GToolBase.Option;
using GToolBase.Option.Common.Extend;
using GToolBase.Option.JALBERIO.KMD;
using ILoggerLib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using USBHIDControl;
using DraraNo.GTool.Main.KeyBoard;
using Zenas.ClassLib;
using static USBHIDControl.WindowsUSBAPI;

namespace DraraNo.GTool.Dev
{
    /// <summary>
    /// The generic argument makes DeviceKMD_T the type of the base's DeviceData, whose parameterNvr
    /// member is compared and replaced below whenever the keyboard's config changes.
    /// </summary>
    public class CDevice10KMDInfo : KeyBoardExtend<CDevice10KMDInfo.DeviceKMD_T>
    {
        /// <summary>
        /// The base constructor uses the vendor ID, usage page and usage to pick the HID interface.
        /// 65305 is 0xFF19, inside the vendor-defined usage page range 0xFF00 to 0xFFFF of the HID
        /// standard.
        /// </summary>
        public const UInt16 USB_VID = 0x3938;
        public const Int32 USB_USAGE_PAGE = 65305;
        public const Int32 USB_USAGE = 65305;
        /// <summary>
        /// GetDeviceInfo sends this report ID through WriteUSBHID before it reads the device info
        /// feature report.
        /// </summary>
        public const byte USB_REP_ID = 9;
        public const byte USB_VENDOR_CMD_TEMP_UPDATE_START = 33;
        public const byte USB_VENDOR_CMD_TEMP_UPDATE_END = 34;
        public const byte USB_VENDOR_CMD_TEMP_UPDATE_RELOAD = 35;
        public const byte USB_VENDOR_S_SYS_TICK_COUNT_ID = 63;
        /// <summary>
        /// Report IDs 64 to 70 drive EEPROM access: 64 asks for a read, 66 and 68 carry long and
        /// short data blocks, 67 and 69 are the variants WriteParameter picks when nvr is true, and
        /// 70 erases a sector.
        /// </summary>
        public const byte USB_VENDOR_SET_EEPROM_READ = 64;
        public const byte USB_VENDOR_RW_EEPROM_DATA = 66;
        public const byte USB_VENDOR_RW_EEPROM_DATA_NVR = 67;
        public const byte USB_VENDOR_RW_EEPROM_SDATA = 68;
        public const byte USB_VENDOR_RW_EEPROM_SDATA_NVR = 69;
        public const byte USB_VENDOR_SET_EEPROM_ERASE_SECTOR = 70;
        public const byte USB_VENDOR_CMD_NONE = 0;
        public const byte USB_VENDOR_CMD_STATE = 1;
        public const byte USB_VENDOR_CMD_UPDATE_START = 2;
        /// <summary>
        /// These limits clamp the row, column, COM and SEG counts in GetDeviceInfo. 8 × 32 = 256 is
        /// exactly the size of ledRgbKeyboardTab_Report's buffer.
        /// </summary>
        public const Int32 LEDRGB_KEYBOARD_SUPPORT_MAX_ROW = 8;
        public const Int32 LEDRGB_KEYBOARD_SUPPORT_MAX_COL = 32;
        public const byte USB_VENDOR_CMD_UPDATE_END = 7;
        /// <summary>
        /// Report IDs passed to HidD_GetFeatureReport. 20 returns one TMain_ParameterNvr, and 22 is
        /// the one-byte state that SpecialSetFeatureCmd polls.
        /// </summary>
        public const Int32 USB_VENDOR_R_DEVICE_INFO_ID = 16;
        public const Int32 USB_VENDOR_R_LED_MATRIX_TABLE_ID = 17;
        public const Int32 USB_VENDOR_R_KEYBOARD_LED_MATRIX_ID = 18;
        public const Int32 USB_VENDOR_R_LED_DISPLAY_BUFF_ID = 19;
        public const Int32 USB_VENDOR_R_CONFIG_DATA_ID = 20;
        public const Int32 USB_VENDOR_R_USER_MODE_ALL_DATA_ID = 21;
        public const Int32 USB_VENDOR_R_LED_USER_MODE_SET_FEATURE_STATE_ID = 22;
        public const Int32 USB_VENDOR_RW_KB_TEST_MODE_ID = 23;
        public const Int32 USB_VENDOR_S_KB_TEST_MODE_STATE_LED_ID = 24;
        public const Int32 USB_VENDOR_RW_MACRO_DISABLE_MODE_ID = 25;
        public const Int32 USB_VENDOR_R_MACRO_IDX_TABLE_ID = 26;

        /// <summary>
        /// The buffer has exactly the marshalled size of TUsb_VendorDeviceInfo_T__0x10, so
        /// BytesToStruct in GetDeviceInfo fills one whole struct from it.
        /// </summary>
        public Report usbVendorDeviceInfo_Report = new Report(USB_VENDOR_R_DEVICE_INFO_ID, new byte[Marshal.SizeOf(typeof(GToolBase.Entity.JALBERIO.StractBase.TUsb_VendorDeviceInfo_T__0x10))]);
        /// <summary>
        /// 256 bytes hold the largest clamped table of 8 rows × 32 columns, one byte per key.
        /// </summary>
        public Report ledRgbKeyboardTab_Report = new Report(USB_VENDOR_R_KEYBOARD_LED_MATRIX_ID, new byte[256]);
        public Report keyboardMacroIdxTab_Report = new Report(USB_VENDOR_R_MACRO_IDX_TABLE_ID, new byte[256]);
        public const Int32 MACRO_NAME_SIZE = 15;

        /// <summary>
        /// APP_PROFILE_NUM sizes every per-profile array and bounds the profile number accepted in
        /// usbHID_DataReceived.
        /// </summary>
        public const Int32 MACRO_MAX_NUM = 200;
        public const Int32 APP_PROFILE_NUM = 5;
        /// <summary>
        /// Number of TMain_ProfileItem entries marshalled in TMain_Parameter.button.
        /// </summary>
        public const Int32 MAIN_PARAMETER_PROFILE_KEY_NUM = 104;
        public const UInt32 MAIN_PARAMETER_MAX_SIZE = 26624;
        public const Int32 LEDRGB_SIZE_OF_ONE_SEG = 3;
        public const Int32 MAIN_PARAMETER_MACRO_ITEM_SIZE = 256;
        public const byte MAIN_PARAMETER_TYPE_WINDOW = 0x7;
        public const byte STRING_IDX_KEY_DISABLED = 0x4D;
        public const Int32 MAIN_PIN_KEY_ROW_NUM = 8;
        public const Int32 MAIN_PIN_KEY_COL_NUM = 15;
        public const Int32 MAIN_PIN_LED_RGB_COM_NUM = 8;
        public const Int32 MAIN_PIN_LED_RGB_SEG_NUM = 15;
        /// <summary>
        /// The largest chunk of one EEPROM transfer is 0x800 = 2048 bytes. Chunks of 0x100 bytes or
        /// less use the short report IDs and a shorter report length.
        /// </summary>
        public const Int32 MAIN_HOST_RW_EEPROM_MAX_SIZE = 0x800;
        public const Int32 MAIN_HOST_RW_EEPROM_SHORT_SIZE = 0x100;

        /// <summary>
        /// EEPROM map. Each profile owns 0x10000 bytes, and its config block starts at
        /// EEPROM_CONFIG_DATA_SADDR plus profile × 0x10000, so profile 1's config is at 0x20000.
        /// The first byte at address 0 holds the active profile index. 0x80000 spans 8 such
        /// profile-sized regions.
        /// </summary>
        public const UInt32 EEPROM_PAGE_SIZE = 0x100;
        public const UInt32 EEPROM_MAX_SIZE = 0x80000;
        public const UInt32 EEPROM_SECTOR_SIZE = 0x1000;
        public const UInt32 EEPROM_BLOCK_SIZE = 0x10000;
        public const UInt32 EEPROM_COMMON_DATA_SADDR = 0x00000;
        public const UInt32 EEPROM_COMMON_DATA_SIZE = 0x10000;
        public const UInt32 EEPROM_CONFIG_DATA_SADDR = 0x10000;
        public const UInt32 EEPROM_CONFIG_DATA_SIZE = 0x1000;
        public const UInt32 EEPROM_USER_MODE_DATA_SADDR = 0x11000;
        /// <summary>
        /// 360 equals MAIN_PIN_LED_RGB_COM_NUM × MAIN_PIN_LED_RGB_SEG_NUM × LEDRGB_SIZE_OF_ONE_SEG
        /// = 8 × 15 × 3, and it sizes TEeprom_UserModeItem.colorBmp.
        /// </summary>
        public const UInt32 EEPROM_USER_MODE_DATA_SIZE = 360;
        public const UInt32 EEPROM_CONFIG_USER_DATA_SIZE = 0x2000;
        public const UInt32 EEPROM_MACRO_DATA_SADDR = 0x12000;
        public const UInt32 EEPROM_MACRO_DATA_SIZE = 0x7000;
        public const UInt32 EEPROM_PROFILE_DATA_SIZE = 0x10000;

        /// <summary>
        /// Bit flags kept in TEeprom_ConfigItem.winLockOption. DISABLE_MASK_BITS is 0x07, the three
        /// disable bits together, and bits 3 to 5 carry placeholder names only.
        /// </summary>
        [System.Flags]
        public enum EEPROM_WIN_LOCK_OPTION_E
        {
            EEPROM_WIN_LOCK_OPTION_DISABLE_SHIFT_TAB = (1 << 0),
            EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB = (1 << 1),
            EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4 = (1 << 2),
            NULL2 = (1 << 3),
            NULL3 = (1 << 4),
            NULL4 = (1 << 5),
            EEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD = (1 << 6),
            EEPROM_WIN_LOCK_OPTION_EXCHANGE_MACRO_KEY = (1 << 7),
            EEPROM_WIN_LOCK_OPTION_DISABLE_MASK_BITS =
             (EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_DISABLE_SHIFT_TAB |
              EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB |
              EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4)
        }

        //LED-RGB模式
        public enum KMD_EFFECT : int
        {
            /// <summary>
            /// Values are stored in TEeprom_ConfigItem.effect. Entries 0 to 11 each index one
            /// TEeprom_RgbModeItem in the config's mode array, and ELedRgb_modeTotal (12) is that
            /// array's length.
            /// </summary>
            LIGHT_EFFECT_FullLight = 0x00,   //常亮
            LIGHT_EFFECT_BreathCycle = 0x01,     //呼吸
            ELedRgb_modeFadeOut = 0x02,      //逐层熄灭，无
            [UnbindEnumExtended]
            ELedRgb_modeWaveColorVertical = 3,//波浪，无需求
            ELedRgb_modeRipple = 0x04,       //流光溢彩
            ELedRgb_modeCircle = 5,      //华丽转圈
            ELedRgb_modeRippleFadeInOut = 6,      //水波不兴，无
            LIGHT_EFFECT_Blink = 0x07,      //星光闪烁
            ELedRgb_modeWaveColor = 0x08,     //波浪
            ELedRgb_modeUserDefine = 0x09,      //用户自定义
            ELedRgb_modeConcentricCircles = 0x0A,      //同心圆扩散
            ELedRgb_modeWaveColorW = 11,    //模式7 宽波浪色彩
            [UnbindEnumExtended]
            ELedRgb_modeTotal = 12,
            [UnbindEnumExtended]
            ELedRgb_modePwrOn = 0xFF,
        };
        /// <summary>
        /// Keys that GetUserModeColorBmpIndex maps to positions in the user-mode colour bitmap.
        /// LEDRGB_LED_NONE maps to 0xFF.
        /// </summary>
        public enum userModeDefault : int
        {
            LEDRGB_LED_W = 0,
            LEDRGB_LED_A,           // 1
            LEDRGB_LED_S,           // 2
            LEDRGB_LED_D,           // 3
            LEDRGB_LED_UP,
            LEDRGB_LED_DOWN,
            LEDRGB_LED_LEFT,
            LEDRGB_LED_RIGHT,
            LEDRGB_LED_ESC,         // 8
            LEDRGB_LED_NONE,        // 9
        };
        /// <summary>
        /// 色彩模式
        /// v2.0.3 删除了循环切换，移到gtool界面上去
        /// </summary>
        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct TEeprom_RgbModeItem
        {
            /// <summary>
            /// With Pack = 1 and bools marshalled as one byte, one item takes 3 + 1 + 1 + 1 + 1 + 2
            /// = 9 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] colorTab;    //R G
            [MarshalAs(UnmanagedType.I1)]
            public bool colorMode; //相应色彩通灯光组合模式，0-颜色块 1-颜色块组合
            [MarshalAs(UnmanagedType.I1)]
            public bool direction; //灯光流动方向
            public byte speed; //速度
            public byte brightness; //亮度
            public UInt16 playTime; //入场、退场时分段灯光播放时间（单位 ms），只低通

            /// <summary>
            /// The argument is unused. Calling this constructor allocates colorTab, which a default
            /// struct leaves null, while marshalling expects an array of 3. Defaults are red, raw
            /// speed 1 and brightness 3.
            /// </summary>
            public TEeprom_RgbModeItem(bool bCreate)
            {
                colorTab = new byte[] { 0xFF, 0x00, 0x00 };
                colorMode = false;
                direction = false;
                speed = 1;
                brightness = 3;
                playTime = 0;
            }

            /// <summary>
            /// Valid indexes are 0 to 2. Any other index throws IndexOutOfRangeException.
            /// </summary>
            public byte get_colorTab(int iIdex)
            {
                return colorTab[iIdex];
            }

            public void set_colorTab(int iIdex, byte bColor)
            {
                colorTab[iIdex] = bColor;
            }

            public bool get_bool_colorMode()
            {
                return colorMode;
            }
            public void set_bool_colorMode(bool bSet)
            {
                colorMode = bSet;
            }

            public bool get_bool_direction()
            {
                return direction;
            }

            public void set_bool_direction(bool bValue)
            {
                direction = bValue;
            }

            /// <summary>
            /// Speed is stored inverted: the value returned is 2 minus the raw byte, so raw 0, 1, 2
            /// read as 2, 1, 0. set_speed applies the same formula, so a value that is set reads
            /// back unchanged.
            /// </summary>
            public byte get_speed()
            {
                return Zenas.ClassLib.ConvertExtender.ToByte(2 - speed);
            }

            public void set_speed(byte bValue)
            {
                speed = Zenas.ClassLib.ConvertExtender.ToByte(2 - bValue);
            }

            public byte get_brightness()
            {
                return brightness;
            }

            public void set_brightness(byte bValue)
            {
                brightness = bValue;
            }

            public UInt16 get_playTime()
            {
                return playTime;
            }
            public void set_playTime(UInt16 bValue)
            {
                playTime = bValue;
            }
        };
        //LED-RGB 设备数据
        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct TEeprom_ConfigItem
        {
            [MarshalAs(UnmanagedType.I1)]
            public bool blOn; //LED-RGB开关 未启用
            [MarshalAs(UnmanagedType.I1)]
            public bool winLock; //Win锁
            /// <summary>
            /// Bit field of EEPROM_WIN_LOCK_OPTION_E flags, read and changed through the get and
            /// set methods below.
            /// </summary>
            public byte winLockOption;//Win锁选项
            [MarshalAs(UnmanagedType.I1)]
            public bool bmpKeyboardMode;// 使用位图模式灯，用以表明是用彩色预览还是原键盘模式预览
            public byte reportTime;//回报率 8
            public byte effect;//灯效 4
            /// <summary>
            /// SizeConst must stay equal to KMD_EFFECT.ELedRgb_modeTotal, which the constructor
            /// uses to allocate this array. The whole item then marshals to 6 + 12 × 9 = 114 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public TEeprom_RgbModeItem[] mode;

            public TEeprom_ConfigItem(bool bCreate)
            {
                blOn = true;
                winLock = false;
                winLockOption = 0;
                bmpKeyboardMode = true;
                reportTime = 1;
                effect = 1;
                // Each slot is built with the bool constructor so that every colorTab is allocated
                // before marshalling.
                mode = new CDevice10KMDInfo.TEeprom_RgbModeItem[(int)CDevice10KMDInfo.KMD_EFFECT.ELedRgb_modeTotal];
                for (Int32 i = 0; i < mode.Length; i++)
                {
                    mode[i] = new CDevice10KMDInfo.TEeprom_RgbModeItem(true);
                }
            }

            public bool get_bool_blOn()
            {
                return blOn;
            }

            public void set_bool_blOn(bool bValue)
            {
                blOn = bValue;
            }

            public bool get_bool_winLock()
            {
                return winLock;
            }

            public void set_bool_winLock(bool bValue)
            {
                winLock = bValue;
            }

            /**
             * @brief 获取EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB位值
             */
            public bool getEEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB()
            {
                // The bit test keeps winLockOption's other flags untouched. The result is true
                // whenever bit 0x02 is set.
                if ((winLockOption & (byte)CDevice10KMDInfo.EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB) != 0)
                    return true;
                else
                    return false;
            }

            /**
             * @brief 设置EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB位值
             */
            public void setEEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB(bool bSet)
            {
                // ~ on a byte gives an int, so ~0x02 is -3. unchecked lets the constant cast to
                // the byte mask 0xFD, which clears only this bit.
                if (bSet) winLockOption |= (byte)CDevice10KMDInfo.EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB;
                else winLockOption &= unchecked((byte)~(byte)CDevice10KMDInfo.EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB);
            }

            /**
             * @brief 获取EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4位值
             */
            public bool getEEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4()
            {
                if ((winLockOption & (byte)CDevice10KMDInfo.EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4) != 0)
                    return true;
                else
                    return false;
            }

            /**
             * @brief 设置EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4位值
             */
            public void setEEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4(bool bSet)
            {
                // Same pattern for bit 0x04, with the clear mask 0xFB.
                if (bSet) winLockOption |= (byte)CDevice10KMDInfo.EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4;
                else winLockOption &= unchecked((byte)~(byte)CDevice10KMDInfo.EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4);
            }

            /**
             * @brief 获取EEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD位值
             */
            public bool getEEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD()
            {
                if ((winLockOption & (byte)CDevice10KMDInfo.EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD) != 0)
                    return true;
                else
                    return false;
            }

            /**
             * @brief 设置EEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD位值
             */
            public void setEEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD(bool bSet)
            {
                // Same pattern for bit 0x40, with the clear mask 0xBF.
                if (bSet)
                    winLockOption |= (byte)CDevice10KMDInfo.EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD;
                else
                    winLockOption &= unchecked((byte)~(byte)CDevice10KMDInfo.EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD);
            }

            public bool get_bool_bmpKeyboardMode()
            {
                return bmpKeyboardMode;
            }

            public void set_bool_bmpKeyboardMode(bool bValue)
            {
                bmpKeyboardMode = bValue;
            }
            /// <summary>
            /// Turns the raw byte into a rate: 1, 2, 4 and 8 give 1000 divided by the raw value,
            /// that is 1000, 500, 250 and 125. Raw 10, and any raw value not listed, give 0 from
            /// the initial value.
            /// </summary>
            public Int32 get_reportTime()
            {
                try
                {
                    Int32 reportTimeTmp = 0;
                    switch (reportTime)
                    {
                        case 10: reportTimeTmp = 0; break;
                        case 8: reportTimeTmp = 125; break;
                        case 4: reportTimeTmp = 250; break;
                        case 2: reportTimeTmp = 500; break;
                        case 1: reportTimeTmp = 1000; break;
                    }
                    return reportTimeTmp;
                }
                catch (Exception e)
                {
                    Zenas.ClassLib.ConsoleExtend.WriteLine(e.ToString());
                    if (CILogger.Logger != null)
                        CILogger.Logger.LogError(CUSBDevice.LOG_TAG, e.ToString());
                }
                return 0;
            }

            /// <summary>
            /// Inverse of get_reportTime. Any unlisted input, such as 300, stores 10, the same as
            /// 0, so get_reportTime then returns 0.
            /// </summary>
            public void set_reportTimeByte(Int32 reportTimeTmp)
            {
                try
                {
                    byte reportTimeByte;
                    switch (reportTimeTmp)
                    {
                        case 0: reportTimeByte = 10; break;
                        case 125: reportTimeByte = 8; break;
                        case 250: reportTimeByte = 4; break;
                        case 500: reportTimeByte = 2; break;
                        case 1000: reportTimeByte = 1; break;
                        default: reportTimeByte = 10; break;
                    }
                    reportTime = reportTimeByte;
                }
                catch (Exception e)
                {
                    Zenas.ClassLib.ConsoleExtend.WriteLine(e.ToString());
                    if (CILogger.Logger != null)
                        CILogger.Logger.LogError(CUSBDevice.LOG_TAG, e.ToString());
                }
            }

            /// <summary>
            /// The raw KMD_EFFECT value. It also serves as the index of that effect's entry in
            /// mode.
            /// </summary>
            public byte get_effect()
            {
                return effect;
            }
            public void set_effect(byte bSet)
            {
                effect = bSet;
            }
        };

        /// <summary>
        /// Wraps the config so that TMain_ParameterNvr marshals as the 114-byte config followed by
        /// its checksum.
        /// </summary>
        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct TMain_ParameterSet
        {
            public TEeprom_ConfigItem config;
            public TMain_ParameterSet(bool bCreate)
            {
                config = new CDevice10KMDInfo.TEeprom_ConfigItem(true);
            }
        };
        /// <summary>
        /// One profile's config block as stored at the profile's config address and returned by
        /// report ID 20. It marshals to 114 + 2 = 116 bytes.
        /// </summary>
        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct TMain_ParameterNvr
        {
            public TMain_ParameterSet set;
            public UInt16 checksum;
            public TMain_ParameterNvr(bool bCreate)
            {
                set = new CDevice10KMDInfo.TMain_ParameterSet(true);
                checksum = 0;
            }
        };

        /// <summary>
        /// Bits of Macro_T.bState. Only the low three bits carry meaning, and Empty1 to Empty5 name
        /// the rest.
        /// </summary>
        [Flags]
        public enum State_E
        {
            withDelay = 0x01,
            fixedDelay = 0x02,
            recordAfter = 0x04,
            Empty1 = 0x08,
            Empty2 = 0x10,
            Empty3 = 0x20,
            Empty4 = 0x40,
            Empty5 = 0x80,
        }

        //宏定义
        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct Macro_T
        {
            /// <summary>
            /// 16 sixteen-bit elements, MACRO_NAME_SIZE + 1.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MACRO_NAME_SIZE + 1)]
            public UInt16[] name;
            public byte repeatCnt;
            /*
             bit0: withDelay
             bit1: fixedDelay
             bit2: recordAfter
            */
            public byte bState;
            public Int32 fixedDelayTime;
            public byte withDelay() { return (byte)(this.bState & (byte)State_E.withDelay); }
            public byte fixedDelay() { return (byte)(this.bState & (byte)State_E.fixedDelay); }
            public byte recordAfter() { return (byte)(this.bState & (byte)State_E.recordAfter); }
            /// <summary>
            /// Three flag bytes that follow fixedDelayTime in the marshalled layout.
            /// </summary>
            public TMacroItemSelectParameter selParameter;
        };
        //热键
        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct HotKey_T
        {
            /// <summary>
            /// Shares offset 0 with Macro_T inside TMacroItemAppParameter, so an item's bytes are
            /// read as either a macro or a hotkey.
            /// </summary>
            public Boolean allDisable;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public bool[] modifyer;
        };

        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct TMain_ProfileItem
        {
            /// <summary>
            /// One key's parameter followed by its 16-bit checksum. The bool constructor starts
            /// from the button table's key-disabled entry.
            /// </summary>
            public CMainDefine.TMain_ParameterItem item;
            public UInt16 checksum;
            public TMain_ProfileItem(bool ini)
            {
                item = CButtonTable.getcButtonTable().ButtonTable_KeyDisable;
                checksum = 0;
            }
        };
        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct TMain_Parameter
        {
            /// <summary>
            /// SizeConst 104 must match the array length that the constructor allocates. The
            /// constructor leaves the elements at default values, not at TMain_ProfileItem(true).
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAIN_PARAMETER_PROFILE_KEY_NUM)]
            public TMain_ProfileItem[] button;
            public TMain_Parameter(bool bCreate)
            {
                button = new CDevice10KMDInfo.TMain_ProfileItem[MAIN_PARAMETER_PROFILE_KEY_NUM];
            }
        };

        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct TEeprom_UserModeItem
        {
            /// <summary>
            /// SizeConst must match the 360-byte allocation in the constructor, so the struct
            /// marshals to exactly EEPROM_USER_MODE_DATA_SIZE bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)EEPROM_USER_MODE_DATA_SIZE)]
            public byte[] colorBmp; //图片 G R
            public TEeprom_UserModeItem(bool bCreate)
            {
                colorBmp = new byte[(int)EEPROM_USER_MODE_DATA_SIZE];
            }
        }

        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct TMain_ParameterUserMode
        {
            /// <summary>
            /// The colour bitmap followed by a 16-bit checksum, 362 bytes in all.
            /// </summary>
            public TEeprom_UserModeItem mode;
            public UInt16 checksum;
            public TMain_ParameterUserMode(bool bCreate)
            {
                mode = new CDevice10KMDInfo.TEeprom_UserModeItem(true);
                checksum = 0;
            }
        }

        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct TApp_SetupData
        {
            /// <summary>
            /// The delay is stored in units of 3. The get multiplies by 3 and the set divides with
            /// integer truncation, so setting 10 stores 3 and reads back as 9.
            /// </summary>
            public UInt32 keyboardRepeatDelayTime;
            public UInt32 keyboardRepeatSpeed;

            public TApp_SetupData(bool bCreate)
            {
                keyboardRepeatDelayTime = 1;  //0   单位：3个按键扫描周期(1)
                keyboardRepeatSpeed = 0x1f;  // 速度变慢(0x1f)
            }

            public UInt32 get_keyboardRepeatDelayTime()
            {
                return (keyboardRepeatDelayTime * 3);
            }

            public void set_keyboardRepeatDelayTime(UInt32 keyboardRepeatDelayTimeTmp)
            {
                keyboardRepeatDelayTime = (keyboardRepeatDelayTimeTmp / 3);
            }
        }

        /// <summary>
        /// objectLockUSBDevice serialises getCurFileIndex's EEPROM reads. iDelayNormal is the delay
        /// passed to WriteUSBHID in GetDeviceInfo.
        /// </summary>
        public readonly Color UserModeDefaultColor = Color.Red;
        public readonly object objectLockUSBDevice = new object();
        public readonly Int32 iDelayNormal = 1;
        /// <summary>
        /// One slot per profile, indexed by the profile number from an input report or from EEPROM
        /// address 0. Entries start as default structs until a read fills them.
        /// </summary>
        public TMain_ParameterNvr[] parameterNvrDevice = new TMain_ParameterNvr[APP_PROFILE_NUM];
        /// <summary>
        /// readonly fixes only the array references; code can still replace elements.
        /// </summary>
        public readonly TMain_ParameterUserMode[] parameterUserModeDevice = new TMain_ParameterUserMode[APP_PROFILE_NUM];
        public readonly TMain_Parameter[] parameterDevice = new TMain_Parameter[APP_PROFILE_NUM];

        /// <summary>
        /// Passes the VID, the device-specific PID and the vendor usage to the base, which opens
        /// the HID interface in overlapped mode.
        /// </summary>
        public CDevice10KMDInfo(Device_E device) : base(device, USB_VID, KMDBase.GetPid(device), USB_USAGE_PAGE, USB_USAGE, true, WindowsUSBAPI.CreateDeviceFileMode_E.OverLapped)
        {
        }



        /// <summary>
        /// The DeviceData type of the base. The bool constructor builds each member with its own
        /// bool constructor so that all fixed arrays are allocated.
        /// </summary>
        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public class DeviceKMD_T
        {
            public CDevice10KMDInfo.TMain_ParameterNvr parameterNvr;
            public CDevice10KMDInfo.TMain_ParameterUserMode parameterUserMode;
            public CDevice10KMDInfo.TMain_Parameter parameter;
            public DeviceKMD_T(bool bCreate)
            {
                this.parameterNvr = new CDevice10KMDInfo.TMain_ParameterNvr(true);
                this.parameterUserMode = new CDevice10KMDInfo.TMain_ParameterUserMode(true);
                this.parameter = new CDevice10KMDInfo.TMain_Parameter(true);
            }
        }

        /// <summary>
        /// Sends USB_REP_ID and then reads the device info report. Only when that read succeeds
        /// does it clamp the reported sizes and read the key map, the macro table, the display
        /// buffer and the keyboard preview.
        /// </summary>
        public override bool GetDeviceInfo()
        {
            //刷新设备信息
            WriteUSBHID(1, USB_REP_ID, iDelayNormal);
            // If this read fails, the method returns false and leaves every other report unread.
            bool result = WindowsUSBAPI.HidD_GetFeatureReport(G_HidDeviceObject, ref usbVendorDeviceInfo_Report);
            if (result)
            {
                usbVendorDeviceInfo_e = (TUsb_VendorDeviceInfo_T__0x10)CToolClassLib.StructDeal.CStructDeal.BytesToStruct(usbVendorDeviceInfo_Report.reportBuff, typeof(TUsb_VendorDeviceInfo_T__0x10));
                // Clamping keeps the length requests below within the buffers. A device that
                // reports 40 columns is treated as 32, so rows × columns never exceeds 8 × 32 =
                // 256.
                if (usbVendorDeviceInfo_e.keyboardMaxRow > LEDRGB_KEYBOARD_SUPPORT_MAX_ROW)
                {
                    usbVendorDeviceInfo_e.keyboardMaxRow = LEDRGB_KEYBOARD_SUPPORT_MAX_ROW;
                }
                if (usbVendorDeviceInfo_e.keyboardMaxCol > LEDRGB_KEYBOARD_SUPPORT_MAX_COL)
                {
                    usbVendorDeviceInfo_e.keyboardMaxCol = LEDRGB_KEYBOARD_SUPPORT_MAX_COL;
                }
                if (usbVendorDeviceInfo_e.ledRgbComNum > LEDRGB_KEYBOARD_SUPPORT_MAX_ROW)
                {
                    usbVendorDeviceInfo_e.ledRgbComNum = LEDRGB_KEYBOARD_SUPPORT_MAX_ROW;
                }
                if (usbVendorDeviceInfo_e.ledRgbSegNum > LEDRGB_KEYBOARD_SUPPORT_MAX_COL)
                {
                    usbVendorDeviceInfo_e.ledRgbSegNum = LEDRGB_KEYBOARD_SUPPORT_MAX_COL;
                }
                // A keyboard type above the largest value listed for this device falls back to the
                // smallest listed value.
                if (usbVendorDeviceInfo_e.keyboardType() > Zenas.ClassLib.ConvertExtender.ToByte(
                    KMDBase.EqumentTypeList(Device).Max(x => x.Value)))
                {
                    usbVendorDeviceInfo_e.setKeyboardType(Zenas.ClassLib.ConvertExtender.ToByte(
                        KMDBase.EqumentTypeList(Device).Min(x => x.Value)));
                }
                //获取键位图
                WindowsUSBAPI.HidD_GetFeatureReport(G_HidDeviceObject, ref ledRgbMatrixTab_Report);
                //获取宏记录表
                WindowsUSBAPI.HidD_GetFeatureReport(G_HidDeviceObject, ref keyboardMacroIdxTab_Report);

                //获取背光灯当前显示状态，目前只有BMP精简版的有背光
                WindowsUSBAPI.HidD_GetFeatureReport(G_HidDeviceObject, ref ledRgbDisplayBuff_Report, usbVendorDeviceInfo_e.ledRgbComNum * usbVendorDeviceInfo_e.ledRgbSegNum * LEDRGB_SIZE_OF_ONE_SEG);

                //获取彩色键盘预览图，目前只有B6，K6,K8M,K9M有
                WindowsUSBAPI.HidD_GetFeatureReport(G_HidDeviceObject, ref ledRgbKeyboardTab_Report, usbVendorDeviceInfo_e.keyboardMaxRow * usbVendorDeviceInfo_e.keyboardMaxCol);
                // The results of the four later reads are ignored, so the return value reflects
                // only the device info read.
                return result;
            }
            return result;
        }

        /// <summary>
        /// Seeds the sum with USB_VID + PID + (minimum firmware version &gt;&gt; 8), truncated to
        /// 16 bits, then adds the first size bytes of the serialised struct with 16-bit wraparound.
        /// Bytes 0x10 and 0x20 add 0x30 to the seed. The do-while adds one byte before testing, so
        /// size must be at least 1 and no more than the serialised length.
        /// </summary>
        public UInt16 CalcChecksum(Object structObj, Int32 size)
        {
            byte[] tagPtr = CToolClassLib.StructDeal.CStructDeal.StructToBytes(structObj);
            UInt16 checksum = Zenas.ClassLib.ConvertExtender.ToUInt16(
                USB_VID + KMDBase.GetPid(this.Device) +
                (KMDBase.SUPPORT_FW_MIN_VER(this.Device) >> 8));
            var sizetmp = size;
            Int32 idx = 0;
            do
            {
                checksum = (UInt16)(checksum + tagPtr[idx++]);
            }
            while ((--sizetmp) != 0);
            return checksum;
        }

        /// <summary>
        /// Maps a userModeDefault key to a packed bitmap position made by the base's
        /// LedRgb_MakeColRowItem. LEDRGB_LED_NONE, and any enum of another type, return 0xFF.
        /// </summary>
        public Int32 GetUserModeColorBmpIndex(Enum key)
        {
            if (key is CDevice10KMDInfo.userModeDefault)
            {
                switch ((CDevice10KMDInfo.userModeDefault)key)
                {
                    case userModeDefault.LEDRGB_LED_ESC: return base.LedRgb_MakeColRowItem(6, 0);
                    case userModeDefault.LEDRGB_LED_A: return base.LedRgb_MakeColRowItem(3, 1);
                    case userModeDefault.LEDRGB_LED_S: return base.LedRgb_MakeColRowItem(2, 2);
                    case userModeDefault.LEDRGB_LED_W: return base.LedRgb_MakeColRowItem(3, 2);
                    case userModeDefault.LEDRGB_LED_D: return base.LedRgb_MakeColRowItem(6, 3);
                    case userModeDefault.LEDRGB_LED_UP: return base.LedRgb_MakeColRowItem(0, 11);
                    case userModeDefault.LEDRGB_LED_LEFT: return base.LedRgb_MakeColRowItem(1, 11);
                    case userModeDefault.LEDRGB_LED_DOWN: return base.LedRgb_MakeColRowItem(2, 11);
                    case userModeDefault.LEDRGB_LED_RIGHT: return base.LedRgb_MakeColRowItem(3, 11);
                    case userModeDefault.LEDRGB_LED_NONE: return (byte)0XFF;
                }
            }
            return (byte)0XFF;
        }

        /// <summary>
        /// True only for indexes below 120, since index + 240 must stay under 360.
        /// </summary>
        public bool CheckUserModeColorBmpIndexValid(Int32 index)
        {
            return index + 240 < 360;//rgb_length;
        }

        /// <summary>
        /// Sends cmd as the report ID with the first len bytes of dPtr, then polls report ID 22
        /// until its first byte is nonzero. tmo counts polls, not milliseconds: the do-while polls
        /// at least once and at most tmo times. Returns false if the set fails or the state never
        /// turns nonzero.
        /// </summary>
        public bool SpecialSetFeatureCmd(byte cmd, Byte[] dPtr, Int32 len, Int32 tmo = 100)
        {
            var result = false;
            Report iUsbReportTmp;
            iUsbReportTmp = new Report(cmd, dPtr);
            if (WindowsUSBAPI.HidD_SetFeatureReport(G_HidDeviceObject, ref iUsbReportTmp, len))
            {

                byte[] iBuffer = new byte[1];
                iBuffer[0] = 0;
                do
                {
                    var iUsbReport = new Report(USB_VENDOR_R_LED_USER_MODE_SET_FEATURE_STATE_ID, iBuffer);
                    if (WindowsUSBAPI.HidD_GetFeatureReport(G_HidDeviceObject, ref iUsbReport, iBuffer.Length))
                    {
                        if ((iBuffer[0]) != 0)//kb_led_status_t.erased
                        {
                            result = true;
                            break;
                        }
                    }
                }
                while ((--tmo) > 0);
            }
            return result;
        }

        /// <summary>
        /// Reads length bytes from EEPROM address addr into tagPtr, one chunk of at most 0x800
        /// bytes at a time. For each chunk it sends the address and length with report 64, then
        /// fetches the data. If any step fails it returns false at once, and tagPtr may then hold
        /// only the earlier chunks. A length of 0 or less returns true without I/O.
        /// </summary>
        public bool ReadParameter(UInt32 addr, byte[] tagPtr, Int32 length)
        {
            TMain_SetEepromParameter iParam = new TMain_SetEepromParameter();
            // Sized to the 6-byte header plus 0x800 data bytes, 2054 in all, so one buffer fits
            // every chunk.
            byte[] iPacket = new byte[Marshal.SizeOf(typeof(TMain_SetEepromPacket))];
            Int32 index = 0;
            while ((length > 0))
            {
                // For length 0x900, the first chunk is 0x800 bytes at addr and the second is 0x100
                // bytes at addr + 0x800.
                Int32 len = (length > MAIN_HOST_RW_EEPROM_MAX_SIZE) ? MAIN_HOST_RW_EEPROM_MAX_SIZE : length;
                iParam.addr = addr;
                iParam.len = (UInt16)len;

                var vParam = CToolClassLib.StructDeal.CStructDeal.StructToBytes(iParam);
                if (SpecialSetFeatureCmd(USB_VENDOR_SET_EEPROM_READ, vParam,
              Marshal.SizeOf(typeof(TMain_SetEepromParameter)), 500) == false) return false;
                
                // Chunks over 0x100 bytes use report 66 and the full packet length. Chunks of
                // 0x100 or less use report 68 and request 0x100 + 6 = 262 bytes.
                Report iReport = new Report(((len > 0x100) ? USB_VENDOR_RW_EEPROM_DATA : USB_VENDOR_RW_EEPROM_SDATA),
                    iPacket);
                Int32 pLen = len > 0x100 ? iPacket.Length : 0x100 + Marshal.SizeOf(typeof(TMain_SetEepromParameter));
                if (WindowsUSBAPI.HidD_GetFeatureReport(G_HidDeviceObject, ref iReport, pLen) == false) return false;
                
                // Copies the chunk's bytes from the start of iPacket into tagPtr at the running
                // offset, so tagPtr needs room for length bytes.
                Array.Copy(iPacket, 0, tagPtr, index, len);
                addr += (UInt32)len;
                index += len;
                length -= len;
                
            }
            return true;
        }

        /// <summary>
        /// Sends the sector address with length 0 under report 70, and allows up to 2000 completion
        /// polls because an erase takes longer than a read.
        /// </summary>
        public bool EraseSectorParameter(UInt32 addr)
        {
            TMain_SetEepromParameter iParam;
            iParam.addr = addr;
            iParam.len = 0;

            var vParam = CToolClassLib.StructDeal.CStructDeal.StructToBytes(iParam);
            return SpecialSetFeatureCmd(USB_VENDOR_SET_EEPROM_ERASE_SECTOR, vParam, vParam.Length, 2000);
        }

        /// <summary>
        /// Writes length bytes from tagPtr to EEPROM in chunks of at most 0x800 bytes, waiting up
        /// to 5000 polls for each chunk. It stops with false at the first chunk the keyboard does
        /// not confirm. Because length is a UInt16, one call covers at most 65535 bytes.
        /// </summary>
        public bool WriteParameter(UInt32 addr, UInt16 length, byte[] tagPtr, Boolean nvr = false)
        {
            TMain_SetEepromPacket iParam = default;
            UInt16 len = 0;
            Byte[] dPtr = tagPtr;
            Byte cmd = nvr ? USB_VENDOR_RW_EEPROM_DATA_NVR : USB_VENDOR_RW_EEPROM_DATA;
            Byte cmds = nvr ? USB_VENDOR_RW_EEPROM_SDATA_NVR : USB_VENDOR_RW_EEPROM_SDATA;
            Int32 index = 0;
            Int32 index1 = 0;
            while ((length > 0))
            {
                // For length 0x80, a single short chunk is sent. For 0x180, a single chunk over
                // 0x100 uses the long command.
                len = ((length > MAIN_HOST_RW_EEPROM_MAX_SIZE) ? ((UInt16)MAIN_HOST_RW_EEPROM_MAX_SIZE) : length);
                iParam.param.addr = addr;
                iParam.param.len = len;
                // A fresh zeroed 0x800 buffer for each chunk, so bytes past len are sent as zeros.
                iParam.data = new Byte[(Int32)MAIN_HOST_RW_EEPROM_MAX_SIZE];
                Array.Copy(dPtr, index1, iParam.data, 0, len);
                var vParam = CToolClassLib.StructDeal.CStructDeal.StructToBytes(iParam);
                // Long chunks send the whole 2054-byte packet. Short chunks send only the 6-byte
                // header plus 0x100 data bytes, 262 bytes, under the short command ID.
                if (SpecialSetFeatureCmd(len > 0x100 ? cmd : cmds,
                    vParam, len > 0x100 ? Marshal.SizeOf(typeof(TMain_SetEepromPacket))
                    : Marshal.SizeOf(typeof(TMain_SetEepromParameter)) + 0x100, 5000) == false) return false;

                addr += (UInt32)(len);
                index1 += len;
                length = ((UInt16)(length - len));
                index++;
                
            }
            return true;
        }

        /// <summary>
        /// Subscribes the handlers. Each extra call adds another subscription, and each handler
        /// then runs once per subscription.
        /// </summary>
        public override void fnUSBEventIni()
        {
            DataReceived += usbHID_DataReceived;
            DeviceRemoved += usbHID_DeviceRemoved;
        }

        /// <summary>
        /// Device removal is handled by returning at once.
        /// </summary>
        public void usbHID_DeviceRemoved(object sender, EventArgs e)
        {
            return;
        }

        /// <summary>
        /// Acts only on input reports whose second byte is a profile index below APP_PROFILE_NUM
        /// (5). It then reads the config report and stores the result under that index.
        /// </summary>
        public void usbHID_DataReceived(object sender, EventArgs e)
        {
            //数据接收中
            Byte[] iReceivedData = ((Report)e).reportBuff;
            if ((iReceivedData[0] == (byte)Report.ReportType.Input)
                && (iReceivedData[1] < APP_PROFILE_NUM))
            {
                // Report 20 carries no profile number. The 116-byte block returned is filed under
                // the index taken from the input report.
                var iReportTmp = new Report(USB_VENDOR_R_CONFIG_DATA_ID,
                    new byte[Marshal.SizeOf(typeof(TMain_ParameterNvr))]);
                if (WindowsUSBAPI.HidD_GetFeatureReport(G_HidDeviceObject, ref iReportTmp,
                    Marshal.SizeOf(typeof(TMain_ParameterNvr))))
                {
                    parameterNvrDevice[iReceivedData[1]] = (TMain_ParameterNvr)CToolClassLib.StructDeal.CStructDeal.BytesToStruct
                                                          (iReportTmp.reportBuff, typeof(TMain_ParameterNvr));
                    //插入操作，更新数据
                    if (CToolClassLib.StructDeal.CStructDeal.serializeObjToStr(DeviceData.parameterNvr) !=
                        CToolClassLib.StructDeal.CStructDeal.serializeObjToStr(parameterNvrDevice[iReceivedData[1]]))
                    {
                        this.DeviceData.parameterNvr = Zenas.ClassLib.ConvertExtender.ToCloning(parameterNvrDevice[iReceivedData[1]]);
                    }
                    /******************************************
                     "FILE_INDEX_H" "HardWare File Switch Cmd!!!"
                     0x01  按键电脑系统操作
                     0x04  键盘app功能，按键切换，切换配置文件。
                     "FILE_INDEX_L" "HardWare Profile to be Selected !!!"
                     0x00  档位1
                     0x01  档位2
                     0X02  档位3
                     0X03  档位4
                     0X04  档位5
                     ******************************************/
                    if (CurDevInFile != iReceivedData[1])
                    {
                        CurDevInFile = iReceivedData[1];
                        EventOper.CurProfile(Device, iReceivedData[1]);

                    }
                }

            }

        }

        /// <summary>
        /// Under objectLockUSBDevice, and only when the device info says EEPROM is valid, reads the
        /// active profile index from address 0. It then reads that profile's 116-byte config from
        /// 0x10000 + index × 0x10000; index 2 gives 0x30000. Returns the index when the first read
        /// succeeds and names one of the five profiles, otherwise 0xFF. bUpdateUI is only ever set to true, so the caller must start
        /// it at false.
        /// </summary>
        public byte getCurFileIndex(ref bool bUpdateUI)
        {
            lock (objectLockUSBDevice)
            {
                if (usbVendorDeviceInfo_e.deviceEepromValid())
                {
                    byte[] valData = new byte[2];
                    valData[0] = 0xff;
                    bool bResult = ReadParameter(CDevice10KMDInfo.EEPROM_COMMON_DATA_SADDR, valData, valData.Length)
                        && valData[0] < APP_PROFILE_NUM;

                    if (bResult)
                    {
                        UInt32 iSaddr = (UInt32)valData[0] * CDevice10KMDInfo.EEPROM_PROFILE_DATA_SIZE;
                        // The current struct's serialised bytes form the buffer that the read
                        // overwrites before conversion back.
                        var vdata = CToolClassLib.StructDeal.CStructDeal.StructToBytes(parameterNvrDevice[valData[0]]);
                        ReadParameter(CDevice10KMDInfo.EEPROM_CONFIG_DATA_SADDR + iSaddr, vdata, Marshal.SizeOf(typeof(CDevice10KMDInfo.TMain_ParameterNvr)));
                        parameterNvrDevice[valData[0]] = (TMain_ParameterNvr)CToolClassLib.StructDeal.CStructDeal.BytesToStruct(vdata, typeof(TMain_ParameterNvr));
                        //插入操作，更新数据
                        if (CToolClassLib.StructDeal.CStructDeal.serializeObjToStr(DeviceData.parameterNvr) !=
                            CToolClassLib.StructDeal.CStructDeal.serializeObjToStr(parameterNvrDevice[valData[0]]))
                        {
                            this.DeviceData.parameterNvr = Zenas.ClassLib.ConvertExtender.ToCloning(parameterNvrDevice[valData[0]]);
                            bUpdateUI = true;
                        }
                    }
                    if (bResult)
                        return valData[0];
                }
            }
            return 0xff;
        }

        /// <summary>
        /// Sends the current tick count's bytes, in machine byte order from BitConverter, as the
        /// report 63 payload.
        /// </summary>
        public override void SysTickCountToDevice()
        {
            var dPtr = BitConverter.GetBytes(CSystemLib.Kernel32.Tick.CTick.GetTickCount());
            Report iUsbReport = new Report(USB_VENDOR_S_SYS_TICK_COUNT_ID, dPtr);
            WindowsUSBAPI.HidD_SetFeatureReport(G_HidDeviceObject, ref iUsbReport);
        }

        /// <summary>
        /// Button choices come from the LedRgb_apLedIdxTable enum through the GetDatas extension.
        /// </summary>
        public override List<EnumItem> GetButtonEnumItems()
        {
            return typeof(GToolBase.Entity.KMD.LedRgb_apLedIdxTable).GetDatas();
        }
        /// <summary>
        /// The macro or hotkey data laid out before the key parameter it belongs to.
        /// </summary>
        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct TMacroItem
        {
            public TMacroItemAppParameter appParameter;
            public CMainDefine.TMain_ParameterItem item;
        }
        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1)]
        public struct TMacroItemAppParameter
        {
            /// <summary>
            /// Both members start at offset 0, so writing one changes the bytes read through the
            /// other.
            /// </summary>
            [FieldOffset(0)] public Macro_T macro;
            [FieldOffset(0)] public HotKey_T hotKey;
        }
        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct TMacroItemSelectParameter
        {
            public byte bool_repeatTimes;
            public byte bool_repeatAlways;
            public byte bool_repeatUntilBreak;
        }
        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct TMain_SetEepromPacket
        {
            /// <summary>
            /// The 6-byte header followed by 0x800 data bytes, 2054 bytes in all. This is the
            /// report length of long reads and writes.
            /// </summary>
            public TMain_SetEepromParameter param;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAIN_HOST_RW_EEPROM_MAX_SIZE)]
            public byte[] data;
        }

        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct TMain_SetEepromParameter
        {
            /// <summary>
            /// 4-byte address plus 2-byte length, 6 bytes packed. Read and erase requests send this
            /// alone, and short transfers add it to 0x100.
            /// </summary>
            public UInt32 addr;
            public UInt16 len;
        }
    }
}
