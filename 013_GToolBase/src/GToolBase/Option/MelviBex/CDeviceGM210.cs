/*
 * Drives a mouse through the shared GM210Controller singleton. GetDeviceInfo closes the device,
 * subscribes Device_Notify to the controller and initialises it. Device_Notify then turns the
 * controller's current-DPI pointer into a stored DPI level and raises an event when that level
 * changes. DeviceDataCheck loads each profile, resets its DPI colours, saves it and pushes it.
 * ParameterToDevice sends lights, macros, key mode, buttons and DPI to the controller in that
 * order.
 */
using GtoolBase.DevUSBEvent;
using GToolBase.Entity;
using GToolBase.Entity.Profile;
using GToolBase.Entity.MelviBex;
using GtoolBase.GTool.Dev;
using GTool.Core;
using GTool.Core.Entity;
using System;
using Zenas.ClassLib;
using GToolBase.Entity.Common;
using static IxleRel.Data.DataUtils;
using static IxleRel.Data.DataAttributes;
using System.Runtime.CompilerServices;
using static GToolBase.Option.MelviBex.CDeviceGM210;
using IxleRel;
using IxleRel.Data;

namespace GToolBase.Option.MelviBex
{
    public class CDeviceGM210 : SensitiveDevice<GToolBase.Entity.MelviBex.MelviBexMouse_T>
    {
        public static bool SETCALLBACK = false;

        public CDeviceGM210(Device_E device, EquipmentInfo equipmentInfo, bool bASyncReadTmp = false)
            : base(device, equipmentInfo.USB_VID, equipmentInfo.USB_PID, equipmentInfo.USB_USAGE_PAGE, equipmentInfo.USB_USAGE,bASyncReadTmp)
        {
        }

        /// <summary>
        /// Uses the fixed identifiers from GetEquipment, which returns the same values whatever
        /// device is passed.
        /// </summary>
        public CDeviceGM210(Device_E device) : this(device, CDeviceGM210.GetEquipment(device)) { }

        /// <summary>
        /// Every instance shares this one controller, so its Notify event and state are shared as
        /// well.
        /// </summary>
        protected static GM210Controller _controller { get => GM210Controller.Instance; }

        public static EquipmentInfo GetEquipment(Device_E device)
        {
            return new EquipmentInfo(0x1bcf, 0x08b8, 0xff00, 1, 0);
        }

        public override HardwareInformationInfo HardwareInformation()
        {
            // Model is the device enum name with the MELVIBEX_CDevice prefix removed, and FW is
            // the HID version number in lowercase hex.
            return new HardwareInformationInfo()
            {
                ProfileCount = (int)Profile_COUNT_E.ONE,
                FW = hIDD_ATTRIBUTES.VersionNumber.ToString("x"),
                MaxFW = "100",
                Model = this.Device.ToString().Replace("MELVIBEX_CDevice", ""),
                SyncSupport = false
            };
        }

        public override ProfileInfo<MelviBexMouse_T> DefaultProfile(int pid = -1)
        {
            if (pid < 0)
            {
                // A negative pid means the current profile index.
                pid = this.CurDevInFile;
            }
            return new ProfileInfo<MelviBexMouse_T>(this.Device, new MelviBexMouse_T(), base.DefaultSetupData(), pid);
        }

        public override bool GetDeviceInfo()
        {
            CloseDevice();
            // Removing the handler before adding it keeps exactly one subscription for this
            // instance when GetDeviceInfo is called again.
            _controller.Notify -= Device_Notify;
            _controller.Notify += Device_Notify;
            if(_controller.Init())
            {
                return true;
            }
            return false;
        }

        private void Device_Notify(IntPtr pProfileVal, IntPtr pCurrentDPI, IntPtr thisptr)
        {
            uint curDPI = GetUintFromIntptr(pCurrentDPI);
            // The reported level is reduced by one before it is stored, except that zero stays
            // zero; for example, a reported 3 is stored as 2.
            if(curDPI>0)
            {
                curDPI--;
            }
            // The event fires only when the level changes, and the level is narrowed to a byte.
            if (DeviceData.DPIInfo.CurDPI != curDPI)
            {
                DeviceData.DPIInfo.CurDPI = curDPI;
                EventOper.CurDPI(this.Device, DeviceData.DPIInfo.CurDPI.ToByte());
            }
        }

        /// <summary>
        /// 跨平台，不改变存储图正负序
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public uint GetUintFromIntptr(IntPtr point)
        {
            try
            {
                // Reads four bytes at the pointer and converts them in the machine's byte order.
                // Any exception, such as an unreadable pointer, yields 0, which Device_Notify
                // stores as level 0.
                int pSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(uint));
                byte[] byteBuffer = new byte[pSize];
                System.Runtime.InteropServices.Marshal.Copy(point, byteBuffer, 0x00, pSize);
                return BitConverter.ToUInt32(byteBuffer, 0x00);
            }
            catch (Exception ex)
            {
                return 0x00;
            }
        }

        /// <summary>
        /// 液晶电竞鼠初始化数据上位机数据
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void DeviceDataCheck()
        {
            
            // ProfileCount is Profile_COUNT_E.ONE. For each profile the DPI colours are replaced
            // with the defaults and saved before the profile is pushed, so custom colours are not
            // kept.
            for (int pid = 0; pid < this.HardwareInformation().ProfileCount; pid++)
            {
                var profileTmp = this.ProfileLoad(pid);
                profileTmp.device.DPIInfo.DPIColors = IxleRel.Data.DeviceData.DefaultDPIColors;
                this.ProfileSave(profileTmp, pid);
                this.ParameterToDevice(profileTmp.device, pid);
            }
        }

    

        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterNvrToDeviceTemp()
        {

            // Resends the in-memory DeviceData for the current profile.
            return this.ParameterToDevice(DeviceData, this.CurDevInFile);
        }


        /// <summary>
        /// 更新参数到设备临时区
        /// </summary>
        /// <param name="deviceData">设备配置参数</param>
        /// <param name="iFileIndex">配置序号</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterToDevice(object deviceData, int iFileIndex = -1)
        {
            if (iFileIndex < 0)
            {
                iFileIndex = this.CurDevInFile;
            }
            // The controller calls work on a validated clone. Any exception they throw reaches the
            // caller; otherwise success is returned.
            MelviBexMouse_T newDevice = ((MelviBexMouse_T)deviceData).ValidValues().ToCloning<MelviBexMouse_T>();
            _controller.SetLed(newDevice.LightInfo);
            _controller.SetMacro(newDevice.ButtonInfo.macroDatas);
            _controller.SetKeyMode(1);
            _controller.SetButtons(1, newDevice.ButtonInfo.buttonValues);
            _controller.SetDPI(newDevice.DPIInfo);
            return new JsonResult();
        }
    }
}
