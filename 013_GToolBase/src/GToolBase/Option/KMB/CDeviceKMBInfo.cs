/*
 * Talks to the keyboard through HID feature reports and defines the packed binary layouts
 * exchanged with it. GetDeviceInfo reads the device description report, clamps its matrix sizes,
 * and then fills the key, macro and LED tables. ReadParameter, WriteParameter and
 * EraseSectorParameter move onboard memory through SpecialSetFeatureCmd, which sends a command
 * report and then polls a one-byte state report until the device signals completion. The nested
 * structs are marshalled byte for byte with Pack = 1, so field order and SizeConst values fix the
 * wire layout, and CalcChecksum sums those bytes from a device-dependent seed. fnUSBEventIni must
 * run before profile switches reported by the keyboard reach parameterNvrDevice, DeviceData and
 * the EventOper notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using static GToolBase.Entity.JALBERIO.StractBase;
using GToolBase.Option.Common;
using GToolBase.Option.Common.Extend;
using GToolBase.Option.JALBERIO.KMB;
using GtoolBase.DevUSBEvent;
using GtoolBase.GTool.Dev;
using static USBHIDControl.WindowsUSBAPI;
using DraraNo.GTool.Main.KeyBoard;
using Zenas.ClassLib;
using CSystemLib.Kernel32.Tick;
using CToolClassLib.StructDeal;
using GToolBase.Entity.KMB;
using ILoggerLib;

namespace GToolBase.Option.KMB
{
    /// <summary>
    /// Device class whose generic argument DeviceKMB_T is the per-profile data shape (config,
    /// user-mode bitmap, key table) that the base class holds as DeviceData.
    /// </summary>
    public class CDeviceKMBInfo : KeyBoardExtend<CDeviceKMBInfo.DeviceKMB_T>
    {
        /// <summary>
        /// These three values, with the PID from KMBBase.GetPid, are handed to the base constructor
        /// to pick the HID interface to open.
        /// </summary>
        public const int USB_VID = 14648;
        public const int USB_USAGE_PAGE = 65305;
        public const int USB_USAGE = 65305;
        public const byte USB_REP_ID = 9;
        public const byte USB_VENDOR_CMD_TEMP_UPDATE_START = 33;
        public const byte USB_VENDOR_CMD_TEMP_UPDATE_END = 34;
        public const byte USB_VENDOR_CMD_TEMP_UPDATE_RELOAD = 35;
        public const byte USB_VENDOR_S_SYS_TICK_COUNT_ID = 63;
        /// <summary>
        /// Report IDs for onboard memory: 64 starts a read and 70 erases a sector, both sent
        /// through SpecialSetFeatureCmd. 66 and 68 carry long and short data, and 67 and 69 are
        /// their NVR twins, chosen by WriteParameter's nvr flag.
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
        public const byte USB_VENDOR_CMD_UPDATE_END = 7;
        /// <summary>
        /// Upper bounds that GetDeviceInfo clamps the device-reported row, column, COM and SEG
        /// counts to; 8 × 32 = 256 also sizes ledRgbKeyboardTab_Report.
        /// </summary>
        public const int LEDRGB_KEYBOARD_SUPPORT_MAX_ROW = 8;
        public const int LEDRGB_KEYBOARD_SUPPORT_MAX_COL = 32;
        /// <summary>
        /// Feature report IDs read with HidD_GetFeatureReport. 22 is the one-byte state report that
        /// SpecialSetFeatureCmd polls, and 20 returns the current profile's TMain_ParameterNvr.
        /// </summary>
        public const int USB_VENDOR_R_DEVICE_INFO_ID = 16;
        public const int USB_VENDOR_R_LED_MATRIX_TABLE_ID = 17;
        public const int USB_VENDOR_R_KEYBOARD_LED_MATRIX_ID = 18;
        public const int USB_VENDOR_R_LED_DISPLAY_BUFF_ID = 19;
        public const int USB_VENDOR_R_CONFIG_DATA_ID = 20;
        public const int USB_VENDOR_R_USER_MODE_ALL_DATA_ID = 21;
        public const int USB_VENDOR_R_LED_USER_MODE_SET_FEATURE_STATE_ID = 22;
        public const int USB_VENDOR_RW_KB_TEST_MODE_ID = 23;
        public const int USB_VENDOR_S_KB_TEST_MODE_STATE_LED_ID = 24;
        public const int USB_VENDOR_RW_MACRO_DISABLE_MODE_ID = 25;
        public const int USB_VENDOR_R_MACRO_IDX_TABLE_ID = 26;
        public const int USB_VENDOR_S_LED_USER_MODE_TEMP_DATA_ID = 32;
        public const int MACRO_NAME_SIZE = 15;
        public const int MACRO_MAX_NUM = 200;
        /// <summary>
        /// Number of profile slots; it sizes the three per-profile arrays and bounds the profile
        /// index accepted in usbHID_DataReceived.
        /// </summary>
        public const int APP_PROFILE_NUM = 5;
        public const int MAIN_PARAMETER_PROFILE_KEY_NUM = 114;
        /// <summary>
        /// Equals MAIN_PARAMETER_PROFILE_KEY_NUM × MAIN_PARAMETER_MACRO_ITEM_SIZE, that is 114 ×
        /// 256 = 29184.
        /// </summary>
        public const uint MAIN_PARAMETER_MAX_SIZE = 29184u;
        public const int LEDRGB_SIZE_OF_ONE_SEG = 3;
        public const int MAIN_PARAMETER_MACRO_ITEM_SIZE = 256;
        public const byte MAIN_PARAMETER_TYPE_WINDOW = 7;
        public const byte STRING_IDX_KEY_DISABLED = 77;
        public const int MAIN_PIN_KEY_ROW_NUM = 8;
        public const int MAIN_PIN_KEY_COL_NUM = 16;
        public const int MAIN_PIN_LED_RGB_COM_NUM = 8;
        public const int MAIN_PIN_LED_RGB_SEG_NUM = 16;
        /// <summary>
        /// Chunk limits for memory transfers. A chunk longer than 256 bytes travels as a full
        /// 1024-byte packet, and a chunk of 256 bytes or less travels as the short form.
        /// </summary>
        public const int MAIN_HOST_RW_EEPROM_MAX_SIZE = 1024;
        public const int MAIN_HOST_RW_EEPROM_SHORT_SIZE = 256;
        /// <summary>
        /// Memory geometry: 524288 bytes is 128 sectors of 4096 or 8 blocks of 65536, and a page is
        /// 256 bytes.
        /// </summary>
        public const uint EEPROM_PAGE_SIZE = 256u;
        public const uint EEPROM_MAX_SIZE = 524288u;
        public const uint EEPROM_SECTOR_SIZE = 4096u;
        public const uint EEPROM_BLOCK_SIZE = 65536u;
        /// <summary>
        /// The regions are laid end to end. Common data fills 0–65535, config starts at 65536, user
        /// mode at 65536 + 4096 = 69632, and macros at 69632 + 4096 = 73728, running 32768 bytes to
        /// 106496.
        /// </summary>
        public const uint EEPROM_COMMON_DATA_SADDR = 0u;
        public const uint EEPROM_COMMON_DATA_SIZE = 65536u;
        public const uint EEPROM_CONFIG_DATA_SADDR = 65536u;
        public const uint EEPROM_CONFIG_DATA_SIZE = 4096u;
        public const uint EEPROM_USER_MODE_DATA_SADDR = 69632u;
        public const uint EEPROM_USER_MODE_DATA_SIZE = 384u;
        /// <summary>
        /// 8192 is the span from the config start (65536) to the macro start (73728), covering the
        /// config and user-mode sectors together.
        /// </summary>
        public const uint EEPROM_CONFIG_USER_DATA_SIZE = 8192u;
        public const uint EEPROM_MACRO_DATA_SADDR = 73728u;
        public const uint EEPROM_MACRO_DATA_SIZE = 32768u;
        public const uint EEPROM_PROFILE_DATA_SIZE = 65536u;

        /// <summary>
        /// Bit flags packed into TEeprom_ConfigItem.winLockOption; each bit is read and changed on
        /// its own by that struct's get/set helpers.
        /// </summary>
        [Flags]
        public enum EEPROM_WIN_LOCK_OPTION_E
        {
            EEPROM_WIN_LOCK_OPTION_DISABLE_SHIFT_TAB = 0x01,
            EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB = 0x02,
            EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4 = 0x04,
            NULL2 = 0x08,
            NULL3 = 0x10,
            NULL4 = 0x20,
            EEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD = 0x40,//交换DPAD和W,A,S,D
            EEPROM_WIN_LOCK_OPTION_EXCHANGE_MACRO_KEY = 0x80,//交换宏单键为多键
            /// <summary>
            /// Combines the three key-combination disable bits into 0x07 so they can be tested or
            /// cleared together.
            /// </summary>
            EEPROM_WIN_LOCK_OPTION_DISABLE_MASK_BITS = EEPROM_WIN_LOCK_OPTION_DISABLE_SHIFT_TAB | EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB | EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4
        };

        /// <summary>
        /// Effect numbers run 0 to 11 in declaration order. TEeprom_ConfigItem.effect holds one of
        /// them, and its mode array has one entry for each.
        /// </summary>
        public enum KMB_EFFECT : int
        {
            [Description("全亮")]
            LIGHT_EFFECT_FullLight,
            [Description("呼吸灯")]
            LIGHT_EFFECT_BreathCycle,
            [Description("按键反应")]
            ELedRgb_modeFadeOut,
            [UnbindEnumExtended]
            [Description("流光")]
            ELedRgb_modeWaveColorVertical,
            [Description("涟漪模式")]
            ELedRgb_modeRipple,
            [Description("雷达模式")]
            ELedRgb_modeCircle,
            [Description("烟火")]
            ELedRgb_modeRippleFadeInOut,
            [Description("闪烁")]
            LIGHT_EFFECT_Blink,
            [Description("波纹模式")]
            ELedRgb_modeWaveColor,
            [Description("自定义")]
            ELedRgb_modeUserDefine,
            [Description("同心圆")]
            ELedRgb_modeConcentricCircles,
            [Description("W波浪")]
            ELedRgb_modeWaveColorW,
            /// <summary>
            /// Takes the value 12, one past the last effect, which matches the 12-entry mode array.
            /// </summary>
            [UnbindEnumExtended]
            ELedRgb_modeTotal,
            /// <summary>
            /// Set explicitly to 0xff, so it lies outside the sequential 0–11 range.
            /// </summary>
            [UnbindEnumExtended]
            ELedRgb_modePwrOn = 0xff
        };

        /// <summary>
        /// Bit flags for Macro_T.bState; the Empty entries only reserve the remaining bits of the
        /// byte.
        /// </summary>
        [Flags]
        public enum State_E : int
        {
            withDelay = 0x01,
            fixedDelay = 0x02,
            recordAfter = 0x04,
            Empty1 = 0x08,
            Empty2 = 0x10,
            Empty3 = 0x20,
            Empty4 = 0x40,
            Empty5 = 0x80
        }


        /// <summary>
        /// Aggregate of one profile's device data. Because it is a class with nested structs,
        /// copying the reference shares the instance, while copying its struct fields copies their
        /// values.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [Serializable]
        public class DeviceKMB_T
        {
            public TMain_ParameterNvr parameterNvr;
            public TMain_ParameterUserMode parameterUserMode;
            public TMain_Parameter parameter;

            /// <summary>
            /// Parameterless constructor leaves every field at its default, including null arrays,
            /// for serializers and reflection to fill.
            /// </summary>
            public DeviceKMB_T()
            {
            }

            /// <summary>
            /// Builds factory defaults for one profile, and each part computes its checksum for the
            /// given device. The key table is allocated but its entries stay default.
            /// </summary>
            public DeviceKMB_T(int profile, Device_E device)
            {
                parameterNvr = new TMain_ParameterNvr(profile, device);
                parameterUserMode = new TMain_ParameterUserMode(device);
                parameter = new TMain_Parameter(true);
            }
        };

        /// <summary>
        /// One lighting effect's settings, 9 bytes packed: colorTab (3), colorMode (1), direction
        /// (1), speed (1), brightness (1) and playTime (2).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [Serializable]
        public struct TEeprom_RgbModeItem
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] colorTab;
            [MarshalAs(UnmanagedType.I1)]
            public bool colorMode;
            [MarshalAs(UnmanagedType.I1)]
            public bool direction;
            public byte speed;
            public byte brightness;
            public ushort playTime;

            /// <summary>
            /// Preset selector. Indices 0–5 give brightness 3 and stored speed 1 with different
            /// colour triples, and index 1 differs from 0 only by colorMode false. Any other index
            /// gives a zero colour, stored speed 0 and brightness 2.
            /// </summary>
            public TEeprom_RgbModeItem(int index)
            {
                switch (index)
                {
                    case 0:
                        brightness = 0x03;
                        colorMode = true;
                        colorTab = new[] { (byte)0xff, (byte)0x00, (byte)0x00 };
                        direction = false;
                        playTime = 0x0000;
                        speed = 0x01;
                        break;
                    case 1:
                        brightness = 0x03;
                        colorMode = false;
                        colorTab = new[] { (byte)0xff, (byte)0x00, (byte)0x00 };
                        direction = false;
                        playTime = 0x0000;
                        speed = 0x01;
                        break;
                    case 2:
                        brightness = 0x03;
                        colorMode = true;
                        colorTab = new[] { (byte)0xff, (byte)0xff, (byte)0x00 };
                        direction = false;
                        playTime = 0x0000;
                        speed = 0x01;
                        break;
                    case 3:
                        brightness = 0x03;
                        colorMode = true;
                        colorTab = new[] { (byte)0x00, (byte)0x00, (byte)0xff };
                        direction = false;
                        playTime = 0x0000;
                        speed = 0x01;
                        break;
                    case 4:
                        brightness = 0x03;
                        colorMode = true;
                        colorTab = new[] { (byte)0x00, (byte)0xff, (byte)0x00 };
                        direction = false;
                        playTime = 0x0000;
                        speed = 0x01;
                        break;
                    case 5:
                        brightness = 0x03;
                        colorMode = true;
                        colorTab = new[] { (byte)0xff, (byte)0x00, (byte)0xff };
                        direction = false;
                        playTime = 0x0000;
                        speed = 0x01;
                        break;
                    default:
                        colorTab = new byte[3];
                        colorMode = false;
                        direction = false;
                        speed = 0x00;
                        brightness = 0x02;
                        playTime = 0x0000;
                        break;
                }
            }

            public byte get_colorTab(int iIdex)
            {
                return colorTab[iIdex];
            }
            public void set_colorTab( int iIdex, byte bColor)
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
            /// Speed is stored inverted around 2, so the stored 1 of the presets reads back as 1, a
            /// stored 0 reads as 2, and a stored 2 reads as 0. A stored value above 2 wraps in the
            /// byte cast.
            /// </summary>
            public byte get_speed()
            {
                return (byte)(0x02 - speed);
            }
            /// <summary>
            /// Applies the same inversion, so a UI value of 2 stores 0 and a value of 0 stores 2;
            /// round trips through get_speed and set_speed return the original for 0–2.
            /// </summary>
            public void set_speed(byte bValue)
            {
                speed = (byte)(0x02 - bValue);
            }
            public byte get_brightness()
            {
                return brightness;
            }
            public void set_brightness(byte bValue)
            {
                brightness = bValue;
            }
            public ushort get_playTime()
            {
                return playTime;
            }
            public void set_playTime(ushort bValue)
            {
                playTime = bValue;
            }
        };

        /// <summary>
        /// Global lighting and lock settings of one profile, 117 bytes packed: six single bytes,
        /// then profileColorTab (3 bytes), then 12 TEeprom_RgbModeItem entries of 9 bytes each.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [Serializable]
        public struct TEeprom_ConfigItem
        {
            [MarshalAs(UnmanagedType.I1)]
            public bool blOn;//开关LED灯
            [MarshalAs(UnmanagedType.I1)]
            public bool winLock;
            /// <summary>
            /// Bit set of EEPROM_WIN_LOCK_OPTION_E values; the per-bit helpers below leave the
            /// other bits untouched.
            /// </summary>
            public byte winLockOption;
            [MarshalAs(UnmanagedType.I1)]
            public bool bmpKeyboardMode;
            /// <summary>
            /// Holds an encoded byte (1, 2, 4, 8 or 0x0A), not the rate itself; get_reportTime and
            /// set_reportTimeByte translate it.
            /// </summary>
            public byte reportTime;
            /// <summary>
            /// Index into mode choosing the active effect, with values taken from KMB_EFFECT.
            /// </summary>
            public byte effect;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] profileColorTab;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public TEeprom_RgbModeItem[] mode;

            /// <summary>
            /// Presets for profiles 0–4 differ in effect number and in which TEeprom_RgbModeItem
            /// preset fills all 12 modes. Any other profile number gets the LED switched off and
            /// effect 0. profileColorTab is always zeroed regardless of profile.
            /// </summary>
            public TEeprom_ConfigItem(int profile)
            {
                switch (profile)
                {
                    // Profile 0 selects effect 1 and overwrites only mode[1] with preset 1, so the
                    // effect it plays uses colorMode false while the other eleven entries keep
                    // preset 0.
                    case 0:
                        blOn = true;
                        bmpKeyboardMode = true;
                        effect = 1;//播放第二个模式
                        mode = new TEeprom_RgbModeItem[12];
                        for (int i = 0; i < mode.Length; i++)
                        {
                            mode[i] = new TEeprom_RgbModeItem(0);
                        }
                        mode[1] = new TEeprom_RgbModeItem(1);
                        reportTime = 0x01;
                        winLock = false;
                        winLockOption = 0x00;
                        break;
                    // Profiles 1–4 fill all entries with presets 2–5, whose colour triples equal
                    // those GetProfileColorTab returns for indices 1–4.
                    case 1:
                        blOn = true;
                        bmpKeyboardMode = true;
                        effect = 5;
                        mode = new TEeprom_RgbModeItem[12];
                        for (int i = 0; i < mode.Length; i++)
                        {
                            mode[i] = new TEeprom_RgbModeItem(2);
                        }
                        reportTime = 0x01;
                        winLock = false;
                        winLockOption = 0x00;
                        break;
                    case 2:
                        blOn = true;
                        bmpKeyboardMode = true;
                        effect = 6;
                        mode = new TEeprom_RgbModeItem[12];
                        for (int i = 0; i < mode.Length; i++)
                        {
                            mode[i] = new TEeprom_RgbModeItem(3);
                        }
                        reportTime = 0x01;
                        winLock = false;
                        winLockOption = 0x00;
                        break;
                    case 3:
                        blOn = true;
                        bmpKeyboardMode = true;
                        effect = 8;
                        mode = new TEeprom_RgbModeItem[12];
                        for (int i = 0; i < mode.Length; i++)
                        {
                            mode[i] = new TEeprom_RgbModeItem(4);
                        }
                        reportTime = 0x01;
                        winLock = false;
                        winLockOption = 0x00;
                        break;
                    case 4: 
                        blOn = true;
                        bmpKeyboardMode = true;
                        effect = 11;
                        mode = new TEeprom_RgbModeItem[12];
                        for (int i = 0; i < mode.Length; i++)
                        {
                            mode[i] = new TEeprom_RgbModeItem(5);
                        }
                        reportTime = 0x01;
                        winLock = false;
                        winLockOption = 0x00;
                        break;
                    default:
                        blOn = false;
                        bmpKeyboardMode = true;
                        effect = 0;
                        mode = new TEeprom_RgbModeItem[12];
                        for (int i = 0; i < mode.Length; i++)
                        {
                            mode[i] = new TEeprom_RgbModeItem(0);
                        }
                        reportTime = 0x01;
                        winLock = false;
                        winLockOption = 0x00;
                        break;
                }
                profileColorTab = new byte[3];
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
            /// <summary>
            /// Tests a single bit. For example, winLockOption 0x43 has 0x02 set, so this returns
            /// true.
            /// </summary>
            public bool getEEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB()
            {
                if((winLockOption & (byte)EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB) != 0x00)
                    return true;
                else
                    return false;

            }
            /// <summary>
            /// Setting ORs the bit in, and clearing ANDs with its complement. From 0x41, setting
            /// gives 0x43 and clearing again gives 0x41, so the other flags survive.
            /// </summary>
            public void setEEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB(bool bSet)
            {
                if (bSet)
                {
                    winLockOption |= (byte)EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB;
                }
                else
                {
                    winLockOption = (byte)(winLockOption & ~(int)EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB);
                }
            }
            public bool getEEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4()
            {
                if ((winLockOption & (byte)EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4) != 0x00)
                    return true;
                else
                    return false;

            }

            public void setEEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4(bool bSet)
            {
                if (bSet)
                {
                    winLockOption |= (byte)EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4;
                }
                else
                {
                    winLockOption = (byte)(winLockOption & ~(int)EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4);
                }
            }
            public bool getEEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD()
            {
                if ((winLockOption & (byte)EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD) != 0x00)
                    return true;
                else
                    return false;

            }
            public void setEEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD(bool bSet)
            {
                if (bSet)
                {
                    winLockOption |= (byte)EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD;
                }
                else
                {
                    winLockOption = (byte)(winLockOption & ~(int)EEPROM_WIN_LOCK_OPTION_E.EEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD);
                }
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
            /// Decodes the stored byte into a rate: 8→125, 4→250, 2→500, 1→1000. Both 0x0A and any
            /// unlisted byte yield 0.
            /// </summary>
            public int get_reportTime()
            {
                try
                {
                    int reportTimeTmp = 0;
                    switch (reportTime)
                    {
                        case 0x8: reportTimeTmp = 125; break;
                        case 0x4: reportTimeTmp = 250; break;
                        case 0x2: reportTimeTmp = 500; break;
                        case 0x1: reportTimeTmp = 1000; break;
                        case 0xA: reportTimeTmp = 0; break;
                    }
                    return reportTimeTmp;
                }
                catch (Exception ex)
                {
                    ConsoleExtend.WriteLine(ex.ToString(), true);
                    CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, ex.ToString());
                }

                return 0;
            }

            /// <summary>
            /// Inverse of get_reportTime. 125/250/500/1000 map to 8/4/2/1, while 0 and any other
            /// input store 0x0A, so an input of 300 reads back as 0.
            /// </summary>
            public void set_reportTimeByte(int reportTimeTmp)
            {
                try
                {
                    byte reportTimeByt = 0xA;
                    switch (reportTimeTmp)
                    {
                        case 0x0: reportTimeByt = 0x0A; break;
                        case 125: reportTimeByt = 0x08; break;
                        case 250: reportTimeByt = 0x04; break;
                        case 500: reportTimeByt = 0x02; break;
                        case 1000: reportTimeByt = 0x01; break;
                    }
                    reportTime = reportTimeByt;
                }
                catch (Exception ex)
                {
                    ConsoleExtend.WriteLine(ex.ToString(), true);
                    CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, ex.ToString());
                }

            }
            public byte get_effect()
            {
                return effect;
            }
            public void set_effect(byte bSet)
            {
                effect = bSet;
            }

            public byte get_profileColorTab(int iIdex)
            {
                return profileColorTab[iIdex];
            }
            public void set_profileColorTab(int iIdex, byte bColor)
            {
                profileColorTab[iIdex] = bColor;
            }
        };

        /// <summary>
        /// Wrapper that gives the config block the shape the device expects inside
        /// TMain_ParameterNvr.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [Serializable]
        public struct TMain_ParameterSet
        {
            public TEeprom_ConfigItem config;

            public TMain_ParameterSet(int profile)
            {
                config = new TEeprom_ConfigItem(profile);
            }
        };

        /// <summary>
        /// Config block followed by its 16-bit checksum: 117 + 2 = 119 bytes, matching the size
        /// requested from report 20 in usbHID_DataReceived.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [Serializable]
        public struct TMain_ParameterNvr
        {
            public TMain_ParameterSet set;
            public UInt16 checksum;

            public TMain_ParameterNvr(int profile, Device_E device)
            {
                set = new TMain_ParameterSet(profile);
                // Passes SizeOf minus the 2 checksum bytes (119 − 2 = 117) so the sum covers
                // exactly the set bytes and never the checksum field itself.
                checksum = CalcChecksum(set, (UInt16)(Marshal.SizeOf(typeof(TMain_ParameterNvr)) - 2), device);
            }
        };


        /// <summary>
        /// Macro header, 41 bytes packed: 16 UInt16 name characters (32), repeatCnt, bState, a
        /// 4-byte fixedDelayTime and the 3-byte selParameter.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [Serializable]
        public struct Macro_T
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public UInt16[] name;
            public byte repeatCnt;//255次循环 -1建议的对应一个值
            public byte bState;//假定状态
            public int fixedDelayTime;
            public TMacroItemSelectParameter selParameter;//自定义结构体变量

       
            /// <summary>
            /// These helpers return bState with one State_E bit ORed in and do not change bState; a
            /// caller must assign the result to keep it.
            /// </summary>
            public byte withDelay()
            {
                return (byte)(bState | (byte)State_E.withDelay);
            }

            public byte fixedDelay()
            {
                return (byte)(bState | (byte)State_E.fixedDelay);
            }

            public byte recordAfter()
            {
                return (byte)(bState | (byte)State_E.recordAfter);
            }
        };

        /// <summary>
        /// One key-table entry with its own checksum; the bool parameter only selects this
        /// constructor and is not read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [Serializable]
        public struct TMain_ProfileItem
        {
            public CMainDefine.TMain_ParameterItem item;
            public UInt16 checksum;//校验和

            /// <summary>
            /// Starts from the button table's disabled-key entry with a zero checksum.
            /// </summary>
            public TMain_ProfileItem(bool ini)
            {
                item = CButtonTable.getcButtonTable().ButtonTable_KeyDisable;
                checksum = 0x00;
            }
        };
        /// <summary>
        /// Key table of 114 TMain_ProfileItem entries per profile.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [Serializable]
        public struct TMain_Parameter
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAIN_PARAMETER_PROFILE_KEY_NUM)]
            public TMain_ProfileItem[] button;//键位功能表

            public TMain_Parameter(bool bCreate)
            {
                // Entries created here hold default struct values, not the disabled-key entry that
                // the TMain_ProfileItem constructor would set.
                button = new TMain_ProfileItem[MAIN_PARAMETER_PROFILE_KEY_NUM];
            }
        }


        /// <summary>
        /// Per-key colour bitmap of one profile.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [Serializable]
        public struct TEeprom_UserModeItem
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 384)]
            public byte[] colorBmp;
            public TEeprom_UserModeItem(bool bCreate)
            {
                // 16 × 8 × 3 = 384 bytes, the same as MAIN_PIN_LED_RGB_SEG_NUM ×
                // MAIN_PIN_LED_RGB_COM_NUM × LEDRGB_SIZE_OF_ONE_SEG and
                // EEPROM_USER_MODE_DATA_SIZE.
                colorBmp = new byte[(16 * 8 * 3)];
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [Serializable]
        public struct TMain_ParameterUserMode
        {
            public TEeprom_UserModeItem mode;
            public UInt16 checksum;

            public TMain_ParameterUserMode(Device_E device)
            {
                mode = new TEeprom_UserModeItem(true);
                // Sums the 384 bitmap bytes (386 − 2), excluding the trailing checksum.
                checksum = CalcChecksum(mode, (UInt16)(Marshal.SizeOf(typeof(TMain_ParameterUserMode)) - 2), device);
            }
        };

        /// <summary>
        /// Key repeat settings. The delay is stored in units of three, so the get and set helpers
        /// scale by 3.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [Serializable]
        public struct TApp_SetupData
        {
            //单一参数
            /// <summary>
            /// 自动发送报文时间
            /// </summary>
            public UInt32 keyboardRepeatDelayTime;
            public UInt32 keyboardRepeatSpeed;
            public TApp_SetupData(bool bCreate)
            {
                keyboardRepeatDelayTime = 0x01;//按键连响时延
                keyboardRepeatSpeed = 0x1F;//每N次键值扫描快速连响1次
            }

            //单一参数
            //按键连响时延 27-283ms
            public UInt32 get_keyboardRepeatDelayTime()
            {
                // Example: the default stored 0x01 reads as 3, and a stored 94 reads as 282.
                return keyboardRepeatDelayTime * 3;
            }
            //单一参数
            //按键连响时延 27-283ms
            public void set_keyboardRepeatDelayTime(UInt32 keyboardRepeatDelayTimeTmp)
            {
                // Integer division drops the remainder: setting 100 stores 33, which reads back as
                // 99.
                keyboardRepeatDelayTime = keyboardRepeatDelayTimeTmp / 3;
            }
            public void SetkeyboardRepeatSpeed(UInt32 RepeatSpeed)
            {
                keyboardRepeatSpeed = RepeatSpeed;
            }
        };

        /// <summary>
        /// Alternate view of a macro slot used as a hot key: a global disable flag and four
        /// modifier flags.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [Serializable]
        public struct HotKey_T
        {
            //  用户配置
            public bool allDisable;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public bool[] modifyer;
        };
        /// <summary>
        /// Explicit layout puts macro and hotKey at offset 0, so both read and write the same
        /// leading bytes of the slot; writing through one view changes what the other reports.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 1)]
        [Serializable]
        public struct TMacroItemAppParameter
        {
            [FieldOffset(0)]
            public Macro_T macro;

            [FieldOffset(0)]
            public HotKey_T hotKey;
        };

        /// <summary>
        /// Repeat options of a macro, one byte each.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [Serializable]
        public struct TMacroItemSelectParameter
        {    // struct size = 3
            [MarshalAs(UnmanagedType.I1)]
            public readonly bool repeatTimes;
            [MarshalAs(UnmanagedType.I1)]
            public readonly bool repeatAlways;
            [MarshalAs(UnmanagedType.I1)]
            public readonly bool repeatUntilBreak;
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [Serializable]
        public struct TMacroItem
        {
            public TMacroItemAppParameter appParameter;//宏定义结构体变量
                                                  
            public CMainDefine.TMain_ParameterItem item;//键位功能表 用过两者判断是快捷键还是宏  
        };

        /// <summary>
        /// Memory write packet: the 6-byte address/length header followed by a fixed 1024-byte data
        /// area, 1030 bytes in all.
        /// </summary>
        [SerializableAttribute]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMain_SetEepromPacket
        {
            public TMain_SetEepromParameter param;
            /// <summary>
            /// Always 1024 bytes on the wire; a short write still places its data at the start of
            /// this area.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAIN_HOST_RW_EEPROM_MAX_SIZE)]
            public Byte[] data;
        };


        /// <summary>
        /// Header naming the memory address and byte count. For reads and erases it is sent alone
        /// as the command payload.
        /// </summary>
        [SerializableAttribute]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMain_SetEepromParameter
        {    // struct size = 6 bytes
            public UInt32 addr;
            public UInt16 len;
        };

        /// <summary>
        /// Buffer sized to the device-info struct, so GetDeviceInfo can convert the reply directly
        /// with BytesToStruct.
        /// </summary>
        public Report usbVendorDeviceInfo_Report = new Report(
                                                    (byte)USB_VENDOR_R_DEVICE_INFO_ID,
                                                    new byte[Marshal.SizeOf(typeof(TUsb_VendorDeviceInfo_T__0x10))]);
        
        //设备要用到的键值信息
        public Report ledRgbKeyboardTab_Report = new Report(
                                                    (byte)USB_VENDOR_R_KEYBOARD_LED_MATRIX_ID,
                                                    new byte[LEDRGB_KEYBOARD_SUPPORT_MAX_ROW *//8
                                                             LEDRGB_KEYBOARD_SUPPORT_MAX_COL]);//32


        /// <summary>
        /// Macro index table read in GetDeviceInfo, 256 bytes.
        /// </summary>
        public Report keyboardMacroIdxTab_Report = new Report(
                                                    (byte)USB_VENDOR_R_MACRO_IDX_TABLE_ID,
                                                    new byte[256]);
        //单一参数
        //上下两次发送报文的延迟
        public readonly int iDelayNormal = 0x0A;

        /// <summary>
        /// One slot per profile. usbHID_DataReceived stores the config read back from the device
        /// under the profile index the keyboard reports.
        /// </summary>
        public TMain_ParameterNvr[] parameterNvrDevice = new TMain_ParameterNvr[APP_PROFILE_NUM];
        public readonly TMain_ParameterUserMode[] parameterUserModeDevice = new TMain_ParameterUserMode[APP_PROFILE_NUM];
        public readonly TMain_Parameter[] parameterDevice = new TMain_Parameter[APP_PROFILE_NUM];

        /// <summary>
        /// Opens the HID interface identified by the VID, the device-specific PID and the usage
        /// page/usage above.
        /// </summary>
        public CDeviceKMBInfo(Device_E device)
            : base(device, USB_VID, KMBBase.GetPid(device), USB_USAGE_PAGE, USB_USAGE, true, CreateDeviceFileMode_E.ExistingOrCreateNew, default(DeviceFileFinishCheckFState_E))
        {
        }
       

        /// <summary>
        /// Returns false only when the device-info report cannot be read. After parsing, the
        /// reported sizes are clamped so the later table reads never ask for more than the 8 × 32
        /// limits.
        /// </summary>
        public override bool GetDeviceInfo()
        {
            //获取设备信息
            WriteUSBHID(1, USB_REP_ID, iDelayNormal, 0, 0, null);
            if (!HidD_GetFeatureReport(G_HidDeviceObject, ref usbVendorDeviceInfo_Report, 0))
            {
                return false;
            }

            // Struct conversion follows the packed layout of TUsb_VendorDeviceInfo_T__0x10, so the
            // reply buffer must match that size.
            usbVendorDeviceInfo_e = (TUsb_VendorDeviceInfo_T__0x10)CStructDeal.BytesToStruct(usbVendorDeviceInfo_Report.reportBuff,
                                                        typeof(TUsb_VendorDeviceInfo_T__0x10));
            // COM and SEG counts are clamped to the same row (8) and column (32) limits as the key
            // matrix. For example, a reported 40 columns becomes 32, which bounds the display
            // buffer read to 8 × 32 × 3 = 768 bytes.
            if (usbVendorDeviceInfo_e.keyboardMaxRow > LEDRGB_KEYBOARD_SUPPORT_MAX_ROW)
                usbVendorDeviceInfo_e.keyboardMaxRow = LEDRGB_KEYBOARD_SUPPORT_MAX_ROW;
            if (usbVendorDeviceInfo_e.keyboardMaxCol > LEDRGB_KEYBOARD_SUPPORT_MAX_COL)
                usbVendorDeviceInfo_e.keyboardMaxCol = LEDRGB_KEYBOARD_SUPPORT_MAX_COL;
            if (usbVendorDeviceInfo_e.ledRgbComNum > LEDRGB_KEYBOARD_SUPPORT_MAX_ROW)
                usbVendorDeviceInfo_e.ledRgbComNum = LEDRGB_KEYBOARD_SUPPORT_MAX_ROW;
            if (usbVendorDeviceInfo_e.ledRgbSegNum > LEDRGB_KEYBOARD_SUPPORT_MAX_COL)
                usbVendorDeviceInfo_e.ledRgbSegNum = LEDRGB_KEYBOARD_SUPPORT_MAX_COL;

            //读取键位表
            HidD_GetFeatureReport(G_HidDeviceObject, ref ledRgbMatrixTab_Report, 0);
            //读取宏键位表
            HidD_GetFeatureReport(G_HidDeviceObject, ref keyboardMacroIdxTab_Report, 0);
            //从HOST 主机+LED DATA BUFFER
            HidD_GetFeatureReport(G_HidDeviceObject, ref ledRgbDisplayBuff_Report,
                usbVendorDeviceInfo_e.ledRgbComNum * usbVendorDeviceInfo_e.ledRgbSegNum * LEDRGB_SIZE_OF_ONE_SEG);
            //从HOST机获取RGB
            HidD_GetFeatureReport(G_HidDeviceObject, ref ledRgbKeyboardTab_Report,
                usbVendorDeviceInfo_e.keyboardMaxRow * usbVendorDeviceInfo_e.keyboardMaxCol);


            // The results of the four table reads above are not checked, so a true return only
            // means the device info itself arrived.
            return true;
        }

        /// <summary>
        /// Class Functions
        /// </summary>
        /// <param name="structObj"></param>
        /// <param name="size"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static UInt16 CalcChecksum(object structObj, int size, Device_E device)
        {
            // Serialises the struct with its packed layout, so the bytes summed are the same ones
            // sent to the device.
            Byte[] _tagPtr = CStructDeal.StructToBytes(structObj);
            // The seed mixes in the VID, the device's PID and the high byte of its minimum
            // firmware version, so the same data can sum differently for different Device_E
            // values.
            UInt16 msg = ConvertExtender.ToUInt16((object)(USB_VID + KMBBase.GetPid(device) + (KMBBase.SUPPORT_FW_MIN_VER(device) >> 8)));
            int i = 0;
            // Adds exactly size bytes starting at the first byte. The do-while body runs before
            // size is tested, so size is expected to be at least 1. The UInt16 sum wraps modulo
            // 65536 in the default unchecked context.
            do
            {
                msg += _tagPtr[i++];
            } while (--size != 0);
            return msg;
        }

        /// <summary>
        /// Per-profile colour triple for profiles 0–4, matching the colorTab of the
        /// TEeprom_RgbModeItem preset each profile default uses; any other index gets all zeros.
        /// </summary>
        public byte[] GetProfileColorTab(int index)
        {
            byte[] tab;
            switch(index)
            {
                case 0: tab = new byte[] { 0xff, 0x00, 0x00 };break;
                case 1: tab = new byte[] { 0xff, 0xff, 0x00 };break;
                case 2: tab = new byte[] { 0x00, 0x00, 0xff };break;
                case 3: tab = new byte[] { 0x00, 0xff, 0x00 };break;
                case 4: tab = new byte[] { 0xff, 0x00, 0xff };break;
                default: tab = new byte[3]; break;
            }
            return tab;
        }

        /// <summary>
        /// Sends cmd as the report ID with dPtr as payload and len as its length, then polls report
        /// 22 until its first byte is non-zero. tmo counts polls, not milliseconds, and the
        /// do-while polls at least once. Returns false if the send fails or every poll reads zero.
        /// </summary>
        public bool SpecialSetFeatureCmd(Byte cmd, Byte[] dPtr, int len, int tmo = 100)
        {
            bool ret = false;
            // 设置数据
            Report _iicCmdPacket = new Report(cmd, dPtr);
            // Polling starts only after a successful send, so a failed send returns false without
            // touching the state report.
            if (HidD_SetFeatureReport(G_HidDeviceObject, ref _iicCmdPacket, len))
            {
                Byte[] _temp = new byte[1];
                _temp[0] = 0;
                //过程需要时间

                do
                {
                    // The state report is built over _temp, and the check reads _temp[0] after the
                    // call, so completion is detected from the byte the read leaves in that array.
                    Report _rd = new Report((byte)USB_VENDOR_R_LED_USER_MODE_SET_FEATURE_STATE_ID, _temp);
                    if (HidD_GetFeatureReport(G_HidDeviceObject, ref _rd, _temp.Length) && _temp[0] != 0)
                    {
                        ret = true;
                        break;
                    }
                } while (--tmo > 0);
            }
            return ret;
        }



        /// <summary>
        /// Reads length bytes from address addr into tagPtr in chunks of up to 1024 bytes. For
        /// example, 2500 bytes become 1024 + 1024 + 452. It stops at the first failed chunk, so
        /// tagPtr may already hold the earlier chunks.
        /// </summary>
        public bool ReadParameter(UInt32 addr, Byte[] tagPtr, Int32 length)
        {
            TMain_SetEepromParameter _param  = new TMain_SetEepromParameter();
            var size = Marshal.SizeOf(typeof(TMain_SetEepromPacket));
            Byte[] _rdBuff = new byte[size];
            int curLen;
            int offset = 0;

            while (length > 0)
            {
            
                // Chunk size: the remainder of the request capped at 1024. Addr and offset both
                // advance by this amount each pass.
                curLen = length > MAIN_HOST_RW_EEPROM_MAX_SIZE ? MAIN_HOST_RW_EEPROM_MAX_SIZE : length;
                _param.addr = addr;
                _param.len = (UInt16)curLen;
                Byte[] _cmd = CStructDeal.StructToBytes(_param);
                // Asks the device to stage the chunk, sending only the 6-byte header and allowing
                // up to 500 state polls.
                if (!SpecialSetFeatureCmd(USB_VENDOR_SET_EEPROM_READ, _cmd, 
                              Marshal.SizeOf(typeof(TMain_SetEepromParameter)),500))
                    return false;
                //
                Report _rd = new Report((curLen > MAIN_HOST_RW_EEPROM_SHORT_SIZE) ? USB_VENDOR_RW_EEPROM_DATA : USB_VENDOR_RW_EEPROM_SDATA,
                              _rdBuff);
                // Long chunks over 256 bytes fetch the full 1030-byte packet length through report
                // 66. Chunks of 256 bytes or less fetch 256 + 6 = 262 bytes through report 68;
                // exactly 256 takes the short path.
                int cnt = curLen > MAIN_HOST_RW_EEPROM_SHORT_SIZE ? _rdBuff.Length 
                        : MAIN_HOST_RW_EEPROM_SHORT_SIZE + Marshal.SizeOf(typeof(TMain_SetEepromParameter));
                if(!HidD_GetFeatureReport(G_HidDeviceObject, ref _rd, cnt))
                {
                    return false;
                }
                // Copies curLen bytes from the start of _rdBuff into tagPtr, so tagPtr must have
                // room for offset + length bytes.
                Array.Copy(_rdBuff, 0, tagPtr, offset, curLen);
                addr += (UInt32)curLen;//地址加一参数
                offset += curLen;
                length -= curLen;
            }
            return true;
        }

        /// <summary>
        /// Erases the sector at addr. The length field is sent as 0 and up to 2000 state polls are
        /// allowed, more than a read gets.
        /// </summary>
        public bool EraseSectorParameter(UInt32 addr)
        {
            TMain_SetEepromParameter _param;
            _param.addr = addr;
            _param.len = 0x00;
            Byte[] _cmd = CStructDeal.StructToBytes(_param);

            return SpecialSetFeatureCmd(USB_VENDOR_SET_EEPROM_ERASE_SECTOR,
                                                 _cmd, _cmd.Length, 2000);
        }

        /// <summary>
        /// Writes length bytes from tagPtr starting at addr, chunked like ReadParameter. Each chunk
        /// goes out in one 1030-byte packet image, and up to 5000 polls are allowed for it to
        /// finish. Because length is a UInt16, one call writes at most 65535 bytes.
        /// </summary>
        public bool WriteParameter(UInt32 addr, UInt16 length, byte[] tagPtr, bool nvr = false)
        {
            TMain_SetEepromPacket _pkt = new TMain_SetEepromPacket();
            UInt16 _curLen = 0;
            Byte[] _tagBuff = tagPtr;
            // The nvr flag only swaps the report IDs (66/68 to 67/69); chunking and sizes stay the
            // same.
            Byte _rWvendor = !nvr ? USB_VENDOR_RW_EEPROM_DATA :
                                                 USB_VENDOR_RW_EEPROM_DATA_NVR;
            Byte _sWvendor = !nvr ? USB_VENDOR_RW_EEPROM_SDATA :
                                                     USB_VENDOR_RW_EEPROM_SDATA_NVR;
            Int32 n = 0;
            int offset = 0;

            while (length > 0)
            {
                // Example: length 1300 sends a 1024-byte chunk through the long ID, then a
                // 276-byte chunk, which is still over 256 and so also uses the long ID.
                _curLen = length > MAIN_HOST_RW_EEPROM_MAX_SIZE ? (UInt16)MAIN_HOST_RW_EEPROM_MAX_SIZE : length;
                _pkt.param.addr = addr;
                _pkt.param.len = _curLen;
                // A fresh zeroed data area each pass keeps bytes of the previous chunk from
                // trailing a shorter final chunk.
                _pkt.data = new byte[MAIN_HOST_RW_EEPROM_MAX_SIZE];//长度固定为1024
                Array.Copy(_tagBuff,offset, _pkt.data, 0, _curLen);
                //
                Byte[] _cmd = CStructDeal.StructToBytes(_pkt);
                // Short chunks send only the header plus the first 256 data bytes (262 in all) of
                // the serialised 1030-byte packet; longer chunks send the whole packet.
                if (!SpecialSetFeatureCmd((_curLen > MAIN_HOST_RW_EEPROM_SHORT_SIZE) ? _rWvendor : _sWvendor,
                      _cmd, (_curLen > MAIN_HOST_RW_EEPROM_SHORT_SIZE) ? Marshal.SizeOf(typeof(TMain_SetEepromPacket))
                      : MAIN_HOST_RW_EEPROM_SHORT_SIZE + Marshal.SizeOf(typeof(TMain_SetEepromParameter)), 5000)) return false;//写任务超时用例。
               
                addr += _curLen;//加一起始地址
                offset += _curLen;
                length -= _curLen;
                ++n;
            };
            return true;
        }

        /// <summary>
        /// Hooks the data and removal events. Each call adds the handlers again, so calling it
        /// twice makes every report run twice.
        /// </summary>
        public override void fnUSBEventIni()
        {
            DataReceived += usbHID_DataReceived;
            DeviceRemoved += usbHID_DeviceRemoved;
        }

        
        public void usbHID_DeviceRemoved(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles input reports of the form [1, profile]: it reads the device's current config
        /// through report 20, stores it in that profile's slot, and raises CurLight or CurProfile
        /// only for what changed. Other reports and profile bytes of 5 or more are ignored.
        /// </summary>
        public void usbHID_DataReceived(object sender, EventArgs e)
        {
            // The event arguments must be a Report; any other type fails this cast with an
            // InvalidCastException.
            Byte[] _buff = ((Report)(object)e).reportBuff;
            Byte _profileIndex;
            if (_buff[0] == 1 && _buff[1] < APP_PROFILE_NUM)
            {
                _profileIndex = _buff[1];
                Report _report = new Report((byte)USB_VENDOR_R_CONFIG_DATA_ID, new byte[Marshal.SizeOf(typeof(TMain_ParameterNvr))]);
                //读取当前的键位
                if (HidD_GetFeatureReport(G_HidDeviceObject, ref _report, Marshal.SizeOf(typeof(TMain_ParameterNvr))))
                {
                    parameterNvrDevice[_profileIndex] = (TMain_ParameterNvr)CStructDeal.BytesToStruct(_report.reportBuff, typeof(TMain_ParameterNvr));
                    // Changes are detected by comparing serialised strings of the two structs, so
                    // any differing byte, checksum included, counts as a lighting change.
                    if (!CStructDeal.serializeObjToStr( DeviceData.parameterNvr).Equals(
                        CStructDeal.serializeObjToStr(parameterNvrDevice[_profileIndex])))
                    {
                        DeviceData.parameterNvr = parameterNvrDevice[_profileIndex];
                        EventOper.CurLight(Device);
                    }
                    // CurProfile fires only when the index differs from CurDevInFile, so repeated
                    // reports of the same profile do not raise it again.
                    if (CurDevInFile != _profileIndex)
                    {
                        CurDevInFile = _profileIndex;
                        EventOper.CurProfile(Device, _profileIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the host tick count as report 63 in BitConverter's machine byte order; the send
        /// result is not checked.
        /// </summary>
        public override void SysTickCountToDevice()
        {
            Byte[] buff = BitConverter.GetBytes(CTick.GetTickCount());//BitConverter.GetBytes()  得到 4个 byte
            Report report = new Report(USB_VENDOR_S_SYS_TICK_COUNT_ID, buff);
            HidD_SetFeatureReport(G_HidDeviceObject, ref report, 0);
        }

        /// <summary>
        /// Supplies the key list from the LedRgb_apLedIdxTable enum through EnumExtender.GetDatas.
        /// </summary>
        public override List<EnumItem> GetButtonEnumItems()
        {
           return  EnumExtender.GetDatas(typeof(GToolBase.Entity.KMB.CKMB_apLedIdxTable_c.LedRgb_apLedIdxTable));
        }
    }  
}
