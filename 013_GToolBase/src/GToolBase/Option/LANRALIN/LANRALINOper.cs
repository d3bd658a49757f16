/*
 * Reads and writes monitor settings over DDC/CI: game mode and colour, ECO timers, lighting,
 * display geometry, VGA tuning, hot keys and per-process game sync. All of it goes through
 * DDCHelperAttrOper against the shared DeviceLANRALIN_T model held by DDCHelAPIOper. Almost every
 * setter follows the same order: write the value to the monitor attribute, replace base.DeviceData
 * with a clone of the model, then return a read-back JsonResult. Shared state is mostly static:
 * the singleton instance, the GameModes value last applied by the game-sync timer, and the
 * DDCHelAPIOper globals for the current display and DDC/CI support. DisPlayInit fills those
 * globals, and EquipmentDataClear drops the singleton so the next Equipment access builds a new
 * one.
 */
using CSDDCHelperAPILib;
using CSDDCHelperAPILib.VCPCodeCmd;
using CSDDCHelperLib;
using CSDDCHelperLib.Entity;
using CSystemLib.User32;
using CToolClassLib.Sys;
using GMenuBase.Entity;
using GToolBase.Entity.BRISALIO;
using GtoolBase.GTool.Dev;
using GTool.Core;
using GTool.Core.Option.Common.Dev;
using GToolBase.Entity.Common.Profile;
using ILoggerLib;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenas.ClassLib;

namespace GToolBase.Option.LANRALIN
{
    /// <summary>
    /// AOC显示器 驱动类
    /// </summary>
    public class LANRALINOper : CDeviceLANRALIN, Option.Common.Profile.IEqument, IHedSet, IDTS, IDisPlay
    {
        /// <summary>
        /// Last game mode written by TimerGameSync. It is static, so it survives EquipmentDataClear
        /// and a new singleton. TimerGameSync compares it with the model's OP_DC_DisplayApplication
        /// to notice changes made elsewhere.
        /// </summary>
        public static StandardGameModes_E GameModes;
        /// <summary>
        /// Interface names treated as monitors. IsDisPlay matches a device string against these,
        /// and DisPlayIni hands the same list to the DDC helper initialisation.
        /// </summary>
        private readonly List<CSDDCType> cSDDCs = new()
        {
            CSDDCType.iMonitoring,
            CSDDCType.GamingOSD,
            CSDDCType.iManager
        };
                /// <summary>
        /// 游戏切换是否刷新页面
        /// </summary>
        private bool GameChange = true;
        /// <summary>
        /// Time of the last automatic power-off. Shutdown and PowerMode both read and write it, and
        /// ECOModeRun runs them on parallel tasks, so each one's trigger also delays the other.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Time of the last Standby trigger. Standby waits until StandbyTimer minutes have passed
        /// since this value before it can fire again.
        /// </summary>
        private DateTime standbyDate = DateTime.Now;
        /// <summary>
        /// The handler is attached only while SupportEventCount is zero. An instance built after
        /// EquipmentDataClear therefore adds no second handler, and the subscription stays on the
        /// instance that first made it.
        /// </summary>
        public LANRALINOper()
        {
            if (DDCHelAPIOper.SupportEventCount == 0)
            {
                DDCHelAPIOper.SupportEvent += new DDCHelAPIOper.Support(SupportEvent);
            }
        }

        /// <summary>
        /// Backing store for the lazily created singleton. EquipmentDataClear sets it to null to
        /// force a rebuild.
        /// </summary>
        private static LANRALINOper _Equipment { get; set;}
		/// <summary>
		/// Builds the instance on first access, with no locking. Callers share this one object and,
		/// through it, the GameChange flag and the timer dates.
		/// </summary>
		public static LANRALINOper Equipment
        {
            get
            {
                if (_Equipment == null)
                {
                    _Equipment = new LANRALINOper();
                }
                return _Equipment;
            }
        }

        /// <summary>
        /// Resets the DDC/CI support flag and the cached profile dictionary, then drops the
        /// singleton. Until DisPlayIni runs again, DisPlaySupport reports false and GetDisPlayList
        /// returns an empty list.
        /// </summary>
        public override void EquipmentDataClear()
        {
            DDCHelAPIOper.G_bSupportDDCCICommand = false;
            _ProfileDic = null;
            _Equipment = null;
        }
        /// <summary>
        /// Rebuilds the resolution/refresh-rate support list for the current display. The list is
        /// replaced with an empty one first, so a display missing from dicDisplayAndDeviceName, or
        /// an enumeration that throws, leaves it empty or partly filled rather than stale.
        /// </summary>
        public void SupportEvent()
        {
            SupportOper.ResolutionDisplayFrequencySopport = new List<SupportInfo>();
            if (DDCHelperAPI.dicDisplayAndDeviceName.TryGetValue(DDCHelAPIOper.G_CurDisplayName, out var path))
            {
                try
                {
                    // Each setting string returned for the display's device path becomes one
                    // SupportInfo marked as supported.
                    foreach (var item in CWinSysDisplay.getAllDisplaySetting(path))
                    {
                        SupportOper.ResolutionDisplayFrequencySopport.Add(new SupportInfo { Name = item, IsSupport = true });
                    }
                }
                catch (Exception ex)
                {
                    // The failure is written to the console and, when a logger is configured, to
                    // the error log. The exception is not rethrown, so callers never see it.
                    ConsoleExtend.WriteLine("获取curResolutionDisplayFrequency失败" + ex.ToString(), true);
                    if (CILogger.Logger != null)
                    {
                        CILogger.Logger.LogError(CUSBDevice.LOG_TAG, ex.ToString());
                    }
                }
            }
        }

        #region 显示器


        /// <summary>
        /// 判断设备是否有Display接口
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public override bool IsDisPlay(string device)
        {
            // Case-sensitive substring test of each enum name against the device string. For
            // example, a device string containing "GamingOSD" returns true, while one containing
            // only "gamingosd" returns false.
            foreach (var item in cSDDCs)
            {
                if (device.IndexOf(item.ToString()) > -1)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// 显示器初始化
        /// </summary>
        /// <returns></returns>
        public override JsonResult DisPlayIni()
        {
            // The second argument is passed as true to the helper initialisation. The method
            // itself always returns an empty JsonResult, whatever the outcome.
            DDCHelAPIOper.DDCHelAPIIni(cSDDCs, true);
            return new JsonResult();
        }
        /// <summary>
        /// 获取输入设备列表
        /// </summary>
        /// <returns></returns>
        public override JsonResult GetDisPlayList()
        {
            List<MonitorInfo> list = new();
            // Names are listed only when DDC/CI support has been confirmed. Otherwise Tag carries
            // an empty list, not null.
            if (DDCHelAPIOper.G_bSupportDDCCICommand)
            {
                foreach (var item in DDCHelAPIOper.G_aListDisplayName)
                {
                    list.Add(new MonitorInfo
                    {
                        MonitorName = item,
                    });
                }
            }
            return new JsonResult()
            {
                Tag = list
            };
        }
        /// <summary>
        /// 获取显示器状态
        /// </summary>
        /// <returns></returns>
        public override JsonResult GetDisPlayMessage()
        {
            // Packs the status into the generic result fields: err_code holds the current display
            // index, err_msg holds the display name, and Tag holds the EDID info structure.
            JsonResult jsonResult = new()
            {
                err_code = DDCHelAPIOper.G_DisplayIDIndex,
                Tag = DDCHelperAPI.stMonitorEDIDInfo_t,
                err_msg = DDCHelAPIOper.G_CurDisplayName
            };
            return jsonResult;
        }

        /// <summary>
        /// 获取当前显示器名
        /// </summary>
        /// <returns></returns>
        public override JsonResult GetCurDisplayName()
        {
            JsonResult jsonResult = new()
            {
                Tag = DDCHelAPIOper.G_CurDisplayName,
            };
            return jsonResult;
        }

        /// <summary>
        /// 是否支持DDCCI模式
        /// </summary>
        /// <returns></returns>
        public override bool DisPlaySupport()
        {
            return DDCHelAPIOper.G_bSupportDDCCICommand;
        }
        /// <summary>
        /// 重新扫描显示器
        /// </summary>
        /// <returns></returns>
        public override JsonResult Rescan()
        {
            // The current profile is saved only while DDC/CI is active. The flag is then cleared,
            // so the GetDisPlayList call that follows always returns an empty list until
            // initialisation runs again.
            if (DDCHelAPIOper.G_bSupportDDCCICommand)
            {
                ProfileSave(false);
            }
            DDCHelAPIOper.G_bSupportDDCCICommand = false;
            return GetDisPlayList();
        }


        /// <summary>
        /// 获取Gmenu配置
        /// </summary>
        /// <returns></returns>
        public override JsonResult GetSupport()
        {
            

            // The supported-function list is returned as a JSON string inside Tag, not as an
            // object.
            return new JsonResult
            {
                Tag = ConvertExtender.JsonSerialize(DDCHelAPIOper.SupportInfos)
            };
        }
        /// <summary>
        /// 设备变更接口
        /// </summary>
        public override JsonResult DeviceChange(string device)
        {
            // Routes a generic device change to the display switch, which also sets GameChange.
            return DisPlayChange(device);
        }

        /// <summary>
        /// 重新加载显示器
        /// </summary>
        /// <returns></returns>
        public override JsonResult GetConnectDevice()
        {
            // Same list as GetDisPlayList, with err_code set to 2 and a success message so the
            // caller can tell this reload apart from a plain list request.
            JsonResult jsonResult = GetDisPlayList();
            jsonResult.err_code = 2;
            jsonResult.err_msg = "数据加载成功";
            return jsonResult;
        }
        /// <summary>
        /// 显示器切换
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public override JsonResult DisPlayChange(string name)
        {
            // Marks game-mode data as needing a refresh. The next GetGameModeData will wait and
            // re-read from the new display instead of reusing cached values.
            GameChange = true;
            return DDCHelAPIOper.DisPlayChange(name, true);
        }
        #endregion

        #region GameMode
		/// <summary>
        /// 获取DisplayMode
        /// </summary>
        /// <returns></returns>
        public override JsonResult DisPlayGameMode()
        {
            // Returns the cached attribute as stored in the model, without reading the monitor
            // again.
            return DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_DC_DisplayApplication;
        }

        /// <summary>
        /// 获取显示器数据
        /// </summary>
        /// <returns></returns>
        public override JsonResult GetGameModeData()
        {
            // May block for three seconds and re-read every game-mode attribute, but only while
            // GameChange is true.
            GameModeData();
            GameModeInfo gameModeInfo = DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo;

            #region PP屏型号识别
            // Runs the panel-model detection only when "DCBModel" appears in the monitor's
            // supported-function list. Otherwise the DCBModel attribute is flagged with err_code
            // 9.
            if (DDCHelAPIOper.SupportInfos.FindIndex(x => x.Name == StandardGMenuSupportFun_E.DCBModel.ToString()) >= 0)
            {
                List<EnumItem> list = EnumExtender.GetDatas(typeof(DCBModel));
                // Starts from 0, so Value stays 0 when no model attribute reads Enable.
                DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.DCBModel.Value = 0;
                foreach (EnumItem item in list)
                {
                    // Picks the first non-None enum entry whose same-named monitor attribute reads
                    // Enable. Its numeric value becomes DCBModel.Value. For example, if the second
                    // of three models is the first one enabled, Value becomes that entry's value
                    // and the loop stops.
                    if (item.Name.Parse<DCBModel>() != DCBModel.None && DDCHelperAttrOper.GetValue(item.Name).Value.Parse<StandardFunFlag>() == StandardFunFlag.Enable)
                    {
                        DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.DCBModel.Value = list.Find(x => x.Value == item.Value).Value;
                        break;
                    }
                }
                // MaxValue is the largest numeric value in the DCBModel enum, None included, so
                // the UI range covers every model.
                DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.DCBModel.MaxValue = list.Max(x => x.Value);
            }
            else
            {
                ((JsonResult)DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.DCBModel).err_code = 9;
            }
            #endregion

            return new JsonResult
            {
                Tag = gameModeInfo
            };
        }

        /// <summary>
        /// The refresh waits three seconds first, then re-reads the whole GameModeInfo group and
        /// snapshots the model into base.DeviceData. GameChange is not cleared here, so every
        /// GetGameModeData call keeps waiting and refreshing until one of the setters sets it to
        /// false.
        /// </summary>
        private void GameModeData()
        {
           
            if (GameChange)
            {
                Thread.Sleep(1000*3);
                DDCHelperAttrOper.GetValue(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo, false); // 刷新数据
                // The shadow-control step is forced to 10 after each refresh, because the
                // read-back replaces whatever step was there.
                DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.ShadowControl.StepValue = 10;
                base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            }
        }

        /// <summary>
        /// 设置GameMode
        /// </summary>
        public override JsonResult SetMonitorGameMode(string gameMode, bool flg)
        {
            try
            {
                // The input is parsed as an integer and then mapped to the enum. For example, "2"
                // selects the game mode whose underlying value is 2.
                StandardGameModes_E vCP = ConvertExtender.ToInt32(gameMode).Parse<StandardGameModes_E>();
                DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_DC_DisplayApplication, vCP);
            // Setting this to true makes the next GetGameModeData wait and re-read, since
            // switching the display application can change the other game-mode values.
            GameChange = true;
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_DC_DisplayApplication;
            }
            catch (Exception ex)
            {
                ConsoleExtend.WriteLine(ex.ToString(), true);
                if (CILogger.Logger != null)
                {
                    CILogger.Logger.LogError(CUSBDevice.LOG_TAG, ex.ToString());
                }
                // Any failure in parsing or writing is logged and returned as err_code 9, with the
                // exception text in err_msg.
                return new() { err_code = 9, err_msg = ex.ToString() };
            }
        }

        /// <summary>
        /// 设置DCBModel
        /// </summary>
        public override JsonResult SetDCBModel(string dCBModel)
        {

            // The old model comes from the cached attribute. Nothing is written to the monitor
            // when the old and new values are equal, but the snapshot and read-back still happen.
            DCBModel oldVal = DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.DCBModel.Value.Parse<DCBModel>();
            DCBModel newVal = ConvertExtender.ToInt32(dCBModel).Parse<DCBModel>();
            if (oldVal != newVal)
            {
                // Models are stored as separate on/off attributes named after the enum entries.
                // The old one is switched to Disbale before the new one is switched to Enable, so
                // at most one is left enabled. None has no attribute to write.
                if(oldVal != DCBModel.None)
                {
                    DDCHelperAttrOper.SetValue(new AttributeInfo(oldVal.ToString()), ConvertExtender.ToInt32(StandardFunFlag.Disbale));
                }
                if(newVal != DCBModel.None)
                {
                    DDCHelperAttrOper.SetValue(new AttributeInfo(newVal.ToString()), ConvertExtender.ToInt32(StandardFunFlag.Enable));
                }
                // The cached value is set from the raw input number, not from the parsed enum.
                DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.DCBModel.Value = ConvertExtender.ToInt32(dCBModel);
            }
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            // Clearing GameChange before the read-back skips the three-second wait and the full
            // re-read, so the returned data is the cached model plus the DCBModel detection.
            GameChange = false;
            return GetGameModeData();
        }
        /// <summary>
        /// 设置ShadowControl
        /// </summary>
        public override JsonResult SetShadowControl(string i32Value)
        {
            // The shadow control step is reset to 10 after the write, because the write may
            // replace it.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.ShadowControl, ConvertExtender.ToInt32(i32Value));
            DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.ShadowControl.StepValue = 10;
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            GameChange = false;
            return GetGameModeData();
        }
        /// <summary>
        /// 设置GameColor
        /// </summary>
        public override JsonResult SetGameColor(string i32Value)
        {
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.GameColor, ConvertExtender.ToInt32(i32Value));
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            GameChange = false;
            return GetGameModeData();
        }
        /// <summary>
        /// 设置Luminance
        /// </summary>
        public override JsonResult SetLuminance(string i32Value)
        {
            // Luminance goes through KeepValue0_100 rather than a plain integer conversion, unlike
            // contrast and the colour gains.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.OP_10_Luminance, ConvertExtender.KeepValue0_100(i32Value));
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            GameChange = false;
            return GetGameModeData();
        }
        public override JsonResult SetContrast(string i32Value)
        {
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.OP_12_Contrast, ConvertExtender.ToInt32(i32Value));
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            GameChange = false;
            return GetGameModeData();
        }
        /// <summary>
        /// 设置FrameCounter
        /// </summary>
        public override JsonResult SetFrameCounter(string frameCounter)
        {

            // The frame-counter value is passed through as the raw string. Conversion is left to
            // the attribute helper.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.FrameCounter, frameCounter);
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            GameChange = false;
            return GetGameModeData();
        }
        /// <summary>
        /// 设置SetColorTemplate
        /// </summary>
        public override JsonResult SetColorTemplate(string colorTemplate)
        {
            // The colour preset is parsed from the string straight into the preset enum.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.OP_14_SelectColorPreset, colorTemplate.Parse<StandardLANRALINColorTemplate_E>());
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            GameChange = false;
            return GetGameModeData();
        }
        /// <summary>
        /// 设置红色 SetVideoGainDriveRed
        /// </summary>
        public override JsonResult SetVideoGainDriveRed(string i32Value)
        {
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.OP_16_VideoGainDriveRed, ConvertExtender.ToInt32(i32Value));
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            GameChange = false;
            return GetGameModeData();
        }
        /// <summary>
        /// 设置绿色 SetVideoGainDriveGreen
        /// </summary>
        public override JsonResult SetVideoGainDriveGreen(string i32Value)
        {
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.OP_18_VideoGainDriveGreen, ConvertExtender.ToInt32(i32Value));
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            GameChange = false;
            return GetGameModeData();
        }
        /// <summary>
        /// 设置蓝色 SetVideoGainDriveBlue
        /// </summary>
        public override JsonResult SetVideoGainDriveBlue(string i32Value)
        {
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.OP_1A_VideoGainDriveBlue, ConvertExtender.ToInt32(i32Value));
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            GameChange = false;
            return GetGameModeData();
        }
        /// <summary>
        /// 设置响应时间
        /// </summary>
        /// <param name="overDrive"></param>
        /// <returns></returns>
        public override JsonResult SetOverDrive(string overDrive)
        {
            if (CILogger.Logger != null)
            {
                // Logs the OverDrive maximum before every write, but only at debug level and only
                // when a logger exists.
                CILogger.Logger.LogDebug(CUSBDevice.LOG_TAG, "overDrive最大值:" + DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.OverDrive.MaxValue);
            }
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.OverDrive, overDrive.Parse<OverDrive_E>());
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            GameChange = false;
            return GetGameModeData();
        }
        /// <summary>
        /// 设置伽玛值
        /// </summary>
        public override JsonResult SetGamma(string gamma)
        {
            // The gamma input is converted to an integer before being mapped to Gamma_E. The
            // DialPoint and DCR setters convert the same way into StandardFunFlag.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.Gamma, ConvertExtender.ToInt32(gamma).Parse<Gamma_E>());
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            GameChange = false;
            return GetGameModeData();
        }
        /// <summary>
        /// 设置对焦点
        /// </summary>
        /// <param name="funFlag"></param>
        /// <returns></returns>
        public override JsonResult SetDialPoint(string funFlag)
        {
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.DialPoint, ConvertExtender.ToInt32(funFlag).Parse<StandardFunFlag>());
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            GameChange = false;
            return GetGameModeData();
        }
        /// <summary>
        /// 设置动态对比度设置
        /// </summary>
        /// <param name="funFlag"></param>
        /// <returns></returns>
        public override JsonResult SetDCR(string funFlag)
        {
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.DCR, ConvertExtender.ToInt32(funFlag).Parse<StandardFunFlag>());
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            GameChange = false;
            return GetGameModeData();
        }
        #endregion

        #region GameSync
        /// <summary>
        /// Returns the game-sync entries that have a process name. On first use it seeds the
        /// model's GameSyncData from a clone of base.DeviceData. Any exception, for example a
        /// missing list value, yields an empty list rather than an error.
        /// </summary>
        public List<GameSyncInfo> GetSyncData()
        {
            try
            {
                if (DDCHelAPIOper.DeviceLANRALIN_T.GameSyncData == null)
                    DDCHelAPIOper.DeviceLANRALIN_T.GameSyncData = base.DeviceData.GameSyncData.ToCloning();

                // The stored value is an array. It is turned into a list and filtered, so changes
                // to the returned list only take effect once they are written back through
                // SetValue.
                return ConvertExtender.ToList((GameSyncInfo[])DDCHelAPIOper.DeviceLANRALIN_T.GameSyncData.GameSyncList.Value).FindAll(x => !string.IsNullOrEmpty(x.ProccessName)).ToList();
            }
            catch
            {
                return [];
            }
        }

        /// <summary>
        /// 获取GameSync数据
        /// </summary>
        /// <returns></returns>
        public override JsonResult GetGameSync()
        {
            List<GameSyncInfo> list = GetSyncData();
            // Merges every running process into the sync list. The display name is the main window
            // title, or the process name when the process has no titled window.
            Process[] processes = Process.GetProcesses(Environment.MachineName);
            foreach (Process process in processes)
            {
                var appName = process.MainWindowTitle;
                if (string.IsNullOrEmpty(appName))
                    appName = process.ProcessName;

                // Entries are matched on process name. Several instances of the same executable
                // therefore share one entry, whose AppName takes the title of the last instance
                // enumerated.
                int index = list.FindIndex(x => x.ProccessName == process.ProcessName);
                if (index < 0)
                {
                    // A new process is added switched off, with no game mode assigned.
                    list.Add(new GameSyncInfo(false, appName, process.ProcessName, string.Empty));
                    continue;
                }
                list[index].AppName = appName;
            }

            // The merged list is sorted by sApplicationName and written back as the GameSyncList
            // attribute. Entries from earlier runs stay in the list even when their process is no
            // longer running.
            DDCHelAPIOper.DeviceLANRALIN_T.GameSyncData.GameSyncList = DDCHelperAttrOper.SetValue(new AttributeInfo("GameSyncList", list.OrderBy(y => y.sApplicationName).ToArray()));
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return new JsonResult { Tag = DDCHelAPIOper.DeviceLANRALIN_T.GameSyncData };
        }


        /// <summary>
        /// 开关 GameSync
        /// </summary>
        /// <param name="flg"></param>
        /// <returns></returns>
        public override JsonResult GameSyncStart(string flg)
        {
            // The on/off value is passed as the raw string. GameSyncStart() later treats an
            // integer value of 1 as on.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.GameSyncData.GameSyncChgMode, flg);
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return new JsonResult() { Tag = DDCHelAPIOper.DeviceLANRALIN_T.GameSyncData };
        }
        /// <summary>
        /// 开关 GameSync
        /// </summary>
        /// <returns></returns>
        public override bool GameSyncStart()
        {
            // Game sync counts as active only when DDC/CI is supported, the device model exists,
            // and GameSyncChgMode converts to 1.
            return DDCHelAPIOper.G_bSupportDDCCICommand && DDCHelAPIOper.DeviceLANRALIN_T != null && ConvertExtender.ToInt32(DDCHelAPIOper.DeviceLANRALIN_T.GameSyncData.GameSyncChgMode.Value) == 1;
        }
        /// <summary>
        /// 开关GameModeStart
        /// </summary>
        public override JsonResult GameModeStart(string sProcessName)
        {
            // Flips bOpen on the entry whose process name matches. An unknown name changes
            // nothing, but the list is still written back, which drops entries without a process
            // name.
            List<GameSyncInfo> list = GetSyncData();

            int index = list.FindIndex(x => x.ProccessName == sProcessName);
            if (index >= 0)
            {
                list[index].bOpen = !list[index].bOpen;
            }

            DDCHelAPIOper.DeviceLANRALIN_T.GameSyncData.GameSyncList = DDCHelperAttrOper.SetValue(new AttributeInfo("GameSyncList", list.ToArray()));
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return new JsonResult() { Tag = DDCHelAPIOper.DeviceLANRALIN_T.GameSyncData };
        }

        /// <summary>
        /// 修改GameModeStart
        /// </summary>
        public override JsonResult GameModeSet(string sProcessName, string gameModel)
        {
            // Stores the chosen game-mode string on the matching entry. TimerGameSync parses it
            // later, so it must be text that StandardGameModes_E can parse.
            List<GameSyncInfo> list = GetSyncData();
            int index = list.FindIndex(x => x.ProccessName == sProcessName);
            if (index >= 0)
            {
                list[index].sApplicationUseMode = gameModel;
            }
            DDCHelAPIOper.DeviceLANRALIN_T.GameSyncData.GameSyncList = DDCHelperAttrOper.SetValue(new AttributeInfo("GameSyncList", list.ToArray()));
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return new JsonResult() { Tag = DDCHelAPIOper.DeviceLANRALIN_T.GameSyncData };
        }
        /// <summary>
        /// 每3秒检查游戏是否需要切换
        /// </summary>
        /// <returns></returns>
        public override JsonResult TimerGameSync(string sProcessName)
        {
            // Picks the first entry that is switched on, has a game mode and matches the given
            // process. When one is found, that mode becomes GameModes and is written to the
            // monitor.
            GameSyncInfo item = GetSyncData().Find(x => x.bOpen && !string.IsNullOrEmpty(x.sApplicationUseMode) && x.ProccessName == sProcessName);

            if (item != null)
            {
                GameModes = item.sApplicationUseMode.Parse<StandardGameModes_E>();
                return DDCHelperAttrOper.SetValue(new AttributeInfo("OP_DC_DisplayApplication", GameModes));
            }

            // GameMode设置的是不需要检测定时器的值
            if (DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_DC_DisplayApplication.Value != null && GameModes != DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_DC_DisplayApplication.Value.ToString().Parse<StandardGameModes_E>())
            {
                GameModes = DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_DC_DisplayApplication.Value.ToString().Parse<StandardGameModes_E>();
                return DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_DC_DisplayApplication);
            }

            // Null means nothing was changed on this tick, so callers must check for it.
            return null;
        }

#endregion

        #region ECO

        /// <summary>
        /// 低蓝模式等级查询
        /// </summary>
        /// <returns></returns>
        public override JsonResult LowBlueModel()
        {
            // Returns the cached attribute without reading the monitor again, as ECOMode and
            // GetECOModeData also do.
            return DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo.LowBlueMode;
        }
        /// <summary>
        /// 低蓝模式等级设定
        /// </summary>
        /// <param name="lowBlueModel"></param>
        /// <returns></returns>
        public override JsonResult SetLowBlueModel(string lowBlueModel)
        {
            // The low-blue level is parsed from the string into the LowBlueMode enum. The
            // read-back is the same cached attribute object.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo.LowBlueMode, lowBlueModel.Parse<LowBlueMode>());
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo.LowBlueMode;
        }
        /// <summary>
        /// ECO模式查询
        /// </summary>
        /// <returns></returns>
        public override JsonResult ECOMode()
        {
            return DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo.ECOMode;
        }

        /// <summary>
        /// ECO模式设定
        /// </summary>
        public override JsonResult SetECOMode(string eCOMode)
        {
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo.ECOMode, eCOMode.Parse<ECOMode>());
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo.ECOMode;
        }
        /// <summary>
        /// 获取EcoMode相关的值
        /// </summary>
        /// <returns></returns>
        public override JsonResult GetECOModeData()
        {
            return new() { Tag = DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo };
        }
        /// <summary>
        /// 倒计时开关
        /// </summary>
        /// <param name="flg"></param>
        /// <returns></returns>
        public override JsonResult SetActivationTimer(string flg)
        {
            // This value is the switch EnergySaving checks. Only an integer value of 1 enables the
            // idle-based shutdown and standby checks.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo.ActivationTimer, flg);
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return new() { Tag = DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo };
        }
        /// <summary>
        /// 待机倒计时
        /// </summary>
        public override JsonResult SetStandbyTimer(string time)
        {
            // Minutes of user inactivity before Standby fires. Zero or less disables it.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo.StandbyTimer, time);
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return new() { Tag = DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo };
        }
        /// <summary>
        /// 关机倒计时
        /// </summary>
        public override JsonResult SetShutdownTimer(string time)
        {
            // Minutes of user inactivity before Shutdown sends the power-mode command. Zero or
            // less disables it.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo.ShutdownTimer, time);
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return new() { Tag = DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo };
        }
        /// <summary>
        /// 关机计划开关
        /// </summary>
        public override JsonResult SetActivationShutdown(string flg)
        {
            // This value gates the weekly schedule in PowerMode. Only an integer value of 1
            // enables it.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo.ActivationShutdown, flg);
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return new() { Tag = DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo };
        }
        /// <summary>
        /// 时间设置
        /// </summary>
        public override JsonResult SetHourMinute(string hourMinute)
        {
            // Stored as an HHmm-style value. PowerMode compares it as an integer against the
            // current time, so "0930" matches at 930.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo.HourMinute, hourMinute);
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return new() { Tag = DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo };
        }
        /// <summary>
        ///  星期
        /// </summary>
        public override JsonResult SetDayOfWeeks(string weeks)
        {
            // A string of day digits. PowerMode tests whether it contains the current DayOfWeek
            // number, with Sunday as 0, so "135" means Monday, Wednesday and Friday.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo.DayOfWeeks,weeks);
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return new() { Tag = DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo };
        }
        /// <summary>
        /// 运行
        /// </summary>
        public override JsonResult ECOModeRun()
        {
            // Meant to be called repeatedly. It does nothing unless DDC/CI is active and the model
            // exists, and then runs the scheduled check and the idle check in parallel, waiting
            // for both to finish.
            try
            {
                if (DDCHelAPIOper.G_bSupportDDCCICommand && DDCHelAPIOper.DeviceLANRALIN_T != null)
                {
                    // Both tasks read the same ECOModeInfo object, so a setting changed during a
                    // run can be seen by one task and not the other.
                    ECOModeInfo ECOModeData = DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo;
                    Task.WaitAll(new List<Task>
                    {
                        Task.Run(() =>
                        {
                            PowerMode(ECOModeData);
                        }),
                        Task.Run(() => {
                            EnergySaving(ECOModeData);
                        })
                    }.ToArray());
                }
                return new JsonResult();
            }
            catch (Exception ex)
            {
                ConsoleExtend.WriteLine(ex.ToString(), true);
                if (CILogger.Logger != null)
                {
                    CILogger.Logger.LogError(CUSBDevice.LOG_TAG, ex.ToString());
                }
                // An exception from either task is reported as err_code 9 with the exception text.
                return new() { err_code = 9, err_msg = ex.ToString() };
            }
        }
        /// <summary>
        /// Both idle checks run only when ActivationTimer converts to 1. Shutdown is evaluated
        /// before Standby on the same thread.
        /// </summary>
        public void EnergySaving(ECOModeInfo eCOModeData)
        {                        
            if (ConvertExtender.ToInt32(eCOModeData.ActivationTimer.Value) == 1)
            {
                Shutdown(eCOModeData);
                Standby(eCOModeData);
            }
        }

        public void Shutdown(ECOModeInfo eCOModeData)
        {
            try
            {
                // Fires at most once per ShutdownTimer minutes after the last trigger, and only
                // after that many minutes without input. For example, with 10 minutes the idle
                // value must reach 600000, and the next trigger cannot come until 10 minutes after
                // this one.
                if (DateTime.Now.AddMinutes(-ConvertExtender.ToInt32(eCOModeData.ShutdownTimer.Value)) > date)
                {
                    long time = CWinSysWithoutOperate.GetLastInputTime();
                    if (ConvertExtender.ToInt32(eCOModeData.ShutdownTimer.Value) > 0 && time >= ConvertExtender.ToInt32(eCOModeData.ShutdownTimer.Value) * 60 * 1000)
                    {
                        // The date is recorded before the command is sent, so a failing write
                        // still holds off the next attempt for the full interval.
                        date = DateTime.Now;
                        // 关闭屏幕电源
                        DDCHelperAttrOper.SetValue(new AttributeInfo(StandardeVCPOpCode_E.OP_D6_PowerMode.ToString(), ConvertExtender.ToInt32(StandardPowerMode_E.Standby5)));

                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are written to the console only, not to the logger.
                ConsoleExtend.WriteLine(ex.ToString(), true);
            }
        }
        /// <summary>
        /// Same timing rule as Shutdown but with StandbyTimer and its own standbyDate. Instead of a
        /// monitor command it calls fnDisplayState on the foreground window.
        /// </summary>
        public void Standby(ECOModeInfo eCOModeData)
        {
            try
            {
                // 待机倒计时
                if (DateTime.Now.AddMinutes(-ConvertExtender.ToInt32(eCOModeData.StandbyTimer.Value)) > standbyDate)
                {
                    long time = CWinSysWithoutOperate.GetLastInputTime();
                    if (ConvertExtender.ToInt32(eCOModeData.StandbyTimer.Value) > 0 && time >= ConvertExtender.ToInt32(eCOModeData.StandbyTimer.Value) * 60 * 1000)
                    {
                        standbyDate = DateTime.Now;
                        // 关闭屏幕电源
                        CSendMessage.fnDisplayState(CWinSysGetWnd.GetForegroundWindow(), true);
                    }
                }
            }
            catch (Exception ex)
            {
                ConsoleExtend.WriteLine(ex.ToString(), true);
            }
        }

        /// <summary>
        /// Calls the same display-state function as Standby right away, with no timer checks.
        /// </summary>
        public override JsonResult Test()
        {
            CSendMessage.fnDisplayState(CWinSysGetWnd.GetForegroundWindow(), true);
            return new();
        }
        /// <summary>
        /// Weekly scheduled power-off. When the schedule is on, today's day digit is listed, a time
        /// is set and the hold-off in date has passed, it sends the Standby5 power mode once the
        /// current HHmm equals HourMinute.
        /// </summary>
        public void PowerMode(ECOModeInfo eCOModeData)
        {
            try
            {
                // The switch is read from the live model, while the day and time come from the
                // passed snapshot. Both point to the same ECOModeInfo when called from ECOModeRun.
                if (ConvertExtender.ToInt32(DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo.ActivationShutdown.Value) == 1 && eCOModeData.DayOfWeeks.Value != null)
                {
                    if (eCOModeData.DayOfWeeks.Value.ToString().Contains(DateTime.Now.DayOfWeek.GetHashCode().ToString()) && eCOModeData.HourMinute.Value != null && DateTime.Now > date)
                    {
                        if (ConvertExtender.ToInt32(DateTime.Now.ToString("HHmm")) == ConvertExtender.ToInt32(eCOModeData.HourMinute.Value))
                        {
                            // Pushing date one minute ahead stops repeats within the matching
                            // minute. Because Shutdown shares date, it also delays the idle check.
                            date = DateTime.Now.AddMinutes(1);
                            DDCHelperAttrOper.SetValue(new AttributeInfo(StandardeVCPOpCode_E.OP_D6_PowerMode.ToString(), ConvertExtender.ToInt32(StandardPowerMode_E.Standby5)));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ConsoleExtend.WriteLine(ex.ToString(), true);
                if (CILogger.Logger != null)
                {
                    CILogger.Logger.LogError(CUSBDevice.LOG_TAG, "PowerMode" + ex.ToString());
                }
            }

        }

        #endregion

        #region LightFX

        /// <summary>
        /// LightFX
        /// </summary>
        /// <returns></returns>
        public override JsonResult GetLightFX()
        {
            // Rebuilds the mode list from the LightFXMode maximum on every read, so the list
            // follows the monitor's reported range.
            DDCHelAPIOper.DeviceLANRALIN_T.LightFXInfo.LightFXModeList.Value = SupportOper.GetLightFXMode(ConvertExtender.ToInt32(DDCHelAPIOper.DeviceLANRALIN_T.LightFXInfo.LightFXMode.MaxValue));
            var data = DDCHelAPIOper.DeviceLANRALIN_T.LightFXInfo;
            return new JsonResult()
            {
                Tag = data
            };
        }

        /// <summary>
        /// LEDColor
        /// </summary>
        /// <param name="lEDColor"></param>
        /// <returns></returns>
        public override JsonResult SetLEDColor(string lEDColor)
        {
            // The LED colour is parsed into LEDColor_E, and the returned data comes from
            // GetLightFX, which rebuilds the mode list.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.LightFXInfo.LEDColor, lEDColor.Parse<LEDColor_E>());
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return GetLightFX();
        }
        /// <summary>
        /// GetLightFX
        /// </summary>
        /// <param name="lightFX"></param>
        /// <returns></returns>
        public override JsonResult SetLightFX(string lightFX)
        {
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.LightFXInfo.LightFX, lightFX.Parse<LightFX_E>());
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return GetLightFX();
        }
        /// <summary>
        /// LEDIntensity
        /// </summary>
        /// <param name="lEDIntensity"></param>
        /// <returns></returns>
        public override JsonResult SetLEDIntensity(string lEDIntensity)
        {
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.LightFXInfo.LEDIntensity, lEDIntensity.Parse<LEDIntensity>());
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return GetLightFX();
        }
        /// <summary>
        /// LightFXMode
        /// </summary>
        /// <param name="lightFXMode"></param>
        /// <returns></returns>
        public override JsonResult SetLightFXMode(string lightFXMode)
        {
            // The requested mode is mapped through GetLightFXMode using the same maximum as the
            // list, so the value written matches an entry GetLightFX offers.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.LightFXInfo.LightFXMode,
                SupportOper.GetLightFXMode(ConvertExtender.ToInt32(DDCHelAPIOper.DeviceLANRALIN_T.LightFXInfo.LightFXMode.MaxValue), lightFXMode));

            // The whole LightFXInfo group is re-read after the mode change, because a mode can
            // change the pattern and other lighting values.
            DDCHelperAttrOper.GetValue(DDCHelAPIOper.DeviceLANRALIN_T.LightFXInfo, false);
            // The pattern is compared by hash code, so a value stored as an int and one stored as
            // the enum both match UserDefine.
            if (DDCHelAPIOper.DeviceLANRALIN_T.LightFXInfo.Pattern.Value.GetHashCode().Equals(Pattern_E.UserDefine.GetHashCode()))
            {
                List<AttributeInfo> vCPList = new();
                // For the user-defined pattern, each PatternUserDefine_E entry name is read as its
                // own attribute and collected into one composite attribute.
                foreach (EnumItem item in EnumExtender.GetDatas(typeof(PatternUserDefine_E)))
                {
                    vCPList.Add(DDCHelperAttrOper.GetValue(item.Name));
                }
                DDCHelAPIOper.DeviceLANRALIN_T.LightFXInfo.PatternUserDefine = new AttributeInfo("PatternUserDefine", vCPList);
            }
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return GetLightFX();
        }
        /// <summary>
        /// SetPattern
        /// </summary>
        public override JsonResult SetSetPattern(string pattern)
        {
            Pattern_E vCP = pattern.Parse<Pattern_E>();
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.LightFXInfo.Pattern, vCP);
            // The user-defined values are loaded only when switching to UserDefine. Other patterns
            // keep whatever PatternUserDefine held before.
            if (vCP == Pattern_E.UserDefine)
            {
                List<AttributeInfo> vCPList = new();
                foreach (EnumItem item in EnumExtender.GetDatas(typeof(PatternUserDefine_E)))
                {
                    vCPList.Add(DDCHelperAttrOper.GetValue(item.Name));
                }

                DDCHelAPIOper.DeviceLANRALIN_T.LightFXInfo.PatternUserDefine = new AttributeInfo("PatternUserDefine", vCPList);
            }
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return GetLightFX();
        }
        /// <summary>
        /// PatternUserDefine
        /// </summary>
        /// <returns></returns>
        public override JsonResult SetPatternUserDefine(string patternUserDefine)
        {
            // Expects a JSON array of name/value items. Each one is written as the attribute with
            // that name, and the attributes returned by SetValue are collected into the composite
            // PatternUserDefine.
            List<EnumItem> value = ConvertExtender.JsonDeserialize<List<EnumItem>>(patternUserDefine);
            List<AttributeInfo> vCPList = new();
            foreach (var item in value)
            {
                vCPList.Add(DDCHelperAttrOper.SetValue(new AttributeInfo(item.Name, item.Value)));
            }
            DDCHelAPIOper.DeviceLANRALIN_T.LightFXInfo.PatternUserDefine = new AttributeInfo("PatternUserDefine", vCPList);
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return GetLightFX();
        }


		#endregion

		#region 亮度、对比度、色彩设置

		/// <summary>
		/// 获取显示器数据
		/// </summary>
		/// <returns></returns>
		public override JsonResult GetDisPlay()
        {
            // Shows the DDC/CI state as "YES" or "NO". data.DisPlay is the model's DisPlayInfo
            // object, so the updates below also change the cached model.
            DisPlayData data = new()
            {
                DisPlay = DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo,
                MonitorEDID = DDCHelperAPI.stMonitorEDIDInfo_t,
                DDCCI = DDCHelAPIOper.G_bSupportDDCCICommand ? "YES" : "NO",
            };
            if (DDCHelperAPI.dicDisplayAndDeviceName.TryGetValue(DDCHelAPIOper.G_CurDisplayName, out string path))
            {
                // A null settings list from Windows is replaced with an empty array, so the list
                // attribute is never null.
                data.DisPlay.curResolutionDisplayList = DDCHelperAttrOper.SetValue(new AttributeInfo("curResolutionDisplayList", CWinSysDisplay.getAllDisplaySetting(path) ?? []));
                // Fills the shared static current-setting object by reference, then copies its
                // frequency and orientation into the model.
                CWinSysDisplay.getCurDisplaySetting(ref CWinSysDisplay.CCurDisplaySetting_c, path);
                DDCHelperAttrOper.SetValue(data.DisPlay.curResolutionDisplayFrequency, CWinSysDisplay.CCurDisplaySetting_c.curResolutionDisplayFrequency);
                DDCHelperAttrOper.SetValue(data.DisPlay.curOrientation, CWinSysDisplay.CCurDisplaySetting_c.curOrientation);
            }

            JsonResult jsonResult = new() { Tag = data };
            return jsonResult;
        }
        /// <summary>
        /// USBCharing
        /// </summary>
        public override JsonResult SetUsbCharing(string funFlag)
        {
            // The USB charging flag is parsed into StandardFunFlag, and the result is the full
            // GetDisPlay data.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.USBCharging, funFlag.Parse<StandardFunFlag>());
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return GetDisPlay();
        }
        /// <summary>
        /// 分辨率 刷新率 设置
        /// </summary>
        /// <param name="sDisplaySetting"></param>
        /// <returns></returns>
        public override JsonResult SetScreenDisplaySetting(string sDisplaySetting)
        {
            
            // The display mode is changed through Windows first. The model is updated only if that
            // call does not throw.
            if (DDCHelperAPI.dicDisplayAndDeviceName.TryGetValue(DDCHelAPIOper.G_CurDisplayName, out string path))
            {
                try
                {
                    CWinSysDisplay.ChangeScreenDisplaySetting(sDisplaySetting, path);
                    DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.curResolutionDisplayFrequency, sDisplaySetting);
                    base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
                    return GetDisPlay();
                }
                catch (Exception ex)
                {
                    ConsoleExtend.WriteLine(ex.ToString(), true);
                    if (CILogger.Logger != null)
                    {
                        CILogger.Logger.LogError(CUSBDevice.LOG_TAG, ex.ToString());
                    }
                    return new() { err_code = 9, err_msg = ex.ToString() };
                }
            }

            // Returned when the current display name has no device path in
            // dicDisplayAndDeviceName, in which case nothing is changed.
            return new() { err_code = 9, err_msg = "dicDisplayAndDeviceName.TryGetValue = fail" };
        }

        /// <summary>
        /// curOrientation
        /// </summary>
        /// <param name="orientation"></param>
        /// <returns></returns>
        public override JsonResult SetOrientation(string orientation)
        {

            if (DDCHelperAPI.dicDisplayAndDeviceName.TryGetValue(DDCHelAPIOper.G_CurDisplayName, out string path))
            {
                try
                {
                    // The parsed enum is turned into its text form, and that text is both sent to
                    // Windows and stored in the model.
                    orientation = orientation.Parse<Orientation>().GetText();
                    CWinSysDisplay.setOrientation(orientation, path);
                    DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.curOrientation, orientation);
                    base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
                    return GetDisPlay();
                }
                catch (Exception ex)
                {
                    ConsoleExtend.WriteLine(ex.ToString(), true);
                    if (CILogger.Logger != null)
                    {
                        CILogger.Logger.LogError(CUSBDevice.LOG_TAG, ex.ToString());
                    }
                    return new() { err_code = 9, err_msg = ex.ToString() };
                }
            }
            return new() { err_code = 9, err_msg = "dicDisplayAndDeviceName.TryGetValue = fail" };
        }


        /// <summary>
        /// ImageRatio 分辨率显示比例设置
        /// </summary>
        public override JsonResult SetImageRatio(string displayScaling)
        {
            // The scaling enum is stored as its numeric value via GetHashCode.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_86_DisplayScaling, displayScaling.Parse<StandardDisplayScaling_E>().GetHashCode());
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return GetDisPlay();
        }

        /// <summary>
        /// Mute 是否静音 声音设置
        /// </summary>
        public override JsonResult SetMute(string muteType)
        {
            // After the mute write, the volume attribute is read again, because the monitor may
            // change one when the other changes. SetVolume does the reverse.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_8D_AudioMute, muteType.Parse<StandardMuteType>());
            // 静音和音量有关系
            DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_62_AudioSpeakerVolume = DDCHelperAttrOper.GetValue(DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_62_AudioSpeakerVolume);
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return GetDisPlay();
        }

        /// <summary>
        /// Volume 音量设置
        /// </summary>
        public override JsonResult SetVolume(string value)
        {
            // Volume goes through KeepValue0_100, and then the mute state is re-read.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_62_AudioSpeakerVolume, ConvertExtender.KeepValue0_100(value));
            // 静音和音量有关系
            DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_8D_AudioMute = DDCHelperAttrOper.GetValue(DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_8D_AudioMute);
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return GetDisPlay();
        }
        /// <summary>
        /// 设置Source
        /// </summary>
        public override JsonResult SetSource(string source)
        {
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_60_InputSource, source.Parse<StandardSource_E>());
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return GetDisPlay();
        }
        /// <summary>
        /// 透明度
        /// GMenu[Transparence 透明度]设置
        /// 的值小于等于“GMenu[GMenuTransparency透明度]
        /// 最大值”且大于“GMenu[GMenuTransparency透明度最小值]
        /// ”，但Win10设置界面与“GMenu[GMenuTransparency透明度]”不同步。
        /// </summary>
        public override JsonResult SetTransparence(string value)
        {
            // Transparency goes through KeepValue0_100 before it is written.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.Transparence, ConvertExtender.KeepValue0_100(value));
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return GetDisPlay();
        }


        /// <summary>
        /// 获取HDR数据
        /// </summary>
        /// <returns></returns>
        public override JsonResult GetHDR()
        {
            // Returns the cached HDR attribute. Its MaxValue decides which enum SetHDR uses.
            return DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.HDRMode;
        }
        /// <summary>
        /// 设置HDR最大值
        /// </summary>
        /// <param name="value"></param>
        public override JsonResult SetHDR(string value)
        {
            // The HDR enum is chosen from the attribute's reported maximum: 3 uses
            // StandardHDRMode_E, 4 uses StandardHDR_E, and any other value uses StandardHDR_O.
            switch (DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.HDRMode.MaxValue)
            {
                case 3:
                    DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.HDRMode, ConvertExtender.ToInt32(value).Parse<StandardHDRMode_E>());
                    break;
                case 4:
                    DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.HDRMode, ConvertExtender.ToInt32(value).Parse<StandardHDR_E>());
                    break;
                default:
                    DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.HDRMode, ConvertExtender.ToInt32(value).Parse<StandardHDR_O>());
                    break;
            }
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();

            return DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.HDRMode;
        }

        /// <summary>
        /// 获取VGA
        /// </summary>
        /// <returns></returns>
        public override JsonResult GetVGA()
        {
            return new() { Tag = DDCHelAPIOper.DeviceLANRALIN_T.VGAInfo };
        }
        /// <summary>
        /// SetClock
        /// </summary>
        public override JsonResult SetClock(string value)
        {
            // Clock, phase, sharpness and both position setters each pass their value through
            // KeepValue0_100 and return the whole VGAInfo group.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.VGAInfo.OP_0E_Clock, ConvertExtender.KeepValue0_100(value));
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return new() { Tag = DDCHelAPIOper.DeviceLANRALIN_T.VGAInfo };
        }
        /// <summary>
        /// SetPhase
        /// </summary>
        public override JsonResult SetPhase(string value)
        {
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.VGAInfo.OP_3E_ClockPhase, ConvertExtender.KeepValue0_100(value));
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return new() { Tag = DDCHelAPIOper.DeviceLANRALIN_T.VGAInfo };
        }
        /// <summary>
        /// SetSharpness
        /// </summary>
        public override JsonResult SetSharpness(string value)
        {
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.VGAInfo.OP_87_Sharpness, ConvertExtender.KeepValue0_100(value));
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return new() { Tag = DDCHelAPIOper.DeviceLANRALIN_T.VGAInfo };
        }
        /// <summary>
        /// HPosition
        /// </summary>
        public override JsonResult SetHPosition(string value)
        {
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.VGAInfo.OP_20_HorizontalPositionPhase, ConvertExtender.KeepValue0_100(value));
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return new() { Tag = DDCHelAPIOper.DeviceLANRALIN_T.VGAInfo };
        }
        /// <summary>
        /// VPosition
        /// </summary>
        public override JsonResult SetVPosition(string value)
        {
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.VGAInfo.OP_30_VerticalPositionPhase, ConvertExtender.KeepValue0_100(value));
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return new() { Tag = DDCHelAPIOper.DeviceLANRALIN_T.VGAInfo };
        }
        /// <summary>
        /// SetVGAAuto
        /// </summary>
        public override JsonResult SetVGAAuto()
        {
            // 无app支持
            AttributeInfo attributeInfo = new(StandardeVCPOpCode_E.OP_1E_AutoSetup, 1);
            // 数据刷新
            DDCHelperAttrOper.GetValue(DDCHelAPIOper.DeviceLANRALIN_T.VGAInfo, false);
            // Snapshots the model after the VGA group has been re-read from the monitor.
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return new() { Tag = DDCHelAPIOper.DeviceLANRALIN_T.VGAInfo };
        }

		#endregion

		#region Gmenu热键相关
		/// <summary>
		/// 热键获取
		/// </summary>
		/// <returns></returns>
		public override JsonResult GetHotKey()
        {
            // Normalises an opcode name stored with a trailing space, so the UI gets "VolumeUp".
            if("VolumeUp ".Equals(DDCHelAPIOper.DeviceLANRALIN_T.HotKeyInfo.VolumeUp.EVCPOpCode))
            {
                DDCHelAPIOper.DeviceLANRALIN_T.HotKeyInfo.VolumeUp.EVCPOpCode = "VolumeUp";
            }
            return new JsonResult()
            {
                Tag = DDCHelAPIOper.DeviceLANRALIN_T.HotKeyInfo
            };
        }
        /// <summary>
        /// 关闭或者开启
        /// </summary>
        /// <param name="is_enable"></param>
        /// <returns></returns>
        public override JsonResult HotKeyEnable(bool is_enable)
        {
            // The bool is stored directly. HotKeyRun casts this value back to bool before doing
            // anything.
            DDCHelperAttrOper.SetValue(DDCHelAPIOper.DeviceLANRALIN_T.HotKeyInfo.HotKeyOn, is_enable);
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return GetHotKey();
        }

       

        /// <summary>
        /// 热键设置
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public override JsonResult SetHotKey(string hotKey, string key)
        {
            // Only the key binding stored in the model is replaced. An unknown hot-key type
            // changes nothing, but the snapshot and read-back still happen.
            switch (hotKey.Parse<HotKeyType>())
            {
                case HotKeyType.GameModelUp:
                    DDCHelAPIOper.DeviceLANRALIN_T.HotKeyInfo.GameModelUp.Value = new HotKeyDetail(HotKeyType.GameModelUp, key);
                    break;
                case HotKeyType.GameModelDown:
                    DDCHelAPIOper.DeviceLANRALIN_T.HotKeyInfo.GameModelDown.Value = new HotKeyDetail(HotKeyType.GameModelDown, key);
                    break;
                case HotKeyType.LuminanceUp:
                    DDCHelAPIOper.DeviceLANRALIN_T.HotKeyInfo.LuminanceUp.Value = new HotKeyDetail(HotKeyType.LuminanceUp, key);
                    break;
                case HotKeyType.LuminanceDown:
                    DDCHelAPIOper.DeviceLANRALIN_T.HotKeyInfo.LuminanceDown.Value = new HotKeyDetail(HotKeyType.LuminanceDown, key);
                    break;
                case HotKeyType.ShadowUp:
                    DDCHelAPIOper.DeviceLANRALIN_T.HotKeyInfo.ShadowUp.Value = new HotKeyDetail(HotKeyType.ShadowUp, key);
                    break;
                case HotKeyType.ShadowDown:
                    DDCHelAPIOper.DeviceLANRALIN_T.HotKeyInfo.ShadowDown.Value = new HotKeyDetail(HotKeyType.ShadowDown, key);
                    break;
                case HotKeyType.VolumeUp:
                    DDCHelAPIOper.DeviceLANRALIN_T.HotKeyInfo.VolumeUp.Value = new HotKeyDetail(HotKeyType.VolumeUp, key);
                    break;
                case HotKeyType.VolumeDown:
                    DDCHelAPIOper.DeviceLANRALIN_T.HotKeyInfo.VolumeDown.Value = new HotKeyDetail(HotKeyType.VolumeDown, key);
                    break;
                default:
                    break;
            }
            base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
            return GetHotKey();
        }
        /// <summary>
        /// 热键操作方法
        /// </summary>
        /// <returns></returns>
        public override JsonResult HotKeyRun(string keyValue)
        {
            // Runs every action bound to the given key value, not just the first match. When one
            // key is bound to several actions, all of them run and the result of the last one is
            // returned.
            JsonResult json = new();
            HotKeyInfo hotKeyData = DDCHelAPIOper.DeviceLANRALIN_T.HotKeyInfo;
            // With hot keys switched off, nothing runs and an empty result is returned without a
            // snapshot.
            if ((bool)hotKeyData.HotKeyOn.Value)
            {
                if (((HotKeyDetail)hotKeyData.GameModelUp.Value).HotKeyValue == keyValue)
                {//判断热键对应的值，然后做对应的操作 
                    // GameModelUp calls GameMode(false), which moves to a lower enum value, and
                    // GameModelDown calls GameMode(true), which moves to a higher one.
                    json = GameMode(false);
                }
                if (((HotKeyDetail)hotKeyData.GameModelDown.Value).HotKeyValue == keyValue)
                {//判断热键对应的值，然后做对应的操作 
                    json = GameMode(true);
                }
                if (((HotKeyDetail)hotKeyData.LuminanceUp.Value).HotKeyValue == keyValue)
                {//判断热键对应的值，然后做对应的操作 
                    // 处理逻辑小于等于Gmenu[Luminance 亮度]设置的值且大于Gmenu[亮度最小值]为止
                    int Luminance = 0;

                    // Reads the cached luminance, steps it by one and hands it to SetLuminance,
                    // which applies KeepValue0_100. For example, 50 becomes 49 for LuminanceUp and
                    // 51 for LuminanceDown.
                    Luminance = ConvertExtender.ToInt32(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.OP_10_Luminance.Value);
                    Luminance -= 1;
                    json = SetLuminance(Luminance.ToString());
                }
                if (((HotKeyDetail)hotKeyData.LuminanceDown.Value).HotKeyValue == keyValue)
                {//判断热键对应的值，然后做对应的操作 
                    int Luminance = 0;
                    Luminance = ConvertExtender.ToInt32(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.OP_10_Luminance.Value);
                    Luminance += 1;
                    json = SetLuminance(Luminance.ToString());
                }
                if (((HotKeyDetail)hotKeyData.ShadowUp.Value).HotKeyValue == keyValue)
                {//判断热键对应的值，然后做对应的操作 
                    int shadowControl = 0;
                    // Shadow control is stepped by one from the cached value, then
                    // SetShadowControl writes it and resets the step to 10.
                    shadowControl = ConvertExtender.ToInt32(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.ShadowControl.Value);
                    shadowControl -= 1;
                    json = SetShadowControl(shadowControl.ToString());
                }
                if (((HotKeyDetail)hotKeyData.ShadowDown.Value).HotKeyValue == keyValue)
                {//判断热键对应的值，然后做对应的操作 
                    int shadowControl = 0;
                    shadowControl = ConvertExtender.ToInt32(DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.ShadowControl.Value);
                    shadowControl += 1;
                    json = SetShadowControl(shadowControl.ToString());
                }
                if (((HotKeyDetail)hotKeyData.VolumeUp.Value).HotKeyValue == keyValue)
                {//判断热键对应的值，然后做对应的操作 
                    int volume = 0;
                    // Volume is stepped by one from the cached value, and SetVolume applies
                    // KeepValue0_100 and re-reads the mute state.
                    volume = ConvertExtender.ToInt32(DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_62_AudioSpeakerVolume.Value);
                    volume -= 1;
                    json = SetVolume(volume.ToString());
                }

                if (((HotKeyDetail)hotKeyData.VolumeDown.Value).HotKeyValue == keyValue)
                {//判断热键对应的值，然后做对应的操作 
                    int volume = 0;
                    volume = ConvertExtender.ToInt32(DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_62_AudioSpeakerVolume.Value);
                    volume += 1;
                    json = SetVolume(volume.ToString());
                }
                // Snapshots the model once more after whatever actions ran.
                base.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
                return json;
            }
            return new JsonResult();
        }


		#region 数据操作

		/// <summary>
		/// 按键按1切换GameMode
		/// </summary>
		private JsonResult GameMode(bool flg)
		{
			// Takes the current display application's numeric value via GetHashCode and moves to
			// the neighbouring StandardGameModes_E value, wrapping at either end. It depends on
			// list[0] and list[^1] being the lowest and highest values.
			int nDisplayApplication = DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.OP_DC_DisplayApplication.Value.GetHashCode();
            List<EnumItem> list = EnumExtender.GetDatas(typeof(StandardGameModes_E));
            List<EnumItem> list1 = [];
            if (flg)
            {
                // Moving up chooses the smallest value above the current one. For example, with
                // values 0, 1, 2, 3 and current 1 it picks 2, and with current 3 it wraps to the
                // first entry.
                list1 = list.FindAll(x => x.Value > nDisplayApplication);
                if (list1 == null || list1.Count == 0)
                {
                    list1 = [list[0]];
                }
                // The flag passed is false, but SetMonitorGameMode still sets GameChange, so the
                // next GetGameModeData will wait and refresh.
                return SetMonitorGameMode(list1.Min(x => x.Value).ToString(), false);
            }
            else
            {
                // Moving down chooses the largest value below the current one. For example, with
                // current 0 it wraps to the last entry, 3.
                list1 = list.FindAll(x => x.Value < nDisplayApplication);
                if (list1 == null || list1.Count == 0)
                {
                    list1 = [list[^1]];
                }
                return SetMonitorGameMode(list1.Max(x => x.Value).ToString(), false);
            }
        }

		#endregion
		#endregion
	}
}
