using GToolBase.Entity.Common;
using GToolBase.Entity.JsionEntity;
using Zenas.ClassLib;

namespace GTool.Core
{
    /// <summary>
    /// 带屏设备接口
    /// </summary>
    public interface IDisPlay
    {
        bool IsDisPlay(string device);
        /// <summary>
        /// 初始化
        /// </summary>
        JsonResult DisPlayIni();

        /// <summary>
        /// 获取屏列表
        /// </summary>
        JsonResult GetDisPlayList();

        /// <summary>
        /// 获取当前屏名字
        /// </summary>
        JsonResult GetCurDisplayName();

        /// <summary>
        /// 获取当前配置信息
        /// </summary>
        JsonResult GetDisPlayMessage();

        /// <summary>
        /// 是否支持屏操作
        /// </summary>
        bool DisPlaySupport();

        /// <summary>
        /// 重新扫描监视器信息
        /// </summary>
        JsonResult Rescan();

        /// <summary>
        /// 获取设备和屏支持情况
        /// </summary>
        JsonResult GetSupport();

        /// <summary>
        /// 设备切换
        /// </summary>
        JsonResult DeviceChange(string device);

        /// <summary>
        /// 获取接入设备
        /// </summary>
        JsonResult GetConnectDevice();

        /// <summary>
        /// 更换屏幕
        /// </summary>
        JsonResult DisPlayChange(string name);

        /// <summary>
        /// 初始化游戏模式下参数
        /// </summary>
        JsonResult DisPlayGameMode();

        /// <summary>
        /// 查询并初始化DCR DCB DialPoint FrameCounter
        /// </summary>
        JsonResult GetGameModeData();

        /// <summary>
        /// 游戏模式下，各开关调试
        /// </summary>
        /// <param name="gameMode">DCR DCB DialPoint FrameCounter</param>
        /// <param name="flg">开关状态</param>
        JsonResult SetMonitorGameMode(string gameMode, bool flg);

        /// <summary>
        /// 设置DCB模式
        /// </summary>
        /// <param name="dCBModel"></param>
        JsonResult SetDCBModel(string dCBModel);

        /// <summary>
        /// 设置shadow
        /// </summary>
        /// <param name="i32Value"></param>
        JsonResult SetShadowControl(string i32Value);

        /// <summary>
        /// 设置white level
        /// </summary>
        /// <param name="i32Value"></param>
        JsonResult SetGameColor(string i32Value);

        /// <summary>
        /// 设置亮度（隔行扫描）
        /// </summary>
        /// <param name="i32Value"></param>
        JsonResult SetLuminance(string i32Value);

        /// <summary>
        /// 设置高对比度
        /// </summary>
        /// <param name="i32Value"></param>
        JsonResult SetContrast(string i32Value);

        /// <summary>
        /// 设置帧计数器
        /// </summary>
        /// <param name="frameCounter"></param>
        JsonResult SetFrameCounter(string frameCounter);

        /// <summary>
        /// 设置模式
        /// </summary>
        /// <param name="colorTemplate"></param>
        JsonResult SetColorTemplate(string colorTemplate);

        /// <summary>
        /// 设置红色
        /// </summary>
        /// <param name="i32Value"></param>
        JsonResult SetVideoGainDriveRed(string i32Value);

        /// <summary>
        /// 设置绿色
        /// </summary>
        /// <param name="i32Value"></param>
        JsonResult SetVideoGainDriveGreen(string i32Value);

        /// <summary>
        /// 设置蓝色
        /// </summary>
        /// <param name="i32Value"></param>
        JsonResult SetVideoGainDriveBlue(string i32Value);

        /// <summary>
        /// 设置响应速度
        /// </summary>
        /// <param name="overDrive"></param>
        JsonResult SetOverDrive(string overDrive);

        /// <summary>
        /// 设置伽玛
        /// </summary>
        /// <param name="gamma"></param>
        JsonResult SetGamma(string gamma);

        /// <summary>
        /// 设置瞄点功能开关
        /// </summary>
        /// <param name="funFlag"></param>
        JsonResult SetDialPoint(string funFlag);

        /// <summary>
        /// 设置DCR开关
        /// </summary>
        /// <param name="funFlag"></param>
        JsonResult SetDCR(string funFlag);

        /// <summary>
        /// 查询游戏同步配置
        /// </summary>
        JsonResult GetGameSync();

        /// <summary>
        /// 打开关游戏同步开关
        /// </summary>
        /// <param name="flg">true-开启，false-关闭</param>
        JsonResult GameSyncStart(string flg);

        /// <summary>
        /// 打开关游戏同步开关
        /// </summary>
        bool GameSyncStart();

        /// <summary>
        /// 游戏启动中
        /// </summary>
        /// <param name="sProcessName">进程名</param>
        JsonResult GameModeStart(string sProcessName);

        /// <summary>
        /// 游戏切换
        /// </summary>
        /// <param name="sProcessName">进程名</param>
        JsonResult GameModeSet(string sProcessName, string gameModel);

        /// <summary>
        /// 游戏关闭/切换
        /// </summary>
        /// <param name="sProcessName">进程名</param>
        JsonResult TimerGameSync(string sProcessName);

        /// <summary>
        /// //低蓝设定
        /// </summary>
        JsonResult LowBlueModel();

        /// <summary>
        /// 设置低蓝模式
        /// </summary>
        /// <param name="lowBlueModel">模式</param>
        JsonResult SetLowBlueModel(string lowBlueModel);

        /// <summary>
        /// ECO节能模式
        /// </summary>
        JsonResult ECOMode();

        /// <summary>
        /// 设置ECO节能模式
        /// </summary>
        /// <param name="eCOMode">模式</param>
        JsonResult SetECOMode(string eCOMode);

        /// <summary>
        /// 获取ECO节能模式设置值
        /// </summary>
        JsonResult GetECOModeData();

        /// <summary>
        /// 开启ECO模式
        /// </summary>
        JsonResult ECOModeRun();

        /// <summary>
        /// 开机启动
        /// </summary>
        /// <param name="flg"></param>
        JsonResult SetActivationTimer(string flg);

        /// <summary>
        /// 待机关闭
        /// </summary>
        /// <param name="time">时间</param>
        JsonResult SetStandbyTimer(string time);

        /// <summary>
        /// 关机
        /// </summary>
        /// <param name="time">时间</param>
        JsonResult SetShutdownTimer(string time);

        /// <summary>
        /// 开机启动状态-打开关闭
        /// </summary>
        /// <param name="flg"></param>
        JsonResult SetActivationShutdown(string flg);

        /// <summary>
        /// 开机启动时间
        /// </summary>
        /// <param name="hourMinute">时间点 HH-mm</param>
        JsonResult SetHourMinute(string hourMinute);

        /// <summary>
        /// 周设置
        /// </summary>
        /// <param name="weeks">周设置 例：1001101</param>
        JsonResult SetDayOfWeeks(string weeks);

        /// <summary>
        /// 灯效设置
        /// </summary>
        JsonResult GetLightFX();

        /// <summary>
        ///灯效颜色
        /// </summary>
        /// <param name="lEDColor">0-15</param>
        JsonResult SetLEDColor(string lEDColor);

        /// <summary>
        /// 灯效
        /// </summary>
        /// <param name="lightFX"></param>
        JsonResult SetLightFX(string lightFX);

        /// <summary>
        ///灯效亮度
        /// </summary>
        /// <param name="lEDIntensity">0-7</param>
        JsonResult SetLEDIntensity(string lEDIntensity);

        /// <summary>
        /// 灯效模式
        /// </summary>
        /// <param name="lightFXMode">Solid-固定模式；Breathing-呼吸模式；User Defined-自定义模式</param>
        JsonResult SetLightFXMode(string lightFXMode);

        /// <summary>
        /// 自定义颜色
        /// </summary>
        /// <param name="pattern">Color1-Color8；例："000FF","00FF0","FF000","FFFLE" </param>
        JsonResult SetSetPattern(string pattern);

        /// <summary>
        /// 自定义模式切换界面
        /// </summary>
        JsonResult SetPatternUserDefine(string patternUserDefine);

        /// <summary>
        /// 查询显示屏数据初始化
        /// </summary>
        JsonResult GetDisPlay();

        /// <summary>
        /// USB极速充电
        /// </summary>
        /// <param name="funFlag"></param>
        JsonResult SetUsbCharing(string funFlag);

        /// <summary>
        /// 显示器设置信息
        /// </summary>
        /// <param name="sDisplaySetting">{Orientation}_{DisplayScaling}</param>
        JsonResult SetScreenDisplaySetting(string sDisplaySetting);

        /// <summary>
        /// 旋转方向
        /// </summary>
        JsonResult SetOrientation(string orientation);

        /// <summary>
        /// 画面尺寸
        /// </summary>
        /// <param name="displayScaling"></param>
        JsonResult SetImageRatio(string displayScaling);

        /// <summary>
        /// 静音切换
        /// </summary>
        /// <param name="muteType">静音开关状态</param>
        JsonResult SetMute(string muteType);

        /// <summary>
        /// 音量
        /// </summary>
        JsonResult SetVolume(string value);

        /// <summary>
        /// 显示信息
        /// </summary>
        JsonResult SetSource(string source);

        /// <summary>
        /// 透明度
        /// </summary>
        /// <param name="value"></param>
        JsonResult SetTransparence(string value);

        /// <summary>
        /// HDR真彩--获取数据
        /// </summary>
        JsonResult GetHDR();

        /// <summary>
        /// HDR真彩--设置数据
        /// </summary>
        /// <param name="value"></param>
        JsonResult SetHDR(string value);

        JsonResult GetVGA();
        /// <summary>
        /// 时钟(Clock)
        /// </summary>
        /// <param name="value"></param>
        JsonResult SetClock(string value);

        /// <summary>
        /// 相位(Phase)
        /// </summary>
        /// <param name="value"></param>
        JsonResult SetPhase(string value);

        /// <summary>
        /// 锐化(Sharpness)
        /// </summary>
        /// <param name="value"></param>
        JsonResult SetSharpness(string value);

        /// <summary>
        /// 水平移动(H- Position)
        /// </summary>
        /// <param name="value"></param>
        JsonResult SetHPosition(string value);

        /// <summary>
        /// 垂直移动(V- Position)
        /// </summary>
        /// <param name="value"></param>
        JsonResult SetVPosition(string value);

        /// <summary>
        /// 调整VGA
        /// </summary>
        JsonResult SetVGAAuto();

        JsonResult GetHotKey();

        JsonResult HotKeyEnable(bool is_enable);

        JsonResult SetHotKey(string hotKey, string key);

        JsonResult HotKeyRun(string keyValue);

        JsonResult LeavingMosart();

    }
}
