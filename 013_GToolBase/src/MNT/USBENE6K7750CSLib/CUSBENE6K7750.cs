/*
 * Drives a USB HID device's lighting through one static CUSBENE6K7750Base instance shared by every
 * object of the class. Full writes go through USBENE6K7750TMain_ParameterSet, which sends the
 * whole lighting mode and records it in the static tmain_ParameterSetTmp. Previews go through
 * USBENE6K7750TMain_ParameterToDevLightColor, which compares against that record and sends only
 * the brightness, speed or colour that changed. The instance methods copy SyncDevFile fields into
 * DeviceData.parameterSet, or into a clone of it for previews, and then take one of these two
 * paths.
 */
using CSDDCHelperLib;
using CSystemLib;
using CToolClassLib.StructDeal;
using GToolBase.Entity;
using GToolBase.Entity.Common;
using GToolBase.Entity.Profile;
using GtoolBase;
using DevUSBEvent = GtoolBase.DevUSBEvent;
using GtoolBase.GTool.Dev;
using Gtool.Entity.LightEffect;
using GTooleBase.Option.BRISALIO.MNT;
using GToolBase;
using ILoggerLib;
using System;
using USBHIDControl;
using Zenas.ClassLib;

namespace MNT.USBENE6K7750CSLib
{
    public partial class CUSBENE6K7750 : SensitiveDevice<USBENE6K7750_T>
    {
        #region
        /// <summary>
        /// Vendor id, product id, usage and usage page handed to the base constructor to pick the
        /// HID interface.
        /// </summary>
        private const int USB_VID = 0x0CF2;
        private const int USB_PID = 0x7750;
        private const int USB_USAGE = 0x00A1;
        private const int USB_USAGE_PAGE = 0xFF72;
        #endregion
        public static TMain_ParameterSet TMain_ParameterSet_t = new TMain_ParameterSet(true);
        private static readonly CUSBENE6K7750Base cUSBENE6K7750Base = new CUSBENE6K7750Base();
        public static int USBENE6K7750TMain_ParameterSet(ref TMain_ParameterSet set, bool bSync)
        {
            try
            {
                // When m_nEc is above 1, brightness is clamped to one below
                // LIGHT_BRIGHTNESS_MAX_LEVEL; with a max level of 5, a brightness of 5 or 7
                // becomes 4, and the change reaches the caller through ref.
                if (cUSBENE6K7750Base.m_nEc > 1)
                {
                    if (set.brightness >= CUSBENE6K7750Base.LIGHT_BRIGHTNESS_MAX_LEVEL)
                    {
                        set.brightness = (byte)(CUSBENE6K7750Base.LIGHT_BRIGHTNESS_MAX_LEVEL - 1);
                    }
                }

                // Sends the whole lighting mode, then stores a clone as the last-sent state that
                // the partial path compares against; if the send throws, the record stays as it
                // was, the error is logged and 0 is still returned.
                cUSBENE6K7750Base.ENE6K7750_Set_Lighting_Mode(set, true);

                tmain_ParameterSetTmp = set.ToCloning();

            }
            catch (Exception e)
            {
                CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, e.ToString());
            }
            return 0;
        }

        /// <summary>
        /// Last lighting state sent to the device, shared by all instances; starts as a
        /// default-constructed struct.
        /// </summary>
        static TMain_ParameterSet tmain_ParameterSetTmp = new TMain_ParameterSet();
        /// <summary>
        /// The parameter TMain_ParameterSet_t hides the static field of the same name inside this
        /// method; bSync makes it a full write, and bInit forces all three partial sends regardless
        /// of the record.
        /// </summary>
        public static int USBENE6K7750TMain_ParameterToDevLightColor(ref TMain_ParameterSet TMain_ParameterSet_t, bool bSync, bool bInit)
        {
            if (bSync)
            {
                USBENE6K7750TMain_ParameterSet(ref TMain_ParameterSet_t, bSync);
                return 0;
            }
            // Brightness and speed are copied into the record before their send, so the record
            // reflects them even if a later step fails.
            if (bInit || (tmain_ParameterSetTmp.brightness != TMain_ParameterSet_t.brightness))
            {
                tmain_ParameterSetTmp.brightness = TMain_ParameterSet_t.brightness;
                cUSBENE6K7750Base.ENE6K7750_Setup_Brightness(tmain_ParameterSetTmp.brightness);
            }
            if (bInit || (tmain_ParameterSetTmp.speed != TMain_ParameterSet_t.speed))
            {
                tmain_ParameterSetTmp.speed = TMain_ParameterSet_t.speed;
                cUSBENE6K7750Base.ENE6K7750_Setup_Speed(tmain_ParameterSetTmp.speed);
            }
            // Light settings are compared as serialized strings; after a successful colour send
            // the record becomes a clone of the whole input, while a throw keeps the old light so
            // the next call tries again.
            if (bInit || (false == (CStructDeal.serializeObjToStr(tmain_ParameterSetTmp.light).Equals(CStructDeal.serializeObjToStr(TMain_ParameterSet_t.light)))))
            {
                try
                {
                    cUSBENE6K7750Base.ENE6K7750_Set_LightColor_Mode(true, TMain_ParameterSet_t);
                    tmain_ParameterSetTmp = TMain_ParameterSet_t.ToCloning();
                }
                catch (Exception e)
                {
                    CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, e.ToString());
                }
            }
            return 0;
        }

        /// <summary>
        /// Both wrappers map the base's boolean result to 0 for success and 1 for failure.
        /// </summary>
        public static int ENE6K7750_Setup_Attach_DLL_Statue()
        {
            if (cUSBENE6K7750Base.ENE6K7750_Attach_DLL_Statue())
            {
                return 0;
            }
            return 1;
        }
        public static int ENE6K7750_Setup_Leaving_Mosart()
        {
            if (cUSBENE6K7750Base.ENE6K7750_Leaving_Mosart_Mode())
            {
                return 0;
            }
            return 1;
        }
        /// <summary>
        /// Registers the device with its ids and overlapped file access for the base class's device
        /// handling.
        /// </summary>
        public CUSBENE6K7750() : base(DevUSBEvent.Device_E.A3_CDeviceMNTENE6K7750, USB_VID, USB_PID, USB_USAGE_PAGE, USB_USAGE, false,
                                         WindowsUSBAPI.CreateDeviceFileMode_E.FILE_FLAG_OVERLAPPED, WindowsUSBAPI.DeviceFileFinishCheckFState_E.CheckDat)
        {
        }

        public override bool GetDeviceInfo()
        {
            // The helper plug-in returning 0 counts as success.
            if (USBENE6K7750HelperPlug() == 0)
            {
                return true;
            }
            return false;
        }

        public override void DeviceCloseCallRelease()
        {
            USBENE6K7750HelperUnPlug();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override void DeviceDataCheck()
        {
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override void fnSyncLight(SyncDevFile syncDevFile)
        {
            // EffectName must name an MNTLightEffect member; Direct lighting maps to the rainbow
            // flag, and only the first ColorList entry is used.
            DeviceData.parameterSet.light.mode = EnumExtender.Parse<MNTLightEffect>(syncDevFile.EffectName).ToByte();
            DeviceData.parameterSet.light.rainbow = (syncDevFile.LedEffect == LedEffect.Direct);
            DeviceData.parameterSet.light.rgb[0] = ConvertExtender.ToByte(syncDevFile.ColorList[0].R);
            DeviceData.parameterSet.light.rgb[1] = ConvertExtender.ToByte(syncDevFile.ColorList[0].G);
            DeviceData.parameterSet.light.rgb[2] = ConvertExtender.ToByte(syncDevFile.ColorList[0].B);
            DeviceData.parameterSet.brightness = ConvertExtender.ToByte(syncDevFile.Brightness);
            DeviceData.parameterSet.fnSet_speed(ConvertExtender.ToByte(syncDevFile.Speed));
            // SysTick is kept so that ParameterNvrToDeviceTemp later passes it as bSync.
            DeviceData.SyncTick = syncDevFile.SysTick;
            ParameterNvrToDeviceTemp();
        }

        public override void ParameterToDevLightColor(SyncDevFile syncDevFile)
        {
            // Works on a clone so a preview leaves DeviceData unchanged.
            USBENE6K7750_T sensitiveDevLightColorParameterSet = DeviceData.ToCloning();
            sensitiveDevLightColorParameterSet.parameterSet.light.mode = EnumExtender.Parse<MNTLightEffect>(syncDevFile.EffectName).ToByte();
            sensitiveDevLightColorParameterSet.parameterSet.light.rainbow = (syncDevFile.LedEffect == LedEffect.Direct);
            sensitiveDevLightColorParameterSet.parameterSet.light.rgb[0] = ConvertExtender.ToByte(syncDevFile.ColorList[0].R);
            sensitiveDevLightColorParameterSet.parameterSet.light.rgb[1] = ConvertExtender.ToByte(syncDevFile.ColorList[0].G);
            sensitiveDevLightColorParameterSet.parameterSet.light.rgb[2] = ConvertExtender.ToByte(syncDevFile.ColorList[0].B);
            sensitiveDevLightColorParameterSet.parameterSet.brightness = ConvertExtender.ToByte(syncDevFile.Brightness);
            sensitiveDevLightColorParameterSet.parameterSet.fnSet_speed(ConvertExtender.ToByte(syncDevFile.Speed));
            // For Neon the speed byte is replaced by (3 - speed) * 2, reversing the scale: speed 0
            // gives 6, 1 gives 4, 3 gives 0.
            if (EnumExtender.Parse<MNTLightEffect>(syncDevFile.EffectName)== MNTLightEffect.Neon)
            {
                sensitiveDevLightColorParameterSet.parameterSet.speed = (ConvertExtender.ToByte(((3 - ConvertExtender.ToByte(syncDevFile.Speed)) * 2)));
            }
            // SysTick selects a full write, and bInit forces every partial send.
            USBENE6K7750TMain_ParameterToDevLightColor(ref sensitiveDevLightColorParameterSet.parameterSet, syncDevFile.SysTick, syncDevFile.bInit);
        }

        public override JsonResult LeavingMosart()
        {
            // Tag holds 0 when leaving the mode succeeded and 1 when it failed.
            return new JsonResult() { Tag = ENE6K7750_Setup_Leaving_Mosart() };
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override JsonResult ParameterNvrToDeviceTemp()
        {
            // Sends the stored parameterSet through the full lighting-mode path.
            USBENE6K7750TMain_ParameterSet(ref DeviceData.parameterSet, DeviceData.SyncTick);
            return new JsonResult();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override JsonResult ParameterToDevice(object deviceData, int iFileIndex = 0)
        {
            // Sends the stored DeviceData.parameterSet as a full write, then points the profile
            // loaded for iFileIndex at DeviceData and the current setup data.
            USBENE6K7750TMain_ParameterSet(ref DeviceData.parameterSet, true);
            ProfileInfo<USBENE6K7750_T> DeviceInfo = ProfileLoad(iFileIndex);
            DeviceInfo.device = DeviceData;
            DeviceInfo.SetupData = Profile.SetupData;
            return new JsonResult();
        }

        public override void SysTickCountToDevice()
        {
            // Resends the current parameter set through the temporary path.
            ParameterNvrToDeviceTemp();
        }

        public override ProfileInfo<USBENE6K7750_T> DefaultProfile(int pid = -1)
        {
            // Builds the default profile from a fresh USBENE6K7750_T(true); pid defaults to -1
            // here.
            return new ProfileInfo<USBENE6K7750_T>(Device, new USBENE6K7750_T(true), DefaultSetupData(), pid);
        }
    }
}
