/*
 * Bridges SignalR clients to monitor controls in DisPlayBase. Most hub methods follow one pattern:
 * call a static DisPlayBase operation, set the returned JsonResult's RequestId to the method's own
 * name, serialize it to JSON and broadcast it to every connected client through StartClient.All.
 * The event name groups related settings, such as GameModeData, GetECOModeData, GetLightFX,
 * GetDisPlay, GetVGA and GetHotKey, and failures go to ThrowError with an event name, the method
 * name and the argument text. The first connection starts two process-wide background loops, one
 * for game sync and one that runs ECO mode once per second while SystemOper.IsStart is true.
 * GMenuDetection swaps EquimentBase.Device during a rescan and restores it, and GMenuTest uses a
 * static flag to turn away overlapping calls.
 */
using Microsoft.AspNetCore.SignalR;
using Zenas.ClassLib;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Configuration.UserSecrets;
using System.Threading;
using GToolBase.Option.Equment;
using GToolBase.Option.Common;
using GToolBase.Entity;
using GtoolBase.DevUSBEvent;

namespace G_Menu.Hubs
{
    public partial class GMenuHub : SystemHub
    {

        /// <summary>
        /// SignalR builds a new hub instance for each connection event and each invocation, so this
        /// constructor runs every time and only sets instance state, the logger passed to SystemHub
        /// and the HubName value. Anything that must outlive one call is kept in the static fields
        /// below.
        /// </summary>
        public GMenuHub(ILogger<SystemHub> logger)
            : base(logger)
        {
            // The name is fixed here, so every instance of this hub reports the same HubName to
            // the SystemHub base whichever client it serves.
            HubName = "GMenuHub";
        }

        /// <summary>
        /// Static so that every transient hub instance sees the same thread. A null value means the
        /// game sync loop has not been started in this process yet.
        /// </summary>
        private static Thread TimerGameSyncThread;

        /// <summary>
        /// Holds the ECO-mode polling thread in the same way. It is null until the first connection
        /// starts it, and it is never reset afterwards in this class.
        /// </summary>
        private  static Thread TimerECOModeRunThread;
        /// <summary>
        /// 单击服务器连接
        /// </summary>
        /// <returns></returns>
        public override Task OnConnectedAsync()
        {
            // Only a connection that finds the field still null starts the loop. Later connections
            // see the stored thread and skip this block, so normally one game sync loop serves all
            // clients.
            if (TimerGameSyncThread == null)
            {
                // IsBackground is true, so this endless loop does not keep the process alive when
                // the host shuts down.
                TimerGameSyncThread = new Thread(TimerGameSync) { IsBackground = true };
                TimerGameSyncThread.Start();
            }

            // Uses the same first-connection rule as the game sync thread, so all clients share
            // one ECO-mode loop.
            if (TimerECOModeRunThread == null)
            {
                // Also a background thread, because TimerECOModeRun never returns on its own.
                TimerECOModeRunThread = new Thread(TimerECOModeRun) { IsBackground = true };
                TimerECOModeRunThread.Start();
            }
            // The greeting goes to all clients, not only the one that connected, so every open
            // page gets a "revice" message with err_code 0 whenever anyone connects. The
            // JsonResult is passed as an object and is not serialized to a string first.
            return StartClient.All.SendAsync("revice", new JsonResult()
            {
                err_code = 0,
                Tag = "OnConnectedAsync",
                err_msg = "建立新连接",
                RequestId = "OnConnectedAsync"
            }); ;
        }


        /// <summary>
        /// Runs for the life of the process and polls once a second. DisPlayBase.ECOModeRun is
        /// called only while SystemOper.IsStart is true, so before the equipment is started the
        /// loop just sleeps.
        /// </summary>
        public void TimerECOModeRun()
        {
            while (true) {
                // SystemOper.IsStart is read fresh on every pass. Turning it on takes effect
                // within about one second without restarting the thread.
                if (SystemOper.IsStart == true)
                {
                     DisPlayBase.ECOModeRun();
                }
                 // The one-second sleep sets the pace. For example, ECOModeRun is called about 60
                 // times a minute while started and not at all while stopped.
                 Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// 拔插设备
        /// </summary>
        /// <returns></returns>
        public async Task GMenuDetection()
        {
            // Keeps the current device so it can be put back once the rescan ends, whether the
            // rescan succeeds or throws.
            var device = EquimentBase.Device;
            try
            {
                // The device is switched to Device_E.LANRALIN only for the length of the rescan.
                // Both the success path and the catch block restore the saved value.
                EquimentBase.Device = Device_E.LANRALIN;
                // This first broadcast is a start signal: err_code 1, an empty list as Tag and the
                // text "GMenuDetection Start". The second broadcast on the same event carries the
                // real display list, so clients can tell the two apart by err_code and Tag.
                await StartClient.All.SendAsync("GMenuDetection", ConvertExtender.JsonSerialize(new JsonResult()
                {
                    err_code = 1,
                    Tag = new List<string>(),
                    err_msg = "GMenuDetection Start",
                    RequestId = "GMenuDetection"
                }));

                // Logs the start of the rescan with an HH:mm:ss timestamp. The end log below is
                // written only if every step succeeds.
                ConsoleExtend.WriteLine(DateTime.Now.ToString("HH:mm:ss") + "设备拔插开始", true);
                // Equipment data is cleared before Start is called with EqumentSatrt.Change, so
                // the restart rebuilds its state from nothing instead of merging with the old
                // devices.
                SystemOper.EquipmentDataClear();
                SystemOper.Start(EqumentSatrt.Change);

                // The display list is read after the restart, so it reflects the devices found by
                // this rescan.
                var result = DisPlayBase.GetDisPlayList();
                // The original device is restored before the reply is sent, so later hub calls
                // already see it even if the broadcast fails.
                EquimentBase.Device = device;
                // Sets RequestId to "GMenuDetection" so clients can match this reply to the rescan
                // they asked for.
                result.RequestId = "GMenuDetection";
                // The final reply goes to all clients on "GMenuDetection", the same event as the
                // start signal.
                await StartClient.All.SendAsync("GMenuDetection", ConvertExtender.JsonSerialize(result));
                ConsoleExtend.WriteLine(DateTime.Now.ToString("HH:mm:ss") + "设备拔插结束", true);
            }
            catch (Exception ex)
            {
                // Restores the saved device on every failure, including failures in
                // EquipmentDataClear, Start or the broadcasts, so the temporary LANRALIN value
                // never outlives the call.
                EquimentBase.Device = device;
                // Reports the failure on "revice" with no argument text, because GMenuDetection
                // takes no parameters.
                ThrowError(ex, "revice", "GMenuDetection", "");
            }
        }

        /// <summary>
        /// Static because hub instances are transient. It is true while one GMenuTest call is
        /// reading and sending the display list.
        /// </summary>
        private static bool DetectionFlg = false;
        /// <summary>
        /// 拔插设备
        /// </summary>
        /// <returns></returns>
        public async Task GMenuTest()
        {
            try
            {
                ConsoleExtend.WriteLine(DateTime.Now.ToString("HH:mm:ss") + "设备拔插开始", true);
                JsonResult result;
                // A false flag means no other GMenuTest call is reading the list, so this call
                // sets the flag and proceeds. Otherwise it sends the busy reply.
                if (DetectionFlg == false)
                {

                    DetectionFlg = true;
                    try
                    {
                        // Unlike GMenuDetection, this only reads the current list and does not
                        // clear or restart the equipment.
                        result = DisPlayBase.GetDisPlayList();
                        result.RequestId = "GMenuTest";
                        // The list goes to all clients on "revice" as a serialized JSON string,
                        // tagged with RequestId "GMenuTest".
                        await StartClient.All.SendAsync("revice", ConvertExtender.JsonSerialize(result));
                    }
                    finally
                    {
                        // The finally block clears the flag even if GetDisPlayList or the
                        // broadcast throws, so one failed call does not block every later
                        // GMenuTest.
                        DetectionFlg = false;
                    }
                }
                else
                {
                    // The busy reply uses err_code 1 with the message "设备检测中" and RequestId
                    // "GMenuTest", so a client can tell it apart from a real list.
                    result = new JsonResult()
                    {
                        err_code = 1,
                        err_msg = "设备检测中",
                        RequestId = "GMenuTest"
                    };
                    // This reply passes the JsonResult as an object rather than a serialized
                    // string, so clients on "revice" receive a different shape here than from the
                    // success path.
                    await StartClient.All.SendAsync("revice", result);
                    // Returning early skips the end log line, so only a call that actually read
                    // the list logs both start and end.
                    return;
                }
                // Written only after a completed read. A thrown exception jumps to the catch block
                // and this line is not logged.
                ConsoleExtend.WriteLine(DateTime.Now.ToString("HH:mm:ss") + "设备拔插结束", true);
            }
            catch (Exception ex)
            {

                // Failures are reported on "revice", the same event as the success reply.
                ThrowError(ex, "revice", "GMenuTest", "");
            }

        }

        /// <summary>
        /// 获取当前所有显示器
        /// </summary>
        /// <returns></returns>
        public async Task GetMonitorName()
        {
            try
            {
                // Writes a debug line to the hub's logger before the display list is read.
                _Logger.LogDebug("GMenuHub\\Start");
                // Reads the same display list that GMenuTest and GMenuDetection broadcast, but
                // replies on the "MonitorName" event instead.
                var result = DisPlayBase.GetDisPlayList();

                // Concatenating the result with a string uses the JsonResult's ToString, not its
                // JSON form.
                ConsoleExtend.WriteLine("获取系统可识别显示器" + result, true);

                result.RequestId = "GetMonitorName";
                // Broadcasts the list to all clients on "MonitorName" with RequestId
                // "GetMonitorName".
                await StartClient.All.SendAsync("MonitorName", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {

                ThrowError(ex, "MonitorName", "GetMonitorName", "");
            }
        }

        /// <summary>
        /// 切换显示器
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public async Task MonitorChange(string name)
        {
            try
            {
                // The display name from the client is passed to DisPlayBase.DisPlayChange
                // unchanged. Any checking of the name happens there.
                var result = DisPlayBase.DisPlayChange(name);
                result.RequestId = "MonitorChange";
                await StartClient.All.SendAsync("MonitorChange", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                // The error context records the requested name, for example "name:DISPLAY2", so a
                // failed switch can be traced to its input.
                ThrowError(ex, "MonitorChange", "MonitorChange", string.Format("name:{0}", name));
            }
        }

        /// <summary>
        /// 获取当前显示器信息
        /// </summary>
        /// <returns></returns>
        public async Task GetMonitor()
        {
            try
            {
                // Reads the currently selected display's information and replies on "Monitor".
                var result = DisPlayBase.GetDisPlayMessage();
                result.RequestId = "GetMonitor";
                await StartClient.All.SendAsync("Monitor", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "Monitor", "GetMonitor", "");
            }
        }

        /// <summary>
        /// 获取支持模式
        /// </summary>
        /// <returns></returns>
        public async Task GetSupport()
        {
            try
            {
                // Reads the modes the current display supports and replies on "Support".
                var result = DisPlayBase.GetSupport();
                result.RequestId = "GetSupport";
                await StartClient.All.SendAsync("Support", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "Support", "GetSupport", "");
            }
        }

        /// <summary>
        /// 获取当前游戏模式
        /// </summary>
        /// <returns></returns>
        public async Task GameMode()
        {
            try
            {
                // Reads the current game mode. SetMonitorGameMode replies on the same "GameMode"
                // event, so clients refresh from either one the same way.
                var result = DisPlayBase.GameMode();
                result.RequestId = "GameMode";
                await StartClient.All.SendAsync("GameMode", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameMode", "GameMode", "");
            }

        }

        /// <summary>
        /// 获取游戏模式数据
        /// </summary>
        /// <returns></returns>
        public async Task GetGameModeData()
        {
            try
            {
                // Reads the full set of game-mode settings. All the picture setters below reply on
                // "GameModeData" with this kind of payload.
                var result = DisPlayBase.GetGameModeData();
                result.RequestId = "GetGameModeData";
                await StartClient.All.SendAsync("GameModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                // Unlike the setters, which report errors on "GameModeData", this getter reports
                // its errors on "GetGameModeData".
                ThrowError(ex, "GetGameModeData", "GetGameModeData", "");
            }
        }
        /// <summary>
        /// 设置游戏模式
        /// </summary>
        /// <param name="gameMode"></param>
        /// <param name="flg"></param>
        /// <returns></returns>
        public async Task SetMonitorGameMode(string gameMode, string flg)
        {
            try
            {
                // flg is turned into a bool by number: "0" gives true and any other number gives
                // false. For example "0" gives true and "1" gives false. HotKeyEnable uses the
                // opposite convention.
                var result = DisPlayBase.SetMonitorGameMode(gameMode, flg.ToInt32() == 0);
                result.RequestId = "SetMonitorGameMode";
                await StartClient.All.SendAsync("GameMode", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                // Only gameMode goes into the error context. The flg value is not recorded.
                ThrowError(ex, "GameMode", "SetMonitorGameMode", string.Format("gameMode:{0}", gameMode));
            }
        }


        /// <summary>
        /// Passes the value to DisPlayBase.SetShadowControl as a string. Parsing and range checks
        /// are left to that method.
        /// </summary>
        public async Task SetShadowControl(string i32Value)
        {
            try
            {
                var result = DisPlayBase.SetShadowControl(i32Value);
                result.RequestId = "SetShadowControl";
                // The picture setters in this group all broadcast on "GameModeData", so one client
                // handler refreshes the game-mode panel after any of them.
                await StartClient.All.SendAsync("GameModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameModeData", "SetShadowControl", string.Format("i32Value:{0}", i32Value));
            }
        }

        /// <summary>
        /// Sets the game color value and follows the same pattern: string in, GameModeData
        /// broadcast out.
        /// </summary>
        public async Task SetGameColor(string i32Value)
        {
            try
            {
                var result = DisPlayBase.SetGameColor(i32Value);
                result.RequestId = "SetGameColor";
                await StartClient.All.SendAsync("GameModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameModeData", "SetGameColor", string.Format("i32Value:{0}", i32Value));
            }
        }

        /// <summary>
        /// Sets luminance. The reply's RequestId "SetLuminance" tells clients which setter produced
        /// this GameModeData update.
        /// </summary>
        public async Task SetLuminance(string i32Value)
        {
            try
            {
                var result = DisPlayBase.SetLuminance(i32Value);
                result.RequestId = "SetLuminance";
                await StartClient.All.SendAsync("GameModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameModeData", "SetLuminance", string.Format("i32Value:{0}", i32Value));
            }
        }

        /// <summary>
        /// Sets contrast, handled exactly like luminance apart from the DisPlayBase call and the
        /// RequestId.
        /// </summary>
        public async Task SetContrast(string i32Value)
        {
            try
            {
                var result = DisPlayBase.SetContrast(i32Value);
                result.RequestId = "SetContrast";
                await StartClient.All.SendAsync("GameModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameModeData", "SetContrast", string.Format("i32Value:{0}", i32Value));
            }
        }

        /// <summary>
        /// Sets the frame counter option. The argument is passed to DisPlayBase.SetFrameCounter
        /// unchanged.
        /// </summary>
        public async Task SetFrameCounter(string frameCounter)
        {
            try
            {
                var result = DisPlayBase.SetFrameCounter(frameCounter);
                result.RequestId = "SetFrameCounter";
                await StartClient.All.SendAsync("GameModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameModeData", "SetFrameCounter", string.Format("frameCounter:{0}", frameCounter));
            }
        }
        /// <summary>
        /// Sets the color template from a string identifier and replies on "GameModeData".
        /// </summary>
        public async Task SetColorTemplate(string colorTemplate)
        {
            
            try
            {
                var result = DisPlayBase.SetColorTemplate(colorTemplate);
                result.RequestId = "SetColorTemplate";
                await StartClient.All.SendAsync("GameModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameModeData", "SetColorTemplate", string.Format("colorTemplate:{0}", colorTemplate));
            }
        }

        /// <summary>
        /// The red, green and blue gain setters are three separate calls. Changing one channel
        /// leaves the other two as DisPlayBase has them.
        /// </summary>
        public async Task SetVideoGainDriveRed(string i32Value)
        {
            try
            {
                var result = DisPlayBase.SetVideoGainDriveRed(i32Value);
                result.RequestId = "SetVideoGainDriveRed";
                await StartClient.All.SendAsync("GameModeData", ConvertExtender.JsonSerialize(result));

            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameModeData", "SetVideoGainDriveRed", string.Format("i32Value:{0}", i32Value));
            }
        }

        /// <summary>
        /// Sets the green channel gain with the same flow as red.
        /// </summary>
        public async Task SetVideoGainDriveGreen(string i32Value)
        {
            try
            {
                var result = DisPlayBase.SetVideoGainDriveGreen(i32Value);

                result.RequestId = "SetVideoGainDriveGreen";
                await StartClient.All.SendAsync("GameModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameModeData", "SetVideoGainDriveGreen", string.Format("i32Value:{0}", i32Value));
            }
        }

        /// <summary>
        /// Sets the blue channel gain with the same flow as red.
        /// </summary>
        public async Task SetVideoGainDriveBlue(string i32Value)
        {
            try
            {
                var result = DisPlayBase.SetVideoGainDriveBlue(i32Value);
                result.RequestId = "SetVideoGainDriveBlue";
                await StartClient.All.SendAsync("GameModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameModeData", "SetVideoGainDriveBlue", string.Format("i32Value:{0}", i32Value));
            }
        }

        /// <summary>
        /// Sets overdrive. Errors are reported on "GameModeData" with the value sent, for example
        /// "overDrive:2".
        /// </summary>
        public async Task SetOverDrive(string overDrive)
        {
            try
            {
                var result = DisPlayBase.SetOverDrive(overDrive);
                result.RequestId = "SetOverDrive";
                await StartClient.All.SendAsync("GameModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameModeData", "SetOverDrive", string.Format("overDrive:{0}", overDrive));
            }
        }

        /// <summary>
        /// Sets gamma from the client's string.
        /// </summary>
        public async Task SetGamma(string gamma)
        {
            
            try
            {
                var result = DisPlayBase.SetGamma(gamma);
                result.RequestId = "SetGamma";
                await StartClient.All.SendAsync("GameModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameModeData", "SetGamma", string.Format("gamma:{0}", gamma));
            }
        }

        /// <summary>
        /// Sets the DCB model option.
        /// </summary>
        public async Task SetDCBModel(string dCBModel)
        {
            try
            {
                var result = DisPlayBase.SetDCBModel(dCBModel);
                result.RequestId = "SetDCBModel";
                await StartClient.All.SendAsync("GameModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameModeData", "SetDCBModel", string.Format("dCBModel:{0}", dCBModel));
            }
        }

        /// <summary>
        /// Passes the client's funFlag to DisPlayBase.SetDialPoint unchanged and replies on
        /// "GameModeData".
        /// </summary>
        public async Task SetDialPoint(string funFlag)
        {
            try
            {
                var result = DisPlayBase.SetDialPoint(funFlag);
                result.RequestId = "SetDialPoint";
                await StartClient.All.SendAsync("GameModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameModeData", "SetDialPoint", string.Format("funFlag:{0}", funFlag));
            }
        }

        /// <summary>
        /// Sets DCR from funFlag, in the same way as SetDialPoint.
        /// </summary>
        public async Task SetDCR(string funFlag)
        {
            try
            {
                var result = DisPlayBase.SetDCR(funFlag);
                result.RequestId = "SetDCR";
                await StartClient.All.SendAsync("GameModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameModeData", "SetDCR", string.Format("funFlag:{0}", funFlag));
            }
        }

        public async Task GetGameSync()
        {
            try
            {
                // Reads the game sync state. GameSyncStart, GameModeStart and GameModeSet all
                // reply on this "GameSync" event too.
                var result = DisPlayBase.GetGameSync();
                result.RequestId = "GetGameSync";
                await StartClient.All.SendAsync("GameSync", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameSync", "GetGameSync", "");
            }
        }

        /// <summary>
        /// 画面同步
        /// </summary>
        /// <param name="flg"></param>
        /// <returns></returns>
        public async Task GameSyncStart(string flg)
        {
            try
            {
                
                // flg is forwarded as a string. Unlike SetMonitorGameMode, it is not converted to
                // a bool in the hub.
                var result = DisPlayBase.GameSyncStart(flg);
                result.RequestId = "GameSyncStart";
                await StartClient.All.SendAsync("GameSync", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameSync", "GameSyncStart", string.Format("flg:{0}", flg));
            }
        }

        public async Task GameModeStart(string sProcessName)
        {

            try
            {
                // The process name is passed to DisPlayBase.GameModeStart as given, and the result
                // goes to all clients on "GameSync".
                var result = DisPlayBase.GameModeStart(sProcessName);
                result.RequestId = "GameModeStart";
                await StartClient.All.SendAsync("GameSync", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameSync", "GameModeStart", string.Format("sProcessName:{0}", sProcessName));
            }
        }

        public async Task GameModeSet(string sProcessName, string gameModel)
        {

            try
            {
                // Links a process name to a game model. The error context records both values, for
                // example "sProcessName:x.exe,gameModelFPS".
                var result = DisPlayBase.GameModeSet(sProcessName, gameModel);
                result.RequestId = "GameModeSet";
                await StartClient.All.SendAsync("GameSync", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GameSync", "GameModeSet", string.Format("sProcessName:{0},gameModel{1}", sProcessName, gameModel));
            }
        }

        public async Task LowBlueModel()
        {
            try
            {
                // Reads the low blue light setting. SetLowBlueModel replies on the same
                // "LowBlueModel" event.
                var result = DisPlayBase.LowBlueModel();
                result.RequestId = "LowBlueModel";
                await StartClient.All.SendAsync("LowBlueModel", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "LowBlueModel", "LowBlueModel", "");
            }
        }

        public async Task SetLowBlueModel(string lowBlueModel)
        {
            try
            {
                // Sets the low blue light mode and broadcasts the new state on "LowBlueModel".
                var result = DisPlayBase.SetLowBlueModel(lowBlueModel);
                result.RequestId = "SetLowBlueModel";
                await StartClient.All.SendAsync("LowBlueModel", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "LowBlueModel", "SetLowBlueModel", string.Format("lowBlueModel:{0}", lowBlueModel));
            }
        }

        public async Task ECOMode()
        {
            try
            {
                // Reads the ECO mode state and replies on "ECOMode".
                var result = DisPlayBase.ECOMode();
                result.RequestId = "ECOMode";
                await StartClient.All.SendAsync("ECOMode", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "ECOMode", "ECOMode", "");
            }
        }

        public async Task SetECOMode(string eCOMode)
        {
            try
            {
                // Sets ECO mode. The background loop in TimerECOModeRun calls
                // DisPlayBase.ECOModeRun every second while SystemOper.IsStart is true.
                var result = DisPlayBase.SetECOMode(eCOMode);
                result.RequestId = "SetECOMode";
                await StartClient.All.SendAsync("ECOMode", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                // Unlike the other setters, the error report here passes no argument text, so the
                // requested eCOMode value is not recorded.
                ThrowError(ex, "ECOMode", "SetECOMode", "");
            }
        }

        public async Task GetECOModeData()
        {
            try
            {
                // Reads the ECO timer data. The timer and schedule setters below all reply on the
                // "GetECOModeData" event.
                var result = DisPlayBase.GetECOModeData();
                result.RequestId = "GetECOModeData";
                await StartClient.All.SendAsync("GetECOModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetECOModeData", "GetECOModeData", "");
            }
        }

        public async Task SetActivationTimer(string flg)
        {
            try
            {
                // Turns the activation timer on or off by passing the client's flg as a string.
                var result = DisPlayBase.SetActivationTimer(flg);
                result.RequestId = "SetActivationTimer";
                await StartClient.All.SendAsync("GetECOModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetECOModeData", "SetActivationTimer", string.Format("flg:{0}", flg));
            }
        }

        public async Task SetStandbyTimer(string time)
        {
            try
            {
                // Sets the standby time from the client's string and broadcasts the updated ECO
                // data.
                var result = DisPlayBase.SetStandbyTimer(time);
                result.RequestId = "SetStandbyTimer";
                await StartClient.All.SendAsync("GetECOModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetECOModeData", "SetStandbyTimer", string.Format("time:{0}", time));
            }
        }

        public async Task SetShutdownTimer(string time)
        {
            try
            {
                // Sets the shutdown time with the same flow as the standby timer.
                var result = DisPlayBase.SetShutdownTimer(time);
                result.RequestId = "SetShutdownTimer";
                await StartClient.All.SendAsync("GetECOModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetECOModeData", "SetShutdownTimer", string.Format("time:{0}", time));
            }
        }

        public async Task SetActivationShutdown(string flg)
        {
          
            try
            {
                // Turns automatic shutdown on or off with flg and replies on "GetECOModeData".
                var result = DisPlayBase.SetActivationShutdown(flg);
                result.RequestId = "SetActivationShutdown";
                await StartClient.All.SendAsync("GetECOModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetECOModeData", "SetActivationShutdown", string.Format("flg:{0}", flg));
            }
        }

        public async Task SetHourMinute(string hourMinute)
        {
            try
            {
                // Passes the hour-and-minute string to DisPlayBase.SetHourMinute as given. Its
                // format is checked there, not in the hub.
                var result = DisPlayBase.SetHourMinute(hourMinute);
                result.RequestId = "SetHourMinute";
                await StartClient.All.SendAsync("GetECOModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetECOModeData", "SetHourMinute", string.Format("hourMinute:{0}", hourMinute));
            }
        }

        public async Task SetDayOfWeeks(string weeks)
        {
            try
            {
                // Passes the chosen weekdays to DisPlayBase.SetDayOfWeeks as one string.
                var result = DisPlayBase.SetDayOfWeeks(weeks);
                result.RequestId = "SetDayOfWeeks";
                await StartClient.All.SendAsync("GetECOModeData", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetECOModeData", "SetDayOfWeeks", string.Format("weeks:{0}", weeks));
            }
        }
        public async Task GetLightFX()
        {
            try
            {
                // Reads the lighting state. All the LED and pattern setters below reply on
                // "GetLightFX".
                var result = DisPlayBase.GetLightFX();
                result.RequestId = "GetLightFX";
                await StartClient.All.SendAsync("GetLightFX", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetLightFX", "GetLightFX", "");
            }
        }

        public async Task SetLEDColor(string lEDColor)
        {
            try
            {
                // Sets the LED color from the client's string and broadcasts the lighting state.
                var result = DisPlayBase.SetLEDColor(lEDColor);
                result.RequestId = "SetLEDColor";
                await StartClient.All.SendAsync("GetLightFX", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetLightFX", "SetLEDColor", string.Format("lEDColor:{0}", lEDColor));
            }
        }

        public async Task SetLightFX(string lightFX)
        {
            
            try
            {
                // Sets the lighting effect. Errors carry the requested value, for example
                // "lightFX:1".
                var result = DisPlayBase.SetLightFX(lightFX);
                result.RequestId = "SetLightFX";
                await StartClient.All.SendAsync("GetLightFX", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetLightFX", "SetLightFX", string.Format("lightFX:{0}", lightFX));
            }
        }

        public async Task SetLEDIntensity(string lEDIntensity)
        {
            try
            {
                // Sets LED intensity with the same flow as the other lighting setters.
                var result = DisPlayBase.SetLEDIntensity(lEDIntensity);
                result.RequestId = "SetLEDIntensity";
                await StartClient.All.SendAsync("GetLightFX", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetLightFX", "SetLEDIntensity", string.Format("lEDIntensity:{0}", lEDIntensity));
            }
        }

        public async Task SetLightFXMode(string lightFXMode)
        {
            try
            {
                // Sets the lighting mode.
                var result = DisPlayBase.SetLightFXMode(lightFXMode);
                result.RequestId = "SetLightFXMode";
                await StartClient.All.SendAsync("GetLightFX", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetLightFX", "SetLightFXMode", string.Format("lightFXMode:{0}", lightFXMode));
            }
        }

        public async Task SetSetPattern(string pattern)
        {
            try
            {
                // Sets the lighting pattern.
                var result = DisPlayBase.SetSetPattern(pattern);
                result.RequestId = "SetSetPattern";
                await StartClient.All.SendAsync("GetLightFX", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetLightFX", "SetSetPattern", string.Format("pattern:{0}", pattern));
            }
        }

        public async Task SetPatternUserDefine(string patternUserDefine)
        {
            try
            {
                // Sets a user-defined pattern. The string is passed to
                // DisPlayBase.SetPatternUserDefine unchanged.
                var result = DisPlayBase.SetPatternUserDefine(patternUserDefine);
                result.RequestId = "SetPatternUserDefine";
                await StartClient.All.SendAsync("GetLightFX", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetLightFX", "SetPatternUserDefine", string.Format("patternUserDefine:{0}", patternUserDefine));
            }
        }

        public async Task GetDisPlay()
        {
            try
            {
                // Reads the general display settings. USB charging, on-screen display,
                // orientation, scaling, mute, volume, source and transparency setters all reply on
                // "GetDisPlay".
                var result = DisPlayBase.GetDisPlay();
                result.RequestId = "GetDisPlay";
                await StartClient.All.SendAsync("GetDisPlay", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDisPlay", "GetDisPlay", "");
            }
        }

        public async Task SetUsbCharing(string funFlag)
        {
            try
            {
                // Forwards the USB charging flag and broadcasts the general display state.
                var result = DisPlayBase.SetUsbCharing(funFlag);
                result.RequestId = "SetUsbCharing";
                await StartClient.All.SendAsync("GetDisPlay", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDisPlay", "SetUsbCharing", string.Format("funFlag:{0}", funFlag));
            }
        }
        public async Task SetScreenDisplaySetting(string sDisplaySetting)
        {
            try
            {
                // Sets the on-screen display setting from the client's string.
                var result = DisPlayBase.SetScreenDisplaySetting(sDisplaySetting);
                result.RequestId = "SetScreenDisplaySetting";
                await StartClient.All.SendAsync("GetDisPlay", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDisPlay", "SetScreenDisplaySetting", string.Format("sDisplaySetting:{0}", sDisplaySetting));
            }
        }
        public async Task SetOrientation(string orientation)
        {
            try
            {
                // Sets screen orientation.
                var result = DisPlayBase.SetOrientation(orientation);
                result.RequestId = "SetOrientation";
                await StartClient.All.SendAsync("GetDisPlay", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDisPlay", "SetOrientation", string.Format("orientation:{0}", orientation));
            }
        }

        public async Task SetImageRatio(string displayScaling)
        {
            try
            {
                // The argument is named displayScaling but is passed to DisPlayBase.SetImageRatio.
                // The error context records it under that name.
                var result = DisPlayBase.SetImageRatio(displayScaling);
                result.RequestId = "SetImageRatio";
                await StartClient.All.SendAsync("GetDisPlay", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDisPlay", "SetImageRatio", string.Format("displayScaling:{0}", displayScaling));
            }
        }

        public async Task SetMute(string muteType)
        {
            try
            {
                // Sets mute using the client's muteType string.
                var result = DisPlayBase.SetMute(muteType);
                result.RequestId = "SetMute";
                await StartClient.All.SendAsync("GetDisPlay", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDisPlay", "SetMute", string.Format("muteType:{0}", muteType));
            }
        }

        public async Task SetVolume(string value)
        {
            try
            {
                // Sets volume. The string is passed unchanged, so any range limit is applied in
                // DisPlayBase.
                var result = DisPlayBase.SetVolume(value);
                result.RequestId = "SetVolume";
                await StartClient.All.SendAsync("GetDisPlay", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDisPlay", "SetVolume", string.Format("value:{0}", value));
            }
        }

        public async Task SetSource(string source)
        {
            try
            {
                // Switches the input source.
                var result = DisPlayBase.SetSource(source);
                result.RequestId = "SetSource";
                await StartClient.All.SendAsync("GetDisPlay", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDisPlay", "SetSource", string.Format("source:{0}", source));
            }
        }

        public async Task SetTransparence(string value)
        {
            try
            {
                // Sets transparency and replies on "GetDisPlay".
                var result = DisPlayBase.SetTransparence(value);
                result.RequestId = "SetTransparence";
                await StartClient.All.SendAsync("GetDisPlay", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetDisPlay", "SetTransparence", string.Format("value:{0}", value));
            }
        }

        public async Task GetHDR()
        {
            try
            {
                var result = DisPlayBase.GetHDR();
                // Logs the full serialized HDR result at debug level before RequestId is set, so
                // the logged JSON does not include "GetHDR" as its RequestId.
                this._Logger.LogDebug("HDR:" + ConvertExtender.JsonSerialize(result));
                result.RequestId = "GetHDR";
                await StartClient.All.SendAsync("GetHDR", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetHDR", "GetHDR", "");
            }
        }

        public async Task SetHDR(string value)
        {
            try
            {
                // A successful SetHDR replies on "GetHDR", but its failures go to the "SetHDR"
                // event, so clients must listen on both.
                var result = DisPlayBase.SetHDR(value);
                result.RequestId = "SetHDR";
                await StartClient.All.SendAsync("GetHDR", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "SetHDR", "SetHDR", string.Format("value:{0}", value));
            }
        }

        public async Task GetVGA()
        {
            try
            {
                // Reads analog VGA settings. The clock, phase, sharpness, position and auto-adjust
                // setters all reply on "GetVGA".
                var result = DisPlayBase.GetVGA();
                result.RequestId = "GetVGA";
                await StartClient.All.SendAsync("GetVGA", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetVGA", "GetVGA", "");
            }
        }

        public async Task SetClock(string value)
        {
            try
            {
                // Sets the VGA clock from the client's string.
                var result = DisPlayBase.SetClock(value);
                result.RequestId = "SetClock";
                await StartClient.All.SendAsync("GetVGA", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetVGA", "SetClock", string.Format("value:{0}", value));
            }
        }

        public async Task SetPhase(string value)
        {
            try
            {
                // Sets the VGA phase.
                var result = DisPlayBase.SetPhase(value);
                result.RequestId = "SetPhase";
                await StartClient.All.SendAsync("GetVGA", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetVGA", "SetPhase", string.Format("value:{0}", value));
            }
        }

        public async Task SetSharpness(string value)
        {
            try
            {
                // Sets sharpness. It replies on "GetVGA" like the VGA-specific setters.
                var result = DisPlayBase.SetSharpness(value);
                result.RequestId = "SetSharpness";
                await StartClient.All.SendAsync("GetVGA", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetVGA", "SetSharpness", string.Format("value:{0}", value));
            }
        }

        public async Task SetHPosition(string value)
        {
            try
            {
                // Sets the horizontal position.
                var result = DisPlayBase.SetHPosition(value);
                result.RequestId = "SetHPosition";
                await StartClient.All.SendAsync("GetVGA", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetVGA", "SetHPosition", string.Format("value:{0}", value));
            }
        }

        public async Task SetVPosition(string value)
        {
          
            try
            {
                // Sets the vertical position.
                var result = DisPlayBase.SetVPosition(value);
                result.RequestId = "SetVPosition";
                await StartClient.All.SendAsync("GetVGA", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetVGA", "SetVPosition", string.Format("value:{0}", value));
            }
        }

        public async Task SetVGAAuto()
        {
            try
            {
                // Runs the VGA auto-adjust, which takes no arguments, so its error report has
                // empty argument text.
                var result = DisPlayBase.SetVGAAuto();
                result.RequestId = "SetVGAAuto";
                await StartClient.All.SendAsync("GetVGA", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetVGA", "SetVGAAuto", "");
            }
        }
        public async Task GetHotKey()
        {
            try
            {
                // Reads the hot key configuration. HotKeyEnable and SetHotKey reply on the same
                // "GetHotKey" event.
                var result = DisPlayBase.GetHotKey();
                result.RequestId = "GetHotKey";
                await StartClient.All.SendAsync("GetHotKey", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetHotKey", "GetHotKey", "");
            }
        }

        public async Task HotKeyEnable(string is_enable)
        {
            try
            {
                // Here "1" means enabled and any other number means disabled, the opposite of
                // SetMonitorGameMode, where "0" gives true.
                var result = DisPlayBase.HotKeyEnable(is_enable.ToInt32() == 1);
                result.RequestId = "HotKeyEnable";
                await StartClient.All.SendAsync("GetHotKey", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetHotKey", "HotKeyEnable", string.Format("is_enable:{0}", is_enable));
            }
        }

        public async Task SetHotKey(string hotKey, string key)
        {
            try
            {
                // Assigns a key to a hot key function. Both values are recorded in the error
                // context, for example "hotKey:1,key:F2".
                var result = DisPlayBase.SetHotKey(hotKey, key);
                result.RequestId = "SetHotKey";
                await StartClient.All.SendAsync("GetHotKey", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                ThrowError(ex, "GetHotKey", "SetHotKey", string.Format("hotKey:{0},key:{1}", hotKey, key));
            }
        }

        /// <summary>
        /// Static, so its value outlives each transient hub instance. nint and IntPtr are the same
        /// type, so IntPtr.Zero sets it to 0.
        /// </summary>
        static nint IntPtrPreForegroundWindowSave = IntPtr.Zero;

        public async Task HotKeyRun(string key)
        {
            try
            {
                // Runs the action bound to the given key through DisPlayBase.HotKeyRun.
                var result = DisPlayBase.HotKeyRun(key);
                result.RequestId = "HotKeyRun";
                // The result goes out on "Refresh" rather than "GetHotKey", so clients can redraw
                // after the hot key changes a setting.
                await StartClient.All.SendAsync("Refresh", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception ex)
            {
                // Errors are reported on "GetHotKey" with no argument text, so the key that failed
                // is not recorded.
                ThrowError(ex, "GetHotKey", "HotKeyRun", "");
            }
        }
    }
}
