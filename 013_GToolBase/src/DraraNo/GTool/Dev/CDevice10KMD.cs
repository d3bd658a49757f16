/*
 * Keeps a KMD keyboard's EEPROM parameter blocks in step with host-side profile data, using USB
 * HID feature commands. DeviceDataCheck reads the NVR, user-mode and macro blocks into the
 * parameterNvrDevice, parameterUserModeDevice and parameterDevice caches. It then passes profile 0
 * to ParameterToDevice, which compares each block with its cache and erases and rewrites only what
 * differs, between sector-erase start and end commands. fnSyncLight copies lighting settings into
 * the NVR config; when anything changed, ParameterNvrToDeviceTemp sends a temporary copy to the
 * device without writing EEPROM. USB work is serialized on objectLockUSBDevice, which the write
 * methods take with TryEnter and release in finally.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Threading;
using Zenas.ClassLib;
using CToolClassLib.StructDeal;
using GtoolBase.GTool.Dev;
using GToolBase.Entity;

namespace DraraNo.GTool.Dev
{
    using static CDevice10KMDInfo;

    /// <summary>
    /// Overrides the device hooks of CDevice10KMDExtend, whose DeviceData, caches, lock object and
    /// EEPROM helpers these methods use. Every block here is read and written at cache slot 0 with
    /// no profile offset.
    /// </summary>
    public class CDevice10KMD : CDevice10KMDExtend
    {
        /// <summary>
        /// USB KMD键盘数据包ID
        /// </summary>
        private const int USB_VENDOR_S_LED_USER_MODE_TEMP_DATA_ID = 0x0020;
        public CDevice10KMD(GtoolBase.DevUSBEvent.Device_E device) : base(device)
        {
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void DeviceDataCheck()
        {
            // The lock is held for the whole read-and-sync sequence. ParameterToDevice's TryEnter
            // on the same object re-enters on this thread, and its finally exits once, so this
            // outer lock stays held.
            lock (objectLockUSBDevice)
            {
                int iLen = Marshal.SizeOf(typeof(CDevice10KMDInfo.TMain_ParameterNvr));

                byte[] readDataTemp = new byte[2];
                // Reads the two-byte index record at address 0, which ParameterToDevice writes as
                // the file index followed by its complement.
                ReadParameter(0, readDataTemp, readDataTemp.Length);
                // A first byte of 5 or more is taken as a bad read. One retry follows after 20 ms
                // and its result is kept whatever it is; the value is only logged here.
                if (readDataTemp[0] >= 5)//防设备偶发间歇性读取0xFF
                {
                    ILoggerLib.CILogger.Logger?.LogDebug(CUSBDevice.LOG_TAG, "srcData=" + readDataTemp[0]);
                    System.Threading.Thread.Sleep(20);
                    ReadParameter(0, readDataTemp, readDataTemp.Length);
                }
                ILoggerLib.CILogger.Logger?.LogDebug(CUSBDevice.LOG_TAG, "srcData=" + readDataTemp[0]);
                uint fileIndex = 0;
                // fileIndex is fixed at 0, so the offset is 0 and all three blocks are read from
                // their base addresses.
                uint fileIndexOffset = fileIndex * EEPROM_PROFILE_DATA_SIZE;
                // 读取NVR参数
                byte[] dstDataNvr = CStructDeal.StructToBytes(parameterNvrDevice[fileIndex]);
                // StructToBytes gives a buffer exactly the struct's size. ReadParameter fills it
                // from EEPROM, and BytesToStruct turns it back into the cache entry that
                // ParameterToDevice compares against.
                ReadParameter(fileIndexOffset + EEPROM_CONFIG_DATA_SADDR, dstDataNvr, Marshal.SizeOf(typeof(TMain_ParameterNvr)));
                parameterNvrDevice[fileIndex] = (TMain_ParameterNvr)CStructDeal.BytesToStruct(dstDataNvr, typeof(TMain_ParameterNvr));
                // 读取大图数据
                byte[] dstDataUserMode = CStructDeal.StructToBytes(parameterUserModeDevice[fileIndex]);
                // Same read-into-cache step, for the user-mode block at
                // EEPROM_USER_MODE_DATA_SADDR.
                ReadParameter(fileIndexOffset + EEPROM_USER_MODE_DATA_SADDR, dstDataUserMode, Marshal.SizeOf(typeof(TMain_ParameterUserMode)));
                parameterUserModeDevice[fileIndex] = (TMain_ParameterUserMode)CStructDeal.BytesToStruct(dstDataUserMode, typeof(TMain_ParameterUserMode));
                // 读取宏数据
                byte[] dstData = CStructDeal.StructToBytes(parameterDevice[fileIndex]);
                // Same read-into-cache step, for the macro block at EEPROM_MACRO_DATA_SADDR.
                ReadParameter(fileIndexOffset + EEPROM_MACRO_DATA_SADDR, dstData, Marshal.SizeOf(typeof(TMain_Parameter)));
                parameterDevice[fileIndex] = (TMain_Parameter)CStructDeal.BytesToStruct(dstData, typeof(TMain_Parameter));

                // Loads profile 0 from the host and hands it to ParameterToDevice. Any block that
                // differs from what was just read is rewritten, and DeviceData becomes that
                // profile.
                ParameterToDevice(ProfileLoad(fileIndex.ToInt32()).device, fileIndex.ToInt32());
            }
        }

        /// <summary>
        /// 同步灯效果
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void fnSyncLight(SyncDevFile syncDevFile)
        {
            // bnew records whether any field changed. Nothing is sent when the incoming settings
            // already match the stored ones.
            bool bnew = false;
            // The stored effect byte is parsed as KMD_EFFECT and compared by name. The effect is
            // updated before the other checks because each of them indexes mode by config.effect.
            if (syncDevFile.EffectName != DeviceData.parameterNvr.set.config.get_effect().Parse<KMD_EFFECT>().ToString())
            {
                DeviceData.parameterNvr.set.config.set_effect(syncDevFile.EffectName.Parse<KMD_EFFECT>().ToByte());
                bnew = true;
            }
            // LedEffect.RGB turns colorMode on for the selected effect; any other LedEffect turns
            // it off.
            if (syncDevFile.LedEffect == LedEffect.RGB)
            {
                if (!DeviceData.parameterNvr.set.config.mode[DeviceData.parameterNvr.set.config.effect].get_bool_colorMode())
                {
                    DeviceData.parameterNvr.set.config.mode[DeviceData.parameterNvr.set.config.effect].set_bool_colorMode(true);
                    bnew = true;
                }
            }
            else
            {
                if (DeviceData.parameterNvr.set.config.mode[DeviceData.parameterNvr.set.config.effect].get_bool_colorMode())
                {
                    DeviceData.parameterNvr.set.config.mode[DeviceData.parameterNvr.set.config.effect].set_bool_colorMode(false);
                    bnew = true;
                }
            }
            // The backlight is switched on whenever a sync is applied, whatever its previous
            // state.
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
            // Only the first ColorList entry is compared and copied. Array.Copy copies its full
            // RGB length into colorTab, so that length must not exceed colorTab's.
            if (!DeviceData.parameterNvr.set.config.mode[DeviceData.parameterNvr.set.config.effect].colorTab.SequenceEqual(syncDevFile.ColorList[0].RGB))
            {
                Array.Copy(syncDevFile.ColorList[0].RGB, DeviceData.parameterNvr.set.config.mode[DeviceData.parameterNvr.set.config.effect].colorTab, syncDevFile.ColorList[0].RGB.Length);
                bnew = true;
            }

            if (bnew)
            {
                // Clearing customer makes ParameterNvrToDeviceTemp send the NVR block rather than
                // the user-mode bitmap.
                this.SetupData.customer = false;
                ParameterNvrToDeviceTemp();
            }
        }

        // 设备数据临时发送到MAX芯片
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterNvrToDeviceTemp()
        {
            try
            {
                // If another thread holds the lock, no command is sent and a default JsonResult is
                // still returned.
                if (Monitor.TryEnter(this.objectLockUSBDevice))
                {
                    int iTryCnt = 0;
                    // Sends LED_SET_TEMP and retries once after 1 ms. The first failure sets
                    // iTryCnt to 1 and loops; the second sets it to 2 and breaks, and the method
                    // carries on either way.
                    while (!WriteUSBHID((byte)CUSBDevice.USB_DeviceCmd_E.USB_DEV_VENDOR_S_LED_SET_TEMP,
                        (byte)HID_eRID_OPT.eRID_OPT_SPECIAL_SET_FEATURE, iDelayNormal))
                    {
                        System.Threading.Thread.Sleep(1);
                        iTryCnt++;
                        if (iTryCnt == 2) break;
                    }
                    // The checksum is recomputed here so it covers any edits fnSyncLight made. The
                    // length passed is the struct size less sizeof(ushort).
                    DeviceData.parameterNvr.checksum = CalcChecksum(DeviceData.parameterNvr,
                    (ushort)(Marshal.SizeOf(typeof(TMain_ParameterNvr)) - sizeof(ushort)));

                    //正常数据
                    byte[] nvr_dat = CStructDeal.StructToBytes(DeviceData.parameterNvr);

                    // With customer set, the user-mode bitmap is sent under
                    // USB_VENDOR_S_LED_USER_MODE_TEMP_DATA_ID, with length equal to the user-mode
                    // struct size less two bytes. Otherwise the whole serialized NVR struct goes
                    // under the temp-data page id. LED_SET_TEMP_VALID then makes the sent data
                    // take effect.
                    if (SetupData.customer)
                    {
                        SpecialSetFeatureCmd(USB_VENDOR_S_LED_USER_MODE_TEMP_DATA_ID,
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
                // No EEPROM sector is erased or written in this method; the data reach the device
                // only through the feature commands above.
                return new JsonResult();
            }
            catch (Exception e)
            {
                // Any exception is logged and returned as err_code 9 with the exception text.
                Zenas.ClassLib.ConsoleExtend.WriteLine("强制写入失败" + e.ToString(), true);
                ILoggerLib.CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, e.ToString());
                return new JsonResult()
                {
                    err_code = 9,
                    err_msg = Device.ToString() + "临时写入失败：" + e.ToString(),
                };
            }
            finally
            {
                // IsEntered makes Exit run only when this thread holds the lock. Under
                // DeviceDataCheck's lock this releases just the inner re-entry.
                if (Monitor.IsEntered(this.objectLockUSBDevice))
                    Monitor.Exit(this.objectLockUSBDevice);
            }

        }

        // 设备数据错误发送到MAX芯片，自动擦除保存整个大块数据块
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterToDevice(object deviceData, int iFileIndex = 0)
        {
            try
            {
                // Start time for the duration printed at the end.
                DateTime dtStart = DateTime.Now;

                // When the lock is busy, every write is skipped, but the duration is still printed
                // and a default JsonResult is returned.
                if (Monitor.TryEnter(this.objectLockUSBDevice))
                {
                    int iTryCnt = 0;
                    // ERASE_MODE_SECTOR_START opens the erase-and-write session that SECTOR_END
                    // closes. It is retried once after 2 s, and the method goes on whether or not
                    // it succeeded.
                    while (!WriteUSBHID((byte)CUSBDevice.USB_DeviceCmd_E.USB_DEV_VENDOR_S_ERASE_MODE_SECTOR_START,
                        (byte)HID_eRID_OPT.eRID_OPT_SPECIAL_SET_FEATURE, iDelayNormal))
                    {
                        System.Threading.Thread.Sleep(2000);
                        iTryCnt++;
                        if (iTryCnt == 2) break;
                    }

                    uint index = 0;

                    // The passed profile replaces DeviceData, so later temporary sends and syncs
                    // work on it. The object must be a DeviceKMD_T or the cast throws and the
                    // error result is returned.
                    DeviceData = (CDevice10KMDInfo.DeviceKMD_T)deviceData;

                    // A colorBmp shorter than the default item's is copied into a fresh default
                    // item. This lets the user-mode struct serialize at full size, and the tail
                    // keeps the default values.
                    if (DeviceData.parameterUserMode.mode.colorBmp.Length < new TEeprom_UserModeItem(true).colorBmp.Length)
                    {
                        TEeprom_UserModeItem newParaUserMode = new TEeprom_UserModeItem(true);
                        Array.Copy(DeviceData.parameterUserMode.mode.colorBmp, newParaUserMode.colorBmp, DeviceData.parameterUserMode.mode.colorBmp.Length);
                        DeviceData.parameterUserMode.mode = newParaUserMode;
                    }
                    // LED亮度快捷键参数
                    //Nvr
                    {
                        // The cache's checksum is recomputed first, so that both sides carry
                        // checksums computed the same way before their serialized text is
                        // compared.
                        parameterNvrDevice[index].checksum = CalcChecksum(parameterNvrDevice[index], (ushort)(Marshal.SizeOf(typeof(TMain_ParameterNvr)) - sizeof(ushort)));
                        if (!CStructDeal.serializeObjToStr(DeviceData.parameterNvr)
                                         .Equals(CStructDeal.serializeObjToStr(parameterNvrDevice[index])))
                        {

                            DeviceData.parameterNvr.checksum = CalcChecksum(DeviceData.parameterNvr, (ushort)(Marshal.SizeOf(typeof(TMain_ParameterNvr)) - sizeof(ushort)));

                            // The NVR sector at EEPROM_CONFIG_DATA_SADDR is erased before the
                            // whole struct is written back in one WriteParameter call.
                            if (EraseSectorParameter(EEPROM_CONFIG_DATA_SADDR))
                            {
                                // NVR
                                byte[] pDataSrc = CStructDeal.StructToBytes(DeviceData.parameterNvr);
                                WriteParameter(EEPROM_CONFIG_DATA_SADDR, (ushort)Marshal.SizeOf(typeof(TMain_ParameterNvr)), pDataSrc, true);
                            }
                            // Updating the cache means the next call skips this block unless
                            // DeviceData changes again.
                            parameterNvrDevice[index] = DeviceData.parameterNvr.ToCloning();
                        }

                    }
                    //LED特效参数
                    //user

                    {
                        // Same compare-then-rewrite as the NVR block, here for the user-mode block
                        // at EEPROM_USER_MODE_DATA_SADDR.
                        parameterUserModeDevice[index].checksum = CalcChecksum(
                            parameterUserModeDevice[index], (ushort)(Marshal.SizeOf(typeof(TMain_ParameterUserMode)) - sizeof(ushort)));
                        if (!CStructDeal.serializeObjToStr(DeviceData.parameterUserMode)
                            .Equals(CStructDeal.serializeObjToStr(parameterUserModeDevice[index])))
                        {

                            DeviceData.parameterUserMode.checksum = CalcChecksum(
                                DeviceData.parameterUserMode, (ushort)(Marshal.SizeOf(typeof(TMain_ParameterUserMode)) - sizeof(ushort)));

                            if (EraseSectorParameter(EEPROM_USER_MODE_DATA_SADDR))
                            {
                                // USER MODe
                                byte[] pDataSrc = CStructDeal.StructToBytes(DeviceData.parameterUserMode);
                                WriteParameter(EEPROM_USER_MODE_DATA_SADDR, (ushort)Marshal.SizeOf(typeof(TMain_ParameterUserMode)), pDataSrc, true);
                            }
                            parameterUserModeDevice[index] = DeviceData.parameterUserMode.ToCloning();
                        }

                    }

                    //宏参数
                    {
                        // The macro block is compared as a whole first, and then rewritten sector
                        // by sector.
                        if (!CStructDeal.serializeObjToStr(DeviceData.parameter).
                          Equals(CStructDeal.serializeObjToStr(parameterDevice[index])))
                        {
                            // button is resized to MAIN_PARAMETER_PROFILE_KEY_NUM entries before
                            // serializing, so the byte image has the fixed struct length. Added
                            // entries stay default.
                            if(DeviceData.parameter.button.Length != MAIN_PARAMETER_PROFILE_KEY_NUM)
                            {
                                TMain_ProfileItem[] ProfileItem = new TMain_ProfileItem[MAIN_PARAMETER_PROFILE_KEY_NUM];
                                System.Array.Copy(DeviceData.parameter.button, ProfileItem, DeviceData.parameter.button.Length);
                                DeviceData.parameter.button = ProfileItem;
                            }
                            
                            uint indexAddress = EEPROM_MACRO_DATA_SADDR;//宏偏移地址
                            byte[] Parameter = CStructDeal.StructToBytes(DeviceData.parameter);
                            int dstOffset = 0;
                            byte[] Parameter_temp = CStructDeal.StructToBytes(parameterDevice[index]);
                            int srcOffset = 0;
                            uint iLen = (uint)Marshal.SizeOf(typeof(TMain_Parameter));
                            // Each pass takes at most EEPROM_SECTOR_SIZE bytes at the same offset
                            // from the new and cached images, and erases and writes that sector
                            // only if they differ. For a 600-byte struct with 256-byte sectors,
                            // the passes would cover 256, 256 and 88 bytes.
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
                                    if (EraseSectorParameter(indexAddress))
                                    {
                                        // A failed erase or write breaks out with iLen above 0.
                                        // The cache then stays unchanged, so the next call
                                        // compares against the old image again.
                                        if (!WriteParameter(indexAddress, iTransLen, parameterData, false))
                                            break;
                                    }
                                    else
                                    break;
                                    
                                }

                                indexAddress += iTransLen;
                                srcOffset += iTransLen;
                                dstOffset += iTransLen;
                                iLen -= iTransLen;

                            }
                            if (iLen == 0)
                                parameterDevice[index] = DeviceData.parameter.ToCloning();
                        }

                    }

                    // The index record at address 0 is written only when the EEPROM is reported
                    // valid and iFileIndex is not 5.
                    if (usbVendorDeviceInfo_e.deviceEepromValid() && iFileIndex != 5)
                    {
                        // 文件索引
                        {
                            // The record is the index followed by its bitwise complement, so 0
                            // gives {0x00, 0xFF} and 2 gives {0x02, 0xFD}. The sector at 0 is
                            // erased and rewritten only when the bytes read back differ.
                            byte[] indexData = { (byte)iFileIndex, (byte)~iFileIndex };
                            byte[] indexData_temp = new byte[indexData.Length];
                            if (ReadParameter(0, indexData_temp, indexData_temp.Length))
                            {
                                if (!indexData.SequenceEqual(indexData_temp))
                                {
                                    if (EraseSectorParameter(0))
                                    {
                                        WriteParameter(0, (ushort)indexData.Length, indexData, true);
                                    }
                                }
                            }
                        }
                    }
                    // Closes the session opened by SECTOR_START. It is sent only when the lock was
                    // taken.
                    WriteUSBHID((byte)CUSBDevice.USB_DeviceCmd_E.USB_DEV_VENDOR_S_ERASE_MODE_SECTOR_END,
                        (byte)HID_eRID_OPT.eRID_OPT_SPECIAL_SET_FEATURE, iDelayNormal);
                }
                // The elapsed time since dtStart is printed in milliseconds on every non-throwing
                // path.
                DateTime now = DateTime.Now;
                TimeSpan num = (TimeSpan)now.Subtract(dtStart);
                ConsoleExtend.WriteLine(string.Format(now.ToString("HH:mm:ss") + ": KMD强制写入数据花费{0}ms.", new object[]
                {
                    num.TotalMilliseconds
                }), true);
                return new JsonResult();
            }
            catch (Exception e)
            {
                Zenas.ClassLib.ConsoleExtend.WriteLine("强制写入失败" + e.ToString(), true);
                ILoggerLib.CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, e.ToString());
                // Exceptions are logged and returned as err_code 9, with the device name and the
                // exception text.
                return new JsonResult()
                {
                    err_code = 9,
                    err_msg = Device.ToString() + "强制写入失败：" + e.ToString(),
                };
            }
            finally
            {
                // Releases only a lock this thread holds; under DeviceDataCheck it undoes just the
                // inner re-entry.
                if (Monitor.IsEntered(this.objectLockUSBDevice))
                    Monitor.Exit(this.objectLockUSBDevice);
            }

        }




    }

}
