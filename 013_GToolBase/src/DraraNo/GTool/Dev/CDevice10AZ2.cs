/*
 * Pushes lighting and profile data to a mouse with three parameter groups over USB HID.
 * DeviceDataCheck waits for the first UI refresh and then does a full write through
 * ParameterToDevice. That write compares each parameter group and each key slot with cached device
 * copies and writes only what changed, between update-start and update-end commands. fnSyncLight
 * edits the active group in DeviceData and sends it through ParameterNvrToDeviceTemp as one
 * temporary feature report instead of an EEPROM write. Both writers try the shared
 * objectLockUSBDevice without waiting and skip the device when another write holds it.
 */
using CToolClassLib.StructDeal;
using GToolBase.Entity;
using GToolBase.Entity.Common;
using GToolBase.Entity.Profile;
using GtoolBase.GTool.Dev;
using GToolBase;
using ILoggerLib;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using USBHIDControl;
using Zenas.ClassLib;

namespace DraraNo.GTool.Dev
{
    public class CDevice10AZ2 : CDevice10AZ2Extend
    {
        public CDevice10AZ2() : base()
        {
        }
        /// <summary>
        /// 每次开增强软件驱鼠标信息只会读取一次设备信息
        /// 第二次读取的灯光信息就是 第一次开启实时灯光效果的状态
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override void DeviceDataCheck()
        {
            // Polls the flag set by the first UI refresh; the counter caps the wait at ten 500 ms
            // sleeps, about 5 s in all.
            for (int i = 0; CDevice10AZ2Info.bFirstUpdateUI == false; i++)
            {
                // The check runs before the sleep, so the eleventh pass logs and leaves after
                // exactly ten sleeps; the full write below happens whether or not the flag ever
                // became true.
                if (i == 10)
                {
                    CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, "5s 之后直接返回 鼠标数据异常");
                    break;
                }
                Thread.Sleep(500);
            }

            // Writes the whole DeviceData with profile file index 0; locking and diffing happen
            // inside ParameterToDevice.
            ParameterToDevice(DeviceData, 0);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override void fnSyncLight(SyncDevFile syncDevFile)
        {
            // All edits go to the currently active parameter group only.
            byte index = DeviceData.golbal.bParamterGroupIdx;
            // Set whenever a lighting field is touched; it decides whether the temporary report is
            // sent at the end.
            bool bSyncUpdate = false;
            if (!DeviceData.parameterNvr[index].set.tlight.mode.Equals(syncDevFile.Effect))
            {
                DeviceData.parameterNvr[index].set.tlight.mode = ConvertExtender.ToByte(syncDevFile.Effect);
                bSyncUpdate = true;
            }
            // Direct switches the light into RGB mode; any other effect turns RGB mode off and
            // sets the mode from EffectName parsed as an AZ7_EFFECT name, so EffectName must match
            // one of that enum's members.
            if (syncDevFile.LedEffect == LedEffect.Direct)
            {
                DeviceData.parameterNvr[index].set.tlight.fnSet_rgbMode(true);
                bSyncUpdate = true;
            }
            else
            {
                DeviceData.parameterNvr[index].set.tlight.fnSet_rgbMode(false);
                DeviceData.parameterNvr[index].set.tlight.fnSet_mode(ConvertExtender.ToByte(EnumExtender.Parse<CDevice10AZ7Info.AZ7_EFFECT>(syncDevFile.EffectName)));
                bSyncUpdate = true;
            }
            if (!DeviceData.parameterNvr[index].set.tlight.fnGet_brightness().Equals(syncDevFile.Brightness))
            {
                DeviceData.parameterNvr[index].set.tlight.fnSet_brightness(syncDevFile.Brightness);
                bSyncUpdate = true;
            }
            // Speed is compared after truncating to a byte, the same width that fnSet_speed
            // stores.
            if (!DeviceData.parameterNvr[index].set.tlight.fnGet_speed().Equals((int)(byte)syncDevFile.Speed))
            {
                DeviceData.parameterNvr[index].set.tlight.fnSet_speed(ConvertExtender.ToByte(syncDevFile.Speed));
                bSyncUpdate = true;
            }
            // Copies the first colour's three RGB bytes into rgb twice, at offsets 0 and 3, so
            // both three-byte slots hold the same colour; ColorList needs at least one entry whose
            // RGB has at least three bytes.
            for (int i = 0; i < DeviceData.parameterNvr[index].set.tlight2.rgb.Length; i++)
            {
                System.Array.Copy(syncDevFile.ColorList[0].RGB, DeviceData.parameterNvr[index].set.tlight2.rgb, 3);
                System.Array.Copy(syncDevFile.ColorList[0].RGB, 0, DeviceData.parameterNvr[index].set.tlight2.rgb, 3, 3);
                bSyncUpdate = true;
            }
            if (bSyncUpdate)
            {
                ParameterNvrToDeviceTemp();
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override JsonResult ParameterNvrToDeviceTemp()
        {
            bool bLockTaken = false;
            try
            {
                // TryEnter without a timeout returns at once; if another write holds
                // objectLockUSBDevice nothing is sent and an empty result is returned.
                Monitor.TryEnter(objectLockUSBDevice, ref bLockTaken);
                if (bLockTaken)
                {
                    byte index = DeviceData.golbal.bParamterGroupIdx;
                    // Mirrors the active group index into ModeState of the block being sent.
                    DeviceData.parameterNvr[index].set.ModeState = DeviceData.golbal.bParamterGroupIdx;
                    // The checksum field is set to LIGHT_TEMP_ENABLE_PSW rather than computed by
                    // CalcChecksum as on the EEPROM path; the whole struct is then serialized and
                    // sent as one feature report under USB_VENDOR_S_CONFIG_TEMP_DATA.
                    DeviceData.parameterNvr[index].checksum = LIGHT_TEMP_ENABLE_PSW;
                    byte[] buffer = CStructDeal.StructToBytes(DeviceData.parameterNvr[index]);
                    WindowsUSBAPI.Report report = new WindowsUSBAPI.Report(USB_VENDOR_S_CONFIG_TEMP_DATA, buffer);
                    WindowsUSBAPI.HidD_SetFeatureReport(G_HidDeviceObject, ref report, 0);
                }
                return new JsonResult();
            }
            catch (Exception e)
            {
                // Any exception is logged and returned as err_code 9 with its text, and the
                // finally block still releases the lock if it was taken.
                ConsoleExtend.WriteLine($"AGM700临时写入失败{e.ToString()}");
                CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, e.ToString());
                return new JsonResult() { err_code = 9, err_msg = e.ToString() };
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(objectLockUSBDevice);
            }
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override JsonResult ParameterToDevice(object deviceData, int iFileIndex = 0)
        {
            bool bLockTaken = false;
            try
            {
                // Same non-blocking lock as ParameterNvrToDeviceTemp; when it is busy the else
                // branch returns err_code 9.
                Monitor.TryEnter(objectLockUSBDevice, ref bLockTaken);
                if (bLockTaken)
                {
                    ushort wOffset = EEPROM_ADDR_DEVICE_1;
                    ushort wButtonOffset = EEPROM_ADDR_MACRO_1;
                    // deviceData must be a DeviceAZ2_T; any other type makes the cast throw and
                    // the catch returns err_code 9.
                    DeviceAZ2_T t = (DeviceAZ2_T)deviceData;
                    // The update-start command opens the write session; if it fails nothing else
                    // is written and the finally block releases the lock.
                    if (!WriteUSBHID(USB_VENDOR_CMD_UPDATE_START, USB_REP_ID, iDelayNormal, ((ushort)(0x00))))
                    {
                        return new JsonResult() { err_code = 9, err_msg = "AGM700强制写入失败" };
                    }
                    for (int i = 0; i < NUM_OF_PARAMETER_GROUP; i++)
                    {
                        // Groups 0, 1 and 2 each have their own EEPROM address for the parameter
                        // block and for the key area.
                        switch (i)
                        {
                            case 0:
                                wOffset = EEPROM_ADDR_DEVICE_1;
                                wButtonOffset = EEPROM_ADDR_MACRO_1;
                                break;
                            case 1:
                                wOffset = EEPROM_ADDR_DEVICE_2;
                                wButtonOffset = EEPROM_ADDR_MACRO_2;
                                break;
                            case 2:
                                wOffset = EEPROM_ADDR_DEVICE_3;
                                wButtonOffset = EEPROM_ADDR_MACRO_3;
                                break;
                        }
                        // Fills group i of t from profile data before it is compared.
                        ProfileDataToDeviceParameter(ref t, (byte)i);
                        // Parameter blocks are compared as serialized strings against
                        // parameterNvrDevice, the copy last written, and only a differing block is
                        // rewritten.
                        if (false == CStructDeal.serializeObjToStr(t.parameterNvr[i]).Equals(CStructDeal.serializeObjToStr(parameterNvrDevice[i])))
                        {
                            // The checksum covers every byte of the struct except the last two, so
                            // it is computed after all other fields are final; for a 64-byte block
                            // it spans bytes 0 to 61.
                            t.parameterNvr[i].checksum = CalcChecksum(t.parameterNvr[i], Marshal.SizeOf(t.parameterNvr[i]) - 2);
                            ushort wTransferLength = (ushort)Marshal.SizeOf(t.parameterNvr[i]);
                            byte[] buffer = CStructDeal.StructToBytes(t.parameterNvr[i]);
                            WriteParameter(wOffset, wTransferLength, buffer, false);
                        }
                        // k is the key number and m the byte offset of its slot; each slot is
                        // EEPROM_MACRO_KEY_MAX_SIZE bytes, so key 2 sits at wButtonOffset + 2 *
                        // EEPROM_MACRO_KEY_MAX_SIZE.
                        ushort k = 0, m = 0;
                        while (k < AYP_NUM_OF_KEYS)
                        {
                            // Only keys that differ from parameterDevice are touched, and each
                            // such slot is erased before the new key data is written to the same
                            // address.
                            if (false == CStructDeal.serializeObjToStr(t.parameter[i].button[k]).Equals(CStructDeal.serializeObjToStr(parameterDevice[i].button[k])))
                            {
                                ushort wButtonTransferLength = (ushort)Marshal.SizeOf(t.parameter[i].button[k]);
                                byte[] buttonData = CStructDeal.StructToBytes(t.parameter[i].button[k]);
                                WriteUSBHID(USB_VENDOR_CMD_ERASE, USB_REP_ID, iDelayNormal, (ushort)(wButtonOffset + m), 0);
                                WriteParameter((ushort)(wButtonOffset + m), wButtonTransferLength, buttonData, false);
                            }
                            ++k;
                            m += EEPROM_MACRO_KEY_MAX_SIZE;
                        }
                    }
                    // The global block is written only when the active group index differs from
                    // Main_ParameterGolbal; the cache is then replaced by a clone so later calls
                    // compare against it.
                    if (t.golbal.bParamterGroupIdx != Main_ParameterGolbal.bParamterGroupIdx)
                    {
                        ushort wTransferLength = (ushort)Marshal.SizeOf(t.golbal);
                        t.golbal.checksum = CalcChecksum(t.golbal, Marshal.SizeOf(t.golbal) - 2);
                        byte[] buffer = CStructDeal.StructToBytes(t.golbal);
                        WriteParameter(EEPROM_ADDR_GOLBAL, wTransferLength, buffer, false);
                        Main_ParameterGolbal = t.golbal.ToCloning();
                    }
                    // Closes the session opened by the update-start command.
                    WriteUSBHID(USB_VENDOR_CMD_UPDATE_END, USB_REP_ID, iDelayNormal, (ushort)0, 0);
                    // Caches are refreshed after the session ends, so the next call diffs against
                    // what this call sent.
                    for (int i = 0; i < NUM_OF_PARAMETER_GROUP; i++)
                    {
                        parameterNvrDevice[i] = t.parameterNvr[i].ToCloning();
                        parameterDevice[i] = t.parameter[i].ToCloning();
                    }
                    // The profile loaded for iFileIndex is pointed at the written data and the
                    // current setup data.
                    ProfileInfo<DeviceAZ2_T> DeviceInfo = ProfileLoad(iFileIndex);
                    DeviceInfo.device = t;
                    DeviceInfo.SetupData = Profile.SetupData;
                }
                else
                {
                    return new JsonResult() { err_code = 9, err_msg = "AGM700强制写入失败：设备忙" };
                }
                return new JsonResult();
            }
            catch (Exception e)
            {
                ConsoleExtend.WriteLine($"AGM700强制写入失败{e.ToString()}");
                CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, e.ToString());
                return new JsonResult() { err_code = 9, err_msg = e.ToString() };
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(objectLockUSBDevice);
            }
        }
    }
}
