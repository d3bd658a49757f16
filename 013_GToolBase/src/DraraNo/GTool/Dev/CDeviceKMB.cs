/*
 * Keeps a KMB keyboard's five EEPROM profiles in step with host-side profile data, using USB HID
 * feature commands. DeviceDataCheck reads the active profile index from address 0 into
 * CurDevInFile. It then runs ParameterToDevice for profiles 0 to 4, each at its own multiple of
 * EEPROM_PROFILE_DATA_SIZE. ParameterToDevice compares the NVR, user-mode and macro blocks with
 * the per-profile caches and rewrites only what differs, between sector-erase start and end
 * commands. fnSyncLight applies lighting settings to the NVR config, and on any change
 * ParameterNvrToDeviceTemp sends a temporary copy carrying the active profile's color table.
 */
using System;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Zenas.ClassLib;
using CToolClassLib.StructDeal;
using GtoolBase.GTool.Dev;
using GToolBase.Entity;
using GToolBase.Option.KMB;
using static GToolBase.Option.KMB.CDeviceKMBInfo;

namespace DraraNo.GTool.Dev
{
    public class CDeviceKMB : GToolBase.Option.KMB.CDeviceKMBExtend
    {
        /// <summary>
        /// Serializes USB access in this class. DeviceDataCheck holds it while calling
        /// ParameterToDevice, whose TryEnter then re-enters on the same thread.
        /// </summary>
        public readonly Object objectLockUSBDevice = new object();
        public CDeviceKMB(GtoolBase.DevUSBEvent.Device_E device) : base(device)
        {
        }

        /// <summary>
        /// 设备读取数据
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void DeviceDataCheck()
        {
            // Held across the index read and all five profile writes, so no temporary send can
            // interleave with them.
            lock (objectLockUSBDevice)
            {
                int iLen = Marshal.SizeOf(typeof(TMain_ParameterNvr));
                byte[] readDataTemp = new byte[2];
                ReadParameter(0, readDataTemp, readDataTemp.Length);
                // A first byte of 5 or more is treated as a bad read and read once more after 20
                // ms. The retried value is kept as is.
                if (readDataTemp[0] >= 5)//防设备偶发间歇性读取0xFF
                {
                    ILoggerLib.CILogger.Logger?.LogDebug(CUSBDevice.LOG_TAG, "srcData=" + readDataTemp[0]);
                    System.Threading.Thread.Sleep(20);
                    ReadParameter(0, readDataTemp, readDataTemp.Length);
                }
                // The first byte at address 0 is the active profile index. ParameterToDevice with
                // no index and ParameterNvrToDeviceTemp both rely on it.
                CurDevInFile = readDataTemp[0];
                ILoggerLib.CILogger.Logger?.LogDebug(CUSBDevice.LOG_TAG, "srcData=" + readDataTemp[0]);
                // Each profile is loaded from the host and passed with its index, so it lands at
                // its own EEPROM offset. Nothing is read from EEPROM here first, so the
                // comparisons use the caches as they currently stand.
                for (uint i = 0; i < 5; i++)
                {
                    ParameterToDevice(ProfileLoad(i.ToInt32()).device, i.ToInt32());
                }
            }
        }

        /// <summary>
        /// 同步灯效果
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void fnSyncLight(SyncDevFile syncDevFile)
        {
            bool bnew = false;
            // customer is cleared before any check. Even when nothing changes, the next temporary
            // send therefore uses the NVR block rather than the user-mode bitmap.
            SetupData.customer = false;
            // The effect is updated first because each later check indexes mode by config.effect.
            if (syncDevFile.EffectName != DeviceData.parameterNvr.set.config.get_effect().Parse<KMB_EFFECT>().ToString())
            {
                DeviceData.parameterNvr.set.config.set_effect(syncDevFile.EffectName.Parse<KMB_EFFECT>().ToByte());
                bnew = true;
            }
            // RgbMode is applied directly as the colorMode flag of the selected effect.
            if (syncDevFile.RgbMode != DeviceData.parameterNvr.set.config.mode[DeviceData.parameterNvr.set.config.effect].get_bool_colorMode())
            {
                DeviceData.parameterNvr.set.config.mode[DeviceData.parameterNvr.set.config.effect].set_bool_colorMode(syncDevFile.RgbMode);
                bnew = true;
            }
            // The backlight is switched on by every sync that reaches this point.
            if (!DeviceData.parameterNvr.set.config.get_bool_blOn())
            {
                DeviceData.parameterNvr.set.config.set_bool_blOn(true);
                bnew = true;
            }
            
            if (!DeviceData.parameterNvr.set.config.mode[DeviceData.parameterNvr.set.config.effect].get_brightness().Equals(syncDevFile.Brightness))
            {
                DeviceData.parameterNvr.set.config.mode[DeviceData.parameterNvr.set.config.effect].set_brightness(syncDevFile.Brightness.ToByte());
                bnew = true;
            }
            if (!DeviceData.parameterNvr.set.config.mode[DeviceData.parameterNvr.set.config.effect].get_speed().Equals(syncDevFile.Speed))
            {
                DeviceData.parameterNvr.set.config.mode[DeviceData.parameterNvr.set.config.effect].set_speed(syncDevFile.Speed.ToByte());
                bnew = true;
            }
            // Only the first ColorList entry is used. Its RGB length must not exceed colorTab's,
            // or Array.Copy throws and the exception leaves this method.
            if (!DeviceData.parameterNvr.set.config.mode[DeviceData.parameterNvr.set.config.effect].colorTab.SequenceEqual(syncDevFile.ColorList[0].RGB))
            {
                Array.Copy(syncDevFile.ColorList[0].RGB, DeviceData.parameterNvr.set.config.mode[DeviceData.parameterNvr.set.config.effect].colorTab, syncDevFile.ColorList[0].RGB.Length);
                bnew = true;
            }

            if (bnew)
            {
                ParameterNvrToDeviceTemp();
            }
        }

        // 设备数据发送到MAX芯片 TEMP
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterNvrToDeviceTemp()
        {
            bool bLockTaken = false;
            try
            {
                // TryEnter sets bLockTaken only on success, so finally exits only a lock this call
                // entered. If the lock is busy, nothing is sent and a default JsonResult is
                // returned.
                Monitor.TryEnter(this.objectLockUSBDevice, ref bLockTaken);
                if (bLockTaken)
                {
                    int iTryCnt = 0;
                    // Sends LED_SET_TEMP with one retry after 1 ms, then continues whether or not
                    // it succeeded.
                    while (!WriteUSBHID((byte)CUSBDevice.USB_DeviceCmd_E.USB_DEV_VENDOR_S_LED_SET_TEMP, (byte)HID_eRID_OPT.eRID_OPT_SPECIAL_SET_FEATURE, iDelayNormal))
                    {
                        System.Threading.Thread.Sleep(1);
                        iTryCnt++;
                        if (iTryCnt == 2) break;
                    }

                    // The active profile's color table is copied in before the checksum, so both
                    // the checksum and the sent bytes include it.
                    Array.Copy(GetProfileColorTab(this.CurDevInFile), DeviceData.parameterNvr.set.config.profileColorTab, DeviceData.parameterNvr.set.config.profileColorTab.Length);

                    // This CalcChecksum overload also takes Device. The length is the struct size
                    // less sizeof(ushort).
                    DeviceData.parameterNvr.checksum = CDeviceKMBInfo.CalcChecksum(DeviceData.parameterNvr,
                        (ushort)(Marshal.SizeOf(typeof(TMain_ParameterNvr))
                        - sizeof(ushort)), Device);
                    //正常数据
                    byte[] nvr_dat = CStructDeal.StructToBytes(DeviceData.parameterNvr);
                    // customer selects the user-mode bitmap, sent as the user-mode struct size
                    // less two bytes; otherwise the full NVR image is sent. LED_SET_TEMP_VALID
                    // then applies it.
                    if (SetupData.customer)
                    {
                        SpecialSetFeatureCmd((int)CUSBDevice.USB_DeviceSpecialCmd_PageId_E.USB_DEV_VENDOR_S_LED_USER_MODE_TEMP_DATA_ID,
                            DeviceData.parameterUserMode.mode.colorBmp, Marshal.SizeOf(typeof(TMain_ParameterUserMode)) - sizeof(ushort), 100);
                    }
                    else
                    {
                        // 发送数据
                        SpecialSetFeatureCmd((int)CUSBDevice.USB_DeviceSpecialCmd_PageId_E.USB_DEV_VENDOR_S_LED_TEMP_DATA_ID,
                            nvr_dat, Marshal.SizeOf(typeof(TMain_ParameterNvr)), 100);
                    }


                    // 生效
                    WriteUSBHID((byte)CUSBDevice.USB_DeviceCmd_E.USB_DEV_VENDOR_S_LED_SET_TEMP_VALID,
                        (byte)HID_eRID_OPT.eRID_OPT_SPECIAL_SET_FEATURE, iDelayNormal);
                }
                return new JsonResult();
            }
            catch (Exception e)
            {
                // Exceptions are logged and returned as err_code 9 with the exception text.
                ILoggerLib.CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, e.ToString());
                return new JsonResult()
                {
                    err_code = 9,
                    err_msg = e.ToString(),
                };
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this.objectLockUSBDevice);
            }
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterToDevice(object deviceData, int iFileIndex = -1)
        {
            bool bLockTaken = false;
            try
            {
                // A negative index, which is the default, selects the active profile that
                // DeviceDataCheck read.
                if (iFileIndex < 0)
                {
                    iFileIndex = CurDevInFile;
                }
                Monitor.TryEnter(this.objectLockUSBDevice, ref bLockTaken);
                if (bLockTaken)
                {
                    int iTryCnt = 0;
                    // Opens the erase-and-write session with one retry after 2 s. SECTOR_END
                    // closes it below.
                    while (!WriteUSBHID((byte)CUSBDevice.USB_DeviceCmd_E.USB_DEV_VENDOR_S_ERASE_MODE_SECTOR_START, (byte)HID_eRID_OPT.eRID_OPT_SPECIAL_SET_FEATURE, iDelayNormal))
                    {
                        System.Threading.Thread.Sleep(2000);
                        iTryCnt++;
                        if (iTryCnt == 2) break;
                    }
                    // The index picks both the cache slot and the EEPROM area; profile 3, for
                    // example, starts at 3 × EEPROM_PROFILE_DATA_SIZE.
                    uint iFileIndexTem = iFileIndex.ToByte();
                    uint addressOffset = iFileIndexTem * EEPROM_PROFILE_DATA_SIZE;
                    DeviceKMB_T deviceKMBData = (DeviceKMB_T)deviceData;

                    // 强制写入颜色配置（配置中的颜色配置可能出现被覆盖，导致虚拟屏上的颜色与实体的颜色不对应，因此需要在强制写入之前，更新颜色配置）
                    Array.Copy(GetProfileColorTab(iFileIndexTem.ToByte()), deviceKMBData.parameterNvr.set.config.profileColorTab, deviceKMBData.parameterNvr.set.config.profileColorTab.Length);
                    // LED亮度快捷键参数
                    if (!CStructDeal.serializeObjToStr(deviceKMBData.parameterNvr)
                        .Equals(CStructDeal.serializeObjToStr(parameterNvrDevice[iFileIndexTem])))
                    {
                        deviceKMBData.parameterNvr.checksum = CDeviceKMBInfo.CalcChecksum(deviceKMBData.parameterNvr,
                            (ushort)(Marshal.SizeOf(typeof(TMain_ParameterNvr))
                            - sizeof(ushort)), Device);
                        // The NVR checksum is set only once a difference is found. The sector at
                        // the profile's config address is then erased and the whole struct
                        // written.
                        if (EraseSectorParameter(addressOffset + EEPROM_CONFIG_DATA_SADDR))
                        {
                            byte[] Parameter_temp = CStructDeal.StructToBytes(deviceKMBData.parameterNvr);
                            WriteParameter(addressOffset + EEPROM_CONFIG_DATA_SADDR,
                                (ushort)Marshal.SizeOf(typeof(TMain_ParameterNvr)), Parameter_temp, true);
                        }

                        // Updating the cache makes the next call for this profile skip the block
                        // while it is unchanged.
                        parameterNvrDevice[iFileIndexTem] = deviceKMBData.parameterNvr.ToCloning();

                    }
                    // 强制写入自定义大图数据
                    if (!CStructDeal.serializeObjToStr(deviceKMBData.parameterUserMode)
                        .Equals(CStructDeal.serializeObjToStr(parameterUserModeDevice[iFileIndexTem])))
                    {
                        deviceKMBData.parameterUserMode.checksum = CDeviceKMBInfo.CalcChecksum(
                            deviceKMBData.parameterUserMode,
                            (ushort)(Marshal.SizeOf(typeof(TMain_ParameterUserMode))
                            - sizeof(ushort)), Device);
                        // Same erase-and-write for the user-mode block, at the profile's
                        // EEPROM_USER_MODE_DATA_SADDR.
                        if (EraseSectorParameter(addressOffset + EEPROM_USER_MODE_DATA_SADDR))
                        {
                            byte[] Parameter_temp = CStructDeal.StructToBytes(deviceKMBData.parameterUserMode);
                            WriteParameter(addressOffset + EEPROM_USER_MODE_DATA_SADDR,
                                (ushort)Marshal.SizeOf(typeof(TMain_ParameterUserMode)), Parameter_temp, true);
                        }
                        parameterUserModeDevice[iFileIndexTem] = deviceKMBData.parameterUserMode.ToCloning();
                    }



                    // 强制写入宏参数
                    if (!CStructDeal.serializeObjToStr(deviceKMBData.parameter)
                        .Equals(CStructDeal.serializeObjToStr(parameterDevice[iFileIndexTem])))
                    {
                        // The macro image is walked in EEPROM_SECTOR_SIZE chunks, and only chunks
                        // that differ from the cached image are erased and written. A failed erase
                        // or write does not stop the loop here.
                        uint address = addressOffset + EEPROM_MACRO_DATA_SADDR;//分区地址首地址 + 宏偏移地址
                        byte[] Parameter = CStructDeal.StructToBytes(deviceKMBData.parameter);
                        int dstOffset = 0;
                        byte[] Parameter_temp = CStructDeal.StructToBytes(parameterDevice[iFileIndexTem]);
                        int srcOffset = 0;
                        uint iLen = (uint)Marshal.SizeOf(typeof(TMain_Parameter));
                        while (iLen > 0)
                        {
                            // 强制写入宏对比
                            ushort iTransLen = (ushort)(iLen >= EEPROM_SECTOR_SIZE ? EEPROM_SECTOR_SIZE : iLen);
                            byte[] parameterData = new byte[iTransLen];
                            Array.Copy(Parameter, dstOffset, parameterData, 0, iTransLen);
                            byte[] parameterDataDevice = new byte[iTransLen];
                            Array.Copy(Parameter_temp, srcOffset, parameterDataDevice, 0, iTransLen);
                            if (!parameterData.SequenceEqual(parameterDataDevice))
                            {
                                if (EraseSectorParameter(address))
                                {
                                    WriteParameter(address, iTransLen, parameterData, false);
                                }
                            }
                            address += iTransLen;
                            srcOffset += iTransLen;
                            dstOffset += iTransLen;
                            iLen -= iTransLen;

                        }
                        // The cache takes the new macro data once the loop has covered the whole
                        // struct.
                        parameterDevice[iFileIndexTem] = deviceKMBData.parameter.ToCloning();
                    }
                }

                // SECTOR_END is sent only under the same guard as SECTOR_START, so a skipped
                // session is not closed.
                if (bLockTaken)
                    WriteUSBHID((byte)CUSBDevice.USB_DeviceCmd_E.USB_DEV_VENDOR_S_ERASE_MODE_SECTOR_END,
                        (byte)HID_eRID_OPT.eRID_OPT_SPECIAL_SET_FEATURE, iDelayNormal);
                return new JsonResult();
            }
            catch (Exception e)
            {
                // Exceptions are logged and returned as err_code 9, with the exception text after
                // a fixed prefix.
                ILoggerLib.CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, e.ToString());
                return new JsonResult()
                {
                    err_code = 9,
                    err_msg = "KMB强制写入失败：" + e.ToString(),
                };
            }
            finally
            {
                // Only a lock this call entered is released; under DeviceDataCheck this undoes
                // just the inner re-entry.
                if (bLockTaken)
                    Monitor.Exit(this.objectLockUSBDevice);
            }
        }

    }

}
