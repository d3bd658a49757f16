/*
 * Static helpers built on EquimentBase for several jobs: device setup, discovery, file packaging
 * and export, running-program queries, per-software profile links and a few system facts.
 * EqumentIni registers or removes equipment objects in the shared EqumentDic, under a private
 * lock. GetDiscoverList uses that dictionary to list monitors. Discovery requests arrive as JSON
 * and pass through GetDiscover and GetDirectory to become DiscoverInfo objects. DiscoverPackage
 * and DiscoverFile then copy files between device default locations and a discover tree laid out
 * as Equipment/Facturer/DeviceName. Profile links are read from and written back to the
 * SoftProfileAssFile text config.
 */
using CDirectoryDealLib;
using CStorageLib.XMLConfig;
using GToolBase.Option.Common.Profile;
using GtoolBase.DevUSBEvent;
using GTool.Core;
using GTool.Core.Entity.Common.Dev;
using GTool.Core.Option.Common.Dev;
using GToolBase.Entity;
using GToolBase.Entity.DisCover;
using GToolBase.Entity.Common.Dev;
using GToolBase.Entity.Common.Profile;
using GToolBase.Entity.Profile;
using GToolBase.Entity.BRISALIO;
using GToolBase.Option.Equment;
using Gtool.Entity;
using ILoggerLib;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Evrenor.ClassLib;

namespace GToolBase.Option.Common.Equment
{
    /// <summary>
    /// 系统设备类
    /// </summary>
    public class SystemBase : EquimentBase
    {
        /// <summary>
        /// Reflection gives the declaring type, which serves as the tag for the debug log entries
        /// written when initialization fails.
        /// </summary>
        public static readonly System.Type LOG_TAG = MethodBase.GetCurrentMethod().DeclaringType;
        /// <summary>
        /// The lock keeps each check-then-add or check-then-remove on EqumentDic in EqumentIni
        /// together, so two initializations of the same device cannot interleave between the
        /// ContainsKey test and the update.
        /// </summary>
        private static Object obj = new object();

        /// <summary>
        /// 单个设备初始化
        /// </summary>
        /// <param name="device"></param>
        /// <param name="deviceList">设备触发检查列表</param>
        public static void EqumentIni(Device_E device, List<string> deviceList)
        {
            //获取当前设备连接状态
            try
            {
                ConsoleExtend.WriteLine(device.ToString() + "开始执行", true);
                bool connectState = false;
                var equment = GetEqument(device);
                // The connection state is captured before any ConnectionCkecked call, so the later
                // comparison can detect a change from disconnected to connected.
                connectState = equment.GetConnectionState().ToCloning<bool>();
                // For LANRALIN the equipment must implement IDisPlay, or the cast throws and the
                // catch below logs it. The caller's list is then replaced by one empty name, so
                // the check loop runs exactly once whatever list was passed, even a null one.
                if (device == Device_E.LANRALIN)
                {
                    //显示设备的特殊处理
                    ((IDisPlay)equment).DisPlayIni();
                    deviceList = new List<string> { string.Empty };
                }
                // An empty list skips the checks and goes straight to the disconnected handling
                // below. A null list for any other device throws here and is only logged.
                if (deviceList.Count > 0)
                {
                    // Names are tried in order, and the loop stops at the first one that
                    // ConnectionCkecked accepts.
                    foreach (var deviceName in deviceList)
                    {
                        if (equment.ConnectionCkecked(deviceName))
                        {
                            // An accepted device is stored, replacing any earlier instance held
                            // for the same key.
                            lock (obj)
                            {
                                //设备存储
                                if (!EqumentDic.ContainsKey(device))
                                {
                                    EqumentDic.TryAdd(device, equment);
                                }
                                else
                                {
                                    EqumentDic[device] = equment;
                                }
                            }
                            //设备初始化
                            if (!connectState && equment.GetConnectionState())
                            {
                                equment.USBIni();
                            }
                            break;
                        }
                    }
                }

                //设备未连接
                if (!equment.GetConnectionState())
                {
                    lock (obj)
                    {
                        //清楚设备版本信息
                        equment.SethIDD_ATTRIBUTES_VersionNumber();
                        //设备存在
                        if (EqumentDic.ContainsKey(device))
                        {
                            //清楚设备数据
                            equment.EquipmentDataClear();
                            //删除设备实例
                            EqumentDic.TryRemove(device, out equment);
                        }
                    }
                }

                ConsoleExtend.WriteLine(device.ToString() + "检测完成", true);
            }
            catch (Exception ex)
            {
                // Exceptions are written to the console and the debug log and are not rethrown, so
                // the "检测完成" line is skipped on failure.
                ConsoleExtend.WriteLine(ex.ToString(), true);
                ILoggerLib.CILogger.Logger?.LogDebug(LOG_TAG, device.ToString() + "初始化失败:" + ex.ToString());
            }
        }

        /// <summary>
        /// 生产目录地址
        /// </summary>
        /// <returns></returns>
        public static JsonResult DisCoverPath()
        {
            JsonResult jsonResult = new JsonResult();
            jsonResult.Tag = FilePathConfig.BasePath;
            return jsonResult;
        }

        /// <summary>
        /// 获取设备发现列表
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetDiscoverList()
        {
            // Builds a tree from the connected devices: one EquipmentInfo per equipment, one
            // FacturerInfo per manufacturer under it, and device details beneath that.
            List<EquipmentInfo> discoverlist = new List<EquipmentInfo>();
            // The USB data table is read once and then searched by device for each connected
            // entry.
            var usbinfo = UsbOper.GetUsbData();
            foreach (var info in SystemOper.DeviceConnectList())
            {
                UsbInfo usbdata;
                // Devices that Belongs matches against None, Camera or ZZ_CDeviceSync are left out
                // of the list.
                if (info.Device.Belongs(Device_E.None, Device_E.Camera, Device_E.ZZ_CDeviceSync)) continue;
                usbdata = usbinfo.Find(x => x.Device == info.Device);
                // Find-or-create keeps one equipment node per Equipment value; the manufacturer
                // node below uses the same pattern.
                var equmentinfo = discoverlist.Find(x => x.Equipment == usbdata.Equipment);
                //装备不存在
                if (equmentinfo == null)
                {
                    //生成装备信息
                    equmentinfo = new EquipmentInfo(usbdata.Equipment);
                    discoverlist.Add(equmentinfo);
                }
                //查询厂商
                var facturerinfo = equmentinfo.FacturerList.Find(x => x.Facturer == usbdata.Facturer);
                //厂商不存在
                if (facturerinfo == null)
                {
                    //厂商信息
                    facturerinfo = new FacturerInfo(usbdata.Facturer);
                    //添加厂商信息
                    equmentinfo.FacturerList.Add(facturerinfo);
                }
                // A BRISALIO entry adds one device per monitor, taken from the registered
                // equipment's display list; two monitors give two DeviceDeatil entries. If the
                // device is not registered in EqumentDic or DisPlaySupport returns false, its
                // manufacturer node stays without devices.
                if (usbdata.Facturer == Facturer_E.BRISALIO)
                {
                    //多显示设备显示处理
                    if (EquimentBase.EqumentDic.ContainsKey(usbdata.Device) && ((IDisPlay)EquimentBase.EqumentDic[usbdata.Device]).DisPlaySupport())
                    {
                        foreach (var monitor in (List<MonitorInfo>)((IDisPlay)EquimentBase.EqumentDic[usbdata.Device]).GetDisPlayList().Tag)
                        {
                            facturerinfo.DeviceList.Add(new DeviceDeatil(monitor.MonitorName));
                        }
                    }
                }
                else
                {
                    // Every other manufacturer adds one detail entry per connected device.
                    facturerinfo.DeviceList.Add(new DeviceDeatil(usbdata.Device));
                }
            }

            return new JsonResult() { Tag = discoverlist };
        }

        /// <summary>
        /// 获取设备文件发现列表
        /// </summary>
        /// <returns></returns>
        public static List<DiscoverInfo> GetDiscover(string result)
        {
            // The input is a JSON array of strings, each shaped
            // "Equipment,Facturer,Device,file[,discover]". Fewer than four fields throws
            // IndexOutOfRangeException.
            List<DiscoverInfo> discoverList = new List<DiscoverInfo>() { };
            List<string> strArray = result.JsonDeserialize<List<string>>();


            foreach (string info in strArray)
            {
                // The file name is stripped of any directory part, so "a/b/c.dat" becomes "c.dat".
                var data = info.Split(',');
                DiscoverInfo discoverinfo = new DiscoverInfo()
                {
                    Equipment = data[0].Parse<Equipment_E>(),
                    Facturer = data[1].Parse<Facturer_E>(),
                    Device = data[2].Parse<Device_E>(),
                    file_name = PlainFileName(data[3]),
                };

                // The stripped device field is passed as the name that GetDirectory uses only for
                // Manual entries.
                discoverinfo = GetDirectory(discoverinfo, PlainFileName(data[2]));

                // Only exactly five fields supply a separate discover_name. With four fields, or
                // with six or more, it falls back to file_name; for example, "X,Y,Z,f.bin" gives
                // discover_name "f.bin".
                if (data.Length == 5)
                {
                    discoverinfo.discover_name = PlainFileName(data[4]);
                }
                else
                {
                    discoverinfo.discover_name = discoverinfo.file_name;
                }
                discoverList.Add(discoverinfo);
            }
            return discoverList;
        }

        /// <summary>
        /// 取不含目录部分的文件名
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string PlainFileName(string value)
        {
            // Null becomes an empty string. Path.GetFileName keeps only the text after the last
            // separator, so "..\\x.bin" gives "x.bin"; a bare "." or ".." raises
            // ArgumentException.
            string name = Path.GetFileName(value ?? string.Empty);
            if (name == "." || name == "..")
            {
                throw new ArgumentException("Invalid file name", nameof(value));
            }
            return name;
        }

        /// <summary>
        /// 获取路径
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static DiscoverInfo GetDirectory(DiscoverInfo info, string name)
        {
            //设备锁定中特殊处理
            if (info.Device == Device_E.Manual)
            {
                info.Device = Device_E.LANRALIN;
                info.DeviceName = name;
                info.DeviceTxt = "Monitor";
                info.Model = name;
            }
            else
            {
                info.DeviceName = info.Device.ToString();
                info.DeviceTxt = info.Device.GetText();
                info.Model = new DeviceDeatil(info.Device).Model;
            }

            return info;
        }

        /// <summary>
        /// 执行设备资料打包流程
        /// </summary>
        /// <param name="discoverlist"></param>
        /// <returns></returns>
        public static JsonResult DiscoverPackage(string discoverlist, string zip_name)
        {
            // Parses the JSON request through GetDiscover, then runs the list overload.
            return DiscoverPackage(GetDiscover(discoverlist), zip_name);
        }

        /// <summary>
        /// 执行设备资料打包流程
        /// </summary>
        /// <param name="discoverlist"></param>
        /// <returns></returns>
        public static JsonResult DiscoverPackage(List<DiscoverInfo> discoverlist, string zip_name)
        {
            //清空目录
            CDirDeal.DelFolder(FilePathConfig.DiscoverBase);
            //创建基本目录
            CDirDeal.CreateFolder(FilePathConfig.DiscoverPath(discoverlist[0].Equipment, discoverlist[0].Facturer, discoverlist[0].DeviceName));

            //文件流集合
            foreach (var info in discoverlist)
            {
                //源文件
                string source = FilePathConfig.DefaultFile(info.Device, info.file_name);
                //目标文件
                string target = FilePathConfig.DiscoverFile(info.Equipment, info.Facturer, info.DeviceName, source);
                //文件拷贝
                CDirDeal.copyOneFile(source, target);
                // After each copy, the entry's fields hold full source and target paths instead of
                // bare names. This changes the caller's objects.
                info.file_name = source;
                info.discover_name = target;
            }
            //生成完成后路径
            string discover_file = FilePathConfig.BasePath + PlainFileName(zip_name).Split('.')[0] + ".Gmenu";

            return new JsonResult() { Tag = discover_file };
        }

        /// <summary>
        /// 解包资料文件
        /// </summary>
        /// <returns></returns>
        public static JsonResult DiscoverUnpack()
        {
            // Walks DiscoverBase three folder levels deep (equipment, manufacturer, device) and
            // lists each file found at the device level.
            List<DiscoverInfo> discoverlist = new List<DiscoverInfo>();
            DirectoryInfo dir = new DirectoryInfo(FilePathConfig.DiscoverBase);
            //获取装备目录
            foreach (DirectoryInfo equipment in dir.GetDirectories())
            {
                // A folder named "KeyBoard" is forced to Equipment_E.Key after the normal parse.
                DiscoverInfo discoverinfo = new DiscoverInfo() { Equipment = equipment.Name.Parse<Equipment_E>() };

                //键盘特殊处理
                if (equipment.Name == "KeyBoard")
                {
                    discoverinfo.Equipment = Equipment_E.Key;
                }

                DirectoryInfo Dirfacturer = new DirectoryInfo(equipment.FullName);
                //获取厂商目录
                foreach (DirectoryInfo facturer in Dirfacturer.GetDirectories())
                {
                    // One DiscoverInfo object is reused and changed for each folder level. The
                    // per-file clones below keep the entries already added from changing with it.
                    discoverinfo.Facturer = facturer.Name.Parse<Facturer_E>();

                    DirectoryInfo Dirdevice = new DirectoryInfo(facturer.FullName);
                    foreach (DirectoryInfo device in Dirdevice.GetDirectories())
                    {
                        //获取设备信息
                        discoverinfo.Device = device.Name.Parse<Device_E>();
                        // GetDirectory may change Device from Manual to LANRALIN before the
                        // connection test below uses it.
                        discoverinfo = GetDirectory(discoverinfo, device.Name);
                        // Files are listed only for connected devices, and only when the equipment
                        // parsed to something other than None or the device is LANRALIN.
                        if (EquimentBase.ConnectionState(discoverinfo.Device) && (discoverinfo.Equipment != Equipment_E.None || discoverinfo.Device.Belongs(Device_E.LANRALIN)))
                        {
                            var files = CDirDeal.GetFiles(device.FullName);
                            //遍历文件
                            foreach (var file in files)
                            {
                                var discoverinfoClone = discoverinfo.ToCloning<DiscoverInfo>();
                                // Both names are set to the bare file name, matching what
                                // GetDiscover would produce for a four-field entry.
                                discoverinfoClone.file_name = file.GetFileName();
                                discoverinfoClone.discover_name = file.GetFileName();
                                discoverlist.Add(discoverinfoClone);
                            }
                        }
                    }
                }
            }

            return new JsonResult() { Tag = discoverlist };
        }

        /// <summary>
        /// 导出装备文件
        /// </summary>
        /// <param name="discoverlist"></param>
        /// <returns></returns>
        public static JsonResult DiscoverFile(string discoverlist)
        {
            return DiscoverFile(GetDiscover(discoverlist));
        }

        /// <summary>
        /// 导出装备文件
        /// </summary>
        /// <param name="discoverlist"></param>
        /// <returns></returns>
        public static JsonResult DiscoverFile(List<DiscoverInfo> discoverlist)
        {
            // Maps each device to the last exported name. A later entry for the same device
            // overwrites an earlier one.
            Dictionary<Device_E, string> dic = new Dictionary<Device_E, string>();

            //文件流集合
            foreach (var info in discoverlist)
            {
                string source = FilePathConfig.DiscoverFile(info.Equipment, info.Facturer, info.DeviceName, info.file_name);
                //多媒体显示器处理
                if (info.Device == Device_E.LANRALIN)
                {
                    // For LANRALIN, the file's extension without its dot is used as the device
                    // folder; for example, "a.ABC" is read from folder "ABC".
                    source = FilePathConfig.DiscoverFile(info.Equipment, info.Facturer, info.file_name.GetExtension().Trim('.'), info.file_name);
                }
                //获取文件名称
                string fileName = info.discover_name.GetFileNameWithoutExtension();
                //目标文件
                string target = FilePathConfig.DefaultFile(info.Device, fileName);
                // On a name clash, suffixes _0, _1 and so on are tried until File.Exists reports a
                // path as absent. For example, if "p" and "p_0" both exist, "p_1" is used.
                if (File.Exists(target))
                {
                    int i = 0;
                    while (true)
                    {
                        target = FilePathConfig.DefaultFile(info.Device, fileName + "_" + i.ToString());
                        if (!File.Exists(target))
                        {
                            break;
                        }
                        i++;
                    }
                }
                //导出文件
                GetEqument(info.Device).DiscoverFile(source, target);
                dic[info.Device] = target.GetFileNameWithoutExtension();
            }

            return new JsonResult() { Tag = dic };
        }



        /// <summary>
        /// GetWindowThreadProcessId returns the thread id and writes the owning process id to its
        /// out parameter. Only the process id is used here.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

        /// <summary>
        /// 获取已开启的软件: 每个程序一项(名称与路径)
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetProcess()
        {
            List<ProgramAndPathInfo> list = new List<ProgramAndPathInfo>();
            // Each distinct executable path appears once, with the name of the first process found
            // for it.
            foreach (Process process in Process.GetProcesses())
            {
                try
                {
                    // Reading MainModule can throw for processes this one may not inspect. Those
                    // processes are skipped by the empty catch.
                    string path = process.MainModule?.FileName;
                    if (!string.IsNullOrEmpty(path) && list.FindIndex(x => x.ProgramPath == path) < 0)
                    {
                        list.Add(new ProgramAndPathInfo() { Program = process.ProcessName, ProgramPath = path });
                    }
                }
                catch (Exception)
                {
                    //无权读取的进程
                }
            }
            return new JsonResult() { Tag = list };
        }

        /// <summary>
        /// 前台窗口所属软件的进程名
        /// </summary>
        /// <returns></returns>
        public static string GetForegroundProcess()
        {
            // Goes from the foreground window handle to its process id and then to that process's
            // name. GetProcessById throws if the process has already exited.
            GetWindowThreadProcessId(CToolClassLib.Sys.CWinSysGetWnd.GetForegroundWindow(), out uint processId);
            return Process.GetProcessById((int)processId).ProcessName;
        }

        /// <summary>
        /// 当前软件的配置关系
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetSoftProfileList()
        {
            JsonResult jsonResult = new JsonResult();
            jsonResult.Tag = SoftProfileList();
            return jsonResult;
        }

        /// <summary>
        /// 当前软件的配置关系
        /// </summary>
        /// <returns></returns>
        private static SoftProfileAssList SoftProfileList(bool allDevices = false)
        {
            SoftProfileAssList softProfiles = new SoftProfileAssList();
            // The loader fills the list by reference. If it leaves null, an empty list is used
            // instead.
            CXMLConfigManage.LoadTXTConfig(ref softProfiles, FilePathConfig.SoftProfileAssFile);

            if (softProfiles == null)
            {
                softProfiles = new SoftProfileAssList();
            }
            else if (!allDevices)
            {
                // Unless every device is requested, only links for the current EquimentBase.Device
                // are kept.
                softProfiles.file_list = softProfiles.file_list.FindAll(x => x.Device == EquimentBase.Device) ?? new List<SoftProfileAssInfo>();
            }

            return softProfiles;
        }
        /// <summary>
        /// Xml修改
        /// </summary>
        /// <param name="softwareName"></param>
        /// <param name="device"></param>
        /// <param name="profileName"></param>
        /// <param name="model"></param>
        public static JsonResult SetSoftProfile(string softwareName, string device, string profileName, string model)
        {
            // The extension check is case-sensitive and uses the text after the last dot.
            // "App.EXE" and a name with no dot are both rejected with err_code 9.
            string[] arr = softwareName.Split('.');
            if (arr[arr.Length - 1] != "exe")
            {
                return new JsonResult() { err_code = 9, Tag = "Not an executable application", err_msg = "不是可执行应用程序!" };
            }
            //读取
            SoftProfileAssList config = SoftProfileList(true);
            config.SetSoftProfile(new SoftProfileAssInfo()
            {
                SoftwareName = softwareName,
                Device = device.GetDevice(),
                ProfileName = profileName,
                CurDevInFile = EquimentBase.Equment.GetCurDevInFile(),
                Model = model.ToInt32(),
            });
            CXMLConfigManage.SaveTXTConfig(config, FilePathConfig.SoftProfileAssFile);
            // The result is reread from the file and filtered to the current device.
            return new JsonResult() { Tag = SoftProfileList() };
        }

        /// <summary>
        /// Xml修改
        /// </summary>
        /// <param name="softwareName"></param>
        /// <param name="device"></param>
        /// <param name="profile"></param>
        public static JsonResult RemoveSoftProfile(string softwareName, string device, string profile)
        {
            // Same read-modify-save pattern as SetSoftProfile, on the full list for every device.
            SoftProfileAssList config = SoftProfileList(true);
            config.RemoveSoftProfile(softwareName, device.GetDevice(), profile);
            CXMLConfigManage.SaveTXTConfig(config, FilePathConfig.SoftProfileAssFile);
            return new JsonResult() { Tag = SoftProfileList() };

        }

        /// <summary>
        /// 获取当前软件列表
        /// </summary>
        /// <param name="SoftwareName"></param>
        /// <returns></returns>
        public static string SoftProfile(string SoftwareName)
        {
            // Looks up the link for the current device and the given software, then returns it
            // serialized as JSON.
            return SoftProfileList().GetSoftProfile(EquimentBase.Device, SoftwareName).JsonSerialize();
        }

        /// <summary>
        /// 获取设备列表
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetDeviceList()
        {
            return new JsonResult() { Tag = typeof(Device_E).GetDatas() };
        }

        /// <summary>
        /// 获取厂商列表
        /// </summary>
        /// <returns></returns>
        public static JsonResult GetFacturerList()
        {
            return new JsonResult() { Tag = typeof(Facturer_E).GetDatas() };
        }

        /// <summary>
        /// 系统语言
        /// </summary>
        /// <returns></returns>
        public static JsonResult SystemLanguage()
        {
            JsonResult jsonResult = new JsonResult();
            // InstalledUICulture is the operating system's install UI culture, not the current
            // user's display language; it returns a name such as "zh-CN".
            jsonResult.Tag = CultureInfo.InstalledUICulture.Name;
            return jsonResult;
        }

        /// <summary>
        /// 获取MAC地址
        /// </summary>
        /// <returns></returns>
        public static string GetMacAddress()
        {
            IPGlobalProperties computerProperties = IPGlobalProperties.GetIPGlobalProperties();
            NetworkInterface[] nice = NetworkInterface.GetAllNetworkInterfaces();
            string hostName = computerProperties.HostName;
            string domainName = computerProperties.DomainName;
            if (nice == null || nice.Length < 1)
            {
                return "";
            }
            string mac = "";

            foreach (NetworkInterface adapter in nice)
            {
                string name = adapter.Name;
                string description = adapter.Description;
                NetworkInterfaceType type = adapter.NetworkInterfaceType;
                // The first adapter, in enumeration order, whose name contains "本地连接" or whose
                // type is Ethernet is used. Its bytes are written as uppercase hex pairs joined by
                // "-". If no adapter matches, an empty string is returned.
                if (name.IndexOf("本地连接") >= 0 || type == NetworkInterfaceType.Ethernet)
                {
                    byte[] bytes = adapter.GetPhysicalAddress().GetAddressBytes();
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        mac += bytes[i].ToString("X2");
                        if (i != bytes.Length - 1)
                        {
                            mac += "-";
                        }
                    }
                    break;
                }
            }
            return mac;
        }
    }
}
