/*
 * Describes the device's settings block as packed structs and moves it over HID. Reads and writes
 * are split into chunks that fit one report, each tagged with an address and a length. Replies
 * arrive through usbHID_DataReceived, which rebuilds the block in the static parameterNvrDevice
 * and sets bFirstUpdateUI once the last byte is in. GetDeviceData only sends the requests, so
 * callers must wait for that flag before trusting parameterNvrDevice. CalcChecksum is the additive
 * sum used on both the read and the write side.
 */
using GtoolBase.DevUSBEvent;
using System.ComponentModel;
using System.Runtime.InteropServices;
using GToolBase.Entity.Common;
using CToolClassLib.StructDeal;
using GToolBase;
using GtoolBase.GTool.Dev;
using Zenas.ClassLib;
using ILoggerLib;
using System;
using static USBHIDControl.WindowsUSBAPI;
namespace DraraNo.GTool.Dev
{
    public class CDeviceOA6Info : SensitiveDevice<CDeviceOA6Info.DeviceOA6_T>
    {
        public CDeviceOA6Info() : base(Device_E.MOUSEPAD, USB_VID, USB_PID, USB_USAGE_PAGE, USB_USAGE, true, CreateDeviceFileMode_E.NvrHid, DeviceFileFinishCheckFState_E.None)
        {
        }
        /// <summary>
        /// 单包数据最大长度
        /// </summary>
        public ushort USB_INPUT_DATA_LENGTH
        {
            get
            {
                // The payload per packet is five bytes shorter than the input report. With a
                // 64-byte report that is 59 bytes, so the 31-byte settings block fits in one
                // chunk.
                return (ushort)(hIDP_CAPS.InputReportByteLength - 5);
            }
        }
        public ushort USB_OUTPUT_DATA_LENGTH
        {
            get
            {
                // Same rule for the write direction; WriteParameter uses it as its chunk size.
                return (ushort)(hIDP_CAPS.OutputReportByteLength - 5);
            }
        }

        public const int USB_VID = 0x3938;
        public const int USB_PID = 0x1162;

        public const int USB_USAGE_PAGE = 0xFF19;
        public const int USB_USAGE = 0xFF19;
        public const byte USB_REP_ID = 4;
        /// <summary>
        /// 支持的最小版本号
        /// </summary>
        public const ushort SUPPORT_FW_MIN_VER = 0x100;

        /// <summary>
        /// 支持的最大版本号
        /// </summary>
        public const ushort SUPPORT_FW_MAX_VER = 0x199;

        /// <summary>
        /// 解析固件校验和的初始化值
        /// </summary>
        public const ushort DEVICE_CHECKSM_INIT_VAL = 0x8032;
        /// <summary>
        /// 当前支持主profile存储按键组合数量
        /// </summary>
        public const int MAIN_PARAMETER_PROFILE_KEY_NUM = 114;
        /// <summary>
        /// 当前支持主profile存储App数量
        /// </summary>
        public const int APP_PROFILE_NUM = 5;
        /// <summary>
        /// Static, so all instances share it. It holds the settings last read from or written to
        /// the device, and ParameterToDevice compares against it.
        /// </summary>
        public static CDeviceOA6Info.TMain_ParameterNvr parameterNvrDevice = new CDeviceOA6Info.TMain_ParameterNvr(true);
        #region 地址信息定义
        /// <summary>
        /// 参数NVR地址
        /// </summary>
        public const int PARAMETER_NVR_ADDR = 0;
        #endregion

        #region 命令相关定义
        /// <summary>
        /// 无命令(0x0)
        /// </summary>
        public const int USB_VENDOR_CMD_NONE = 0;
        /// <summary>
        /// 请求设备状态(0x1)
        /// </summary>
        public const int USB_VENDOR_CMD_STATE = 0x1;
        /// <summary>
        /// 请求设备更新数据开始(0x2)
        /// </summary>
        public const int USB_VENDOR_CMD_UPDATE_START = 0x2;
        /// <summary>
        /// 读取数据(0x3)
        /// </summary>
        public const int USB_VENDOR_CMD_READ = 0x3;
        /// <summary>
        /// NVR写入(0x5)
        /// </summary>
        public const int USB_VENDOR_CMD_WRITE_NVR = 0x5;
        /// <summary>
        /// 请求设备更新数据结束(0x7)
        /// </summary>
        public const int USB_VENDOR_CMD_UPDATE_END = 0x7;
        /// <summary>
        /// 请求设备临时保存数据
        /// </summary>
        public const byte USB_VENDOR_S_CONFIG_TEMP_DATA = 32;
        /// <summary>
        /// 设备系统时间初始化相关(USB_VENDOR_S_SYS_TICK_COUNT_ID)
        /// </summary>
        public const byte USB_VENDOR_S_SYS_TICK_COUNT_ID = 0x3f;    // 63
        #endregion

        #region 错误信息定义
        /// <summary>
        /// 比对温度参数使能密码
        /// </summary>
        public const ushort LIGHT_TEMP_ENABLE_PSW = 0x3232;    // value = 12850
        #endregion

        /// <summary>
        /// 第一次数据返回间隔
        /// </summary>
        public readonly int iDelayNormal = 37;

        /// <summary>
        /// Set by usbHID_DataReceived when the final chunk of a read lands; DeviceDataCheck polls
        /// it.
        /// </summary>
        public bool bFirstUpdateUI = false;
        /// <summary>
        /// 返回的数据包集合
        /// </summary>
        public readonly byte[] abparameterNvrDevice
= new byte[Marshal.SizeOf<TMain_ParameterNvr>(parameterNvrDevice)];
        /// <summary>
        /// USB数据操作锁
        /// </summary>
        public readonly object objectLockUSBDevice = new object();
        /// <summary>
        /// 光源
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Tlight
        {
            /// <summary>
            /// Default light: switched on, with mode 1, the breathing effect with the RGB bit
            /// clear.
            /// </summary>
            public Tlight(bool bCreate)
            {
                bool_on = 1;
                mode = 1;
                rgb = new byte[] { 255, 0, 0 };
            }
            /// <summary>
            /// 是否开光
            /// </summary>
            public byte bool_on;
            //EFFECT
            public byte mode;
            /// <summary>
            /// 获取灯效模式
            /// </summary>
            /// <returns></returns>
            public byte fnGet_mode()
            {
                // The mode byte packs two values: bits 0 to 6 are the effect number and bit 7 is
                // the RGB-mode flag. For 0x83 this returns 3, the flowing effect, and
                // fnGet_rgbMode returns true.
                return (byte)(mode & 0x7f);
            }

            public void fnSet_mode(byte b)
            {
                // Masking the input first stops an effect number above 127 from spilling into the
                // RGB flag; for example, setting 2 on 0x81 gives 0x82.
                b &= 0x7f;
                mode &= 0x80;//清零模式
                mode |= b;

                return;
            }
            /// <summary>
            /// 获取rgb模式
            /// </summary>
            /// <returns></returns>
            public bool fnGet_rgbMode()
            {
                if (0 == (byte)(mode & 0x80))
                    return false;

                return true;
            }

            public void fnSet_rgbMode(bool b)
            {
                // Only bit 7 changes; the effect number in the low bits is kept.
                if (b)
                {
                    mode |= 0x80;
                }
                else
                {
                    mode &= 0x7f;//清零模式
                }

                return;
            }
            /// <summary>
            /// Fixed at three bytes in the packed layout, so Tlight is five bytes: on flag, mode,
            /// then the colour.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] rgb;
            /// <summary>
            /// Index must be 0 to 2; any other value throws from the array access.
            /// </summary>
            public byte get_rgb(int iIndex)
            {
                return rgb[iIndex];
            }
            public void set_rgb(int iIndex, byte byValue)
            {
                rgb[iIndex] = byValue;
            }

        };
        /// <summary>
        /// 主设置参数示意图
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct TMain_ParameterSet
        {
            public TMain_ParameterSet(bool bCreate)
            {
                // Defaults: brightness 3, raw speed 1 (read back as 2) and direction flag 0.
                brightness = 3;
                speed = 1;
                bool_direction = 0;
                tlight = new Tlight(true);
            }

            public byte brightness;
            /// <summary>
            /// brightness is a byte, so this returns the stored value, 0 to 255.
            /// </summary>
            public int fnGet_brightness()
            {
                int i = brightness;

                if (i < 0)
                    return 0;

                return i;
            }

            public void fnSet_brightness(int iValue)
            {
                brightness = (byte)iValue;
            }

            public byte speed;

            public int fnGet_speed()
            {
                int i;

                // Speed is stored as 3 minus the user value. Raw values above 3 read back as 0:
                // raw 5 gives 3 − 5 = −2, which is clamped to 0.
                i = 3 - speed;
                if (i < 0)
                    return 0;

                return i;
            }

            public void fnSet_speed(int iValue)
            {
                // The inverse of fnGet_speed for values 0 to 3. A value of 4 gives −1, which the
                // byte cast turns into 255.
                speed = (byte)(3 - iValue);
            }
            //轨迹球模式
            public byte bool_direction; //区分横纵向
            public bool get_bool_direction()
            {
                // Any nonzero byte reads as true; set_bool_direction writes only 0 or 1.
                if (0 == bool_direction)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            public void set_bool_direction(bool bValue)
            {
                if (bValue)
                {
                    bool_direction = 1;
                }
                else
                {
                    bool_direction = 0;
                }
            }

            /// <summary>
            /// Last member, so the set block packs to 8 bytes: brightness, speed, direction and the
            /// 5-byte light.
            /// </summary>
            public Tlight tlight;
        };

        [Serializable]
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct TMain_ParameterNvr
        {
            public TMain_ParameterNvr(bool bCreate)
            {
                @set = new TMain_ParameterSet(true);                
                // Seven three-byte colour entries, filling the 21 bytes the marshalled layout
                // reserves.
                fluidColorTab = new byte[]{255, 0, 0, 255, 63, 0, 255, 255, 0, 0, 255,
                    0, 0, 0, 255, 0, 255, 255, 255, 0,
                    255};
                checksum = 0;
                checksum = CalcChecksum(this,
                    Marshal.SizeOf(typeof(TMain_ParameterNvr)) - 2);
            }

            //主设置参数示意图
            public TMain_ParameterSet set;

            /* 以下由PC计算/校验  */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
            public byte[] fluidColorTab; //7x3
            /// <summary>
            /// 参数校验
            /// </summary>
            public ushort checksum;
        };
        /// <summary>
        /// Effect numbers 0 to 3 go in the low seven bits of Tlight.mode; ZZ_LastOne, value 4, only
        /// marks the end of the list.
        /// </summary>
        public enum OA6_EFFECT
        {
            /// <summary>
            /// 全亮
            /// </summary>
            [Description("全亮")]
            LIGHT_EFFECT_FullLight = 0,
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
            STRING_IDX_CAPTION_EFFECT_Fluid,           
            /// <summary>
            /// 枚举属性
            /// </summary>
            [UnbindEnumExtended]
            ZZ_LastOne,
        }

        [Serializable]
        public class DeviceOA6_T
        {
            /// <summary>
            /// 非易失设置，设置，用户用途
            /// </summary>
            public TMain_ParameterNvr parameterNvr;


            /// <summary>
            /// Builds a block with every default filled in, unlike default(TMain_ParameterNvr),
            /// whose arrays would be null.
            /// </summary>
            public DeviceOA6_T(bool bCreate)
            {
                parameterNvr = new TMain_ParameterNvr(true);
            }
        }
        public bool ReadParameter(ushort addr, ushort length)
        {
            // Only sends read commands, one per chunk, moving addr on by each chunk size; the
            // bytes arrive later through usbHID_DataReceived. A 31-byte read with 59-byte chunks
            // needs a single command. Returns false at the first failed send.
            while (length > 0)
            {
                ushort wSize = USB_INPUT_DATA_LENGTH;

                if (wSize > length) wSize = length;

                if (!WriteUSBHID(USB_VENDOR_CMD_READ, USB_REP_ID, iDelayNormal, addr,
                    wSize, null))
                    return false;

                addr += wSize;
                length -= wSize;
            }
            return true;
        }
        public bool WriteParameter(ushort addr, ushort length, byte[] dPtr, bool nvr = false)
        {
            // wSize and the copy index advance together, so chunk n carries the bytes from n ×
            // USB_OUTPUT_DATA_LENGTH and goes to that same offset from addr. dPtr must hold at
            // least length bytes or Array.Copy throws. The first failed chunk returns false and
            // later chunks are not sent.
            ushort wSize = 0;
            int uiBatchIndex = 0;
            int iIndex = 0;
            while (length > 0)
            {
                wSize = (USB_OUTPUT_DATA_LENGTH > length) ? length : USB_OUTPUT_DATA_LENGTH;
                byte[] paramData = new byte[wSize];
                Array.Copy(dPtr, iIndex, paramData, 0, wSize);
                if (!WriteUSBHID(USB_VENDOR_CMD_WRITE_NVR, USB_REP_ID, iDelayNormal, addr,
                        wSize, paramData))
                {
                    return false;
                }

                addr += wSize;
                iIndex += wSize;
                length -= wSize;

                ++uiBatchIndex;
            }
            return true;
        }
        public override bool GetDeviceData()
        {
            // usbHID_DataReceived takes the answer under its USB_VENDOR_CMD_STATE case. A true
            // result means both requests were sent, not that any data has arrived.
            if (!WriteUSBHID(USB_VENDOR_CMD_STATE, USB_REP_ID, iDelayNormal, 0, 0,
                null))
            {
                return false;
            }
            if (!ReadParameter(PARAMETER_NVR_ADDR,
                (ushort)Marshal.SizeOf<TMain_ParameterNvr>(parameterNvrDevice)))
                return false;
            return true;
        }
        public override void fnUSBEventIni()
        {
            // Each call adds another subscription, so calling it twice handles every report twice.
            DataReceived += usbHID_DataReceived;
            DeviceRemoved += usbHID_DeviceRemoved;
        }
        public void usbHID_DeviceRemoved(object sender, System.EventArgs e)
        {
        }
        public void usbHID_DataReceived(object sender, System.EventArgs e)
        {
            byte[] iodata = (e as USBHIDControl.WindowsUSBAPI.Report).reportBuff;

            // For read replies, bytes 1 and 2 form a little-endian offset and byte 3 a byte count,
            // capped at USB_INPUT_DATA_LENGTH, with data from byte 4. For example, 0x0A, 0x00,
            // 0x15 means 21 bytes at offset 10, which ends exactly at the 31-byte block size.
            uint offset = (uint)iodata[1] | ((uint)iodata[2] << 8);
            byte nmemb = (iodata[3] < USB_INPUT_DATA_LENGTH) ? iodata[3] : (byte)USB_INPUT_DATA_LENGTH;
            switch (iodata[0])
            {
                case USB_VENDOR_CMD_NONE:
                    break;
                case USB_VENDOR_CMD_STATE:
                    // Only the set part is refreshed here. The bytes from position 1 are laid over
                    // a buffer serialized from the set held by MousePadOper.Equipment and decoded
                    // as TMain_ParameterSet. The result goes into both parameterNvrDevice and
                    // DeviceData, leaving their colour table and checksum as they were.
                    byte[] paramDataTemp = CStructDeal.StructToBytes(GToolBase.Option.MousePad.MousePadOper.Equipment.DeviceData.parameterNvr.set);
                    Array.Copy(iodata, 1, paramDataTemp, 0, paramDataTemp.Length);
                    parameterNvrDevice.set = (TMain_ParameterSet)CStructDeal.BytesToStruct(paramDataTemp, typeof(CDeviceOA6Info.TMain_ParameterSet));
                    DeviceData.parameterNvr.set = parameterNvrDevice.set.ToCloning();
                    break;
                case USB_VENDOR_CMD_READ:
                    // A chunk that would run past the end of the block is dropped; an accepted
                    // chunk is copied into abparameterNvrDevice at its offset.
                    if (0 <= offset &&
                        offset + nmemb <= Marshal.SizeOf<TMain_ParameterNvr>(parameterNvrDevice))
                    {
                        Array.Copy(iodata, 4, abparameterNvrDevice, (int)offset, nmemb);
                        // Completion is recognised by a chunk that ends exactly at the block size,
                        // so earlier chunks must already be in place. The buffer is then decoded
                        // into parameterNvrDevice, and bFirstUpdateUI releases DeviceDataCheck.
                        if (offset + nmemb ==
                            Marshal.SizeOf<TMain_ParameterNvr>(parameterNvrDevice))
                        {
                            TMain_ParameterNvr parameterNvrRead = (TMain_ParameterNvr)CStructDeal.BytesToStruct(
                                abparameterNvrDevice, typeof(CDeviceOA6Info.TMain_ParameterNvr));

                            if (parameterNvrRead.checksum == CalcChecksum(parameterNvrRead,
                                                    Marshal.SizeOf(typeof(TMain_ParameterNvr)) - 2))
                            {
                                parameterNvrDevice = parameterNvrRead;
                                bFirstUpdateUI = true;
                            }
                        }
                    }

                    break;
                case USB_VENDOR_CMD_UPDATE_START:
                    break;
                case USB_VENDOR_CMD_UPDATE_END:
                    break;
                // Unknown command bytes are ignored.
                default:
                    return;
            }
        }
        /// <summary>
        /// OA6接收校验和算法，和写入一致，结构大小不一样
        /// 将结构序列化后，使用字节操作计算校验和
        /// </summary>
        /// <param name="structObj"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public static ushort CalcChecksum(object structObj, int size)
        {
            // Adds bytes 0 to size − 1 to the start value 0x8032, wrapping at 16 bits. For the
            // 31-byte block with size 29, the two trailing checksum bytes are left out. A size
            // larger than the serialized length makes the indexing throw.
            byte[] datas = CStructDeal.StructToBytes(structObj);
            ushort crc = DEVICE_CHECKSM_INIT_VAL;
            int i = 0;
            while (size-- != 0)
                crc += datas[i++];
            return crc;
        }
    }
}
