/*
 * Acts as a virtual light-sync device that sends the shared effect settings in DeviceData to every
 * connected physical device in the equipment categories listed in SetupData.deviceList. GetDevice
 * maps each category to concrete Device_E values, filtered by connection state unless asked
 * otherwise. The bulk operations (push, apply, cancel, tick) reach each device through
 * EquimentBase.EqumentDic; push, apply and cancel start one Task per device and wait for all of
 * them before going on. Most public entry points are marked Synchronized, so on one instance they
 * run one at a time while their per-device tasks run in parallel. Per-device failures are logged
 * and not rethrown, so one device cannot stop the others.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Evrenor.ClassLib;
using GToolBase.Entity;
using GtoolBase.DevUSBEvent;
using GtoolBase.GTool.Dev;
using GToolBase.Entity.Profile;
using ILoggerLib;
using USBHIDControl;
using GToolBase.Entity.Common;

namespace GToolBase.Option.Sync
{
    public class CDeviceSync : SensitiveDevice<SyncDevFile>
    {
        const UInt16 USB_VID = 0, USB_PID = 0, USB_USAGE_PAGE = 0, USB_USAGE = 0;

        /// <summary>
        /// Public lock object; within this class only DeviceDataCheck takes it, around the profile
        /// reload.
        /// </summary>
        public readonly object objectLockUSBDevice = new object();

        public CDeviceSync() : base(Device_E.ZZ_CDeviceSync, USB_VID, USB_PID, USB_USAGE_PAGE, USB_USAGE, true, WindowsUSBAPI.CreateDeviceFileMode_E.FILE_FLAG_OVERLAPPED, WindowsUSBAPI.DeviceFileFinishCheckFState_E.OverLapped)
        {
            ConnectionState = true;//虚拟设备, 无HID路径, 始终连接
        }
        /// <summary>
        /// SW and FW are left empty and only the model text is filled in.
        /// </summary>
        public override HardwareInformationInfo HardwareInformation()
        {
            return new HardwareInformationInfo() { SW = "", FW = "", Model = "灯效同步" };
        }
        /// <summary>
        /// Reloads the profile through ProfileLoad(-1) while holding both the instance lock taken
        /// by Synchronized and objectLockUSBDevice.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void DeviceDataCheck()
        {
            lock (objectLockUSBDevice)
            {
                ProfileLoad(-1);
            }
        }
        /* 数据_NVR到设备_临时 */
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterNvrToDeviceTemp()
        {
            // Pushes DeviceData to every connected device of every listed category in parallel and
            // blocks until all pushes finish. Each task calls the per-device overload, which logs
            // its own errors, so WaitAll does not receive those exceptions. Afterwards, if
            // DeviceData.SysTick is set, a tick is sent with WIN32_1 as the dev argument of
            // SysTickCountToDevice.
            List<Task> tasks = new List<Task>();
            DeviceData.DataChecked();

            foreach (EnumItem item in SetupData.deviceList)
            {
                Equipment_E equipment = item.Name.Parse<Equipment_E>();
                List<Device_E> devices = GetDevice(equipment);
                foreach (var device in devices)
                {
                    tasks.Add(Task.Run(() =>
                    {
                        ParameterNvrToDeviceTemp(device);
                    }));
                }

            }
            Task.WaitAll(tasks.ToArray());
            if (DeviceData.SysTick)
            {
                SysTickCountToDevice(Device_E.WIN32_1);
            }
            return new JsonResult() { };
        }
        /// <summary>
        /// Sends the current DeviceData to one device through that device's fnSyncLight, but only
        /// when it reports connected; any exception from the check or the call is logged and
        /// swallowed.
        /// </summary>
        public void ParameterNvrToDeviceTemp(Device_E device)
        {
            try
            {
                if (GToolBase.Option.Equment.EquimentBase.ConnectionState(device))
                {
                    DeviceData.DataChecked();
                    GToolBase.Option.Equment.EquimentBase.EqumentDic[device].fnSyncLight(DeviceData);
                }
            }
            catch (Exception ex)
            {
                if (CILogger.Logger != null) CILogger.Logger.LogError(LOG_TAG, ex.ToString());
            }
        }
        /// <summary>
        /// Replaces DeviceData with the given object and pushes it to all devices. If the cast to
        /// SyncDevFile fails, DeviceData is left unchanged. On any exception it returns err_code 9
        /// with the exception text instead of throwing, which the SyncOper change handlers detect
        /// through err_code &gt; 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterToDevice(object deviceData, int iFileIndex = 0)
        {
            try
            {
                DeviceData = (SyncDevFile)deviceData;
                return ParameterNvrToDeviceTemp();
            }
            catch (Exception ex)
            {
                if (CILogger.Logger != null) CILogger.Logger.LogError(LOG_TAG, ex.ToString());
                return new JsonResult() { err_code = 9, err_msg = ex.ToString() };
            }
        }
        /// <summary>
        /// Routes the sync call into ParameterToDevice, so the given file becomes this device's
        /// DeviceData and is pushed to all devices.
        /// </summary>
        public override void fnSyncLight(SyncDevFile syncDevFile)
        {
            ParameterToDevice(syncDevFile);
        }
        /// <summary>
        /// Commits the pending light state on one connected device through its Apply; Apply below
        /// runs this once per device.
        /// </summary>
        public void SyncApply(Device_E device)
        {
            try
            {
                if (GToolBase.Option.Equment.EquimentBase.ConnectionState(device))
                {
                    DeviceData.DataChecked();
                    GToolBase.Option.Equment.EquimentBase.EqumentDic[device].Apply();
                }
            }
            catch (Exception ex)
            {
                if (CILogger.Logger != null) CILogger.Logger.LogError(LOG_TAG, ex.ToString());
            }
        }
        /// <summary>
        /// Counterpart of SyncApply that calls the device's Cancel; used by CancelAll and
        /// LightCancel.
        /// </summary>
        public void SyncCancel(Device_E device)
        {
            try
            {
                if (GToolBase.Option.Equment.EquimentBase.ConnectionState(device))
                {
                    DeviceData.DataChecked();
                    GToolBase.Option.Equment.EquimentBase.EqumentDic[device].Cancel();
                }
            }
            catch (Exception ex)
            {
                if (CILogger.Logger != null) CILogger.Logger.LogError(LOG_TAG, ex.ToString());
            }
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult Apply()
        {
            // Runs Apply on every connected device in parallel. Only after all of them finish does
            // it send the tick with the default dev argument and save the profile without
            // renaming, so the save always follows the device commits.
            List<Task> tasks = new List<Task>();

            foreach (EnumItem item in SetupData.deviceList)
            {
                Equipment_E equipment = item.Name.Parse<Equipment_E>();
                List<Device_E> devices = GetDevice(equipment);
                foreach (var device in devices)
                {
                    tasks.Add(Task.Run(() =>
                    {
                        SyncApply(device);
                    }));
                }

            }
            Task.WaitAll(tasks.ToArray());
            SysTickCountToDevice();
            ProfileSave(false);
            return new JsonResult() { };
        }
        /* 序列化_取消全部 */
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult CancelAll()
        {
            // Cancels every connected device and, in a parallel task, reloads the stored profile
            // into Profile. The save runs only after both the cancels and the reload have
            // finished.
            List<Task> tasks = new List<Task>();
            foreach (EnumItem item in SetupData.deviceList)
            {
                Equipment_E equipment = item.Name.Parse<Equipment_E>();
                List<Device_E> devices = GetDevice(equipment);
                foreach (var device in devices)
                {
                    tasks.Add(Task.Run(() =>
                    {
                        SyncCancel(device);
                    }));
                }

            }
            tasks.Add(Task.Run(() => { return LoadProfile(); }));

            Task.WaitAll(tasks.ToArray());
            ProfileSave(false);
            return new JsonResult();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult LightCancel(string equiments)
        {
            // Removes each comma-separated category from the setup device list and cancels its
            // connected devices. Names already absent, including repeats within the same string,
            // are skipped. The list is rebuilt and written back on each removal, and the refreshed
            // light data is returned after all cancels end.
            string[] equementArr = equiments.Split(',');
            List<Task> tasks = new List<Task>();
            foreach (var item in equementArr)
            {
                Equipment_E equipment = item.Parse<Equipment_E>();
                List<EnumItem> temps = SetupData.deviceList.ToList();
                int iIndex = temps.FindIndex(x => x.Name == equipment.ToString());
                if (iIndex >= 0)
                {
                    temps.RemoveAt(iIndex);
                    SetupData.DeviceList = temps.ToArray();

                    List<Device_E> devices = GetDevice(equipment);
                    foreach (var device in devices)
                    {
                        tasks.Add(Task.Run(() =>
                        {
                            SyncCancel(device);
                        }));
                    }
                }
            }
            Task.WaitAll(tasks.ToArray());
            return GetLightData();
        }
        /// <summary>
        /// Sends a tick to every connected device of the listed categories, skipping any device for
        /// which Belongs(ZZ_CDeviceSync, dev) is true. WIN32_1 is also skipped while
        /// EquimentBase.Device is SOUNDCARD_1. Errors are logged per device and the loop continues.
        /// </summary>
        public override void SysTickCountToDevice(Device_E dev = Device_E.ZZ_CDeviceSync)
        {
            foreach (var item in SetupData.deviceList)
            {
                Equipment_E equipment = item.Name.Parse<Equipment_E>();
                List<Device_E> devices = GetDevice(equipment);
                foreach (var device in devices)
                {
                    if (GToolBase.Option.Equment.EquimentBase.ConnectionState(device))
                    {
                        if (device == Device_E.WIN32_1 && GToolBase.Option.Equment.EquimentBase.Device == Device_E.SOUNDCARD_1)
                            continue;
                        if (!device.Belongs(Device_E.ZZ_CDeviceSync, dev))
                        {
                            try
                            {
                                if (GToolBase.Option.Equment.EquimentBase.ConnectionState(device))
                                {
                                    GToolBase.Option.Equment.EquimentBase.EqumentDic[device].SysTickCountToDevice();
                                }

                            }
                            catch (Exception ex)
                            {
                                if (CILogger.Logger != null) CILogger.Logger.LogError(LOG_TAG, ex.ToString());
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds a default profile whose first setup entry lists every entry GetDatas returns for
        /// Equipment_E, so a fresh profile covers all categories.
        /// </summary>
        public override ProfileInfo<SyncDevFile> DefaultProfile(int pid = 0)
        {
            ProfileInfo<SyncDevFile> profileDate = new ProfileInfo<SyncDevFile>(Device, new SyncDevFile(true), DefaultSetupData(), pid);

            profileDate.SetupData[0].DeviceList = typeof(Equipment_E).GetDatas().ToArray();
            return profileDate;
        }
        /// <summary>
        /// Maps a category to its concrete devices in a fixed order. With add false only connected
        /// devices are kept; with add true all candidates are returned. Example: for OLED with only
        /// OLED_2 connected, add false gives [OLED_2] and add true gives [MISC_1, OLED_2]. A
        /// category with no case returns an empty list.
        /// </summary>
        public List<Device_E> GetDevice(Equipment_E equipment, bool add = false)
        {
            List<Device_E> devices = new List<Device_E>();
            switch (equipment)
            {
                case Equipment_E.WIN32:
                    {//WIN32
                        CheckDevice(Device_E.WIN32_1, ref devices, add);
                    }
                    break;
                case Equipment_E.RTSS:
                    {//RTSS
                        CheckDevice(Device_E.B760M_1, ref devices, add);
                        CheckDevice(Device_E.X790F_1, ref devices, add);
                        CheckDevice(Device_E.MPG575GI_1, ref devices, add);
                        CheckDevice(Device_E.B560M_1, ref devices, add);
                        CheckDevice(Device_E.B660M_1, ref devices, add);
                        CheckDevice(Device_E.Z790F_1, ref devices, add);
                        CheckDevice(Device_E.Z790I_1, ref devices, add);
                    }
                    break;
                case Equipment_E.SOUND:
                    {//SOUND
                        CheckDevice(Device_E.B550M_1, ref devices, add);
                        CheckDevice(Device_E.MB3871_1, ref devices, add);
                        CheckDevice(Device_E.MPG430DI_1, ref devices, add);
                        CheckDevice(Device_E.SOUNDCARD_2, ref devices, add);
                        CheckDevice(Device_E.SOUNDCARD_3, ref devices, add);
                        CheckDevice(Device_E.TAG, ref devices, add);
                        CheckDevice(Device_E.XF301, ref devices, add);
                    }
                    break;
                case Equipment_E.MIC:
                    {//MIC
                        CheckDevice(Device_E.MIC_1, ref devices, add);
                    }
                    break;
                case Equipment_E.OLED:
                    {//OLED
                        CheckDevice(Device_E.MISC_1, ref devices, add);
                        CheckDevice(Device_E.OLED_2, ref devices, add);
                    }
                    break;
                case Equipment_E.Monitor:
                case Equipment_E.Keyboard:
                case Equipment_E.Mouse:
                case Equipment_E.MouseMat:
                case Equipment_E.Headset:
                    {//设备键的 Description 即其种类
                        // Collects every Device_E entry whose Text equals the category name, so
                        // adding such an entry extends this category without editing the switch.
                        foreach (var item in typeof(Device_E).GetDatas().FindAll(x => x.Text == equipment.ToString()))
                            CheckDevice(item.Name.Parse<Device_E>(), ref devices, add);
                        if (equipment == Equipment_E.Monitor) CheckDevice(Device_E.A3_CDeviceMNTENE6K7750, ref devices, add);//显示器的灯效同步器
                    }
                    break;
            }
            return devices;
        }
        /// <summary>
        /// Appends the device when add is true or the device reports connected. The caller's list
        /// is modified in place and duplicates are not checked.
        /// </summary>
        public void CheckDevice(Device_E device, ref List<Device_E> devices, bool add = false)
        {
            if (add || GToolBase.Option.Equment.EquimentBase.ConnectionState(device))
            {
                devices.Add(device);
            }
        }
        /// <summary>
        /// Reloads the profile and stores it in Profile; CancelAll runs this as a task alongside
        /// the device cancels.
        /// </summary>
        private ProfileInfo<SyncDevFile> LoadProfile()
        {
            var profile = base.ProfileLoad(-1);
            this.Profile = profile;
            /* 返回结果 */
            return profile;
        }
    }
}
