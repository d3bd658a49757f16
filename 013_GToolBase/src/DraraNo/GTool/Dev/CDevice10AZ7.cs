/*
 * Drives the AZ7 device over USB HID feature reports: it reads the device's stored parameter
 * block, writes a profile to it and pushes temporary lighting changes. DeviceDataCheck reads the
 * whole non-volatile block and settles the active profile index. It then hands the loaded profile
 * to ParameterToDevice, which wraps its writes between update-start and update-end commands and
 * sends only the parts that differ from the cached copies in parameterNvrDevice and
 * parameterDevice. fnSyncLight edits the lighting fields of DeviceData and sends them through
 * ParameterNvrToDeviceTemp. The write methods hold both the instance monitor, taken by the
 * Synchronized attribute, and objectLockUSBDevice.
 */
using Gtool.Entity;
using GToolBase.Entity;
using GToolBase.Entity.Profile;
using GtoolBase.GTool.Dev;
using ILoggerLib;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using USBHIDControl;
using static USBHIDControl.WindowsUSBAPI;
using Zenas.ClassLib;
using zOSTool;

namespace DraraNo.GTool.Dev
{
    public class CDevice10AZ7 : CDevice10AZ7Extend
    {
        /// <summary>
        /// Guards the USB write sequences and is a separate lock from the one the Synchronized
        /// attribute takes. Both write methods take it with a non-blocking Monitor.TryEnter, so a
        /// caller that finds it held skips the device work and still gets a plain new JsonResult.
        /// </summary>
        public readonly object objectLockUSBDevice = new object();
        /// <summary>
        /// Reads the device's stored NVR block, decides which profile index is current, and then
        /// rewrites that profile through ParameterToDevice.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override void DeviceDataCheck()
        {
            // The NVR read happens only after the state command is accepted; otherwise the method
            // returns without touching any state.
            if (WriteUSBHID(USB_VENDOR_CMD_STATE, USB_REP_ID, iDelayNormal))
            {
                // The bytes of the current struct serve as a buffer of exactly the marshalled size
                // for the feature report, and the result is parsed back into the struct.
                byte[] dataByte2 = CToolClassLib.StructDeal.CStructDeal.StructToBytes(parameterNvrDeviceAll);
                Report report2 = new USBHIDControl.WindowsUSBAPI.Report(USB_VENDOR_RW_NVR_ALL_DATA, dataByte2);
                if (HidD_GetFeatureReport(G_HidDeviceObject, ref report2, dataByte2.Length) == true)
                {
                    parameterNvrDeviceAll = (TMain_ParameterNvrAll)CToolClassLib.StructDeal.CStructDeal.BytesToStruct(dataByte2, typeof(TMain_ParameterNvrAll));
                    // The stored index is accepted only when it is below 5 and its companion byte
                    // is its bitwise inverse. For example, index 2 needs inverse 0xFD, since 0xFD
                    // ^ 0xFF = 0x02. Otherwise the pair is rebuilt from CurDevInFile.
                    if ((parameterNvrDeviceAll.profileIdx >= 5) ||
                        (parameterNvrDeviceAll.profileIdx != (byte)(parameterNvrDeviceAll.profileIdxInv ^ 0XFF)))
                    {
                        //读出的档位未知，或者不符合异或校验，强制读取的档位等于设备档位
                        parameterNvrDeviceAll.profileIdx = CurDevInFile.ToByte();
                        parameterNvrDeviceAll.profileIdxInv = (byte)(parameterNvrDeviceAll.profileIdx ^ 0xFF);
                    }
                    else
                    {
                        // A valid index read from the device becomes the current profile, so the
                        // caches indexed by CurDevInFile follow the device.
                        CurDevInFile = parameterNvrDeviceAll.profileIdx;
                    }
                    //更新设备数据，同步底层数据
                    ParameterToDevice(ProfileLoad(-1).device, parameterNvrDeviceAll.profileIdx);

                }
            }
        }
        /// <summary>
        /// Sends the lighting parameters as a temporary configuration, and puts
        /// LIGHT_TEMP_ENABLE_PSW in the checksum field instead of a computed checksum. Only an
        /// exception yields the error result with err_code 9.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override JsonResult ParameterNvrToDeviceTemp()
        {
            bool bLocked = false;
            try
            {
                // TryEnter without a timeout returns at once, so nothing is sent when the lock is
                // busy.
                Monitor.TryEnter(objectLockUSBDevice, ref bLocked);
                if (bLocked)
                {
                    DeviceData.parameterNvr.checksum = LIGHT_TEMP_ENABLE_PSW;
                    byte[] dataByte2 = CToolClassLib.StructDeal.CStructDeal.StructToBytes(DeviceData.parameterNvr);
                    Report report2 = new USBHIDControl.WindowsUSBAPI.Report(USB_VENDOR_S_CONFIG_TEMP_DATA, dataByte2);
                    HidD_SetFeatureReport(G_HidDeviceObject, ref report2, 0);
                }
                return new JsonResult();
            }
            catch (Exception ex)
            {
                ConsoleExtend.WriteLine("强制写入失败" + ex.ToString());
                if (CILogger.Logger != null)
                    CILogger.Logger.LogError(CUSBDevice.LOG_TAG, ex.ToString());
                return new JsonResult { err_code = 9, err_msg = "AZ7临时写入失败" + ex.ToString() };
            }
            finally
            {
                // Exit runs only when TryEnter succeeded, because releasing a monitor that is not
                // held throws SynchronizationLockException.
                if (bLocked)
                    Monitor.Exit(objectLockUSBDevice);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override JsonResult ParameterToDevice(object deviceData, int iFileIndex = 0)
        {
            bool bLocked = false;
            try
            {
                var beginTime = DateTime.Now;
                Monitor.TryEnter(objectLockUSBDevice, ref bLocked);
                if (bLocked)
                {
                    Boolean isDirty = false;
                    int try2count = 0;
                    // Makes at most two attempts at the update-start command, with a 2 s pause
                    // after each failure: fail, sleep, count 1, fail, sleep, count 2, break. The
                    // method carries on even if both attempts failed.
                    while (WriteUSBHID(USB_VENDOR_CMD_UPDATE_START, USB_REP_ID, iDelayNormal) == false)
                    {
                        Thread.Sleep(2000);
                        try2count++;
                        if (try2count == 2)
                            break;
                    }
                    // The NVR block must be rewritten if the requested index differs from the
                    // stored one or if the stored pair fails the inverse check.
                    if ((parameterNvrDeviceAll.profileIdx != iFileIndex) ||
                        (parameterNvrDeviceAll.profileIdx != (byte)(parameterNvrDeviceAll.profileIdxInv ^ 0XFF)))
                    {
                        isDirty = true;
                    }
                    // The pair is set before any write, so the NVR write sends the new index; for
                    // example, iFileIndex 1 gives 0x01 and 0xFE.
                    parameterNvrDeviceAll.profileIdx = (byte)iFileIndex;
                    parameterNvrDeviceAll.profileIdxInv = (byte)(parameterNvrDeviceAll.profileIdx ^ 0xFF);
                    //同步底层数据，将数据被更新到this.device
                    DeviceAZ7_T writeDevice = (DeviceAZ7_T)deviceData;
                    // ProfileDataToDeviceParameter adjusts the profile copy by ref before it
                    // replaces DeviceData. The cast throws if deviceData has another type, which
                    // ends in the catch.
                    ProfileDataToDeviceParameter(ref writeDevice);
                    this.DeviceData = writeDevice;

                    // The cached block gets a fresh checksum over the marshalled size less two
                    // bytes. The blocks are then compared as serialized strings, so any field
                    // difference, the checksum included, counts as a change.
                    parameterNvrDevice[CurDevInFile].checksum = CalcChecksum(parameterNvrDevice[CurDevInFile], (ushort)(Marshal.SizeOf(typeof(TMain_ParameterNvr)) - 2));
                    if (CToolClassLib.StructDeal.CStructDeal.serializeObjToStr(DeviceData.parameterNvr).Equals(CToolClassLib.StructDeal.CStructDeal.serializeObjToStr(parameterNvrDevice[CurDevInFile])) == false)
                    {
                        DeviceData.parameterNvr.checksum = CalcChecksum(DeviceData.parameterNvr, (ushort)(Marshal.SizeOf(typeof(TMain_ParameterNvr)) - 2));
                        // A clone goes into the cache, so later edits to DeviceData leave the
                        // cached block unchanged.
                        parameterNvrDevice[CurDevInFile] = DeviceData.parameterNvr.ToCloning();
                        isDirty = true;
                    }
                    // This condition short-circuits. With nothing dirty the NVR write is skipped;
                    // when the block is dirty, the buttons and the parameter cache are updated
                    // only if that write succeeds.
                    if ((isDirty == false) || (WriteParameter(parameterNvrDeviceAll) == true))
                    {
                        for (int i = 0; i < MAIN_PARAMETER_PROFILE_KEY_NUM; i++)
                        {
                            // Only buttons whose serialized form differs from the cache are sent,
                            // with one WriteParameter call per button.
                            if (CToolClassLib.StructDeal.CStructDeal.serializeObjToStr(DeviceData.parameter.button[i]).Equals(CToolClassLib.StructDeal.CStructDeal.serializeObjToStr(parameterDevice[CurDevInFile].button[i])) == false)
                            {
                                WriteParameter((uint)CurDevInFile.ToUInt16(), i, DeviceData.parameter.button[i]);
                            }
                        }
                        parameterDevice[CurDevInFile] = DeviceData.parameter.ToCloning();
                    }
                    // The end command is sent whether or not anything was written, closing the
                    // start command sent above.
                    WriteUSBHID(USB_VENDOR_CMD_UPDATE_END, USB_REP_ID, iDelayNormal);


                    // The written data and the current SetupData are assigned to the profile
                    // loaded for iFileIndex.
                    ProfileInfo<DeviceAZ7_T> profLoad = ProfileLoad(iFileIndex);
                    profLoad.device = DeviceData;
                    profLoad.SetupData = Profile.SetupData;


                }
                // The timing line is logged even when the lock was not taken.
                var finishTime = DateTime.Now;
                TimeSpan span = finishTime.Subtract(beginTime);
                ConsoleExtend.WriteLine(String.Format(finishTime.ToString("HH:mm:ss")+": AZ7强制写入数据花费{0}ms.", span.TotalMilliseconds));
                return new JsonResult();
            }
            catch (Exception ex)
            {
                ConsoleExtend.WriteLine("强制写入失败" + ex.ToString());
                if (CILogger.Logger != null)
                    CILogger.Logger.LogError(CUSBDevice.LOG_TAG, ex.ToString());
                return new JsonResult { err_code = 9, err_msg = "AZ7强制写入失败" + ex.ToString() };
            }
            finally
            {
                if (bLocked)
                    Monitor.Exit(objectLockUSBDevice);
            }
        }

        /// <summary>
        /// Applies a lighting sync request to the NVR lighting fields. The Off effect sets rgbMode
        /// to true; any other effect clears it and maps EffectName to an AZ7_EFFECT value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override void fnSyncLight(SyncDevFile syncDevFile)
        {
            Boolean isWrite = false;
            if (syncDevFile.LedEffect == LedEffect.Off)
            {
                DeviceData.parameterNvr.set.tlight.fnSet_rgbMode(true);
                isWrite = true;
            }
            else
            {
                DeviceData.parameterNvr.set.tlight.fnSet_rgbMode(false);
                DeviceData.parameterNvr.set.tlight.fnSet_mode(EnumExtender.Parse<AZ7_EFFECT>(syncDevFile.EffectName).ToByte());
                isWrite = true;
            }
            // Brightness and speed are set only when they differ from the current values.
            if (DeviceData.parameterNvr.set.tlight.fnGet_brightness().Equals(syncDevFile.Brightness) == false)
            {
                DeviceData.parameterNvr.set.tlight.fnSet_brightness(syncDevFile.Brightness.ToByte());
                isWrite = true;
            }
            if (DeviceData.parameterNvr.set.tlight.fnGet_speed().Equals((int)syncDevFile.Speed.ToByte()) == false)
            {
                DeviceData.parameterNvr.set.tlight.fnSet_speed(syncDevFile.Speed.ToByte());
                isWrite = true;
            }
            // Each byte of rgb is compared with the repeating first color as RGB[i % 3]. The first
            // mismatch copies that color into rgb[0..2] and rgb[3..5] and ends the scan. Only
            // ColorList[0] is read, so an empty list throws.
            for (int i = 0; i < DeviceData.parameterNvr.set.tlight2.rgb.Length; i++)
            {
                if (DeviceData.parameterNvr.set.tlight2.rgb[i] != syncDevFile.ColorList[0].RGB[i % 3])
                {
                    Array.Copy(syncDevFile.ColorList[0].RGB, DeviceData.parameterNvr.set.tlight2.rgb, 3);
                    Array.Copy(syncDevFile.ColorList[0].RGB, 0, DeviceData.parameterNvr.set.tlight2.rgb, 3, 3);
                    isWrite = true;
                    break;
                }
            }
            if (isWrite)
            {
                // This call re-enters the instance monitor that this method already holds, which
                // the monitor allows.
                ParameterNvrToDeviceTemp();
            }
        }



    }
}
