/*
 * Runs device start-up, a heartbeat loop, active-device switching and firmware lookup, and passes
 * most UI requests on to whatever EquimentBase.Equment returns. Start initialises every Device_E
 * value in parallel through SystemBase.EqumentIni and starts the heartbeat thread once. It sets
 * IsStart only after both steps finish, so SysTick sends nothing while devices are being rebuilt.
 * The static flags IsStart, SysTickStatus and LastConnectionRun are shared by every caller and
 * thread, together with EquimentBase.Device, EqumentDic and Equment. Start and DeviceChange are
 * marked Synchronized, so on these static methods they lock on the type and never overlap each
 * other.
 */
using CDirectoryDealLib;
using CStorageLib.XMLConfig;
using GTool.Core;
using GTool.Core.Entity.Common.Dev;
using GTool.Core.Option.Common.Dev;
using GToolBase;
using GtoolBase.DevUSBEvent;
using GToolBase.Entity;
using GToolBase.Entity.Common.Dev;
using GToolBase.Entity.Profile;
using GToolBase.Option.Common.Equment;
using GToolBase.Option.Equment;
using ILoggerLib;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Evrenor.ClassLib;

namespace GToolBase.Option.Common
{
    /// <summary>
    /// Has only static members, so every caller shares the same flags and the same heartbeat
    /// thread.
    /// </summary>
    public class SystemOper:HeadSetBase
    {
        /// <summary>
        /// Stays null until the first Start that gets past device initialisation; the null check
        /// there stops a second heartbeat thread from being created on later Start calls.
        /// </summary>
        static Thread SysTickThread = null;
        /// <summary>
        /// Gates the heartbeat. Start clears it before reinitialising devices and sets it after,
        /// and SetEqumentStatus can change it at any time.
        /// </summary>
        public static bool IsStart = false;                   //设备状态:true-开始，false-停止
        /// <summary>
        /// Second gate read by SysTick; a heartbeat is sent only when this and IsStart are both
        /// true.
        /// </summary>
        public static bool SysTickStatus = true;                 //心跳定时器开关
        /// <summary>
        /// LastConnection sets this while it is writing and clears it after each 7-second pause. A
        /// call that starts while it is true leaves at once.
        /// </summary>
        public static bool LastConnectionRun = false;
        /// <summary>
        /// 首次启动获取设备基本信息
        /// </summary>
        /// <param name="start">检查方式:default-全部检查，onlineCheck-只检查在线设备，offlineCheck-只检查离线设备</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void Start(EqumentSatrt start = EqumentSatrt.Default)
        {
            // Any exception here, including an AggregateException from the initialisation tasks,
            // is only printed and logged. If it is thrown before IsStart is set back to true, the
            // heartbeat stays paused until something sets the flag.
            try
            {
                // Cleared first so SysTick skips its send while EqumentDic is being rebuilt by the
                // tasks below.
                IsStart = false;
                // A null result from GetUsbList becomes an empty list, so every EqumentIni call
                // gets a non-null list.
                var DeviceList = UsbOper.GetUsbList() ?? new List<string>();
                DeviceList.FindAll(x => x.IndexOf("7750") >= 0);
                // Enumerates the members of Device_E; each member name is parsed back to its enum
                // value inside the loop.
                var datas = EnumExtender.GetDatas(typeof(Device_E));
                List<Task> tasks = new List<Task>();
                foreach (var item in datas)
                {
                    var device = EnumExtender.Parse<Device_E>(item.Name);
                    // Online starts only LANRALIN, Offline starts every device except LANRALIN,
                    // and Default starts all of them.
                    if (start == EqumentSatrt.Online && device != Device_E.LANRALIN) continue;
                    if (start == EqumentSatrt.Offline && device == Device_E.LANRALIN) continue;
                    // Each device is initialised on the thread pool. The lambda captures the
                    // loop-local device, so each task gets its own value.
                    tasks.Add(Task.Run(() =>
                    {
                        SystemBase.EqumentIni(device, DeviceList);
                    }));
                }
                // Blocks until every initialisation has finished, so the checks on EqumentDic
                // below see the complete result.
                Task.WaitAll(tasks.ToArray());
                if (EquimentBase.Device == Device_E.ZZ_CDeviceSync)
                {
                    // Parameters are pushed only if EqumentDic holds some device other than the
                    // active one. Example: {ZZ_CDeviceSync} alone has count 1 and contains the
                    // key, so nothing is sent; {DEV2} alone or {ZZ_CDeviceSync, DEV2} both lead to
                    // ParameterToDevice.
                    if ((EquimentBase.EqumentDic.Count == 1 && !EquimentBase.EqumentDic.ContainsKey(EquimentBase.Device)) || EquimentBase.EqumentDic.Count > 1)
                    {
                        // Waits one second after initialisation before ParameterToDevice is called
                        // on the current equipment.
                        Thread.Sleep(1000);
                        EquimentBase.Equment.ParameterToDevice();
                    }
                }
                if (SysTickThread == null)
                {
                    // A background thread, so it does not keep the process alive on shutdown.
                    SysTickThread = new Thread(SysTick) { IsBackground = true };
                    SysTickThread.Start();
                }
                // The thread starts while IsStart is still false. Its first pass therefore sends
                // nothing, and on the first Start the first heartbeat goes out about 60 seconds
                // later.
                Thread.Sleep(1000);


                IsStart = true;
                // Only devices that report a connection are included; see DeviceConnectList.
                var DeviceConnectInfolist = DeviceConnectList();
                var connectList = new List<string>();
                foreach (var item in DeviceConnectInfolist)
                {
                    connectList.Add(item.DeviceName);
                }
                // PullOutPlugRun fires only when DEV2 and LANRALIN are both in the connected list.
                if (DeviceConnectInfolist.FindIndex(x => x.Device == Device_E.DEV2) > -1)
                {
                    if (DeviceConnectInfolist.FindIndex(x => x.Device == Device_E.LANRALIN) > -1)
                    {
                        EventOper.PullOutPlugRun();
                    }
                }
                // The connected device names are serialised to JSON for the debug log.
                ILoggerLib.CILogger.Logger?.LogDebug(SystemBase.LOG_TAG, "已连接USB设备:" + connectList.JsonSerialize());
                ConsoleExtend.WriteLine(DateTime.Now.ToString("HH:mm:ss") + start.ToString() + "执行完成");
            }
            catch (Exception ex)
            {
                ConsoleExtend.WriteLine(ex.ToString());
                ILoggerLib.CILogger.Logger?.LogError(SystemBase.LOG_TAG, ex.ToString());
            }
        }
        /// <summary>
        /// 心跳定时器
        /// </summary>
        public static void SysTick()
        {
            // Never ends. Each pass checks both flags and then sleeps 60000 ms, so at most one
            // heartbeat is sent per minute.
            while (true)
            {
                try
                {
                    if (IsStart && SysTickStatus)
                    {
                        // An exception from the send is logged and the loop goes on to the next
                        // minute.
                        SysTickCountToDevice();
                    }
                }
                catch (Exception ex)
                {
                    ConsoleExtend.WriteLine(ex.ToString());
                    ILoggerLib.CILogger.Logger?.LogError(SystemBase.LOG_TAG, ex.ToString());
                }
                Thread.Sleep(60000);
            }
        }
        /// <summary>
        /// 设备切换
        /// </summary>
        /// <param name="device">设备枚举名</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static JsonResult DeviceChange(string device)
        {
            // Marks whether Cancel must run after the switch. It is set when the active device was
            // ZZ_CDeviceSync before the switch or becomes it afterwards.
            var flag = false;
            if (EquimentBase.Device == Device_E.ZZ_CDeviceSync)
            {
                flag = true;
                flag = true;
            }
            // When LANRALIN is connected and reports, through IDisPlay, that it can show this
            // name, LANRALIN becomes the active device instead of the named one. Its display is
            // switched only if the current display Tag differs from the name.
            if (EquimentBase.ConnectionState(Device_E.LANRALIN) && ((IDisPlay)EquimentBase.EqumentDic[Device_E.LANRALIN]).IsDisPlay(device))
            {
                EquimentBase.Device = Device_E.LANRALIN;
                if (device != ((IDisPlay)EquimentBase.Equment).GetCurDisplayName().Tag.ToString()) ((IDisPlay)EquimentBase.Equment).DisPlayChange(device);
            }
            else
            {
                // In the other case the name must parse to a real Device_E. A result of unknown
                // returns err_code 9 and leaves EquimentBase.Device as it was.
                var parsedDevice = EnumExtender.Parse<Device_E>(device);
                if (parsedDevice == Device_E.unknown)
                {
                    return new JsonResult() { err_code = 9, err_msg = "Device does not exist" };
                }
                EquimentBase.Device = parsedDevice;
            }
            if (EquimentBase.Device == Device_E.ZZ_CDeviceSync)
            {
                flag = true;
            }
            // When a reset is needed, any positive err_code from Cancel is returned in place of
            // the device result. Cancel also adds a 500 ms pause.
            if (flag)
            {
                var reset = Cancel();//重置设备
                if (reset.err_code > 0)
                {
                    return reset;
                }
            }
            // On success the Tag carries the device that is now active, which can be LANRALIN
            // rather than the name that was passed in.
            return new JsonResult()
            {
                Tag = EquimentBase.Device
            };
        }
        /// <summary>
        /// 获取当前已连接的设备
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetConnectDevice()
        {
            // Returns err_code 2 with a success message and the connected-device list in Tag.
            return new JsonResult()
            {
                err_code = 2,
                err_msg = "数据加载成功",
                Tag = DeviceConnectList()
            };
        }
        /// <summary>
        /// 获取固件列表
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetFirmwareList()
        {
            // The firmware file list is read once and shared by all the lookup tasks.
            var firmwares = UsbOper.FileList();
            UsbOper.GetUsbData();
            var list = DeviceConnectList();
            var firmwareDatas = new List<FirmwareData>();
            List<Task> tasks = new List<Task>();
            // Each task passes no USB list, so GetFirmware queries UsbOper.GetUsbData itself once
            // per device.
            foreach (var stateInfo in list)
            {
                // Entries for which Belongs(ZZ_CDeviceSync, unknown) is true are skipped, so no
                // lookup runs for them.
                if (stateInfo.Device.Belongs(Device_E.ZZ_CDeviceSync, Device_E.unknown))
                    continue;
                tasks.Add(Task.Run(() =>
                {
                    var firmwareData = GetFirmware(stateInfo.Device, firmwares);
                    // List<T> is not thread-safe, so adds are serialised here. The results end up
                    // in task completion order, not connect-list order.
                    lock (firmwareDatas)
                    {
                        firmwareDatas.Add(firmwareData);
                    }
                }));
            }
            // Waits for every lookup; an exception in any task is rethrown here as
            // AggregateException and is not caught in this method.
            Task.WaitAll(tasks.ToArray());
            return new JsonResult()
            {
                Tag = firmwareDatas
            };
        }
        /// <summary>
        /// 获取固件列表
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetFirmware(string device)
        {
            // Parses the name and returns the FirmwareData for that device in Tag; both lists are
            // loaded fresh by the overload.
            return new JsonResult()
            {
                Tag = GetFirmware(EnumExtender.Parse<Device_E>(device))
            };
        }
        /// <summary>
        /// 获取固件列表
        /// </summary>
        /// <returns></returns>
        public static FirmwareData GetFirmware(Device_E device, List<FirmwareInfo> firmwares = null, List<UsbInfo> usbs = null)
        {
            // Lists that are not supplied are loaded here, so a single call stands alone and a
            // caller can share lists across many calls.
            if (firmwares == null) firmwares = UsbOper.FileList();
            if (usbs == null) usbs = UsbOper.GetUsbData();
            var firmwareData = new FirmwareData();
            var usbInfo = usbs.Find(x => x.Device == device);
            // Returns an empty FirmwareData, with no Usb and no firmwares, when the device has no
            // USB entry or no entry in EqumentDic.
            if (usbInfo == null || !EquimentBase.EqumentDic.ContainsKey(device)) return firmwareData;
            // Writes the hardware info onto the UsbInfo object taken from the list, so a caller
            // that passed the list sees the change.
            usbInfo.Hardware = EquimentBase.EqumentDic[device].HardwareInformation();
            firmwareData.Usb = usbInfo;
            foreach (var firmwareType in usbInfo.FirmwareList)
            {
                // The first file whose name contains the firmware type's ToString text is used.
                // For example, a type whose text is A matches A.bin, and also any other file name
                // that contains A.
                var firmware = firmwares.Find(x => x.FileName.Contains(firmwareType.ToString()));
                if (firmware == null)
                {
                    // When no file matches, a placeholder is added with IsMissing set and its
                    // names built from the type's GetText. The result therefore holds one entry
                    // per required firmware type.
                    firmware = new FirmwareInfo();
                    firmware.FileName = firmwareType.GetText();
                    firmware.InternalName = firmwareType.GetText().GetFileNameWithoutExtension();
                    firmware.IsMissing = true;
                }
                firmwareData.Firmwares.Add(firmware);
            }
            return firmwareData;
        }
        /// <summary>
        /// 设置设备状态
        /// </summary>
        /// <param name="status">设备状态:true-开始，false-停止</param>
        /// <returns></returns>
        public static JsonResult SetEqumentStatus(bool status)
        {
            // Setting false pauses heartbeat sends without stopping the SysTick thread; setting
            // true lets the next pass send again.
            IsStart = status;
            return new JsonResult
            {
                Tag = IsStart
            };
        }

        /// <summary>
        /// 获取已连接设备列表
        /// </summary>
        /// <returns>已连接设备列表</returns>
        public static List<ConnectStateInfo> DeviceConnectList()
        {
            List<ConnectStateInfo> device_list = new List<ConnectStateInfo>();
            // Entries whose value is null are skipped. GetConnectionState is called once to filter
            // and again to fill ConnectState.
            foreach (var item in EquimentBase.EqumentDic)
            {
                if (item.Value != null)
                {
                    if (item.Value.GetConnectionState())
                    {
                        // Each entry also carries the firmware version, the hardware info and the
                        // profile suffix that FilePathConfig gives for that device.
                        device_list.Add(new ConnectStateInfo()
                        {
                            Device = item.Key,
                            ConnectState = item.Value.GetConnectionState(),
                            FWVersion = item.Value.FWVersion(),
                            HardwareInformation = item.Value.HardwareInformation(),
                            ProfileSuffix = FilePathConfig.GetSuffix(item.Key)
                        });
                    }
                }
            }
            //没有连接设备时默认返回数组
            if (device_list.Count == 1 && device_list[0].Device == Device_E.ZZ_CDeviceSync) device_list = new List<ConnectStateInfo>();
            // Never null; an empty list is returned when nothing qualifies.
            return device_list;
        }

        #region

        /// <summary>
        /// 获取上位机类型
        /// </summary>
        /// <returns></returns>
        public static JsonResult Test()
        {
            // Most of the members from here on pass their arguments unchanged to
            // EquimentBase.Equment and return its JsonResult. Exceptions are not caught, so they
            // reach the caller.
            return EquimentBase.Equment.Test();
        }
        /// <summary>
        /// 获取上位机类型
        /// </summary>
        /// <returns></returns>
        public static JsonResult test(string a, int b, bool c, uint d)
        {
            return EquimentBase.Equment.test(a, b, c, d);
        }
        /// <summary>
        /// 获取上位机类型
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetProlist()
        {
            return EquimentBase.Equment.GetProlist();
        }
        /// <summary>
        /// 获取设备通用模式下的Profile列表
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetProfileDicList()
        {
            return EquimentBase.Equment.GetProfileList();
        }
        /// <summary>
        /// 获取Profile配置
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetProfile()
        {
            return EquimentBase.Equment.GetProfile();
        }
        /// <summary>
        /// 获取当前的Profile配置
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetModelList()
        {
            return EquimentBase.Equment.GetModelList();
        }
        /// <summary>
        /// 获取当前的Profile配置
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetModelFile()
        {
            return EquimentBase.Equment.GetModelFile();
        }
        /// <summary>
        /// 切换当前面板的通用配置
        /// </summary>
        /// <param name="profile">配置文件名</param>
        /// <returns></returns>
        public static JsonResult ProfileChange(string profile)
        {
            return EquimentBase.Equment.ProfileChange(profile);
        }
        /// <summary>
        /// 新建Profile配置
        /// </summary>
        /// <param name="file_name">配置名</param>
        /// <returns></returns>
        public static JsonResult ProfileAdd(string file_name)
        {
            return EquimentBase.Equment.ProfileAdd(file_name);
        }
        /// <summary>
        /// 修改Profile配置
        /// </summary>
        /// <param name="file_name">配置名</param>
        /// <returns></returns>
        public static JsonResult ProfileUpdate(string file_name)
        {
            // Forwards to ProfileChange, exactly like ProfileChange(string) above; the
            // two-argument ProfileUpdate is the one that calls Equment.ProfileUpdate.
            return EquimentBase.Equment.ProfileChange(file_name);
        }
        /// <summary>
        /// 删除Profile配置
        /// </summary>
        /// <param name="file_name">配置名</param>
        /// <returns></returns>
        public static JsonResult ProfileDel(string file_name)
        {
            return EquimentBase.Equment.ProfileDel(file_name);
        }
        /// <summary>
        /// 修改profile列表
        /// </summary>
        /// <param name="index"></param>
        /// <param name="file_name"></param>
        /// <returns></returns>
        public static JsonResult ProfileUpdate(int index, string file_name)
        {
            return EquimentBase.Equment.ProfileUpdate(index, file_name);
        }
        /// <summary>
        /// 重命名Profile
        /// </summary>
        /// <param name="old_name">旧名字</param>
        /// <param name="new_name">新名字</param>
        /// <returns></returns>
        public static JsonResult ProfileRename(string old_name, string new_name)
        {
            return EquimentBase.Equment.ProfileRename(old_name, new_name);
        }
        /// <summary>
        /// 导入Profile配置
        /// </summary>
        /// <param name="file_name">配置名</param>
        /// <returns></returns>
        public static JsonResult ProfileImport(string file_name)
        {
            return EquimentBase.Equment.ProfileImport(file_name);

        }
        /// <summary>
        /// 导出Profile配置
        /// </summary>
        /// <param name="file_name">配置名</param>
        /// <returns></returns>
        public static JsonResult ProfileExport(string file_name, string export_name)
        {
            return EquimentBase.Equment.ProfileExport(file_name, export_name);
        }
        /// <summary>
        /// 获取Profile配置文件格式
        /// </summary>
        /// <returns></returns>
        public static JsonResult ProfileSuffix()
        {
            return EquimentBase.Equment.ProfileSuffix();
        }
        /// <summary>
        /// 获取当前的Profile配置
        /// </summary>
        /// <returns></returns>
        public static JsonResult ModelFileChange(int modelFile)
        {
            return EquimentBase.Equment.ModelFileChange(modelFile);
        }
        /// <summary>
        /// 获取字符串列表
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetBottonList()
        {
            return EquimentBase.Equment.GetBottonList();
        }
        /// <summary>
        /// 获取左右手模式
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static JsonResult LeftHandModeChange(string model)
        {
            return EquimentBase.Equment.LeftHandModeChange(model);
        }
        /// <summary>
        /// 获取智能按键时间
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetSmartKeyTime()
        {
            return EquimentBase.Equment.GetSmartKeyTime();
        }
        /// <summary>
        /// 获取Profile配置
        /// </summary>
        /// <param name="key_id">键值</param>
        /// <param name="key_name">名</param>
        /// <param name="child_menu"></param>
        /// <param name="smartKeyTime"></param>
        /// <returns></returns>
        public static JsonResult KeyMacroSet(int key_id, string key_name, string child_menu, int smartKeyTime = 20)
        {
            return EquimentBase.Equment.KeyMacroSet(key_id, key_name, child_menu, smartKeyTime);
        }
        /// <summary>
        /// 提交宏配置
        /// </summary>
        /// <param name="key_id">键值</param>
        /// <param name="key_name">名字</param>
        /// <param name="macro_name">宏名字</param>
        /// <param name="repeatType">重复类型</param>
        /// <param name="repeatCount">重复次数</param>
        /// <returns></returns>
        public static JsonResult MacroSumbit(int key_id, string key_name, string macro_name, string repeatType, int repeatCount = 1)
        {
            return EquimentBase.Equment.MacroSumbit(key_id, key_name, macro_name, repeatType, repeatCount);
        }

        /// <summary>
        /// 获取热键列表
        /// </summary>
        /// <param name="key_id">键值</param>
        /// <returns></returns>
        public static JsonResult GetHotKeyList(int key_id)
        {
            return EquimentBase.Equment.GetHotKeyList(key_id);
        }
        /// <summary>
        /// 提交配置热键
        /// </summary>
        /// <param name="key_id">键值</param>
        /// <param name="key_name">键名</param>
        /// <param name="hotKeys">热键</param>
        /// <returns></returns>
        public static JsonResult HotKeySumbit(int key_id, string key_name, string hotKeys)
        {
            return EquimentBase.Equment.HotKeySumbit(key_id, key_name, hotKeys);
        }
        /// <summary>
        /// 获取游戏模式列表
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetGameMode()
        {
            return EquimentBase.Equment.GetGameMode();
        }
        /// <summary>
        /// 设置游戏模式列表
        /// </summary>
        /// <param name="gameMode">游戏模式名称</param>
        /// <param name="is_checked">开关状态</param>
        /// <returns></returns>
        public static JsonResult SetGameMode(string gameMode, bool is_checked)
        {
            return EquimentBase.Equment.SetGameMode(gameMode, is_checked);
        }

        /// <summary>
        /// 获取灵敏度列表
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetSensitiveData()
        {
            return EquimentBase.Equment.GetSensitiveData();
        }
        /// <summary>
        /// 改变延迟时间
        /// </summary>
        /// <param name="delayTime"></param>
        /// <returns></returns>
        public static JsonResult DelayTimeChanged(string delayTime)
        {
            return EquimentBase.Equment.DelayTimeChanged(delayTime);
        }
        /// <summary>
        /// 改变回报速率
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public static JsonResult SpeedChanged(int iValue)
        {
            // Goes to ReplySpeedChanged. A call with a single int argument binds to this overload,
            // because C# prefers the candidate that needs no default parameter. Reaching
            // LightSpeedChanged requires passing a deviceList argument, even null.
            return EquimentBase.Equment.ReplySpeedChanged(iValue);
        }
        /// <summary>
        /// 改变回报速率对应的名称
        /// </summary>
        /// <param name="reportRate"></param>
        /// <returns></returns>
        public static JsonResult RateChanged(string reportRate)
        {
            return EquimentBase.Equment.RateChanged(reportRate);
        }
        /// <summary>
        /// 改变DPI值
        /// </summary>
        /// <param name="dPIType"></param>
        /// <param name="ivaule"></param>
        /// <returns></returns>
        public static JsonResult DPIChange(string dPIType, int ivaule)
        {
            return EquimentBase.Equment.DPIChange(dPIType, ivaule);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="dPIType"></param>
        /// <param name="is_enabled"></param>
        /// <returns></returns>
        public static JsonResult DPIEnabled(string dPIType, bool is_enabled)
        {
            return EquimentBase.Equment.DPIEnabled(dPIType, is_enabled);
        }
        /// <summary>
        /// 转换回报率
        /// </summary>
        /// <param name="pollingType">回报率</param>
        /// <returns></returns>
        public static JsonResult PollingTypeChange(string pollingType)
        {
            return EquimentBase.Equment.PollingTypeChange(pollingType);
        }
        /// <summary>
        /// 改变双击速度
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public static JsonResult DoubleClickChange(int iValue)
        {
            return EquimentBase.Equment.DoubleClickChange(iValue);
        }
        /// <summary>
        /// 改变指针加速
        /// </summary>
        /// <param name="isChecked"></param>
        /// <returns></returns>
        public static JsonResult PointEnhanceChange(bool isChecked)
        {
            return EquimentBase.Equment.PointEnhanceChange(isChecked);
        }
        /// <summary>
        /// 改变移动速度
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public static JsonResult PointSpeedChange(int iValue)
        {
            return EquimentBase.Equment.PointSpeedChange(iValue);
        }
        /// <summary>
        /// 改变滚动一屏
        /// </summary>
        /// <param name="isChecked"></param>
        /// <returns></returns>
        public static JsonResult ScrollOnePageChange(bool isChecked)
        {
            return EquimentBase.Equment.ScrollOnePageChange(isChecked);
        }
        /// <summary>
        /// 改变滚动速度
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public static JsonResult ScrollSpeedChanged(int iValue)
        {
            return EquimentBase.Equment.ScrollSpeedChanged(iValue);
        }
        /// <summary>
        /// 鼠标校准
        /// </summary>
        /// <returns></returns>
        public static JsonResult Calibration()
        {
            return EquimentBase.Equment.Calibration();
        }
        /// <summary>
        /// 鼠标校准
        /// </summary>
        /// <returns></returns>
        public static JsonResult CheckReset()
        {
            return EquimentBase.Equment.CheckReset();
        }

        /// <summary>
        /// 获取所有灯效数据
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetLightData()
        {
            return EquimentBase.Equment.GetLightData();
        }
        /// <summary>
        ///  灯光改变灯效方式
        /// </summary>
        /// <param name="effect"></param>
        /// <returns></returns>
        public static JsonResult EffectChanged(int effect, List<string> deviceList = null)
        {
            // Only the effect value is forwarded to the current equipment.
            return EquimentBase.Equment.EffectChanged(effect);
        }
        /// <summary>
        /// 选择的灯颜色
        /// </summary>
        /// <param name="colors">颜色数组</param>
        /// <returns></returns>
        public static JsonResult TrackBarColorChanged(List<ColorInfo> colors, List<string> deviceList = null)
        { 
            return EquimentBase.Equment.TrackBarColorChanged(colors);
        }
        /// <summary>
        /// 灯速改变
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public static JsonResult SpeedChanged(int iValue, List<string> deviceList = null)
        {
            // Goes to LightSpeedChanged. A call needs an explicit second argument to land here
            // rather than on the one-parameter SpeedChanged above.
            return EquimentBase.Equment.LightSpeedChanged(iValue);
        }
        /// <summary>
        /// 灯光亮度改变
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public static JsonResult BrightnessChanged(int iValue, List<string> deviceList = null)
        {
            return EquimentBase.Equment.BrightnessChanged(iValue);
        }
        /// <summary>
        /// 灯光配置改变
        /// </summary>
        /// <param name="ledEffect"></param>
        /// <returns></returns>
        public static JsonResult LedChanged(String ledEffect, List<string> deviceList = null)
        {
            return EquimentBase.Equment.LedChanged(ledEffect);
        }
        /// <summary>
        /// 灯停留时间发生改变
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public static JsonResult StopTimeChanged(int iValue)
        {
            return EquimentBase.Equment.StopTimeChanged(iValue);
        }
        /// <summary>
        /// 灯光方向发生改变
        /// </summary>
        /// <param name="wise"></param>
        /// <returns></returns>
        public static JsonResult DirectionChanged(bool wise)
        {
            return EquimentBase.Equment.DirectionChanged(wise);
        }
        /// <summary>
        /// 灯光切换类型发生改变
        /// </summary>
        /// <param name="lightType"></param>
        /// <returns></returns>
        public static JsonResult LightTypeChanged(string lightType)
        {
            return EquimentBase.Equment.LightTypeChanged(lightType);
        }
        /// <summary>
        /// 获取DPI颜色值
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetDPIColor()
        {
            return EquimentBase.Equment.GetDPIColor();
        }
        /// <summary>
        /// 获取按键颜色值
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetKeyColors()
        {
            return EquimentBase.Equment.GetKeyColors();
        }
        /// <summary>
        /// 设置 按键颜色值
        /// </summary>
        /// <returns></returns>
        public static JsonResult SetKeyColors(int key_id, string key_name, int r, int g, int b)
        {
            return EquimentBase.Equment.SetKeyColors(key_id, key_name, r, g, b);
        }
        public static void SysTickCountToDevice()
        {
            // Always targets the ZZ_CDeviceSync equipment from GetEqument, whichever device is
            // active.
            EquimentBase.GetEqument(Device_E.ZZ_CDeviceSync).SysTickCountToDevice();
        }
        /// <summary>
        /// 将操作的设备加入到主界面
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public static JsonResult SyncAdd(string device)
        {
            return EquimentBase.Equment.SyncAdd(device);
        }
        /// <summary>
        /// 关闭灯光（用于休眠情况下）
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public static JsonResult LightCancel(string device)
        {
            return EquimentBase.Equment.LightCancel(device);
        }

        /// <summary>
        /// 取消本页面的全部的改动内容
        /// 执行命令:PageCancel(15)返回整数的读写状态实例
        /// DataModel[0] = (byte)HIS_BASE_KEY_FUNC_CUSTOM_DESKTOP_ID.HIS_BASE_KEY_FUNC_CUSTOM_DESKTOP_CANCEL;// 新方案，加mode功能
        /// DataModel[1] = 15;
        /// </summary>
        /// <returns></returns>
        public static JsonResult Cancel(List<string>? deviceList = null)
        {
            // Waits 500 ms after the cancel before returning. DeviceChange calls this method, so a
            // device switch that needs a reset takes at least that long.
            var result = EquimentBase.Equment.Cancel();
            Thread.Sleep(500);
            return result;
        }
        /// <summary>
        /// 取消本页面的全部的改动内容
        /// 执行命令:PageCancel(15)返回整数的读写状态实例
        /// DataModel[0] = (byte)HIS_BASE_KEY_FUNC_CUSTOM_DESKTOP_ID.HIS_BASE_KEY_FUNC_CUSTOM_DESKTOP_CANCEL;// 新方案，加mode功能
        /// DataModel[1] = 15;
        /// </summary>
        /// <returns></returns>
        public static JsonResult CancelAll()
        {
            // Same 500 ms wait after CancelAll as after Cancel.
            var result = EquimentBase.Equment.CancelAll();
            Thread.Sleep(500);
            return result;
        }
        /// <summary>
        /// 应用本页面的全部改动内容
        /// 执行命令:PageApply(14)返回整数的读写状态实例
        /// DataModel[0] = (byte)HIS_BASE_KEY_FUNC_CUSTOM_DESKTOP_ID.HIS_BASE_KEY_FUNC_CUSTOM_DESKTOP_APPLY;// 新方案，加mode功能
        /// DataModel[1] = 14;
        /// </summary>
        /// <returns></returns>
        public static JsonResult Apply(List<string>? deviceList = null)
        {
            // Same 500 ms wait after Apply; Reset below returns at once with no wait.
            var result = EquimentBase.Equment.Apply();
            Thread.Sleep(500);
            return result;
        }
        /// <summary>
        /// 应用本页面的全部改动内容
        /// 执行命令:Reset(17)返回整数的读写状态实例
        /// DataModel[0] = (byte)HIS_BASE_KEY_FUNC_CUSTOM_DESKTOP_ID.HIS_BASE_KEY_FUNC_CUSTOM_DESKTOP_RESET;
        /// DataModel[1] = 17;
        /// </summary>
        /// <returns></returns>
        public static JsonResult Reset(List<string>? deviceList = null)
        {
            return EquimentBase.Equment.Reset();
        }
        /// <summary>
        /// 获取 USB_DEVICE_ATTRIBUTES 信息
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetHIDD_ATTRIBUTES(string device)
        {
            // Uses the equipment for the named device, not the active one, so attributes can be
            // read from any device in EqumentDic.
            Device_E deviceType = EnumExtender.Parse<Device_E>(device);
            return EquimentBase.GetEqument(deviceType).GetHIDD_ATTRIBUTES();
        }
        /// <summary>
        /// 清除数据
        /// </summary>
        /// <returns></returns>
        public static void EquipmentDataClear()
        {
            try
            {
                // Any exception from the clear is swallowed with no log, and the method returns
                // normally.
                EquimentBase.Equment.EquipmentDataClear();
            }
            catch
            {
            }
        }
        /// <summary>
        /// 发送升级命令
        /// 执行命令:ELE_PAR_CUSTOM_DEVICE_UPDATE_ID返回整数的读写状态实例
        /// DataModel[0] = (byte)ELE_PAR_CUSTOM_DEVICE_UPDATE_ID.ELE_PAR_CUSTOM_DEVICE_UPDATE;
        /// DataModel[2] = 0; //升级的设备类型（传0）
        /// DataModel[3] = 1; // 升级状态（传1）
        /// DataModel[4] = (byte)(size & 0x000000ff); //文件长度 低8位
        /// DataModel[5] = (byte)((size & 0x0000ff00) >> 8); //文件长度
        /// DataModel[6] = (byte)((size & 0x00ff0000) >> 16); //文件长度
        /// DataModel[7] = (byte)((size & 0xff000000) >> 24); //文件长度 高8位
        /// DataModel[16] = (byte)ProtocolVersion;
        /// </summary>
        /// <param name="filePath"></param>
        public static JsonResult UpdateFirmware(string filePath)
        {
            // The JsonResult from Equment is returned as it is.
            return EquimentBase.Equment.UpdateFirmware(filePath);
        }


        /// <summary>
        /// 最后连接PC时间
        /// </summary>
        public static void LastConnection()
        {
            // Loops until the flag is already set at the top. One caller therefore writes the
            // timestamp about every 7 seconds for as long as the process runs, and a caller that
            // arrives while the flag is set leaves at once.
            while (true)
            {
                try
                {
                    if (LastConnectionRun)
                        break;
                    LastConnectionRun = true;
                    // Saves a line made of a prefix and a yyyy-MM-dd HH:mm:ss timestamp to the
                    // path in FilePathConfig.LastConnection.
                    CXMLConfigManage.SaveTXTConfig<string>(string.Format("最后连接时间:{0}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), FilePathConfig.LastConnection);
                    Thread.Sleep(7000);
                    LastConnectionRun = false;
                }
                catch (Exception ex)
                {
                    ConsoleExtend.WriteLine("最后连接时间写入失败" + ex.ToString());
                    ILoggerLib.CILogger.Logger?.LogError(SystemBase.LOG_TAG, ex.ToString());
                    // After a failed write it waits the same 7 seconds and clears the flag, so the
                    // next pass tries again instead of leaving the loop.
                    Thread.Sleep(7000);
                    LastConnectionRun = false;
                }
            }
        }
        /// <summary>
        /// 运行安装程序
        /// </summary>
        /// <param name="installFile"></param>
        public static JsonResult Installation(string installFile)
        {
            try
            {
                // The check uses string !=, an ordinal and case-sensitive comparison, so only an
                // extension equal to ".exe" passes; anything else returns err_code 9.
                if (installFile.GetExtension() != ".exe")
                {
                    return new JsonResult()
                    {
                        err_code = 9,
                        err_msg = "不是.exe安装程序"
                    };
                }
                // The Process is disposed when the block ends, after the installer has exited.
                using (Process process = new Process())
                {
                    // The shell starts the file with "/s" as its argument in a normal, visible
                    // window.
                    process.StartInfo.UseShellExecute = true;
                    process.StartInfo.FileName = installFile;

                    process.StartInfo.CreateNoWindow = false;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;

                    process.StartInfo.Arguments = "/s";
                    process.Start();
                    // Blocks the caller until the installer exits. Tag true means the process
                    // ended; ExitCode is not checked.
                    process.WaitForExit();
                    return new JsonResult()
                    {
                        Tag = true
                    };
                }
            }
            catch (Exception ex)
            {

                // Only the message is logged, while the full exception text goes back in err_msg
                // with code 9.
                CILogger.Logger?.LogError(SystemBase.LOG_TAG, ex.Message);
                return new JsonResult()
                {
                    err_code = 9,
                    err_msg = ex.ToString()
                };
            }
        }
        /// <summary>
        /// 获取已安装的更新列表
        /// </summary>
        /// <returns></returns>
        public static JsonResult CheckSoftware(String softwareName)
        {
            try
            {
                // Any exception from SystemBaseOper.CheckSoftware becomes err_code 9 with the full
                // exception text, and only its message is logged.
                return new JsonResult()
                {
                    Tag = SystemBaseOper.CheckSoftware(softwareName)
                };
            }
            catch (Exception ex)
            {
                CILogger.Logger?.LogError(SystemBase.LOG_TAG, ex.Message);
                return new JsonResult()
                {
                    err_code = 9,
                    err_msg = ex.ToString()
                };
            }
        }
        #endregion
    }
}
