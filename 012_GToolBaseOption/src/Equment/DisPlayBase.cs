/*
 * Static front that sends every monitor request to one device object. The DisPlayEqument property
 * picks the device interface on each access, and each method casts it to IDisPlay and passes its
 * arguments on. Each method returns the device's JsonResult, except the two query methods
 * DisPlaySupport and the parameterless GameSyncStart, which return bool. When the selected device
 * does not belong to LANRALIN, the property falls back to the LANRALIN interface from
 * EquimentBase, which gives a default when that device has no registered entry. The LED and
 * lighting setters first ask a connected A3_CDeviceMNTENE6K7750 to leave its sync run through
 * LeavingMosart. Rescan runs a rescan, then the inherited EqumentIni, then a fresh list read, in
 * that order.
 */
using GtoolBase.DevUSBEvent;
using GToolBase.Option.LANRALIN;
using GToolBase.Option.AZ7;
using GToolBase.Option.BeiYing;
using GToolBase.Option.Cmedia;
using GToolBase.Option.Common.Equment;
using GToolBase.Option.ValleTo;
using GToolBase.Option.KMB;
using GToolBase.Option.MNT;
using GToolBase.Option.Mouse;
using GToolBase.Option.MousePad;
using GToolBase.Option.MelviBex;
using GToolBase.Option.Sync;
using System.Collections.Generic;
using Evrenor.ClassLib;
using GTool.Core;
using EqumentOpenBase.Option;

namespace GToolBase.Option.Equment
{
    /// <summary>
    /// 显示器接口层
    /// </summary>
    public class DisPlayBase : SystemBase
    {
        #region 获取当前选择的显示器设备
        /// <summary>
        /// 获取当前选择的显示器设备
        /// </summary>
        public static Common.Profile.IEqument DisPlayEqument
        {
            // The device is worked out again on every access and nothing is cached, so a change to
            // EquimentBase.Device takes effect on the very next call of any method below.
            get
            {
                // When Belongs reports false for the current device against LANRALIN (for example
                // while a headset is selected), display calls go to the LANRALIN interface and not
                // to the selected device.
                if (!EnumExtender.Belongs(EquimentBase.Device, Device_E.LANRALIN))
                {
                    // GetEqument returns the registered LANRALIN entry, or the LANRALIN default
                    // from DefaultEqument when none is registered, so display calls still have an
                    // object to go to with no monitor entry present.
                    return EquimentBase.GetEqument(Device_E.LANRALIN);
                }
                else
                {
                    // Otherwise the selected device itself is used; this also goes through
                    // GetEqument, so a missing entry for it likewise falls back to DefaultEqument.
                    return EquimentBase.GetEqument(EquimentBase.Device);
                }                
            }           
        } 

        #endregion 

        #region 显示器初始化
        /// <summary>
        /// 显示器初始化
        /// </summary>
        public static JsonResult DisPlayIni()
        {
            // The as-cast gives null when the resolved interface does not implement IDisPlay, and
            // the call then throws NullReferenceException; every forwarder in this class works the
            // same way, so none of them can return an error result for a non-display device.
            return (DisPlayEqument as IDisPlay).DisPlayIni();
        }
        #endregion

        #region 获取显示器列表         
        /// <summary>
        /// 获取显示器列表
        /// </summary>
        public static JsonResult GetDisPlayList()
        {
            // Only reads the list; Rescan makes this same call as its last step, after rescanning
            // and re-initialising.
            return (DisPlayEqument as IDisPlay).GetDisPlayList();
        }    
        #endregion

        #region 获取显示器参数
        /// <summary>
        /// 获取显示器状态参数
        /// </summary>
        public static JsonResult GetDisPlayMessage()
        {
            // The state comes back as a JsonResult straight from the device object; nothing is
            // stored or merged in this class.
            return (DisPlayEqument as IDisPlay).GetDisPlayMessage();
        }
        #endregion
        /// <summary>
        /// 获取当前屏幕标识
        /// </summary>
        public static JsonResult GetCurDisplayName()
        {
            // Takes no name, so the answer depends only on the state held by whichever device
            // object DisPlayEqument resolves to at the moment of the call.
            return (DisPlayEqument as IDisPlay).GetCurDisplayName();
        }

        #region 支持特性
        /// <summary>
        /// 显示器硬件是否支持指定属性
        /// </summary>
        public static bool DisPlaySupport()
        {
            // Unlike most methods here this returns a plain bool, so callers get no JsonResult
            // envelope and cannot tell a negative answer from one given by a fallback device.
            return (DisPlayEqument as IDisPlay).DisPlaySupport();
        }
        #endregion

        #region 重扫
        /// <summary>
        /// 重扫显示器
        /// </summary>
        public static JsonResult Rescan()
        {
            (DisPlayEqument as IDisPlay).Rescan();
            // Re-initialises with the resolved device's own Device_E and an empty list.
            // DisPlayEqument is looked up again at this point, so if the rescan changed what
            // GetEqument returns, the re-initialisation targets the new object.
            EqumentIni(DisPlayEqument.GetDevice(), new List<string>());
            // The list is read only after both earlier steps, so it reflects the rescanned and
            // re-initialised state and not the one from before the call.
            return (DisPlayEqument as IDisPlay).GetDisPlayList();
        }
        #endregion

        #region 获取支持的显示器

        /// <summary>
        /// 获取支持的显示器
        /// </summary>
        /// <returns>显示器列表</returns>
        public static JsonResult GetSupport()
        {
            // Returns the list of supported monitors as JsonResult; this is separate from
            // DisPlaySupport, which answers only with a bool.
            return (DisPlayEqument as IDisPlay).GetSupport();
        }
        #endregion

        #region 显示器切换
        /// <summary>
        /// 显示器切换
        /// </summary>
        /// <param name="name">显示器名称</param>
        public static JsonResult DisPlayChange(string name)
        {
            // The name is passed through unchanged; it is not checked against GetDisPlayList here,
            // so an unknown name is left for the device object to answer.
            return (DisPlayEqument as IDisPlay).DisPlayChange(name);
        }
        #endregion

        #region GameMode
        /// <summary>
        /// GameMode 模式
        /// </summary>
        public static JsonResult GameMode()
        {
            // Passes the call on to DisPlayGameMode, which has a different name on IDisPlay than
            // this method.
            return (DisPlayEqument as IDisPlay).DisPlayGameMode();
        }       

        #region 获取GameMode相关的数据

        /// <summary>
        /// 获取GameMode相关的数据
        /// </summary>
        public static JsonResult GetGameModeData()
        {
            // Read side of the game-mode setters that follow; it takes no arguments and reports
            // what the resolved device holds.
            return (DisPlayEqument as IDisPlay).GetGameModeData();
        }
        #endregion

        #region 设置显示器游戏Mode 参数
        /// <summary>
        /// 设置显示器游戏Mode 参数
        /// </summary>
        /// <param name="gameMode">游戏模式 FPS RTS RPG Racing Sports Standard_Sports</param>
        /// <param name="flg">false自定义FPS RTS RPG，true自定义Racing Sports Standard_Sports</param>
        public static JsonResult SetMonitorGameMode(string gameMode, bool flg)
        {
            // The mode string and the flag both go through untouched; nothing here checks that flg
            // matches the group that gameMode belongs to.
            return (DisPlayEqument as IDisPlay).SetMonitorGameMode(gameMode, flg);
        }
        #endregion

        #region 设置显示器 DCB模式 参数

        /// <summary>
        /// 设置显示器 DCB模式 参数
        /// </summary>
        public static JsonResult SetDCBModel(string dCBModel)
        {
            // Like every string setter in this class, the value goes through unparsed; no range or
            // format check is done in this layer.
            return (DisPlayEqument as IDisPlay).SetDCBModel(dCBModel);
        }
        #endregion

        #region 设置显示器阴影控制

        /// <summary>
        /// 设置显示器阴影控制 
        /// </summary>
        /// <param name="i32Value">阴影控制 数值 0 1 2 3 4</param>
        public static JsonResult SetShadowControl(string i32Value)
        {
            // The value stays a string, so something outside 0 to 4 reaches the device unchanged.
            return (DisPlayEqument as IDisPlay).SetShadowControl(i32Value);
        }
        #endregion

        #region 设置显示器游戏颜色 "255 0 0", 控制值变更SetVideoGainDriveRed(rValue); SetVideoGainDriveGreen(gValue);SetVideoGainDriveBlue(bValue);

        /// <summary>
        /// 设置显示器游戏颜色 "255 0 0", 控制值变更SetVideoGainDriveRed(rValue); SetVideoGainDriveGreen(gValue);SetVideoGainDriveBlue(bValue);
        /// </summary>
        /// <param name="i32Value">游戏颜色</param>
        public static JsonResult SetGameColor(string i32Value)
        {
            // The whole colour string goes to the device as one value; it is not split here into
            // the separate red, green and blue gain calls below.
            return (DisPlayEqument as IDisPlay).SetGameColor(i32Value);
        }

        #endregion

        #region 设置显示器亮度

        /// <summary>
        /// 设置显示器亮度
        /// </summary>
        /// <param name="i32Value"> 显示器亮度值 0~100</param>
        public static JsonResult SetLuminance(string i32Value)
        {
            // Because the value is a string, text outside 0~100 or a non-number is passed on as it
            // is.
            return (DisPlayEqument as IDisPlay).SetLuminance(i32Value);
        }
        #endregion

        #region 设置显示器对比度

        /// <summary>
        /// 设置显示器对比度
        /// </summary>
        /// <param name="i32Value"> 显示器对比度值 0~100</param>
        public static JsonResult SetContrast(string i32Value)
        {
            // Same pass-through as SetLuminance: no conversion or clamping of the contrast value
            // here.
            return (DisPlayEqument as IDisPlay).SetContrast(i32Value);
        }
        #endregion

        #region 刷新率 不用了

        /// <summary>
        /// 设置 Hz Flicker Counter  参数  不用了
        /// </summary>
        /// <param name="frameCounter">0 60HZ, 1 70HZ,2 75HZ, 3 85HZ, 4 90HZ</param>
        /// <returns>响应数据</returns>
        public static JsonResult SetFrameCounter(string frameCounter)
        {
            // Still a working forwarder: calling it sends the value to the device like any other
            // setter.
            return (DisPlayEqument as IDisPlay).SetFrameCounter(frameCounter);
        }
        #endregion

        #region 设置显示器色彩模板 
        /// <summary>
        /// 设置色彩模板
        /// </summary>
        /// <param name="colorTemplate">0 Cool, 1 Normal, 2 Warm</param>
        public static JsonResult SetColorTemplate(string colorTemplate)
        {
            // The template code is passed on as text; mapping it to Cool, Normal or Warm is not
            // done in this class.
            return (DisPlayEqument as IDisPlay).SetColorTemplate(colorTemplate);
        }
        #endregion

        #region 设置显示器红色增益值

        /// <summary>
        /// 设置显示器红色增益值
        /// </summary>
        public static JsonResult SetVideoGainDriveRed(string i32Value)
        {
            // Sets the red channel only; green and blue keep whatever their own setters last sent.
            return (DisPlayEqument as IDisPlay).SetVideoGainDriveRed(i32Value);
        }

        #endregion

        #region 设置显示器绿色增益值

        /// <summary>
        /// 设置显示器绿色增益值
        /// </summary>
        public static JsonResult SetVideoGainDriveGreen(string i32Value)
        {
            // Sets the green channel only, independent of the red and blue calls.
            return (DisPlayEqument as IDisPlay).SetVideoGainDriveGreen(i32Value);
        }
        #endregion

        #region 设置显示器蓝色增益值

        /// <summary>
        /// 设置显示蓝色增益值
        /// </summary>
        public static JsonResult SetVideoGainDriveBlue(string i32Value)
        {
            // Sets the blue channel only; a full colour change takes all three calls, or
            // SetGameColor.
            return (DisPlayEqument as IDisPlay).SetVideoGainDriveBlue(i32Value);
        }
        #endregion

        #region 设置显示器过驱动 Overdrive   
        /// <summary>
        /// 设置显示器过驱动 Overdrive  Off~Extreme (0~4)
        /// </summary>
        public static JsonResult SetOverDrive(string overDrive)
        {
            // The level string goes through unchanged; no check against the 0~4 range is made
            // here.
            return (DisPlayEqument as IDisPlay).SetOverDrive(overDrive);
        }
        #endregion

        #region 设置显示器GAMMA
        /// <summary>
        /// 设置显示器GAMMA
        /// </summary>
        public static JsonResult SetGamma(string gamma)
        {

            // The gamma value is passed on as given, with no parsing in this layer.
            return (DisPlayEqument as IDisPlay).SetGamma(gamma);
        } 
        #endregion

        #region 设置瞄点
        /// <summary>
        /// 设置瞄点
        /// </summary>
        public static JsonResult SetDialPoint(string funFlag)
        {
            // The flag string is passed on unchanged, so any text reaches the device.
            return (DisPlayEqument as IDisPlay).SetDialPoint(funFlag);
        }
        #endregion

        #region 设置DCR
        /// <summary>
        /// 设置DCR
        /// </summary>
        public static JsonResult SetDCR(string funFlag)
        {
            // Same flag pass-through as SetDialPoint, aimed at the DCR setting.
            return (DisPlayEqument as IDisPlay).SetDCR(funFlag);
        }
        #endregion

        #region 游戏同步

        #region 获取游戏列表
        /// <summary>
        /// 获取游戏列表
        /// </summary>
        public static JsonResult GetGameSync()
        {
            // Start of the game-sync group: this reads the game list, GameSyncStart switches sync
            // and reads it back, and the process-name methods act per game.
            return (DisPlayEqument as IDisPlay).GetGameSync();
        }


        #endregion

        #region 启动游戏同步

        /// <summary>
        /// 启动游戏同步
        /// </summary>
        /// <param name="flg">1 启动 0 关闭</param>
        public static JsonResult GameSyncStart(string flg)
        {
            // This string overload writes the switch; the parameterless overload below reads it
            // back as a bool.
            return (DisPlayEqument as IDisPlay).GameSyncStart(flg);
        }

        /// <summary>
        /// 读取是否启动游戏同步
        /// </summary>
        /// <returns>true 启动 false 关闭</returns>
        public static bool GameSyncStart()
        {
            // Overload with no arguments that returns bool and not JsonResult, so the two
            // GameSyncStart forms differ only by parameters and return type.
            return (DisPlayEqument as IDisPlay).GameSyncStart();
        }

        #endregion

        #region 启动游戏模式
        /// <summary>
        /// 启动游戏模式
        /// </summary>
        /// <param name="sProcessName">进程名称</param>
        public static JsonResult GameModeStart(string sProcessName)
        {
            // The process name is passed on as given; no check here that such a process is
            // running.
            return (DisPlayEqument as IDisPlay).GameModeStart(sProcessName);
        }
        #endregion

        #region 读取设置
        /// <summary>
        /// 获取游戏配置文件属性
        /// </summary>
        /// <param name="sProcessName">进程名称</param>
        /// <param name="gameModel">游戏模式</param>
        public static JsonResult GameModeSet(string sProcessName, string gameModel)
        {
            // Both the process name and the mode string go through unchanged to the device.
            return (DisPlayEqument as IDisPlay).GameModeSet(sProcessName, gameModel);
        }
        #endregion

        #region 监视游戏进程
        /// <summary>
        /// 监视游戏进程
        /// </summary>
        /// <param name="sProcessName">进程名称</param>
        public static JsonResult TimerGameSync(string sProcessName)
        {
            // Only forwards the process name; any timer or polling lives in the device object, not
            // in this class.
            return (DisPlayEqument as IDisPlay).TimerGameSync(sProcessName);
        }
        #endregion
        #endregion

        #region 低蓝光

        #region 获取低蓝光相关的参数
        /// <summary>
        /// 获取低蓝光相关的参数
        /// </summary>
        /// <returns>低蓝光信息</returns>
        public static JsonResult LowBlueModel()
        {
            // Despite its name this reads the low-blue-light data; the matching write is
            // SetLowBlueModel.
            return (DisPlayEqument as IDisPlay).LowBlueModel();
        }


        #endregion

        #region 设置低蓝光模式
        /// <summary>
        /// 设置低蓝光模式
        /// </summary>
        /// <param name="lowBlueModel">Off 2000~6500K Preset1 Preset2 Preset3 Automatic</param>
        public static JsonResult SetLowBlueModel(string lowBlueModel)
        {
            // The mode text goes through as it is, whether a preset name or a colour temperature.
            return (DisPlayEqument as IDisPlay).SetLowBlueModel(lowBlueModel);
        }


        #endregion

        #endregion

        #region ECO
        /// <summary>
        /// ECO Mode
        /// </summary>
        public static JsonResult ECOMode()
        {
            // Forwarded with no arguments; switching ECO on is the separate ECOModeRun call below.
            return (DisPlayEqument as IDisPlay).ECOMode();
        }
        #region 设置 ECO模式 Off~DCR (0~6)
        /// <summary>
        /// 设置 ECO模式 Off~DCR (0~6)
        /// </summary>
        public static JsonResult SetECOMode(string eCOMode)
        {
            // The mode string is passed on without checking the 0~6 range.
            return (DisPlayEqument as IDisPlay).SetECOMode(eCOMode);
        }

        #endregion

        #region 获取ECO模式和动态对比度 DCR数据

        /// <summary>
        /// 获取ECO模式和动态对比度 DCR数据
        /// </summary>
        public static JsonResult GetECOModeData()
        {
            // Returns ECO and dynamic contrast data together in one JsonResult.
            return (DisPlayEqument as IDisPlay).GetECOModeData();
        }
        #endregion


        #region 打开ECO模式

        /// <summary>
        /// 打开ECO模式
        /// </summary>
        public static JsonResult ECOModeRun()
        {
            // Takes no arguments; which ECO mode runs depends on what the device already holds.
            return (DisPlayEqument as IDisPlay).ECOModeRun();
        }
        #endregion

        #endregion

        #region 闹时器

        #region 定时器激活

        /// <summary>
        /// 定时器激活
        /// </summary>
        /// <param name="flg">是否激活定时器</param>
        public static JsonResult SetActivationTimer(string flg)
        {
            // The flag is a string and is passed on as it is, not turned into a bool here.
            return (DisPlayEqument as IDisPlay).SetActivationTimer(flg);
        }
        #endregion

        #region 定时器待机时间
        /// <summary>
        /// 定时器待机时间
        /// </summary>
        public static JsonResult SetStandbyTimer(string time)
        {
            // The standby time string is passed on unparsed; its unit and format are not checked
            // here.
            return (DisPlayEqument as IDisPlay).SetStandbyTimer(time);
        }
        #endregion

        #region 定时关机关机时间
        /// <summary>
        /// 定时关机关机时间
        /// </summary>
        public static JsonResult SetShutdownTimer(string time)
        {
            // The shutdown time goes through the same way as the standby time, with no parsing.
            return (DisPlayEqument as IDisPlay).SetShutdownTimer(time);
        }
        #endregion

        #region 激活定时关机
        /// <summary>
        /// 激活定时关机
        /// </summary> 
        /// <param name="flg">是否激活定时关机 1 激活 0不激活</param>    
        public static JsonResult SetActivationShutdown(string flg)
        {
            // Only switches shutdown on or off; the time itself comes from SetShutdownTimer and
            // SetHourMinute.
            return (DisPlayEqument as IDisPlay).SetActivationShutdown(flg);
        }

        #endregion

        #region 定时时间
        /// <summary>
        /// 定时时间
        /// </summary>
        public static JsonResult SetHourMinute(string hourMinute)
        {
            // The hour and minute text is passed on whole and not split here.
            return (DisPlayEqument as IDisPlay).SetHourMinute(hourMinute);
        }
        #endregion

        #region 定时星期
        /// <summary>
        /// 定时星期
        /// </summary>
        public static JsonResult SetDayOfWeeks(string weeks)
        {
            // The weekday string is passed on without checking its format.
            return (DisPlayEqument as IDisPlay).SetDayOfWeeks(weeks);
        }
        #endregion
        #endregion

        #region 灯光特效

        /// <summary>
        /// 获取灯光LightFX数据
        /// </summary> 
        public static JsonResult GetLightFX()
        {
            // Read side of the lighting group; unlike the setters below it does not call
            // LeavingMosart first.
            return (DisPlayEqument as IDisPlay).GetLightFX();
        }
        /// <summary>
        /// 同步区调用离开调音同步Run
        /// </summary>
        public static void LeavingMosart()
        {
            // ConnectionState returns false for a missing, null or throwing entry, so the indexer
            // below is reached only once it reports the device connected. The device is taken from
            // EqumentDic directly and not through DisPlayEqument, so it is released even when
            // another device is selected.
            if (EquimentBase.ConnectionState(Device_E.A3_CDeviceMNTENE6K7750))
            {
                (EquimentBase.EqumentDic[Device_E.A3_CDeviceMNTENE6K7750] as IDisPlay).LeavingMosart();
            }
         }
        /// <summary>
        /// 设置同步区的LED灯光颜色  （如果选中的设备是调音同步设备则离开提示的Run，再做LED灯光操作）
        /// </summary>
        /// <param name="lEDColor"></param>
        /// <returns></returns>
        public static JsonResult SetLEDColor(string lEDColor)
        {
            // Runs before the LED change so that a connected sync device leaves its run first;
            // with no such device connected it does nothing.
            LeavingMosart();
            // The LED change itself still goes to DisPlayEqument, which may be a different device
            // from the sync device just released.
            return (DisPlayEqument as IDisPlay).SetLEDColor(lEDColor);
        }
        /// <summary>
        /// 设置同步区的LED灯光特效（如果选中的设备是调音同步设备则离开提示的Run，再做LED灯光操作）
        /// </summary>
        /// <param name="lightFX"></param>
        /// <returns></returns>
        public static JsonResult SetLightFX(string lightFX)
        {
            // Same order as SetLEDColor: release the sync device, then apply the effect.
            LeavingMosart();
            // Applies the effect on the resolved display device after the release.
            return (DisPlayEqument as IDisPlay).SetLightFX(lightFX);
        }
        /// <summary>
        /// 设置同步区的LED灯光特效 亮度（如果选中的设备是调音同步设备则离开提示的Run，再做LED灯光操作）
        /// </summary>
        /// <param name="lEDIntensity"></param>
        /// <returns></returns>
        public static JsonResult SetLEDIntensity(string lEDIntensity)
        {
            // The release happens first here as well, so an intensity change is not made while the
            // sync device's run is active.
            LeavingMosart();
            // The intensity string is passed on unchanged after the release.
            return (DisPlayEqument as IDisPlay).SetLEDIntensity(lEDIntensity);
        }
        /// <summary>
        /// 设置同步区的LED灯光特效 LightFX模式（如果选中的设备是调音同步设备则离开提示的Run，再做LED灯光操作）
        /// </summary>
        /// <param name="lightFXMode"></param>
        /// <returns></returns>
        public static JsonResult SetLightFXMode(string lightFXMode)
        {
            // Releases the sync device before changing the LightFX mode.
            LeavingMosart();
            // The mode string goes through unchanged to the resolved device.
            return (DisPlayEqument as IDisPlay).SetLightFXMode(lightFXMode);
        }
        /// <summary>
        /// 设置同步区的LED灯光特效 Pattern模式（如果选中的设备是调音同步设备则离开提示的Run，再做LED灯光操作）
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public static JsonResult SetSetPattern(string pattern)
        {
            // The same release step comes before a pattern change.
            LeavingMosart();
            // Forwards to SetSetPattern, the name as it appears on IDisPlay.
            return (DisPlayEqument as IDisPlay).SetSetPattern(pattern);
        }
        /// <summary>
        /// 设置同步区的LED灯光特效 自定义模式（如果选中的设备是调音同步设备则离开提示的Run，再做LED灯光操作）
        /// </summary>
        /// <param name="patternUserDefine"></param>
        /// <returns></returns>
        public static JsonResult SetPatternUserDefine(string patternUserDefine)
        {
            // Releases the sync device before a user-defined pattern is written.
            LeavingMosart();
            // The user pattern string goes through whole; its contents are not checked here.
            return (DisPlayEqument as IDisPlay).SetPatternUserDefine(patternUserDefine);
        }
        #endregion

        #region 显示数据

        /// <summary>
        /// 获取显示数据
        /// </summary>
        public static JsonResult GetDisPlay()
        {
            // Reads the display data from the resolved device with no arguments.
            return (DisPlayEqument as IDisPlay).GetDisPlay();
        }
        #endregion

        #region USB充电

        #region 开启关闭USB充电功能
        /// <summary>
        /// 开启关闭USB充电功能
        /// </summary>
        /// <param name="funFlag"> 0关闭  数值 1打开</param>
        public static JsonResult SetUsbCharing(string funFlag)
        {
            // The flag string is passed on as it is; values other than 0 or 1 are not rejected
            // here.
            return (DisPlayEqument as IDisPlay).SetUsbCharing(funFlag);
        }
        #endregion
        #endregion

        #region 屏幕显示设置

        /// <summary>
        /// 屏幕显示设置
        /// </summary>
        public static JsonResult SetScreenDisplaySetting(string sDisplaySetting)
        {
            // The setting string goes through unchanged to the device.
            return (DisPlayEqument as IDisPlay).SetScreenDisplaySetting(sDisplaySetting);
        }
        #endregion

        #region 设置旋转方向

        /// <summary>
        /// 设置旋转方向
        /// </summary> 
        /// <param name="orientation">Landscape 横屏 Portrait 竖屏</param>  
        public static JsonResult SetOrientation(string orientation)
        {
            // The orientation text goes through as given; it is not matched against Landscape or
            // Portrait here.
            return (DisPlayEqument as IDisPlay).SetOrientation(orientation);
        }
        #endregion

        #region 设置(标准)

        /// <summary>
        /// 设置(标准)
        /// </summary>
        /// <param name="displayScaling">Full</param>
        public static JsonResult SetImageRatio(string displayScaling)
        {
            // The scaling value is passed on unchanged.
            return (DisPlayEqument as IDisPlay).SetImageRatio(displayScaling);
        }
        #endregion

        #region 设置静音
        /// <summary>
        /// 设置静音
        /// </summary>
        public static JsonResult SetMute(string muteType)
        {
            // The mute type string is passed on without interpretation.
            return (DisPlayEqument as IDisPlay).SetMute(muteType);
        }
        #endregion

        #region 设置音量

        /// <summary>
        /// 设置音量
        /// </summary>
        /// <param name="value">音量值</param>
        public static JsonResult SetVolume(string value)
        {
            // The volume stays a string, with no range check in this layer.
            return (DisPlayEqument as IDisPlay).SetVolume(value);
        }
        #endregion

        #region 设置信号输入源 
        /// <summary>
        /// 设置信号输入源 
        /// </summary>
        public static JsonResult SetSource(string source)
        {
            // The source name is passed through unchanged.
            return (DisPlayEqument as IDisPlay).SetSource(source);
        }
        #endregion

        #region 设置透明度

        /// <summary>
        /// 设置透明度
        /// </summary>
        /// <param name="value">0 100%, 1 80% , 2 60%, 3 40%, 4 20%</param>  
        public static JsonResult SetTransparence(string value)
        {
            // The value is passed on as the index string; it is not turned into a percentage here.
            return (DisPlayEqument as IDisPlay).SetTransparence(value);
        }
        #endregion

        #region 获取 HDR相关的数据
        /// <summary>
        /// 获取 HDR数据
        /// </summary>
        public static JsonResult GetHDR()
        {
            // Read side for HDR; the matching write is SetHDR.
            return (DisPlayEqument as IDisPlay).GetHDR();
        }
        #endregion

        #region 设置 HDR
        /// <summary>
        /// 设置 HDR
        /// </summary>
        public static JsonResult SetHDR(string value)
        {
            // The HDR value goes through unchanged.
            return (DisPlayEqument as IDisPlay).SetHDR(value);
        }
        #endregion


        #region 设置 VGA相关的数据

        #region 获取 VGA相关的数据
        /// <summary>
        /// 获取 VGA相关的数据
        /// </summary>
        public static JsonResult GetVGA()
        {
            // Read side of the VGA group; the setters below each change one VGA value.
            return (DisPlayEqument as IDisPlay).GetVGA();
        }
        #endregion

        #region 设置 时钟
        /// <summary>
        /// 设置 时钟
        /// </summary>
        public static JsonResult SetClock(string value)
        {
            // The clock value is passed on unparsed.
            return (DisPlayEqument as IDisPlay).SetClock(value);
        }
        #endregion

        #region 设置 相位值
        /// <summary>
        /// 设置 相位值
        /// </summary>
        /// <param name="value">Value</param>
        public static JsonResult SetPhase(string value)
        {
            // The phase value is passed on unparsed.
            return (DisPlayEqument as IDisPlay).SetPhase(value);
        }
        #endregion

        #region 设置 设置清晰度值
        /// <summary>
        /// 设置 设置清晰度值
        /// </summary>
        public static JsonResult SetSharpness(string value)
        {
            // The sharpness value is passed on unparsed.
            return (DisPlayEqument as IDisPlay).SetSharpness(value);
        }
        #endregion

        #region 设置 水平位置值
        /// <summary>
        /// 设置 水平位置值
        /// </summary>
        /// <param name="value">Value</param>
        public static JsonResult SetHPosition(string value)
        {
            // The horizontal position goes through unchanged.
            return (DisPlayEqument as IDisPlay).SetHPosition(value);
        }
        #endregion

        #region 设置 垂直位置值
        /// <summary>
        /// 设置 垂直位置值
        /// </summary>
        /// <param name="value">Value</param>
        public static JsonResult SetVPosition(string value)
        {
            // The vertical position goes through unchanged.
            return (DisPlayEqument as IDisPlay).SetVPosition(value);
        }
        #endregion

        #region 设置 设置VGA自动调整屏幕分辨率

        /// <summary>
        /// 设置 设置VGA自动调整屏幕分辨率
        /// </summary>
        public static JsonResult SetVGAAuto()
        {
            // Takes no arguments; the automatic adjustment is started by the device object.
            return (DisPlayEqument as IDisPlay).SetVGAAuto();
        }
        #endregion
        #endregion

        #region 设置 HotKey相关的数据

        #region 获取 HotKey相关的数据
        /// <summary>
        /// 获取 HotKey相关的数据
        /// </summary>
        public static JsonResult GetHotKey()
        {
            // Read side of the hotkey group.
            return (DisPlayEqument as IDisPlay).GetHotKey();
        }

        #endregion

        #region 开启关闭 热键功能
        /// <summary>
        /// 开启关闭 热键功能
        /// </summary>
        public static JsonResult HotKeyEnable(bool is_enable)
        {
            // This one takes a real bool, unlike the string flags used elsewhere in this class.
            return (DisPlayEqument as IDisPlay).HotKeyEnable(is_enable);
        }
        #endregion
        #region 设置 热键功能
        /// <summary>
        /// 设置 热键功能
        /// </summary>
        public static JsonResult SetHotKey(string hotKey, string key)
        {
            // Both the hotkey name and the key string are passed on unchanged.
            return (DisPlayEqument as IDisPlay).SetHotKey(hotKey, key);
        }

        #endregion

        #region 运行热键功能
        /// <summary>
        /// 运行热键功能
        /// </summary>
        public static JsonResult HotKeyRun(string keyValue)
        {
            // The key value is passed through; running the bound function is up to the device
            // object.
            return (DisPlayEqument as IDisPlay).HotKeyRun(keyValue);
        }
        #endregion

        #endregion
    }
    #endregion
}
