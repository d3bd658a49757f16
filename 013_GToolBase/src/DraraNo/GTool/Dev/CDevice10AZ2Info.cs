/*
 * Driver for one HID mouse model: it moves profile settings between the program and the device's
 * parameter memory, and turns the device's vendor reports into UI events. Reads and writes are
 * split into report-sized chunks sent through the base class's WriteUSBHID. Read replies arrive
 * later through usbHID_DataReceived, which copies each chunk into static staging byte arrays by
 * address. When the last chunk of the third macro block lands, the arrays are unpacked into the
 * static parameter structures and bFirstUpdateUI is raised. State and calibration replies go
 * through the same handler: they update the live DeviceData, change the active profile or CPI
 * stage, and drive the calibration steps.
 */
using System;
using ILoggerLib;
using CSDDCHelperLib;
using CToolClassLib.StringDeal;
using DraraNo.GTool.Main.KeyBoard;
using System.Runtime.InteropServices;
using System.ComponentModel;
using static DraraNo.GTool.DevUSBEvent.CDeviceAZ2Event;
using CToolClassLib.StructDeal;
using CSystemLib.Kernel32.Tick;
using Gtool.Entity;
using GToolBase;
using GtoolBase.GTool.Dev;
using GToolBase.Option;
using GToolBase.Option.Maco;
using Zenas.ClassLib;

namespace DraraNo.GTool.Dev
{
    /// <summary>
    /// 10AZ2
    /// </summary>
    public class CDevice10AZ2Info : GtoolBase.GTool.Dev.SensitiveDevice<CDevice10AZ2Info.DeviceAZ2_T>
    {
        /// <summary>
        /// Passed as the report ID on every WriteUSBHID call in this class, for requests and
        /// calibration commands alike.
        /// </summary>
        public const byte USB_REP_ID = 4;
      
        #region --设备宏参数--
        //VID
        public const UInt16 USB_VID = 0x3938;
        //PID
        public const UInt16 USB_PID = 0x1161;
        //Usage Page
        public const UInt16 USB_USAGE_PAGE = 0xFF32;
        //Usage
        public const UInt16 USB_USAGE = 0xFF32;
        /// <summary>
        /// Seed added to the byte sum in CalcChecksum, so a checksum of N bytes is this value plus
        /// their sum, truncated to 16 bits.
        /// </summary>
        public const UInt16 DEVICE_CHECKSM_INIT_VAL = 0x8032;
        public const UInt16 PROFILE_CHECKSUM_INIT_VALUE = 0x4A99;
        #endregion

        #region --USB命令--
        public const byte USB_VENDOR_R_PARAMETER_DATA0 = 0x10;
        public const byte USB_VENDOR_R_PARAMETER_DATA1 = 0x11;
        public const byte USB_VENDOR_R_PARAMETER_DATA2 = 0x12;
        public const byte USB_VENDOR_R_PARAMETER_DATA3 = 0x13;
        public const byte USB_VENDOR_R_PARAMETER_DATA4 = 0x14;
        public const byte USB_VENDOR_R_PARAMETER_DATA5 = 0x15;
        public const byte USB_VENDOR_R_PARAMETER_DATA6 = 0x16;
        public const byte USB_VENDOR_R_PARAMETER_DATA7 = 0x17;
        public const byte USB_VENDOR_S_CONFIG_TEMP_DATA = 0x20;
        public const byte USB_VENDOR_S_SYS_TICK_COUNT_ID = 0x3F;
        public const byte USB_VENDOR_CMD_NONE = 0x00;
        /// <summary>
        /// Command codes go in the first byte of a request and are echoed back in bPtr[0] of
        /// replies, which is how usbHID_DataReceived picks a branch.
        /// </summary>
        public const byte USB_VENDOR_CMD_STATE = 0x01;
        public const byte USB_VENDOR_CMD_UPDATE_START = 0x02;
        public const byte USB_VENDOR_CMD_READ = 0x03;
        public const byte USB_VENDOR_CMD_WRITE = 0x04;
        public const byte USB_VENDOR_CMD_WRITE_NVR = 0x05;
        public const byte USB_VENDOR_CMD_ERASE = 0x06;
        public const byte USB_VENDOR_CMD_UPDATE_END = 0x07;
        public const byte USB_VENDOR_CMD_BATTERY = 0x08;
        public const byte USB_VENDOR_CMD_LIFT_CUT_CAL_START = 0x09;
        public const byte USB_VENDOR_CMD_LIFT_CUT_CAL_STATE = 0x0A;
        public const byte USB_VENDOR_CMD_LIFT_CUT_CAL_END = 0x0B;
        public const byte USB_VENDOR_CMD_LIFT_CUT_CAL_DEFAULT = 0x0C;
        public const byte USB_VENDOR_CMD_LIFT_CUT_CAL_SET = 0x0D;
        public const UInt16 USB_VENDOR_CMD_AP_EVENT = 0x11;
        public const UInt16 USB_VENDOR_CMD_EEPROM_UPDATE_START = 0x81;
        public const UInt16 USB_VENDOR_CMD_EEPROM_READ = 0x82;
        public const UInt16 USB_VENDOR_CMD_EEPROM_WRITE = 0x83;
        public const UInt16 USB_VENDOR_CMD_EEPROM_UPDATE_END = 0x84;
        #endregion

        #region --设备宏参数--
        public const UInt16 MAIN_AXIS_CTRL_MAX = 10;
        public const UInt16 MAIN_MOUSE_SENSOR_CPI_MIN = 200;
        public const UInt16 MAIN_MOUSE_SENSOR_CPI_MAX = 16000;
        public const UInt16 AYP_LIGHT_BRIGHTNESS_MIN = 0;
        public const UInt16 AYP_LIGHT_BRIGHTNESS_MAX = 3;
        public const UInt16 AYP_LIGHT_SPEED_MIN = 1;
        public const UInt16 AYP_LIGHT_SPEED_MAX = 3;

        /// <summary>
        /// Six CPI stages, matching the SizeConst of TMain_ParameterSet.dpi and the six-entry
        /// cpiVal array in TApp_SetupData.
        /// </summary>
        public const UInt16 MAIN_MOUSE_SENSOR_CPI_TOTAL_LEVEL = 6;
        public const UInt16 MAIN_MOUSE_SENSOR_SUPPORT_CPI_TOTAL_LEVEL = 9;
        public const UInt16 LIGHT_NUM_OF_LEDS = 11;
        public const UInt16 LIGHT_BRIGHTNESS_MAX_LEVEL = 4;
        public const UInt16 LIGHT_SPEED_MAX_LEVEL = 3;
        public const UInt16 LIGHT_COLOR_MAX_LEVEL = 255;
        /// <summary>
        /// Three profiles, matching the three-element parameterNvrDevice, parameterDevice and
        /// staging arrays, and the DEVICE_n/MACRO_n address pairs.
        /// </summary>
        public const UInt16 NUM_OF_PARAMETER_GROUP = 3;
        public const UInt16 LIGHT_COLOR2_SIZE = 2;
        public const UInt16 LIGHT_TEMP_ENABLE_PSW = 0x3232;
        #endregion

        #region --设备私有宏参数--
        public const UInt16 EEPROM_ADDR_SROM = 0x0000;

        /// <summary>
        /// Each profile has a device block followed 0x100 later by its macro block. Profile 2
        /// starts 0x900 after profile 1, and profile 3 another 0x900 later.
        /// </summary>
        public const UInt16 EEPROM_ADDR_GOLBAL = 0x2000;
        public const UInt16 EEPROM_ADDR_DEVICE_1 = 0x2100;
        public const UInt16 EEPROM_ADDR_MACRO_1 = 0x2200;
        public const UInt16 EEPROM_ADDR_DEVICE_2 = 0x2B00;
        public const UInt16 EEPROM_ADDR_MACRO_2 = 0x2C00;
        public const UInt16 EEPROM_ADDR_DEVICE_3 = 0x3500;
        public const UInt16 EEPROM_ADDR_MACRO_3 = 0x3600;
        public const UInt16 EEPROM_ADDR_RESERVED = 0x3F00;

        public const UInt16 EEPROM_GOLBAL_PARAM_MAX_SIZE = 0x100;
        public const UInt16 EEPROM_DEVICE_PARAM_MAX_SIZE = 0x100;
        public const UInt16 EEPROM_MACRO_KEY_MAX_SIZE = 0x100;
        /// <summary>
        /// 0x100 × 9 keys = 0x900 (2304) bytes, exactly the gap from MACRO_1 (0x2200) to DEVICE_2
        /// (0x2B00). The const may use AYP_NUM_OF_KEYS even though that is declared further down.
        /// </summary>
        public const UInt16 EEPROM_MACRO_PARAM_MAX_SIZE = EEPROM_MACRO_KEY_MAX_SIZE * AYP_NUM_OF_KEYS;

        /// <summary>
        /// Nine keys, matching the nine DefaultButton entries, the SizeConst of
        /// TMain_Parameter.button and the loops in ProfileDataToDeviceParameter.
        /// </summary>
        public const UInt16 AYP_NUM_OF_KEYS = 9;
        public const UInt16 AYP_DATA_SIZE_OF_MACRO = 0x100;
        #endregion

        /// <summary>
        /// 主参数块大小
        /// </summary>
        public static TMain_ParameterGolbal Main_ParameterGolbal;
        

        #region --首次启动处理--
        /*首次启动时从当前ayp设备读取参数初使化参数块*/
        public static readonly TMain_ParameterNvr[] parameterNvrDevice = new TMain_ParameterNvr[] {
            new TMain_ParameterNvr(0,true),
            new TMain_ParameterNvr(1,true),
            new TMain_ParameterNvr(2,true)
        };
        /// <summary>
        /// Static per-profile copies rebuilt from the staging buffers when a full read finishes.
        /// readonly only fixes the array reference, so the elements are replaced in place, and
        /// STATE reports also overwrite parameterNvrDevice[n].set.
        /// </summary>
        public static readonly TMain_Parameter[] parameterDevice = new TMain_Parameter[]
        {
            new TMain_Parameter(true),
            new TMain_Parameter(true),
            new TMain_Parameter(true)
        };
        /*====参数结构大小转换数组====*/
        public static readonly byte[] abMain_ParameterGolbal = new byte[Marshal.SizeOf(Main_ParameterGolbal)];
        /*====参数结构大小转换数组====*/
        public static readonly byte[][] abparameterNvrDevice = new byte[][] {
            new byte[Marshal.SizeOf(typeof(TMain_ParameterNvr))],
            new byte[Marshal.SizeOf(typeof(TMain_ParameterNvr))],
            new byte[Marshal.SizeOf(typeof(TMain_ParameterNvr))]
            };
        /// <summary>
        /// Staging buffers for the macro blocks. Each must be exactly
        /// Marshal.SizeOf(TMain_Parameter) so that the READ range checks and BytesToStruct agree on
        /// the block end.
        /// </summary>
        public static readonly byte[][] abparameterDevice = new byte[][]
        {
            new byte[Marshal.SizeOf(typeof(TMain_Parameter))],
            new byte[Marshal.SizeOf(typeof(TMain_Parameter))],
            new byte[Marshal.SizeOf(typeof(TMain_Parameter))]
        };
       
        // Signifies if the PC should request a refresh of the UI (i.e. an update call for program or device parameters has been received)
        public static Boolean bUpdateUI = false;
        /// <summary>
        /// Set to true only in the READ branch of usbHID_DataReceived, after all seven structures
        /// have been rebuilt from the staging buffers.
        /// </summary>
        public static Boolean bFirstUpdateUI = false;
        /// <summary>
        /// 自定义按键绑定
        /// </summary>
        public static CMainDefine.TMain_ParameterItem[] DefaultButton = new CMainDefine.TMain_ParameterItem[]
        {
            MacroRecordOper.GetDefaultMacro(GToolBase.Entity.MacroType.MacroKey_msBtnL),
            MacroRecordOper.GetDefaultMacro(GToolBase.Entity.MacroType.MacroKey_msBtnR),
            MacroRecordOper.GetDefaultMacro(GToolBase.Entity.MacroType.MacroKey_msBtnM),
            MacroRecordOper.GetDefaultMacro(GToolBase.Entity.MacroType.MacroKey_msBtn5),
            MacroRecordOper.GetDefaultMacro(GToolBase.Entity.MacroType.MacroKey_msBtn4),
            MacroRecordOper.GetDefaultMacro(GToolBase.Entity.MacroType.MacroKey_SmartPanImmunity),
            MacroRecordOper.GetDefaultMacro(GToolBase.Entity.MacroType.MacroKey_WinPageUp),
            MacroRecordOper.GetDefaultMacro(GToolBase.Entity.MacroType.Macrokey_WinPageDown),
            MacroRecordOper.GetDefaultMacro(GToolBase.Entity.MacroType.MacroKey_FnEnable),
        };
        /// <summary>
        /// Works out to 200 → 4 and 16000 → 320 (0x140), the same as the highest default DPI level
        /// in TMain_ParameterSet.
        /// </summary>
        public static readonly UInt16 MAIN_MOUSE_SENSOR_CPI_MIN_VAL = MouseSensor_MakeCpiVal(MAIN_MOUSE_SENSOR_CPI_MIN);
        public static readonly UInt16 MAIN_MOUSE_SENSOR_CPI_MAX_VAL = MouseSensor_MakeCpiVal(MAIN_MOUSE_SENSOR_CPI_MAX);
      
        #endregion

        #region --初始化--

        /// <summary>
        /// Registers this model's device enum, VID/PID and usage page/usage with the base class,
        /// and asks for the device file to be opened unbuffered and overlapped.
        /// </summary>
        public CDevice10AZ2Info()
            : base(
                GtoolBase.DevUSBEvent.Device_E.MOUSE_AZ2,
                USB_VID,
                USB_PID,
                USB_USAGE_PAGE,
                USB_USAGE,
                true,
                USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_FLAG_NO_BUFFERING |
                USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_FLAG_OVERLAPPED,
                USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.FF_HK
                )
        {
        }
        /// <summary>
        /// 计算 CPI 值转设备值
        /// </summary>
        /// <param name="_cpi"></param>
        /// <returns></returns>
        new public static UInt16 MouseSensor_MakeCpiVal(UInt16 _cpi)
        {
            // Computes ((cpi + 50) / 50) − 1, which for non-negative input equals cpi / 50 rounded
            // down. Examples: 1600 → 1650/50 − 1 = 32 (0x20), and 1625 → 1675/50 − 1 = 32, so
            // values between steps drop to the lower step.
            return (UInt16)(((_cpi + 50) / 50) - 1);
        }
        /// <summary>
        /// 计算 CPI 设备值转 值
        /// </summary>
        /// <param name="_val"></param>
        /// <returns></returns>
        new public static UInt16 MouseSensor_GetCpiVal(UInt16 _val)
        {
            // Inverse of MouseSensor_MakeCpiVal, one step per 50 CPI: device value 32 gives 1600,
            // 320 gives 16000.
            return (UInt16)(_val * 50);
        }

        /// <summary>
        /// 按校验和算法校验设备参数数据
        /// </summary>
        /// <param name="structObj">参数结构</param>
        /// <param name="size">参数长度</param>
        /// <returns></returns>
        public static UInt16 CalcChecksum(object structObj, int size)
        {
            byte[] bytes = CStructDeal.StructToBytes(structObj);
            // Only the first size bytes of the marshalled struct are summed. Callers pass the
            // struct size minus 2, which leaves out the trailing UInt16 checksum field.
            int checksum = DEVICE_CHECKSM_INIT_VAL;
            int idx = 0;
            // Size is decremented after each add and the loop ends when it reaches zero, so
            // exactly size bytes are read from index 0. Example: bytes 0x05, 0x10 with size 2 give
            // 0x8032 + 0x15 = 0x8047.
            while (true)
            {
                checksum += bytes[idx++];
                if (--size == 0) break;
            }
            return (UInt16)checksum;
        }
        #endregion

        #region --USB数据通操作--
        /// <summary>
        /// 读取设备数据长度
        /// </summary>
        public UInt16 USB_INPUT_DATA_LENGTH => (UInt16)(this.hIDP_CAPS.InputReportByteLength - 5);
        /// <summary>
        /// 写入设备数据长度
        /// </summary>
        public UInt16 USB_OUTPUT_DATA_LENGTH => (UInt16)(this.hIDP_CAPS.OutputReportByteLength - 5);
                                            

        /// <summary>
        /// 读取设备存储参数
        /// </summary>
        /// <param name="addr">参数地址</param>
        /// <param name="length">参数长度</param>
        /// <returns></returns>
        public bool ReadParameter(UInt16 addr, UInt16 length)
        {
            // Only sends READ requests; the payload comes back through usbHID_DataReceived, which
            // copies it into the staging arrays by address. On the first failed write it returns
            // false, and chunks already requested may still arrive.
            while (length > 0)
            {
                // Each request asks for at most the input report length minus 5 bytes. With a
                // 64-byte report, a 100-byte block becomes requests of 59 and 41 bytes at addr and
                // addr + 59.
                UInt16 l = (length >= USB_INPUT_DATA_LENGTH) ? USB_INPUT_DATA_LENGTH : length;
                if (base.WriteUSBHID(
                    USB_VENDOR_CMD_READ,USB_REP_ID,
                    iDelayNormal,
                    addr,
                    l,
                    null))
                {
                    addr += l;
                    length -= l;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 写入设备存储参数
        /// </summary>
        /// <param name="addr">参数地址</param>
        /// <param name="length">参数长度</param>
        /// <param name="dPtr">参数</param>
        /// <param name="nvr">参数类型</param>
        /// <returns></returns>
        public bool WriteParameter(UInt16 addr, UInt16 length, byte[] dPtr, bool nvr = false)
        {
            UInt16 l = 0;
            int idx = 0;
            int idj = 0;
            while (length > 0)
            {
                // Same chunking as ReadParameter, but limited by the output report length. idj is
                // the read offset into dPtr while addr moves on the device, so dPtr must hold at
                // least length bytes. Example with 59-byte chunks: 130 bytes go out as 59, 59 and
                // 12.
                l = (length >= USB_OUTPUT_DATA_LENGTH) ? USB_OUTPUT_DATA_LENGTH : length;
                byte[] bVal = new byte[l];
                Array.Copy(dPtr, idj, bVal, 0, l);
                // nvr picks WRITE_NVR (0x05) instead of WRITE (0x04) for every chunk of the block.
                // A failure stops the loop with earlier chunks already written.
                if (base.WriteUSBHID(
                    nvr ? USB_VENDOR_CMD_WRITE_NVR : USB_VENDOR_CMD_WRITE,USB_REP_ID,
                    iDelayNormal,
                    addr,
                    l,
                    bVal
                    ))
                {
                    addr += l;
                    idj += l;
                    length -= l;
                    idx++;
                }
                else
                {
                    return false;
                }
            }//while
            return true;
        }

        /// <summary>
        /// 获取设备数据
        /// </summary>
        /// <returns></returns>
        public override bool GetDeviceData()
        {
            // Get device parameter block data and stick into the workspace
            if(!(base.WriteUSBHID(
                USB_VENDOR_CMD_STATE,USB_REP_ID,
                iDelayNormal,
                0,
                0,
                null)))
            {
                return false;
            }

            // The state request goes first, then the global block, the three device blocks and the
            // three macro blocks. MACRO_3 must stay last, because the reply that completes it
            // triggers unpacking of every staging buffer.
            if (!(ReadParameter(EEPROM_ADDR_GOLBAL, (UInt16)Marshal.SizeOf(Main_ParameterGolbal))))
            {
                return false;
            }

            /* 带NVR的参数 */
            if (!(ReadParameter(EEPROM_ADDR_DEVICE_1, (UInt16)Marshal.SizeOf(parameterNvrDevice[0]))))
            {
                return false;
            }
            if (!(ReadParameter(EEPROM_ADDR_DEVICE_2, (UInt16)Marshal.SizeOf(parameterNvrDevice[1]))))
            {
                return false;
            }
            if (!(ReadParameter(EEPROM_ADDR_DEVICE_3, (UInt16)Marshal.SizeOf(parameterNvrDevice[2]))))
            {
                return false;
            }

            /* 不带NVR的参数 */
            if (!(ReadParameter(EEPROM_ADDR_MACRO_1, (UInt16)Marshal.SizeOf(parameterDevice[0]))))
            {
                return false;
            }
            if (!(ReadParameter(EEPROM_ADDR_MACRO_2, (UInt16)Marshal.SizeOf(parameterDevice[1]))))
            {
                return false;
            }
            // Sizes come from Marshal.SizeOf of the array elements, so they match the ranges that
            // usbHID_DataReceived checks.
            if (!(ReadParameter(EEPROM_ADDR_MACRO_3, (UInt16)Marshal.SizeOf(parameterDevice[2]))))
            {
                return false;
            }
            // True only means every request was written; the structures are filled later, when the
            // final MACRO_3 chunk is handled in usbHID_DataReceived.
            return true;
        }
        /// <summary>
        /// 将GTool的工作参数数据转换为设备参数并放入设备
        /// </summary>
        /// <param name="Device"></param>
        /// <param name="pgCnt"></param>
        public void ProfileDataToDeviceParameter(ref DeviceAZ2_T Device, int pgCnt = 0)
        {
            // 处理Shift Mode赋值
            byte bShiftModeBits = 0;
            // The byte shifts right once per key and a match enters at bit 7, so key j ends at bit
            // j − 1. For example, a match on key 8 lands at bit 7 and one on key 5 at bit 4.
            for (int j = 0; j < AYP_NUM_OF_KEYS; j++)
            {
                bShiftModeBits = (byte)(bShiftModeBits >> 1);
                if (Device.parameter[pgCnt].button[j].item.strIdx == 56) //人体工学
                    bShiftModeBits |= 0x80;
            }
            Device.parameterNvr[pgCnt].set.shiftModeBits = bShiftModeBits;
            // 处理Sniper Mode
            UInt16 sniperModeBits = 0;
            // Sniper keys map directly: key j sets bit j, so a match on key 3 gives 0x0008. The
            // default 0x0080 in TMain_ParameterSet marks key 7.
            for (UInt16 j = 0; j < AYP_NUM_OF_KEYS; j++)
            {
                if (Device.parameter[pgCnt].button[j].item.strIdx == 173) //Sniper
                    sniperModeBits = (UInt16)(sniperModeBits | ((UInt16)(1 << j)));
            }
            Device.parameterNvr[pgCnt].set.sniperModeBits = sniperModeBits;
            // 处理Profile Key
            UInt16 usKeybindBits = 0;
            // Same shifting scheme as the shift bits, but 16 bits wide with entry at bit 8, so key
            // j ends at bit j. Key 0 gives 0x0001 and key 8 gives 0x0100.
            for (int j = 0; j < AYP_NUM_OF_KEYS; j++)
            {
                usKeybindBits = (UInt16)(usKeybindBits >> 1);
                if (Device.parameter[pgCnt].button[j].item.strIdx == 78) //Profile
                    usKeybindBits |= 0x0100;
            }
            // Only the bit masks and ModeState in parameterNvr[pgCnt] are written; the button
            // bindings themselves are only read.
            Device.parameterNvr[pgCnt].set.smartKeyBits = usKeybindBits;
            // 处理当前模式
            Device.parameterNvr[pgCnt].set.ModeState = (byte)pgCnt;

        }

        /// <summary>
        /// USB事件初始化
        /// </summary>
        public override void fnUSBEventIni()
        {
            // Call once per instance; a second call adds the handlers again, and each report is
            // then handled twice.
            base.DataReceived += usbHID_DataReceived;
            base.DeviceRemoved += usbHID_DeviceRemoved;
        }

        /// <summary>
        /// USB 被移除
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        public void usbHID_DeviceRemoved(object sender, EventArgs e)
        {
        }




        /// <summary>
        /// USB 收到数据时
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        public void usbHID_DataReceived(object sender, EventArgs e)
        {
            // Every reply shares one header: byte 0 is the echoed command, bytes 1–2 a
            // little-endian address, byte 3 a length, and the payload starts at byte 4.
            USBHIDControl.WindowsUSBAPI.Report report = (USBHIDControl.WindowsUSBAPI.Report)e;
            byte[] bPtr = report.reportBuff;
            // Example: bPtr[1] = 0x20 and bPtr[2] = 0x21 give address 0x2120.
            UInt32 uAddr = bPtr[1] | ((UInt32)bPtr[2]) << 8;
            // The reported length is capped at the payload room. With room for 59 bytes, a length
            // byte of 200 is treated as 59.
            byte bLen = (bPtr[3] < USB_INPUT_DATA_LENGTH) ? bPtr[3] : (byte)USB_INPUT_DATA_LENGTH;

            // Replies with any other command byte, including WRITE acknowledgements, fall through
            // the switch unhandled.
            switch (bPtr[0])
            {
                case USB_VENDOR_CMD_STATE://
                    // In a STATE reply the header bytes are reused as data: byte 1 is the report
                    // rate, 2 the CPI stage, 3 the lift-off level, 4 the light mode and 8 the
                    // profile index. The profile index picks which parameterNvr entry is updated.
                    byte NewParameter = bPtr[8];
                    this.DeviceData.parameterNvr[NewParameter].set.reportRateTime = bPtr[1]; //report rate
                    this.DeviceData.parameterNvr[NewParameter].set.liftCutLevel = bPtr[3]; // lift cut off distance
                    this.DeviceData.parameterNvr[NewParameter].set.tlight.mode = bPtr[4]; //light Mode
                    // The stage the device reports as active is forced to enabled, so the profile
                    // never has its current stage switched off.
                    if (!this.DeviceData.parameterNvr[NewParameter].set.dpi[this.DeviceData.parameterNvr[NewParameter].set.mouseCpi].get_bool_enabled())
                    {
                        this.DeviceData.parameterNvr[NewParameter].set.dpi[this.DeviceData.parameterNvr[NewParameter].set.mouseCpi].set_bool_enabled(true);
                    }
                    // The snapshot is taken before the CPI comparison below, so it carries the
                    // mouseCpi held before this report.
                    parameterNvrDevice[NewParameter].set = this.DeviceData.parameterNvr[NewParameter].set.ToCloning();

                    // CurModel, mouseCpi and the CurDPI event change only when the stage differs,
                    // so repeated identical state reports raise no event.
                    if (this.DeviceData.parameterNvr[NewParameter].set.mouseCpi != bPtr[2])
                    {
                        ((GtoolBase.GTool.Dev.ProfileDevice<DeviceAZ2_T>)this).CurModel = bPtr[2];
                        this.DeviceData.parameterNvr[NewParameter].set.mouseCpi = bPtr[2];
                        GToolBase.Option.EventOper.CurDPI(Device, bPtr[2]);
                    }
                    // A profile switch updates both the live DeviceData and the static
                    // Main_ParameterGolbal, then raises CurModel with the new index.
                    if (NewParameter != DeviceData.golbal.bParamterGroupIdx)
                    {
                        DeviceData.golbal.bParamterGroupIdx = NewParameter;
                        Main_ParameterGolbal.bParamterGroupIdx = NewParameter;  //流徐--赋给当前活动的Profile
                        GToolBase.Option.EventOper.CurModel(Device, NewParameter);
                    }
                    break;
                case USB_VENDOR_CMD_READ:
                    #region --读取参数--
                    // A chunk is copied only when it lies wholly inside one block's window, at
                    // offset uAddr minus the block base. Example: a chunk at 0x2120 of 0x20 bytes
                    // ends at 0x2140, the end of the 64-byte device block 1, so it lands at offset
                    // 0x20. A chunk that crosses a window end matches no branch and is dropped.
                    if ((uAddr >= EEPROM_ADDR_GOLBAL) && (uAddr + bLen <= EEPROM_ADDR_GOLBAL + Marshal.SizeOf(Main_ParameterGolbal)))
                    {
                        Array.Copy(bPtr, 4, abMain_ParameterGolbal, uAddr - EEPROM_ADDR_GOLBAL, bLen);
                    }
                    else if ((uAddr >= EEPROM_ADDR_DEVICE_1) && (uAddr + bLen <= EEPROM_ADDR_DEVICE_1 + Marshal.SizeOf(parameterNvrDevice[0])))
                    {
                        Array.Copy(bPtr, 4, abparameterNvrDevice[0], uAddr - EEPROM_ADDR_DEVICE_1, bLen);
                    }
                    else if ((uAddr >= EEPROM_ADDR_DEVICE_2) && (uAddr + bLen <= EEPROM_ADDR_DEVICE_2 + Marshal.SizeOf(parameterNvrDevice[1])))
                    {
                        Array.Copy(bPtr, 4, abparameterNvrDevice[1], uAddr - EEPROM_ADDR_DEVICE_2, bLen);
                    }
                    else if ((uAddr >= EEPROM_ADDR_DEVICE_3) && (uAddr + bLen <= EEPROM_ADDR_DEVICE_3 + Marshal.SizeOf(parameterNvrDevice[2])))
                    {
                        Array.Copy(bPtr, 4, abparameterNvrDevice[2], uAddr - EEPROM_ADDR_DEVICE_3, bLen);
                    }
                    else if ((uAddr >= EEPROM_ADDR_MACRO_1) && (uAddr + bLen <= EEPROM_ADDR_MACRO_1 + Marshal.SizeOf(parameterDevice[0])))
                    {
                        Array.Copy(bPtr, 4, abparameterDevice[0], uAddr - EEPROM_ADDR_MACRO_1, bLen);
                    }
                    else if ((uAddr >= EEPROM_ADDR_MACRO_2) && (uAddr + bLen <= EEPROM_ADDR_MACRO_2 + Marshal.SizeOf(parameterDevice[1])))
                    {
                        Array.Copy(bPtr, 4, abparameterDevice[1], uAddr - EEPROM_ADDR_MACRO_2, bLen);
                    }
                    else if ((uAddr >= EEPROM_ADDR_MACRO_3) && (uAddr + bLen <= EEPROM_ADDR_MACRO_3 + Marshal.SizeOf(parameterDevice[2])))
                    {
                        // Unpacking runs when this chunk ends exactly at the block end, or when
                        // the copy threw. Chunks that end elsewhere in MACRO_3 just fill the
                        // buffer.
                        bool bExceptionFlag = false;
                        try
                        {
                            Array.Copy(bPtr, 4, abparameterDevice[2], uAddr - EEPROM_ADDR_MACRO_3, bLen);
                        }
                        catch (Exception)
                        {
                            bExceptionFlag = true;
                        }
                        //判断是否获取完全部参数
                        if (!((uAddr + bLen) != (EEPROM_ADDR_MACRO_3 + Marshal.SizeOf(parameterDevice[2])) && !bExceptionFlag))
                        {
                            // 覆盖面板所有参数
                            Main_ParameterGolbal = (TMain_ParameterGolbal)CStructDeal.BytesToStruct(abMain_ParameterGolbal, typeof(TMain_ParameterGolbal));
                            // Each buffer is turned back into its struct with BytesToStruct,
                            // replacing the static copies completely.
                            parameterNvrDevice[0] = (TMain_ParameterNvr)CStructDeal.BytesToStruct(abparameterNvrDevice[0], typeof(TMain_ParameterNvr));
                            parameterNvrDevice[1] = (TMain_ParameterNvr)CStructDeal.BytesToStruct(abparameterNvrDevice[1], typeof(TMain_ParameterNvr));
                            parameterNvrDevice[2] = (TMain_ParameterNvr)CStructDeal.BytesToStruct(abparameterNvrDevice[2], typeof(TMain_ParameterNvr));
                            parameterDevice[0] = (TMain_Parameter)CStructDeal.BytesToStruct(abparameterDevice[0], typeof(TMain_Parameter));
                            parameterDevice[1] = (TMain_Parameter)CStructDeal.BytesToStruct(abparameterDevice[1], typeof(TMain_Parameter));
                            parameterDevice[2] = (TMain_Parameter)CStructDeal.BytesToStruct(abparameterDevice[2], typeof(TMain_Parameter));
                            // bFirstUpdateUI is raised only after all seven structures have been
                            // replaced.
                            bFirstUpdateUI = true;
                        }
                    }
                    #endregion
                    break;
                case USB_VENDOR_CMD_LIFT_CUT_CAL_STATE:
                case USB_VENDOR_CMD_LIFT_CUT_CAL_DEFAULT:
                case USB_VENDOR_CMD_LIFT_CUT_CAL_SET:
                    #region --传感器校准--
                    /* Read result of Mouse Sensor Calibration operation */
                    TEMouseSensor_CalibrationState result = (TEMouseSensor_CalibrationState)bPtr[1];
                    // A calibration reply carries the calibration state in byte 1, a result code
                    // in byte 2, and the minSqRun and pixelThd values in bytes 3 and 4. The values
                    // are stored in deviceCalibrationData for every reply.
                    int state = bPtr[2];
                    deviceCalibrationData.minSqRun = bPtr[3];
                    deviceCalibrationData.pixelThd = bPtr[4];

                    // The state is mapped to UI steps: WaitStart → A1_Step1, Start → A2_Step2,
                    // WaitStop → A3_Step3. Stop raises no step event.
                    if (result == TEMouseSensor_CalibrationState.EMouseSensor_calibrationStateStart)
                    {
                        GToolBase.Option.EventOper.CalibrationEvent(Device, ECalibrationEvent.A2_Step2.ToString());
                    }
                    else if (result == TEMouseSensor_CalibrationState.EMouseSensor_calibrationStateWaitStop)
                    {
                        GToolBase.Option.EventOper.CalibrationEvent(Device, ECalibrationEvent.A3_Step3.ToString());
                    }
                    else if (result == TEMouseSensor_CalibrationState.EMouseSensor_calibrationStateWaitStart)
                    {
                        GToolBase.Option.EventOper.CalibrationEvent(Device, ECalibrationEvent.A1_Step1.ToString());
                    }
                    //还原设备出厂校准值
                    if (bPtr[0] == USB_VENDOR_CMD_LIFT_CUT_CAL_DEFAULT)
                    {
                        // These equal the Tcal constructor defaults. They go into the active
                        // profile, chosen by golbal.bParamterGroupIdx, and the return skips the
                        // result-code switch.
                        byte bSetMinSqRun = 0x10;
                        byte bSetPixelThd = 0x0A;
                        // 覆盖底层参数
                        DeviceData.parameterNvr[DeviceData.golbal.bParamterGroupIdx].set.tcal.bMinSqRun = bSetMinSqRun;
                        DeviceData.parameterNvr[DeviceData.golbal.bParamterGroupIdx].set.tcal.bPixelThd = bSetPixelThd;
                        GToolBase.Option.EventOper.CalibrationEvent(Device, ECalibrationEvent.Z_Success.ToString());
                        return;
                    }

                    // Code 4 reports failure without touching tcal. Codes 2 and 3 copy the
                    // reported values into the active profile's tcal and report success. Any other
                    // code changes nothing beyond the step event above.
                    switch (state)
                    {
                        case 4:
                            GToolBase.Option.EventOper.CalibrationEvent(Device, ECalibrationEvent.Z_Fail.ToString());
                            return;
                        case 2:
                        case 3:
                            // 覆盖底层参数
                            DeviceData.parameterNvr[DeviceData.golbal.bParamterGroupIdx].set.tcal.bMinSqRun = bPtr[3];
                            DeviceData.parameterNvr[DeviceData.golbal.bParamterGroupIdx].set.tcal.bPixelThd = bPtr[4];
                            GToolBase.Option.EventOper.CalibrationEvent(Device, ECalibrationEvent.Z_Success.ToString());
                            break;
                    }
                    #endregion
                    break;
            }
        }

        /// <summary>
        /// 传感器校准控制
        /// </summary>
        /// <param name="active">控制动作</param>
        /// <returns></returns>
        public override bool SensorCalibrationCtrl(bool active)
        {
            // Only starts or ends the session; progress and results arrive as
            // LIFT_CUT_CAL_STATE/DEFAULT/SET replies in usbHID_DataReceived.
            if (active)
            {
                return base.WriteUSBHID(
                USB_VENDOR_CMD_LIFT_CUT_CAL_START,
                USB_REP_ID,
                iDelayNormal,
                0,
                0,
                null);
            }
            else
            {
                return base.WriteUSBHID(
                USB_VENDOR_CMD_LIFT_CUT_CAL_END,
                USB_REP_ID,
                iDelayNormal,
                0,
                0,
                null);
            }
        }

        /// <summary>
        /// 复位设备
        /// </summary>
        public override void fnResetCheck()
        {
            // Sends LIFT_CUT_CAL_DEFAULT and ignores the write result. When the device replies,
            // usbHID_DataReceived resets the active profile's tcal to 0x10/0x0A and raises
            // Z_Success.
            base.WriteUSBHID(
                USB_VENDOR_CMD_LIFT_CUT_CAL_DEFAULT,
                USB_REP_ID,
                iDelayNormal,
                0,
                0,
                null);
        }

        /// <summary>
        /// 同步Tick到设备
        /// </summary>
        public override void SysTickCountToDevice()
        {
            // The tick count is sent as a feature report with ID USB_VENDOR_S_SYS_TICK_COUNT_ID,
            // not through the chunked WriteUSBHID path.
            byte[] tickArr = BitConverter.GetBytes(CSystemLib.Kernel32.Tick.CTick.GetTickCount());
            USBHIDControl.WindowsUSBAPI.Report report = new USBHIDControl.WindowsUSBAPI.Report(USB_VENDOR_S_SYS_TICK_COUNT_ID, tickArr);
            USBHIDControl.WindowsUSBAPI.HidD_SetFeatureReport(G_HidDeviceObject, ref report, 0);
        }
        #endregion

        #region --设备信息数据结构--
        /// <summary>
        /// 键盘参数块
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMain_ParameterGolbal
        {
            /// <summary>
            /// Picks which parameterNvr entry calibration replies write into. STATE reports keep it
            /// in sync with the device.
            /// </summary>
            public byte bParamterGroupIdx; //活动的Profile,配置文件组索引, 默认值 0
            /// <summary>
            /// Not included in its own sum; DeviceAZ2_T sums only the one index byte ahead of it.
            /// </summary>
            public UInt16 checksum; //校验和
            public TMain_ParameterGolbal(bool bCreate)
            {
                bParamterGroupIdx = 0;
                checksum = 0;
            }
        }
        /// <summary>
        /// <para> 灯光</para>
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Tlight
        {
            public byte mode;// 灯光模式切换. Bit 7: RGB Mode(Disable, Enable), Bit 6~0: Mode(0~8), 默认值 1
            public byte speed;// 速度(0~3),上位机显示时转为用户习惯的布局，0显示为高，3显示为低，默认值 2
            public byte brightness;//亮度(0~4), 默认值 4
            public Tlight(bool bCreate = true)
            {
                mode = 1;
                speed = 2;
                brightness = 4;
            }

            /// <summary>
            /// Bit 7 is masked off, so 0x83 reads as mode 3 whatever the RGB flag is.
            /// </summary>
            public byte fnGet_mode()
            {
                return (byte)(mode & 0x7F);
            }

            /// <summary>
            /// Keeps bit 7 and replaces bits 0–6. Example: mode 0x81 set to 3 becomes 0x83; set to
            /// 0x85 it stores 0x85, because the high bit of the argument is dropped.
            /// </summary>
            public void fnSet_mode(byte b)
            {
                b &= 0x7F;
                mode &= 0x80;
                mode |= b;
            }
            public bool fnGet_rgbMode()
            {
                if ((byte)(mode & 0x80) == 0)
                {
                    return false;
                }
                return true;
            }
            public void fnSet_rgbMode(bool b)
            {
                if (b)
                {
                    mode |= 0x80;
                    return;
                }
                mode &= 0x7F;
            }
            /// <summary>
            /// The stored value is inverted for display: stored 0 reads as 3 and stored 2 as 1.
            /// fnSet_speed(1) stores 2.
            /// </summary>
            public int fnGet_speed()
            {
                return 3 - speed;
            }

            public void fnSet_speed(int iValue)
            {
                speed = (byte)(3 - iValue);
            }

            /// <summary>
            /// The device range 0–4 is shown as 0–3 by folding stored 4 into 3. fnSet_brightness(3)
            /// stores 4, so after setting, the shown value matches again.
            /// </summary>
            public int fnGet_brightness()
            {
                int iBrightness = brightness.ToInt32();
                if (iBrightness == 4)
                    iBrightness = 3;
                return iBrightness;
            }
            public void fnSet_brightness(int iValue)
            {
                if (iValue == 3)
                    iValue = 4;
                brightness = (byte)iValue;
            }

        }



        /// <summary>
        /// 鼠标CPI
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMain_ParameterSetDpi
        {
            /// <summary>
            /// <para> 支持与否</para>
            /// </summary>
            [MarshalAs(UnmanagedType.I1)]
            public bool enabled;
            /// <summary>
            /// <para> CPI值  激活关联最大值再除以50取整数，0对应的最大化值为50</para>
            /// </summary>
            public UInt16 level;
           
            /// <summary>
            /// <para> 灯光</para>
            /// </summary>
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] rgb;
            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="lv">等级</param>
            public TMain_ParameterSetDpi(UInt16 lv)
            {
                // New stages start enabled with the given level and the first colour byte set to
                // 0xFF.
                enabled = true;
                level = lv;
                rgb = new byte[] { 0xFF, 0x00, 0x00 };
            }
            public bool get_bool_enabled()
            {
                return enabled;
            }
            public void set_bool_enabled(bool bSet)
            {
                enabled = bSet;
            }
            /// <summary>
            /// Level is stored in 50-CPI steps: 32 reads as 1600. fnSetLevel(1625) stores 1625 / 50
            /// = 32, so reading back gives 1600.
            /// </summary>
            public int fnGetLevel()
            {
                return level * 50;
            }
            public void fnSetLevel(int levelTmp)
            {
                level = (levelTmp / 50).ToUInt16();
            }
        }

       

        /// <summary>
        /// <para> 滚轮键盘模拟</para>
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Taxis
        {
            /// <summary>
            /// Bit 7:1  备用; Bit 0: Wheel to Arrow Key(Disable, Enable), Bit 1: Key Bind 1, Bit 2: Key Bind 2
            /// </summary>
            public byte enabled;
            public byte x;
            public byte y;
            /// <summary>
            /// Both axis values default to 10, the same as MAIN_AXIS_CTRL_MAX.
            /// </summary>
            public Taxis(bool bCreate = true)
            {
                enabled = 0;
                x = 10;
                y = 10;
            }
        }

        /// <summary>
        /// <para> 灯光</para>
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Tlight2
        {
            /// <summary>
            /// 灯光的颜色
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] rgb;

            public Tlight2(bool bCreate = true)
            {
                rgb = new byte[] { 0xFF, 0x00, 0x00, 0xFF, 0x00, 0x00 };
            }
            /// <summary>
            /// Two colours of three bytes each, indexed as row * 3 + col. Row 1, col 2 is rgb[5],
            /// the last byte; rows beyond 1 would run past the six-byte array.
            /// </summary>
            public byte fnGet_rgb(int iRow, int iCol)
            {
                return rgb[iRow * 3 + iCol];
            }

            public void fnSet_rgb(int iRow, int iCol, byte bValue)
            {
                rgb[iRow * 3 + iCol] = bValue;
            }

        }

        /// <summary>
        /// 校准参数
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Tcal
        {
            public byte bMinSqRun; //默认值 16
            public byte bPixelThd; //默认值 10
            /// <summary>
            /// The same pair is written back by the LIFT_CUT_CAL_DEFAULT branch of
            /// usbHID_DataReceived.
            /// </summary>
            public Tcal(bool bCreate = true)
            {
                bMinSqRun = 0x10;
                bPixelThd = 0x0A;
            }
        }

        /// <summary>
        /// 普通键盘模式参数含器件参数
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMain_ParameterSet
        {
            public byte reportRateTime; //回报率时间
            public byte mouseCpi; //鼠标CPI值
            public byte liftCutLevel; //Lift off Distance (1mm, 2mm)
            public Tlight tlight; //灯光
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 6)]
            public TMain_ParameterSetDpi[] dpi; //鼠标CPI(Total : Max 6 sets)
            public Taxis taxis; //滚轮键盘模拟
            public byte shiftModeBits; //Shift Counter
            public UInt16 smartKeyBits;
            public byte smartKeyTime; //Smart Key Interval //默认值 20
            public Tlight2 tlight2;
            public Tcal tcal;
            public byte fMarqueeDirection; //PageScrolling Direction(Forward, Backward) 
            public byte ModeState; //电脑设置值
            public byte sniperCpi; //精准射击模式
            public UInt16 sniperModeBits; //精准射击模式 切换按键

            /// <summary>
            /// Default DPI levels 0x20, 0x40, 0x80, 0x100 and 0x140 are 32, 64, 128, 256 and 320
            /// steps, or 1600, 3200, 6400, 12800 and 16000 CPI through fnGetLevel. These are the
            /// same numbers as TApp_SetupData.cpiVal.
            /// </summary>
            public TMain_ParameterSet(byte bModeSet = 0x00, bool bCreate = true)
            {
                reportRateTime = 0x01;
                mouseCpi = 0x00;
                liftCutLevel = 0x02;

                tlight = new Tlight(bCreate);
                // Six entries to fill the SizeConst = 6 array; the sixth repeats the first level.
                dpi = new TMain_ParameterSetDpi[] {
                new TMain_ParameterSetDpi(0x20),
                new TMain_ParameterSetDpi(0x40),
                new TMain_ParameterSetDpi(0x80),
                new TMain_ParameterSetDpi(0x100),
                new TMain_ParameterSetDpi(0x140),
                new TMain_ParameterSetDpi(0x20),
                };
               
                taxis = new Taxis(bCreate);
                shiftModeBits = 0x00;
                smartKeyBits = 0x0000;
                smartKeyTime = 20;
                tlight2 = new Tlight2(bCreate);
                tcal = new Tcal(bCreate);
                fMarqueeDirection = 0x00;
                ModeState = bModeSet;
                sniperCpi = 8;
                sniperModeBits = 0x0080;
            }
        }

        /// <summary>
        /// 读写参数包
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMain_ParameterNvr
        {
            /// <summary>
            /// 模式参数数据块
            /// </summary>
            public TMain_ParameterSet set;
            /// <summary>
            /// 结构数据校验
            /// </summary>
            public UInt16 checksum;
            /// <summary>
            /// Marshal.SizeOf(TMain_ParameterNvr) minus the trailing two-byte checksum equals the
            /// packed size of set, so the sum covers exactly the set bytes. Any change to set after
            /// construction needs the checksum recomputed.
            /// </summary>
            public TMain_ParameterNvr(byte bModeSet = 0x00, bool bCreate = true)
            {
                set = new TMain_ParameterSet(bModeSet, true);
                checksum = CalcChecksum(set, Marshal.SizeOf(typeof(TMain_ParameterNvr)) - 2);
            }
        }

        /// <summary>
        /// 模式参数包
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMain_ProfileItem
        {
            /// <summary>
            /// 绑定的键码
            /// </summary>
            public CMainDefine.TMain_ParameterItem item;
            /// <summary>
            /// 校验码
            /// </summary>
            public UInt16 checksum;
            
            /// <summary>
            /// 构造
            /// </summary>
            /// <param name="bNew"></param>
            public TMain_ProfileItem(bool bNew)
            {
                // The checksum stays 0 here; DeviceAZ2_T computes it after giving the item its
                // default binding.
                item = new CMainDefine.TMain_ParameterItem();
                checksum = 0x0000;
            }
        }

        /// <summary>
        /// 大数据参数块
        ///  * |<------------Large Parameter Block: Size 2304------------------->|
        ///  * _______________________________________________________
	    ///  *|Parameter Block Len: 256 |
	    ///  *|_______________________________________________________|
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMain_Parameter
        {
            /// <summary>
            /// 按键绑定参数
            /// </summary>
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 9)]
            public TMain_ProfileItem[] button;
            /// <summary>
            /// One item per key, nine in all, matching SizeConst = 9 and AYP_NUM_OF_KEYS.
            /// </summary>
            public TMain_Parameter(bool bCreate)
            {
                button = new TMain_ProfileItem[9];
                for (UInt16 i = 0; i < 9; i++)
                {
                    button[i] = new TMain_ProfileItem(true);
                }
            }
        }
        /// <summary>
        /// 整宏参数
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class DeviceAZ2_T
        {
            /// <summary>
            /// 主参数
            /// </summary>
            public TMain_ParameterGolbal golbal=new TMain_ParameterGolbal(true);
            /// <summary>
            /// 大块按键等绑定参数
            /// </summary>
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst =3)]
            public TMain_Parameter[] parameter = new TMain_Parameter[3];
            /// <summary>
            /// 分块 包含 NVR 的参数
            /// </summary>
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 3)]
            public TMain_ParameterNvr[] parameterNvr=new TMain_ParameterNvr[3];
          
            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="bCreate"></param>
            public DeviceAZ2_T(bool bCreate)
            {
                // Each profile gets the DefaultButton bindings, in key order, in its first slots.
                for (int i = 0; i < parameter.Length; i++)
                {
                    parameter[i].button = new TMain_ProfileItem[AYP_NUM_OF_KEYS];
                    for (int j = 0; j < DefaultButton.Length; j++)
                    {
                        parameter[i].button[j].item = DefaultButton[j];
                        // The checksum is computed after the item is assigned, so it covers the
                        // default binding. Its length is the item struct size minus the two
                        // checksum bytes.
                        parameter[i].button[j].checksum = CalcChecksum(parameter[i].button[j], Marshal.SizeOf(parameter[i].button[j].GetType()) - 2);
                    }
                }
                for(int i = 0; i < parameterNvr.Length; i++)
                {
                    // ModeState equals the profile index, so profile 2 starts with ModeState 2,
                    // the same value ProfileDataToDeviceParameter writes.
                    parameterNvr[i] = new TMain_ParameterNvr((byte)i, true);
                }

                // Marshal.SizeOf(golbal) is 3 with Pack = 1, so only the one index byte is summed.
                // An index of 2 would give 0x8034.
                this.golbal.checksum = CalcChecksum(this.golbal, Marshal.SizeOf(this.golbal) - 2);
            }
        }
        /// <summary>
        /// 配置参数块
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TApp_SetupData
        {
            public int mouseSpeed;
            /// <summary>
            /// Pointer Precision
            /// </summary>
            public bool mouseEnhance;
            public int mouseDbClickTime;
            public int mouseWheelLine;
            public bool mouseWheelLinePage;
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 6)]
            public TApp_SetupDpiItem[] modeColor; //模式灯光
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 2)]
            public TApp_SetupDpiItem[] light2Color; //第二灯光
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 6)]
            public int[] cpiVal; //鼠标CPI值
            public TApp_SetupData(bool bNew)
            {
                // These are the same values TMain_ParameterSet.dpi produces through fnGetLevel
                // (0x20 × 50 = 1600 … 0x140 × 50 = 16000), with the sixth again 1600.
                cpiVal = new int[6]
                {
                    1600,
                    3200,
                    6400,
                    12800,
                    16000,
                    1600,
                };
                light2Color = new TApp_SetupDpiItem[2];
                modeColor = new TApp_SetupDpiItem[6];
                mouseEnhance = false;
                mouseDbClickTime = 550;
                mouseSpeed = 10;
                mouseWheelLine = 3;
                mouseWheelLinePage = false;
            }
        }

        #region 鼠标按键
        /// <summary>
        ///  鼠标顺序索引表(与cm_device.c定义对应)
        /// </summary>
        public enum EnumMouseIndex
        {
            /// <summary>
            /// 鼠标左键
            /// </summary>
            [Description("左键")]
            ButtonTable_msBtnL = 0,
            /// <summary>
            /// 鼠标右键
            /// </summary>
            [Description("右键")]
            ButtonTable_msBtnR,
            /// <summary>
            /// 鼠标中键
            /// </summary>
            [Description("中键")]
            ButtonTable_msBtnM,
            /// <summary>
            /// 鼠标前进
            /// </summary>
            [Description("前进")]
            ButtonTable_msBtn5,
            /// <summary>
            /// 鼠标后退
            /// </summary>
            [Description("后退")]
            ButtonTable_msBtn4,
            /// <summary>
            /// CPI循环
            /// </summary>
            [Description("DPI循环")]
            ButtonTable_userBtnDpiCycle,
            /// <summary>
            /// 模式切换
            /// </summary>
            [Description("模式切换")]
            ButtonTable_userBtnMacroGroup,
            /// <summary>
            /// CPI瞬切
            /// </summary>
            [Description("特定DPI")]
            ButtonTable_userBtnDpiShift,
            /// <summary>
            /// 禁用
            /// </summary>
            [UnbindEnumExtendedAttribute]
            ButtonTable_KeyDisable,
            /// <summary>
            /// ZZ_LastOne gets value 9, the same count as AYP_NUM_OF_KEYS and DefaultButton.
            /// </summary>
            [UnbindEnumExtendedAttribute]
            ZZ_LastOne
        }
        #endregion

        /// <summary>
        /// One colour choice, either a custom colour or an index into standard colours. Used six
        /// times in modeColor (one per DPI stage) and twice in light2Color (one per Tlight2 row).
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TApp_SetupDpiItem
        {
            public bool customColorEnabled;
            public System.Drawing.Color customColor;
            public byte stdColorIdx;
        }
        /* Sensor Calibration State */
        /// <summary>
        ///  鼠标传感器校准状态
        /// </summary>
        public enum TEMouseSensor_CalibrationState
        {
            /// <summary>
            /// 停止校准
            /// </summary>
            [Description("停止校验")]
            EMouseSensor_calibrationStateStop = 0,
            /// <summary>
            /// 开始等待
            /// </summary>
            [Description("开始等待")]
            EMouseSensor_calibrationStateWaitStart = 1,
            /// <summary>
            /// 停止等待
            /// </summary>
            [Description("停止等待")]
            EMouseSensor_calibrationStateWaitStop = 2,
            /// <summary>
            /// 开始校准
            /// </summary>
            [Description("开始校验")]
            EMouseSensor_calibrationStateStart = 3
        }
        /// <summary>
        /// Filled from bytes 3 and 4 of every calibration reply before the result is checked, so it
        /// holds the last reported values even after a failure.
        /// </summary>
        public struct TMain_SensorCalibrationData
        {
            /* Value read from the ackState command from the device */
            public byte minSqRun;
            /* Value written to the device */
            public byte minSqRunInv;
            /* Value read from the ackState command from the device */
            public byte pixelThd;
            /* Value written to the device */
            public byte pixelThdInv;
        }

        /// <summary>
        /// Passed as the delay argument on every WriteUSBHID call in this class.
        /// </summary>
        public readonly int iDelayNormal = 22;
        public TMain_SensorCalibrationData deviceCalibrationData;
        /// <summary>
        /// USB HID 操作锁
        /// </summary>
        public readonly object objectLockUSBDevice=new object();

        /// <summary>
        /// 设置EEPROM参数包
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMain_SetEepromParameter
        {
            public UInt32 addr;
            public UInt16 len;
        };
        #endregion
       
    }
}
