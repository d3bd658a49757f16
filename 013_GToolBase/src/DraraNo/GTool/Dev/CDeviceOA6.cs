/*
 * Drives the device's stored settings block. DeviceDataCheck waits for a read started elsewhere,
 * repairs the checksum of the copy it read, then writes the profile state through
 * ParameterToDevice. fnSyncLight and ParameterNvrToDeviceTemp push lighting changes that take
 * effect at once, without a stored write. ParameterToDevice wraps a chunked write in update start
 * and end commands, then copies DeviceData.parameterNvr into the static parameterNvrDevice as the
 * device's known state. All writes except the clock sync are sent only if objectLockUSBDevice can
 * be taken without waiting.
 */
using ILoggerLib;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using CToolClassLib.StructDeal;
using GToolBase.Entity;
using GToolBase.Entity.Common;
using GToolBase.Entity.Profile;
using Zenas.ClassLib;
using GToolBase;
using GtoolBase.GTool.Dev;
using static USBHIDControl.WindowsUSBAPI;
using CSystemLib.Kernel32.Tick;

namespace DraraNo.GTool.Dev
{
    public class CDeviceOA6 : CDeviceOA6Extend
    {
        /// <summary>
        /// Synchronized makes each of these instance methods hold a lock on the object for its
        /// whole run, separate from the USB lock some of them also take.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void DeviceDataCheck()
        {
            //这里要5秒内必须确认插入
            for (int i = 0; !bFirstUpdateUI && i != 10; ++i)
            {
                Thread.Sleep(500);
                if (i == 9 && !bFirstUpdateUI)
                {
                    if (null != CILogger.Logger)
                    {
                        CILogger.Logger.LogError(CUSBDevice.LOG_TAG, $"5s 之后直接返回数据异常");
                    }

                    break;
                }
            }
            // The checksum covers every byte except the last two, which hold the checksum itself:
            // the packed block is 31 bytes, so 29 are summed. After this step parameterNvrDevice
            // always carries the checksum its own bytes produce.
            if (parameterNvrDevice.checksum !=
                CalcChecksum(
                    parameterNvrDevice,
                    Marshal.SizeOf(typeof(CDeviceOA6Info.TMain_ParameterNvr)) - 2))
            {
                parameterNvrDevice.checksum =
                    CalcChecksum(
                        parameterNvrDevice,
                        Marshal.SizeOf(typeof(CDeviceOA6Info.TMain_ParameterNvr)) - 2);
            }

            // ParameterToDevice compares DeviceData.parameterNvr with the parameterNvrDevice just
            // read, so the device is rewritten only when they differ.
            ParameterToDevice(ProfileLoad(-1).device);
            return;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void fnSyncLight(SyncDevFile syncDevFile)
        {
            // Each field is compared before it is set, so ischange stays false and no report is
            // sent when the incoming settings already match.
            bool ischange = false;
            // Effects are compared as OA6_EFFECT numbers. Setting one changes only the low seven
            // bits of the mode byte and leaves the RGB-mode bit as it was.
            if (!DeviceData.parameterNvr.set.tlight.fnGet_mode().Parse<CDeviceOA6Info.OA6_EFFECT>().GetHashCode().Equals(syncDevFile.EffectName.Parse<CDeviceOA6Info.OA6_EFFECT>().GetHashCode()))
            {
                DeviceData.parameterNvr.set.tlight.fnSet_mode(syncDevFile.EffectName.Parse<CDeviceOA6Info.OA6_EFFECT>().GetHashCode().ToByte());
                ischange = true;
            }

            // The customized LED effect sets the high bit of the mode byte; any other LedEffect
            // clears it.
            if (DeviceData.parameterNvr.set.tlight.fnGet_rgbMode() != (syncDevFile.LedEffect == LedEffect.customized))
            {
                DeviceData.parameterNvr.set.tlight.fnSet_rgbMode(syncDevFile.LedEffect == LedEffect.customized);
                ischange = true;
            }

            if (!DeviceData.parameterNvr.set.fnGet_brightness().Equals(syncDevFile.Brightness))
            {
                DeviceData.parameterNvr.set.fnSet_brightness(syncDevFile.Brightness.ToByte());
                ischange = true;
            }

            // Speed is stored inverted: a requested speed of 1 is kept as raw 2 and read back
            // through fnGet_speed as 1.
            if (!DeviceData.parameterNvr.set.fnGet_speed().Equals(syncDevFile.Speed.ToByte()))
            {
                DeviceData.parameterNvr.set.fnSet_speed(syncDevFile.Speed.ToByte());
                ischange = true;
            }

            // Only the first entry of ColorList supplies the three-byte light colour.
            if (!DeviceData.parameterNvr.set.tlight.rgb.SequenceEqual(syncDevFile.ColorList.FirstOrDefault().RGB))
            {
                DeviceData.parameterNvr.set.tlight.rgb = syncDevFile.ColorList.FirstOrDefault().RGB;
                ischange = true;
            }

            // Changes go out as a temporary report, not a stored write.
            if (ischange)
                ParameterNvrToDeviceTemp();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterNvrToDeviceTemp()
        {
            // TryEnter does not wait. If another thread holds objectLockUSBDevice, nothing is sent
            // and an empty, successful JsonResult is still returned.
            bool bLocked = false;
            try
            {
                Monitor.TryEnter(objectLockUSBDevice, ref bLocked);
                if (bLocked)
                {
                    //临时更改参数，立马生效
                    DeviceData.parameterNvr.checksum = CDeviceOA6Info.LIGHT_TEMP_ENABLE_PSW;

                    // The checksum was just replaced with LIGHT_TEMP_ENABLE_PSW, so the whole
                    // 31-byte block goes out with that marker. DeviceData.parameterNvr keeps the
                    // marker until a full write recomputes the checksum.
                    var param = CStructDeal.StructToBytes(DeviceData.parameterNvr);
                    var report = new Report(CDeviceOA6Info.USB_VENDOR_S_CONFIG_TEMP_DATA, param);
                    HidD_SetFeatureReport(this.G_HidDeviceObject, ref report, 0);
                }
                return new JsonResult();
            }
            catch (Exception e)
            {
                if (null != CILogger.Logger)
                {
                    CILogger.Logger.LogError(CUSBDevice.LOG_TAG, e.ToString());
                }

                // Any exception from building or sending the report ends here with error code 9
                // and the exception text; finally still releases the lock.
                return new JsonResult { err_code = 9, err_msg = "OA6临时写入失败：" + e.ToString() };
            }
            finally
            {
                if (bLocked)
                    Monitor.Exit(this.objectLockUSBDevice);
            }
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterToDevice(object deviceData, int iFileIndex = 0)
        {
            bool bLocked = false;
            try
            {
                Monitor.TryEnter(objectLockUSBDevice, ref bLocked);
                if (bLocked)
                {
                    // Every write, even one that ends up sending no data, is wrapped in an update
                    // start and update end command pair.
                    WriteUSBHID(CDeviceOA6Info.USB_VENDOR_CMD_UPDATE_START, CDeviceOA6Info.USB_REP_ID, iDelayNormal, 0, 0,
                        null);

                    // Both blocks are serialized with their checksum fields. A checksum left at
                    // LIGHT_TEMP_ENABLE_PSW by a live light change therefore also counts as a
                    // difference and triggers a write.
                    if (!CStructDeal.serializeObjToStr(DeviceData.parameterNvr).
                        Equals(CStructDeal.serializeObjToStr(parameterNvrDevice)))
                    {
                        // A fresh checksum is computed first, so the written bytes carry the sum
                        // of their own first 29 bytes.
                        DeviceData.parameterNvr.checksum =
                            CalcChecksum(
                                DeviceData.parameterNvr,
                                Marshal.SizeOf(typeof(CDeviceOA6Info.TMain_ParameterNvr)) - 2);

                        ushort length =
                            (ushort)Marshal.SizeOf<CDeviceOA6Info.TMain_ParameterNvr>(DeviceData.parameterNvr);
                        byte[] paramData = CStructDeal.StructToBytes(DeviceData.parameterNvr);
                        // If the first chunked write succeeds, the same bytes are written again
                        // after 777 ms without checking that second result, and only then does
                        // parameterNvrDevice take a copy of the new state. If the first write
                        // fails, parameterNvrDevice stays unchanged and the next call sees the
                        // difference again.
                        if (WriteParameter(CDeviceOA6Info.PARAMETER_NVR_ADDR, length, paramData, true))
                        {
                            Thread.Sleep(777);
                            WriteParameter(CDeviceOA6Info.PARAMETER_NVR_ADDR, length, paramData, true);
                            //进行数据比对，保留新旧数据
                            parameterNvrDevice = DeviceData.parameterNvr.ToCloning();
                        }
                    }

                    // Sent whether or not a write happened, as long as the lock was taken.
                    WriteUSBHID(CDeviceOA6Info.USB_VENDOR_CMD_UPDATE_END, CDeviceOA6Info.USB_REP_ID, iDelayNormal, 0, 0, null);

                    //save this new step and data
                    var profile = ProfileLoad(iFileIndex);
                    // Attaches the current device state and setup data to the profile for
                    // iFileIndex. This step is skipped along with the writes when the lock is
                    // busy.
                    profile.device = DeviceData;
                    profile.SetupData = Profile.SetupData;
                }
                return new JsonResult();
            }
            catch (Exception e)
            {
                if (null != CILogger.Logger)
                {
                    CILogger.Logger.LogError(CUSBDevice.LOG_TAG, e.ToString());
                }

                // Same error shape as the temporary write: code 9 plus the exception text.
                return new JsonResult { err_code = 9, err_msg = "OA6强制写入失败：" + e.ToString() };
            }
            finally
            {
                if (bLocked)
                    Monitor.Exit(this.objectLockUSBDevice);
            }
        }

        public override void SysTickCountToDevice()
        {
            // Sends the current tick count as raw bytes in a feature report. Unlike the other
            // writes, it takes no lock and catches no exception.
            byte[] paramData = BitConverter.GetBytes(CTick.GetTickCount());
            Report report = new Report(CDeviceOA6Info.USB_VENDOR_S_SYS_TICK_COUNT_ID, paramData);
            HidD_SetFeatureReport(this.G_HidDeviceObject, ref report, 0);
            return;

        }

    }
}
