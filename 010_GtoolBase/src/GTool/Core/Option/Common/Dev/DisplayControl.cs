using System;
using Zenas.ClassLib;
using Zenas.ClassLib.Service;
using GtoolBase.GTool.Dev;
using GtoolBase.DevUSBEvent;

namespace GTool.Core.Option.Common.Dev
{
    #region 通用设备基类
    public class DisPlayDevice<T> : ProfileDevice<T>
    {
        /// <summary>
        /// 显示器基类
        /// </summary>
        /// <param name="device">设备类型</param>
        /// <param name="iVID"></param>
        /// <param name="iPID"></param>
        /// <param name="iUSB_USAGE_PAGE"></param>
        /// <param name="iUSB_USAGE"></param>
        /// <param name="bASyncReadTmp"></param>
        /// <param name="createDevice"></param>
        /// <param name="checkFState_E"></param>
        public DisPlayDevice(
            Device_E device,
            UInt16 iVID, 
            UInt16 iPID, 
            UInt16 iUSB_USAGE_PAGE, 
            UInt16 iUSB_USAGE, 
            bool bASyncReadTmp,
            USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E createDevice = USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED, 
            USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E checkFState_E = USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Close) 
            : base(device, iVID, iPID, iUSB_USAGE_PAGE, iUSB_USAGE, bASyncReadTmp,createDevice,checkFState_E)
        {

        }


        /// <summary>
        /// 判断是否需要配置
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public virtual bool IsDisPlay(string device)
        {
            return false;
        }
        /// <summary>
        /// 通用设备初始化，基本信息
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult DisPlayIni()
        {
            return new JsonResult();
        }
        public virtual JsonResult GetDisPlayList()
        {
            return new JsonResult();
        }
        public virtual JsonResult GetCurDisplayName()
        {
            return new JsonResult();
        }
        public virtual JsonResult GetDisPlayMessage()
        {
            return new JsonResult();
        }
        /// <summary>
        /// 功能支持cmd
        /// </summary>
        /// <returns></returns>
        public virtual bool DisPlaySupport()
        {
            return false;
        }
        /// <summary>
        /// 重新扫描
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult Rescan()
        {
            return new JsonResult();
        }
        /// <summary>
        /// 功能获取
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult GetSupport()
        {
            return new JsonResult();
        }
        /// <summary>
        /// 设备切换
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public virtual JsonResult DeviceChange(string device)
        {
            return new JsonResult();
        }
        /// <summary>
        /// 获取当前连接设备
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult GetConnectDevice()
        {
            return new JsonResult();
        }
        /// <summary>
        /// 显示器列表切换
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual JsonResult DisPlayChange(string name)
        {
            return new JsonResult();
        }

        /// <summary>
        /// 获取GAMEMODE功能列表
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult DisPlayGameMode()
        {
            return new JsonResult();
        }
        public virtual JsonResult GetGameModeData()
        {
            return new JsonResult();
        }
        public virtual JsonResult SetMonitorGameMode(string gameMode,bool flg)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetDCBModel(string dBCModel)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetShadowControl(string i32Value)
        {
            return new JsonResult();
        }

        public virtual JsonResult SetGameColor(string i32Value)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetLuminance(string i32Value)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetContrast(string i32Value)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetFrameCounter(string frameCounter)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetColorTemplate(string colorTemplate)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetVideoGainDriveRed(string i32Value)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetVideoGainDriveGreen(string i32Value)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetVideoGainDriveBlue(string i32Value)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetOverDrive(string overDrive)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetGamma(string gamma)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetDialPoint(string funFlag)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetDCR(string funFlag)
        {
            return new JsonResult();
        }
        public virtual JsonResult GetGameSync()
        {
            return new JsonResult();
        }
        public virtual JsonResult GameSyncStart(string flg)
        {
            return new JsonResult();
        }
        public virtual bool GameSyncStart()
        {
            return false;
        }
        public virtual JsonResult GameModeStart(string sProcessName)
        {
            return new JsonResult();
        }
        public virtual JsonResult GameModeSet(string sProcessName, string gameModel)
        {
            return new JsonResult();
        }
        public virtual JsonResult TimerGameSync(string sProcessName)
        {
            return new JsonResult();
        }
        //OSD  SETTING
        public virtual JsonResult LowBlueModel() {
            return new JsonResult();
        }
        public virtual JsonResult SetLowBlueModel(string lowBlueModel)
        {
            return new JsonResult();
        }
        public virtual JsonResult ECOMode()
        {
            return new JsonResult();
        }
        public virtual JsonResult SetECOMode(string eCOMode)
        {
            return new JsonResult();
        }
        public virtual JsonResult ECOModeRun()
        {
            return new JsonResult();
        }
        public virtual JsonResult GetECOModeData()
        {
            return new JsonResult();
        }
        public virtual JsonResult SetActivationTimer(string flg)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetStandbyTimer(string time)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetShutdownTimer(string time)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetActivationShutdown(string flg)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetHourMinute(string hourMinute)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetDayOfWeeks(string weeks)
        {
            return new JsonResult();
        }
        public virtual JsonResult GetLightFX()
        {
            return new JsonResult();
        }
        public virtual JsonResult SetLEDColor(string lEDColor)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetLightFX(string lightFX)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetLEDIntensity(string lEDIntensity)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetLightFXMode(string lightFXMode)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetSetPattern(string pattern)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetPatternUserDefine(string patternUserDefine)
        {
            return new JsonResult();
        }
        public virtual JsonResult GetDisPlay()
        {
            return new JsonResult();
        }

        //USB
        public virtual JsonResult SetUsbCharing(string funFlag)
        {
            return new JsonResult();
        }
        //SCREEN DISPLAY SETTING
        public virtual JsonResult SetScreenDisplaySetting(string sDisplaySetting)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetOrientation(string orientation)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetImageRatio(string displayScaling)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetMute(string muteType)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetVolume(string value)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetSource(string source)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetTransparence(string value)
        {
            return new JsonResult();
        }

        public virtual JsonResult GetHDR()
        {
            return new JsonResult();
        }
        public virtual JsonResult SetHDR(string value)
        {
            return new JsonResult();
        }
        //VGA
        public virtual JsonResult GetVGA() {
            return new JsonResult();
        }
        public virtual JsonResult SetClock(string value)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetPhase(string value)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetSharpness(string value)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetHPosition(string value)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetVPosition(string value)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetVGAAuto()
        {
            return new JsonResult();
        }

        //HOTKEY
        public virtual JsonResult GetHotKey()
        {
            return new JsonResult();
        }
        public virtual JsonResult HotKeyEnable(bool is_enable) {
            return new JsonResult();
        }
        public virtual JsonResult SetHotKey(string hotKey,string key)
        {
            return new JsonResult();
        }
        public virtual JsonResult HotKeyRun(string keyValue)
        {
            return new JsonResult();
        }
    }
    #endregion

    #region DTS设备基类
    public class DTSDevice<T> : DisPlayDevice<T>
    {
        public ServiceOper DTService { get; set; }
        public MisaVex.Tools.RalmedexUIStringSingle DtsData { get; set; }
        public DTSDevice(
            Device_E device, 
            UInt16 iVID, 
            UInt16 iPID, 
            UInt16 iUSB_USAGE_PAGE, 
            UInt16 iUSB_USAGE,
            bool bASyncReadTmp,
            USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E createDevice = USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED, 
            USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E checkFState_E = USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Close)
            : base(device, iVID, iPID, iUSB_USAGE_PAGE, iUSB_USAGE, bASyncReadTmp, createDevice, checkFState_E)
        {
            this.DTService = new ServiceOper("DTS", 3000);
            this.DTService.RequestEvent += new ServiceOper.RequestBack(this.RequestMsg);
            this.DtsData = new MisaVex.Tools.RalmedexUIStringSingle(iPID.ToString(16), iVID.ToString(16));
        }
        public void RequestMsg(MethodResult result)
        {
            if (result.err_code == 0) {
                this.DtsData = result.Tag.JsonDeserialize<MisaVex.Tools.RalmedexUIStringSingle>();
                this.DtsData.IsConnection = true;
            }
        }


        public MisaVex.Tools.RalmedexUIStringSingle DefaultDts()
        {
            try {
                this.DTService.Request(new MethodResult() { RequestStr = this.DtsData.JsonSerialize() });
            }
            catch (Exception e) {
                e.ToString().WriteLine();
            }
            return this.DtsData;
        }
        /// <summary>
        /// DTS通用设备初始化
        /// </summary>
        /// <returns></returns>
        public JsonResult DtsIni(MisaVex.Tools.RalmedexUIStringSingle dts)
        {
            if (dts != null) this.DtsData = dts;
            return this.GetDtsData();
        }
        /// <summary>
        /// 获取DTS服务信息
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult GetDtsData()
        {
            try {
                this.DtsData.IsConnection = false;
                this.DTService.Request(new MethodResult() { RequestStr = this.DtsData.JsonSerialize() });
            }
            catch (Exception e) {
                e.ToString().WriteLine();
            }
            return new JsonResult() { Tag = this.DtsData };
        }
        /// <summary>
        /// 設定模式
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public virtual JsonResult SetAPO(int iValue)
        {
            this.DtsData.APO = iValue;
            return this.GetDtsData();
        }
        /// <summary>
        /// 設定模式
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public virtual JsonResult SetAutoContentMode(int iValue)
        {
            this.DtsData.AutoContentMode = iValue;
            return this.GetDtsData();
        }
        /// <summary>
        /// 設定模式
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public virtual JsonResult SetSpatial(int iValue)
        {
            this.DtsData.Spatial = iValue;
            return this.GetDtsData();
        }
        /// <summary>
        /// 設定模式
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual JsonResult SetCurrentOperateMode(string mode)
        {
            this.DtsData.CurrentOperateMode=mode.Parse<MisaVex.Tools.CurrentOperateMode>();
            return this.GetDtsData();
        }
        /// <summary>
        /// 設定模式
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public virtual JsonResult SetVirtualization(int iValue)
        {
            this.DtsData.SFX_VIRTUALIZATION = iValue;
            return this.GetDtsData();
        }
        /// <summary>
        /// 設定模式
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public virtual JsonResult SetLoudnessControl(int iValue)
        {
            this.DtsData.SFX_LOUDNESS_CONTROL = iValue;
            return this.GetDtsData();
        }
        /// <summary>
        /// 設定模式
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public virtual JsonResult SetDialogEnhancement(int iValue)
        {
            this.DtsData.SFX_DIALOG_ENHANCEMENT = iValue;
            return this.GetDtsData();
        }
        /// <summary>
        /// 設定模式
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
        public virtual JsonResult SetRooms(string room)
        {
            this.DtsData.Rooms=room.Parse<MisaVex.Tools.Rooms>();
            return this.GetDtsData();
        }
        /// <summary>
        /// 設定模式
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public virtual JsonResult SetBassTbhdx(int iValue)
        {
            this.DtsData.MFX_BASS_TBHDX = iValue;
            return this.GetDtsData();
        }
        /// <summary>
        /// 設定模式
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public virtual JsonResult SetHeadphoneEq(int iValue)
        {
            this.DtsData.MFX_HEADPHONE_EQ = iValue;
            return this.GetDtsData();
        }
        /// <summary>
        /// 設定模式
        /// </summary>
        /// <param name="stereoPreference"></param>
        /// <returns></returns>
        public virtual JsonResult SetStereoPreference(string stereoPreference)
        {
            this.DtsData.StereoPreference = stereoPreference.Parse<MisaVex.Tools.StereoPreference>();
            return this.GetDtsData();
        }
        /// <summary>
        /// 設定模式
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public virtual JsonResult SetGraphicEq(int iValue)
        {
            this.DtsData.GRAPHIC_EQ_ON_OFF = iValue;
            return this.GetDtsData();
        }
        /// <summary>
        /// 設定模式
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult GraphicEqRest()
        {
            System.Collections.Generic.List<int> ints = new System.Collections.Generic.List<int>();
            for (int i = 0; i < 10; i++) {
                ints.Add(0);
            }
            this.DtsData.GEQ_Band_Gain= ints.ToArray();
            return this.GetDtsData();
        }
        /// <summary>
        /// 設定模式
        /// </summary>
        /// <param name="iValues"></param>
        /// <returns></returns>
        public virtual JsonResult SetGeqBandGain(int[] iValues)
        {
            this.DtsData.GEQ_Band_Gain= iValues;
            return this.GetDtsData();
        }
    }
    #endregion
}
