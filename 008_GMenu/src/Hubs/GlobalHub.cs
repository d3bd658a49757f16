/*
 * A SignalR hub whose client-callable methods query or change device, macro, system and global
 * settings through static helper classes. Instead of returning values, the async methods push a
 * serialized JsonResult through StartClient.All on a named channel, stamping a RequestId on it so
 * clients can tell the replies apart. Many of them also record the call through InterFunRun,
 * passing a label, the method signature, an empty input list and the outputs. Exceptions are
 * caught and passed to ThrowError with the reply channel, the method name and the arguments. Start
 * and GetHIDD_ATTRIBUTES hold SystemHub.LogWriteLock for their whole run and release it in
 * finally, and the static GetColor flag is shared across all hub instances.
 */
using GToolBase.Entity;
using GToolBase.Entity.Common.Dev;
using GToolBase.Option;
using GToolBase.Option.Common;
using GToolBase.Option.Common.Dev;
using GToolBase.Option.Common.Equment;
using GToolBase.Option.Equment;
using GTool.Core.Option;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using NLog;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evrenor.ClassLib;
using Evrenor.ClassLib.Others;
using GtoolBase.DevUSBEvent;
using LightType = GToolBase.Entity.LightType;

namespace G_Menu.Hubs
{
    public class GlobalHub : SystemHub
    {
        /// <summary>
        /// Static, so its value is shared by every hub instance and connection; in this class it is
        /// only ever reset to false, by SyncTest and Start.
        /// </summary>
        public static bool GetColor;

        public GlobalHub(ILogger<GlobalHub> logger) : base(logger) { }


        /// <summary>
        ///  按键开始
        /// </summary>
        /// <returns></returns>
        public async Task KMStart()
        {
            try
            {
                // Reads the current connection state without rescanning the devices first, which
                // is the difference from KMTest.
                var result = SystemOper.GetConnectDevice();
                result.RequestId = "KMStart";
                // KMStart, KMTest and SyncTest reply on the "revice" channel, while Start replies
                // on "receive", so a client must listen on the exact spelling each method uses.
                await StartClient.All.SendAsync("revice", result.JsonSerialize());
                InterFunRun("键盘测试", "KMStart()",new List<KeyValue>(), new List<KeyValue>
                {
                    new KeyValue("revice", result)
                });
            }
            catch (Exception e)
            {
                // The error goes out on the same channel as a successful reply, tagged with the
                // method name; the empty last argument means there are no parameters to report.
                ThrowError(e, "revice", "KMStart", "");
            }
        }

        /// <summary>
        /// 按键测试
        /// </summary>
        /// <returns></returns>
        public async Task KMTest()
        {
            try
            {
                $"{DateTime.Now.ToString("HH:mm:ss")}设备拔插开始".WriteLine(true);
                // Refreshes the device connections before reading them, so the result reflects
                // devices plugged or unplugged since the last scan; GtoolDetection uses the same
                // sequence.
                SystemOper.Start(EqumentSatrt.ConnectUndateLast);
                var result = SystemOper.GetConnectDevice();
                result.RequestId = "KMTest";
                $"{DateTime.Now.ToString("HH:mm:ss")}设备拔插结束".WriteLine(true);
                await StartClient.All.SendAsync("revice", result.JsonSerialize());
                InterFunRun("键盘测试", "KMTest()",new List<KeyValue>(), new List<KeyValue>
                {
                    new KeyValue("revice", result)
                });
            }
            catch (Exception e)
            {
                ThrowError(e, "revice", "KMTest", "");
            }
        }

        /// <summary>
        /// 同步测试
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public async Task SyncTest(string type)
        {
            try
            {
                GetColor = false;

                // Makes the sync device the current device only when it is not already selected,
                // which avoids a redundant switch on repeated calls.
                if (EquimentBase.Device != Device_E.ZZ_CDeviceSync)
                {
                    SystemOper.DeviceChange(Device_E.ZZ_CDeviceSync.ToString());
                }

                int R;
                int G;
                int B;
                // Maps the numeric type to a pure colour: "0" gives (255,0,0), "1" gives
                // (0,255,0), "2" gives (0,0,255), and any other number gives (0,0,0).
                switch (type.ToInt32())
                {
                    case 0:
                        R = 255;
                        G = 0;
                        B = 0;
                        break;
                    case 1:
                        R = 0;
                        G = 255;
                        B = 0;
                        break;
                    case 2:
                        R = 0;
                        G = 0;
                        B = 255;
                        break;
					default:
						R = 0;
						G = 0;
						B = 0;
						break;
				}

                // The profile of the sync device is cast to SyncDevFile; if it holds another type
                // the cast throws, and the catch block below reports it as a SyncTest error.
                var file = (SyncDevFile)EquimentBase.EqumentDic[Device_E.ZZ_CDeviceSync].ProfileData();
                // The colour list is replaced, not appended to, with two identical Logo entries,
                // and the static effect keeps the chosen colour fixed.
                file.ColorList = new List<ColorInfo>() {
                    new ColorInfo(R, G, B, LightType.Logo),
                    new ColorInfo(R, G, B, LightType.Logo)
                };
                file.LedEffect = LedEffect.staticlight;
                // Walks every Device_E value by name and parses each name back into the enum; only
                // devices whose ConnectionState is true receive the same profile through
                // fnSyncLight, and the rest are skipped.
                var devList = Evrenor.ClassLib.EnumExtender.GetDatas(typeof(Device_E));
                foreach (var li in devList)
                {
                    var device = li.Name.Parse<Device_E>();
                    if (EquimentBase.ConnectionState(device))
                    {
                        EquimentBase.EqumentDic[device].fnSyncLight(file);
                    }
                }

                // The reply carries only the RequestId and no device data, so clients learn that
                // the sync ran but not which devices took it.
                await StartClient.All.SendAsync("revice",new JsonResult() { RequestId= "SyncTest" }.JsonSerialize());
                InterFunRun("同步测试", "SyncTest(string type)", new List<KeyValue>(), new List<KeyValue>
                {
                    new KeyValue("revice", "SyncTest")
                });
            }
            catch (Exception e)
            {
                ThrowError(e, "revice", "SyncTest", $"type:{type}");
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public async Task Start()
        {
            try
            {
                _Logger.LogDebug("GtoolHub\\Start");
                GetColor = false;
                // Holding the write lock across both sends and the device read makes any other
                // user of LogWriteLock wait until Start finishes; the finally block releases it
                // even when an error occurs.
                SystemHub.LogWriteLock.EnterWriteLock();
                ("Start Lock").WriteLine(true);
                // A placeholder with err_code 1 and a loading message is sent before the slow
                // device read, and the real result follows on the same channel with the same
                // RequestId.
                await StartClient.All.SendAsync("receive", new JsonResult(EquimentBase.Device.ToString())
                {
                    err_code = 1,
                    err_msg = "数据加载中",
                    RequestId = "Start"
                }.JsonSerialize());
                "Gtool数据加载中".WriteLine(true);
                var result = SystemOper.GetConnectDevice();
                _Logger.LogDebug("GtoolHub\\Start result:" + result.JsonSerialize());
                ("Gtool数据加载完成:" + result.JsonSerialize()).WriteLine(true);
                // IsStart becomes true only after GetConnectDevice returns; if that read throws,
                // the flag keeps its previous value.
                SystemOper.IsStart = true;
                result.RequestId = "Start";
                await StartClient.All.SendAsync("receive", result.JsonSerialize());
                // The log stores the placeholder as an object but the final result as its
                // serialized string.
                InterFunRun("数据初始化", "Start()",new List<KeyValue>(), new List<KeyValue>
                {
                    new KeyValue("receive", new JsonResult(EquimentBase.Device.ToString())
                    {
                        err_code = 1,
                        err_msg = "数据加载中"
                    }),
                    new KeyValue("receive", result.JsonSerialize())
                });
            }
            catch (Exception e)
            {
                // Failures are reported on "revice", while both successful Start messages use
                // "receive".
                ThrowError(e, "revice", "Start", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ("Start UnLock").WriteLine(true);
            }
        }

        /// <summary>
        /// 开机拔插
        /// </summary>
        /// <returns></returns>
        public async Task GtoolDetection()
        {
            try
            {
                // The start notice carries an empty ConnectStateInfo list in Tag, so a client that
                // reads Tag as a list gets an empty one rather than null before the rescan ends.
                await StartClient.All.SendAsync("GtoolDetection", new JsonResult()
                {
                    err_code = 1,
                    Tag = new List<ConnectStateInfo>(),
                    err_msg = "GtoolDetection Start",
                    RequestId = "GtoolDetection"
                }.JsonSerialize());
                $"{DateTime.Now.ToString("HH:mm:ss")}设备拔插开始".WriteLine(true);
                // Same rescan-then-read order as KMTest, but both the start notice and the result
                // go out on the "GtoolDetection" channel.
                SystemOper.Start(EqumentSatrt.ConnectUndateLast);
                var result = SystemOper.GetConnectDevice();
                result.RequestId = "GtoolDetection";
                await StartClient.All.SendAsync("GtoolDetection", result.JsonSerialize());
                $"{DateTime.Now.ToString("HH:mm:ss")}设备拔插结束".WriteLine(true);
                InterFunRun("设备拔插", "GtoolDetection()", new List<KeyValue>(), new List<KeyValue>
                {
                    new KeyValue("GtoolDetection", result)
                });
            }
            catch (Exception e)
            {
                ThrowError(e, "GtoolDetection", "GtoolDetection", "");
            }
        }

        /// <summary>
        /// 获取产品信息
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public async Task GetHIDD_ATTRIBUTES(string device)
        {
            try
            {
                // Takes the same write lock as Start, so the attribute query cannot run while
                // Start is loading data.
                SystemHub.LogWriteLock.EnterWriteLock();
                JsonResult result = SystemOper.GetHIDD_ATTRIBUTES(device);
                result.RequestId = "GetHIDD_ATTRIBUTES";
                await StartClient.All.SendAsync("GetHIDD_ATTRIBUTES", result.JsonSerialize());
                InterFunRun("获取PID和VID", "GetHIDD_ATTRIBUTES()",new List<KeyValue>(), new List<KeyValue>());
            }
            catch (Exception e)
            {
                ThrowError(e, "GetHIDD_ATTRIBUTES", "GetHIDD_ATTRIBUTES", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ("GetHIDD_ATTRIBUTES UnLock").WriteLine(true);
            }
        }

        /// <summary>
        /// Unlike the other public methods, this one returns its list directly and has no try
        /// block, so a null argument or a failing device read propagates to the caller.
        /// </summary>
        public List<string> GetDevice(string devices)
        {
            // Splits on commas, drops empty items and keeps only the first copy of each name in
            // order; for example "A,,B,A" gives [A, B].
            var arr  = devices.Split(',');
            List<string> devs = new List<String>();
            foreach (var str in arr)
            {
                if (!string.IsNullOrEmpty(str) && !devs.Contains(str))
                {
                    devs.Add(str);
                }
            }
            // A case-insensitive "test" replaces the parsed list with the DeviceName of every
            // entry in the connection result's Tag, which must be a List<ConnectStateInfo> or the
            // cast throws.
            if (devices.ToLower() == "test")
            {
                var result = SystemOper.GetConnectDevice();
                devs = new List<string>();
                foreach (var li in (List<ConnectStateInfo>)result.Tag)
                {
                    devs.Add(li.DeviceName);
                }
            }
            return devs;
        }

        /// <summary>
        /// 宏文件后缀
        /// </summary>
        /// <returns></returns>
        public async Task MacroSuff()
        {
            try
            {
                // Like GetDeviceList, GetFacturerList and SystemLanguage below, this is a
                // pass-through: the helper's result gets a RequestId and is pushed on a channel
                // named after the method.
                JsonResult result = MacroOper.MacroSuff();
                result.RequestId = "MacroSuff";
                await StartClient.All.SendAsync("MacroSuff", result.JsonSerialize());
                InterFunRun("宏文件后缀", "MacroSuff()", new List<KeyValue>(), new List<KeyValue>()
                {
                    new KeyValue("MacroSuff", result)
                });
            }
            catch (Exception e)
            {
                ThrowError(e, "MacroSuff", "MacroSuff", "");
            }
        }

        /// <summary>
        /// 获取宏设备列表
        /// </summary>
        /// <returns></returns>
        public async Task GetDeviceList()
        {
            try
            {
                var result = SystemBase.GetDeviceList();
                result.RequestId = "GetDeviceList";
                await StartClient.All.SendAsync("GetDeviceList", result.JsonSerialize());
                InterFunRun("宏设备列表", "GetDeviceList()", new List<KeyValue>(),  new List<KeyValue>()
                {
                    new KeyValue("GetDeviceList", result),
                });
            }
            catch (Exception e)
            {
                ThrowError(e, "GetDeviceList", "GetDeviceList", "");
            }
        }

		/// <summary>
		/// 厂家信息
		/// </summary>
		/// <returns></returns>
		public async Task GetFacturerList()
        {
            try
            {
                var result = SystemBase.GetFacturerList();
                result.RequestId = "GetFacturerList";
                await StartClient.All.SendAsync("GetFacturerList", result.JsonSerialize());
                InterFunRun("厂家列表", "GetFacturerList()", new List<KeyValue>(), new List<KeyValue>()
                {
                    new KeyValue("GetFacturerList", result)
                });
            }
            catch (Exception e)
            {
                ThrowError(e, "GetFacturerList", "GetFacturerList", "");
            }
        }


        /// <summary>
        /// 获取用户语言
        /// </summary>
        /// <returns></returns>
        public async Task SystemLanguage()
        {
            try
            {
                var result = SystemBase.SystemLanguage();
                result.RequestId = "SystemLanguage";
                await StartClient.All.SendAsync("SystemLanguage", result.JsonSerialize());
                InterFunRun("系统语言", "SystemLanguage()", new List<KeyValue>(), new List<KeyValue>()
                {
                    new KeyValue("SystemLanguage", result)
                });
            }
            catch (Exception e)
            {
                ThrowError(e, "SystemLanguage", "SystemLanguage", "");
            }
        }

        /// <summary>
        /// 获取mac地址
        /// </summary>
        /// <returns></returns>
        public async Task GetMacAddress()
        {
            try
            {
                // The MAC address is wrapped in a JsonResult built from the current device name,
                // so the reply has the same shape as the others.
                var result = new JsonResult(EquimentBase.Device.ToString())
                {
                    Tag= SystemBase.GetMacAddress()
                };
                result.RequestId = "GetMacAddress";
                await StartClient.All.SendAsync("GetMacAddress", result.JsonSerialize());
                InterFunRun("mac地址", "GetMacAddress()", new List<KeyValue>(), new List<KeyValue>()
                {
                    new KeyValue("GetMacAddress", result)
                });
            }
            catch (Exception e)
            {
                ThrowError(e, "GetMacAddress", "GetMacAddress", "");
            }
        }

        /// <summary>
        /// 获取全局数据
        /// </summary>
        /// <returns></returns>
        public async Task GetGlobalData()
        {
            try
            {
                // No InterFunRun record is written here, nor in the setters and firmware methods
                // that follow.
                var result = GlobalOper.GetGlobal();
                result.RequestId = "GetGlobalData";
                await StartClient.All.SendAsync("GetGlobalData", result.JsonSerialize());
            }
            catch (Exception e)
            {
                ThrowError(e, "GetGlobalData", "GetGlobalData", "");
            }
        }


        /// <summary>
        /// 设置开机启动
        /// </summary>
        /// <param name="flg"></param>
        /// <returns></returns>
        public async Task SetRunStartUp(string flg)
        {
            try
            {
                // Read-modify-write: the whole global settings object is fetched, one field is
                // changed and the object is saved back, leaving the other settings as they were.
                var info = GlobalOper.GetGlobalData();
                // The flag string is parsed to an integer, so "1" stores 1 and "0" stores 0.
                info.RunStartUp = flg.ToInt32();
                var result = GlobalOper.SetGlobal(info);
                result.RequestId = "SetRunStartUp";
                // All three setters reply on the "GetGlobalData" channel, so clients refresh the
                // settings from one place and tell the setters apart only by RequestId.
                await StartClient.All.SendAsync("GetGlobalData", result.JsonSerialize());
            }
            catch (Exception e)
            {
                // Errors go to the same shared channel, with the setter name and the raw flg value
                // for tracing.
                ThrowError(e, "GetGlobalData", "SetRunStartUp", $"flg:{flg}");
            }
        }

        /// <summary>
        /// 设置总显示在前
        /// </summary>
        /// <param name="flg"></param>
        /// <returns></returns>
        public async Task SetAlwaysTop(string flg)
        {
            try
            {
                var info = GlobalOper.GetGlobalData();
                // Same read-modify-write pattern as SetRunStartUp, applied to AlwaysTop.
                info.AlwaysTop = flg.ToInt32();
                var result = GlobalOper.SetGlobal(info);
                result.RequestId = "SetAlwaysTop";
                await StartClient.All.SendAsync("GetGlobalData", result.JsonSerialize());
            }
            catch (Exception e)
            {
                ThrowError(e, "GetGlobalData", "SetAlwaysTop", $"flg:{flg}");
            }
        }

		/// <summary>
		/// 设置设备变更消息提示
		/// </summary>
		/// <param name="flg"></param>
		/// <returns></returns>
		public async Task SetSyncMessage(string flg)
        {
            try
            {
                var info = GlobalOper.GetGlobalData();
                // Same pattern again, applied to SyncMessage.
                info.SyncMessage = flg.ToInt32();
                var result = GlobalOper.SetGlobal(info);
                result.RequestId = "SetSyncMessage";
                await StartClient.All.SendAsync("GetGlobalData", result.JsonSerialize());
            }
            catch (Exception e)
            {
                ThrowError(e, "GetGlobalData", "SetSyncMessage", $"flg:{flg}");
            }
        }
        public async Task Installation(string installFile)
        {
            try
            {
                // The install file argument is passed to SystemOper unchanged, and the error
                // report includes it.
                var result = SystemOper.Installation(installFile);
                result.RequestId = "Installation";
                await StartClient.All.SendAsync("Installation", result.JsonSerialize());
            }
            catch (Exception e)
            {
                ThrowError(e, "Installation", "Installation", $"installFile:{installFile}");
            }
        }

        public async Task CheckSoftware(string softwareName)
        {
            try
            {
                // The software name is passed on unchanged; the reply and any error use the
                // "CheckSoftware" channel.
                var result = SystemOper.CheckSoftware(softwareName);
                result.RequestId = "CheckSoftware";
                await StartClient.All.SendAsync("CheckSoftware", result.JsonSerialize());
            }
            catch (Exception e)
            {
                ThrowError(e, "CheckSoftware", "CheckSoftware", $"softwareName:{softwareName}");
            }
        }


        /// <summary>
        /// 获取固件包列表
        /// </summary>
        /// <returns></returns>
        public async Task GetFirmwareList()
        {
            try
            {
                // Takes no arguments and pushes the helper's firmware list unchanged on the
                // "GetFirmwareList" channel.
                var result = SystemOper.GetFirmwareList();
                result.RequestId = "GetFirmwareList";
                await StartClient.All.SendAsync("GetFirmwareList", result.JsonSerialize());
            }
            catch (Exception e)
            {
                ThrowError(e, "GetFirmwareList", "GetFirmwareList", "");
            }
        }

        public async Task GetFirmware(string device)
        {
            try
            {
                // The device string is passed straight to SystemOper; the error report leaves it
                // out, so it sends an empty detail string.
                var result = SystemOper.GetFirmware(device);
                result.RequestId = "GetFirmware";
                await StartClient.All.SendAsync("GetFirmware", result.JsonSerialize());
            }
            catch (Exception e)
            {
                ThrowError(e, "GetFirmware", "GetFirmware", "");
            }
        }

        public async Task SetEqumentStatus(string status)
        {
            try
            {
                // Only a status that parses to 1 gives true; any other number passes false.
                var result = SystemOper.SetEqumentStatus(status.ToInt32() == 1);
                result.RequestId = "SetEqumentStatus";
                await StartClient.All.SendAsync("SetEqumentStatus", result.JsonSerialize());
            }
            catch (Exception e)
            {
                ThrowError(e, "SetEqumentStatus", "SetEqumentStatus", "");
            }
        }
    }
}
