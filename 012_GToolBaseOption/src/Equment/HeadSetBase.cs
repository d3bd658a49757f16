using GTool.Core;
using GtoolBase.DevUSBEvent;
using GToolBase.Option.ValleTo;
using Evrenor.ClassLib;

namespace GToolBase.Option.Equment
{
    /// <summary>
    /// 耳机接口层
    /// </summary>
    public class HeadSetBase : DTSBase
    {
        /// <summary>
        /// 检查设备是否可访问
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public static JsonResult CheckDeviceAccessible(string device)
        {
            return (EquimentBase.GetEqument(device.Parse<Device_E>()) as IHedSet).CheckDeviceAccessible();
        }
        #region 获取设备相关数据

        #region 渲染相关
        /// <summary>
        /// 获取渲染相关数据
        /// </summary>
        public static JsonResult GetRenderData()
        {
            return (EquimentBase.Equment as IHedSet).GetRenderData();
        }
        #endregion

        #endregion
    
        public static JsonResult GetSupportFeatures()
        {
            return (EquimentBase.Equment as IHedSet).GetSupportFeatures();
        }
        #region 设置/获取模式相关接口

        #region 音量相关

        /// <summary>
        /// 渲染设备的音量设置(大小小学为例)
        /// </summary>
        /// <param name="iValue"></param>
        /// <param name="channel">Master</param>
        public static JsonResult VolumeChanged(float iValue, string channel = "Master")
        {
            return (EquimentBase.Equment as IHedSet).VolumeChanged(iValue, channel);
        }

        /// <summary>
        /// 渲染设备的音量设置(0-100的整数)
        /// </summary>
        /// <param name="iValue"></param>
        /// <param name="channel">Master</param>
        public static JsonResult VolumeScalarChanged(int iValue, string channel = "Master")
        {
            return (EquimentBase.Equment as IHedSet).VolumeScalarChanged(iValue, channel);
        }
        #endregion

        #region 静音相关

        /// <summary>
        /// 渲染设备的是否启用静音
        /// </summary>
        /// <param name="featureState">渲染设备的是否启用静音</param>
        public static JsonResult MuteChanged(bool featureState)
        {
            return (EquimentBase.Equment as IHedSet).MuteChanged(featureState);
        }
        #endregion

        #region 虚拟低音设置相关

        /// <summary>
        ///  是否支持虚拟低音
        /// </summary>
        /// <param name="featureState">是否支持虚拟低音</param>
        public static JsonResult VirtualBassChanged(bool featureState)
        {
            return (EquimentBase.Equment as IHedSet).VirtualBassChanged(featureState);
        }

        /// <summary>
        /// 虚拟低音里的各种预设模式
        /// </summary>
        /// <param name="virtualBassMode">虚拟低音里的各种预设模式</param>
        public static JsonResult VirtualBassModeChanged( string virtualBassMode)
        {
            return (EquimentBase.Equment as IHedSet).VirtualBassModeChanged(virtualBassMode);
        }
        /// <summary>
        ///虚拟低音等级/* 整数*/
        /// </summary>
        /// <param name="virtualBassLevel">虚拟低音等级/*整数*/</param>
        public static JsonResult VirtualBassLevelChanged(uint virtualBassLevel)
        {
            return (EquimentBase.Equment as IHedSet).VirtualBassLevelChanged(virtualBassLevel);
        }
        /// <summary>
        ///虚拟低音的截止频率设置
        /// </summary>
        /// <param name="virtualBassCutOffFrequency">虚拟低音的截止频率设置</param>
        public static JsonResult VirtualBassCutOffFrequencyChanged(uint virtualBassCutOffFrequency)
        {
            return (EquimentBase.Equment as IHedSet).VirtualBassCutOffFrequencyChanged(virtualBassCutOffFrequency);
        }
        /// <summary>
        ///  是否支持虚拟音质提升
        /// </summary>
        /// <param name="featureState">是否支持虚拟音质提升</param>
        public static JsonResult VoiceClarityChanged(bool featureState)
        {
            return (EquimentBase.Equment as IHedSet).VoiceClarityChanged(featureState);
        }
        /// <summary>
        ///声音等级/* 整数 例如范围 1 - 5*/
        /// </summary>
        /// <param name="voiceClarityLevel">声音等级/* 整数 例如范围 1 - 5*/</param>
        public static JsonResult VoiceClarityLevelChanged(uint voiceClarityLevel)
        {
            return (EquimentBase.Equment as IHedSet).VoiceClarityLevelChanged(voiceClarityLevel);
        }

        /// <summary>
        /// 噪音抑制等级/* 整数 例如范围 1 - 5*/
        /// </summary>
        /// <param name="noiseSuppressionLevel">噪音抑制等级/* 整数 例如范围 1 - 5*/</param>
        public static JsonResult VoiceClarityNoiseSuppressionLevelChanged(uint noiseSuppressionLevel)
        {
            return (EquimentBase.Equment as IHedSet).VoiceClarityNoiseSuppressionLevelChanged(noiseSuppressionLevel);
        }

        #endregion

        #region 虚拟环绕声
        /// <summary>
        /// 虚拟环绕声启用/禁用
        /// </summary>
        /// <param name="featureState">虚拟环绕声启用/禁用</param>
        public static JsonResult VirtualSurroundChanged(bool featureState)
        {
            return (EquimentBase.Equment as IHedSet).VirtualSurroundChanged(featureState);
        }
        /// <summary>
        /// 虚拟环绕声模古  Music Video Interface
        /// </summary>
        /// <param name="virtualSurroundMode">虚拟环绕声模古  Music Video Interface</param>
        public static JsonResult VirtualSurroundModeChanged(string virtualSurroundMode)
        {
            return (EquimentBase.Equment as IHedSet).VirtualSurroundModeChanged(virtualSurroundMode);
        }
        /// <summary>
        /// 虚拟环绕声模的房间 Small 小房间一般是空间 Medium 中等大大小的房间 Large 大空间
        /// </summary>
        /// <param name="virtualSurroundRoom">虚拟环绕声模的房间 Small 小房间一般是空间 Medium 中等大大小的房间 Large 大空间</param>
        public static JsonResult VirtualSurroundRoomChanged(string virtualSurroundRoom)
        {
            return (EquimentBase.Equment as IHedSet).VirtualSurroundRoomChanged(virtualSurroundRoom);
        }
        #endregion

        #region 渲染设备采样率

        /// <summary>
        /// 渲染设备采样率
        /// </summary>
        /// <param name="sampleRate">Hz44100,Hz48000, Hz96000</param>
        public static JsonResult RenderSampleRateChanged(string sampleRate)
        {
            return (EquimentBase.Equment as IHedSet).RenderSampleRateChanged(sampleRate);
        }


        #endregion

        #region 渲染设备的采样位数
        /// <summary>
        /// 渲染设备的采样位数
        /// </summary>
        /// <param name="bitDepth">bit16 bit24</param>
        public static JsonResult RenderBitDepthChanged(string bitDepth)
        {
            return (EquimentBase.Equment as IHedSet).RenderBitDepthChanged(bitDepth);
        }
        #endregion

        #region 播放测试音频测试
        /// <summary>
        /// 播放测试音频测试
        /// </summary>
        /// <param name="channel">Master</param>
        public static JsonResult PlayTestAudio(string channel)
        {
            return (EquimentBase.Equment as IHedSet).PlayTestAudio(channel);
        }
        #endregion

        /// <summary>
        /// 设置独占锁定
        /// </summary>
        /// <param name="isVolumeLock">独占锁定</param>
        public static JsonResult SetRenderVolumeLock(bool isVolumeLock)
        {
            return (EquimentBase.Equment as IHedSet).SetRenderVolumeLock(isVolumeLock);
        }

        #region 设置听力监控
        /// <summary>
        /// 渲染设备的听力监控设置(0-20的整数)
        /// </summary>
        /// <param name="level"></param>
        public static JsonResult SetSideTone(int level)
        {
            return (EquimentBase.Equment as IHedSet).SetSideTone(level);
        }


        #endregion

        #region 设置默认音响设备(Windows声音设置)
        /// <summary>
        /// 设置默认音响设备
        /// </summary>
        /// <param name="soundName">通过SoundDeviceDialog 输出设备接口返回的											 getReanderList数据的中name DeviceCguid</param>
        public static JsonResult SetDefaultSoundDevice(string soundName)
        {
            return (EquimentBase.Equment as IHedSet).SetDefaultSoundDevice(soundName);
        }
        #endregion

        #region 游戏音量设置

        /// <summary>
        /// 设置游戏音量
        /// </summary>
        /// <param name="iValue">0-100的整数</param>
        /// <param name="channel">Master temp</param>
        public static JsonResult GamingVolumeScalarChanged(int iValue, string channel = "Master")
        {
            return (EquimentBase.Equment as IHedSet).GamingVolumeScalarChanged(iValue, channel);
        }
        #endregion

        /// <summary>
        /// 获取采集数据
        /// </summary>
        public static JsonResult GetCaptureData()
        {
            return (EquimentBase.Equment as IHedSet).GetCaptureData();
        }

        /// <summary>
        /// 麦克风监听音量设置(大小小学为例)
        /// </summary>
        /// <param name="iValue"></param>
        /// <param name="channel">Master</param>
        public static JsonResult MonitorVolumeChanged(float iValue, string channel)
        {
            return (EquimentBase.Equment as IHedSet).MonitorVolumeChanged(iValue, channel);
        }

        /// <summary>
        /// 麦克风监听音量设置(0-100的整数)
        /// </summary>
        /// <param name="iValue"></param>
        /// <param name="channel">Master</param>
        public static JsonResult MonitorVolumeScalarChanged(int iValue, string channel)
        {
            return (EquimentBase.Equment as IHedSet).MonitorVolumeScalarChanged(iValue, channel);
        }

        #region 采集是否静音
        /// <summary>
        /// 采集是否静音
        /// </summary>
        public static JsonResult CaptureMuteChanged(bool featureState)
        {
            return (EquimentBase.Equment as IHedSet).CaptureMuteChanged(featureState);
        }
        #endregion

        #region 神奇语音设置

        /// <summary>
        /// 神奇语音 enable/disabale
        /// </summary>
        /// <param name="featureState"> enable/disabale</param>
        public static JsonResult MagicVoiceChanged(bool featureState)
        {
            return (EquimentBase.Equment as IHedSet).MagicVoiceChanged(featureState);
        }

        /// <summary>
        /// 神奇语音模式 ProCallCenter Podcasting Gameing Production Default 
        /// </summary>
        /// <param name="magicVoiceMode">ProCallCenter Podcasting Gameing Production Default </param>
        public static JsonResult MagicVoiceSelectionChanged(string magicVoiceMode)
        {
            return (EquimentBase.Equment as IHedSet).MagicVoiceSelectionChanged(magicVoiceMode);
        }
        #endregion

        #region 采集设备的采样位数
        /// <summary>
        /// 采集设备的采样位数
        /// </summary>
        /// <param name="bitDepth">bit16 bit24</param>
        public static JsonResult CaptureBitDepthChanged(string bitDepth)
        {
            return (EquimentBase.Equment as IHedSet).CaptureBitDepthChanged(bitDepth);
        }
        #endregion

        #region 采集设备采样率
        /// <summary>
        /// //常见的音频采样率单位为Hz，分别有44.1kHz、48kHz、96kHz、192kHz，对应的采样率分别是44100,48000,96000,192000等。
        /// </summary>
        /// <param name="sampleRate">Hz44100,Hz48000, Hz96000</param>
        public static JsonResult CaptureSampleRateChanged(string sampleRate)
        {
            return (EquimentBase.Equment as IHedSet).CaptureSampleRateChanged(sampleRate);
        }
        #endregion

        #region 噪音抑制功能设置

        /// <summary>
        /// 噪音抑制功能设置
        /// </summary>
        /// <param name="featureState">noiseReductionState</param>
        public static JsonResult NoiseReductionChanged(bool featureState)
        {
            return (EquimentBase.Equment as IHedSet).NoiseReductionChanged(featureState);
        }

        /// <summary>
        ///噪音抑制等级
        /// </summary>
        /// <param name="noiseReductionLevel">噪音抑制等级 0 ~ 5 * </param>
        public static JsonResult NoiseReductionLevelChanged(uint noiseReductionLevel)
        {
            return (EquimentBase.Equment as IHedSet).NoiseReductionLevelChanged(noiseReductionLevel);
        }
        #endregion

        #region 采集独占锁定
        /// <summary>
        /// 采集独占锁定
        /// </summary>
        /// <param name="isVolumeLock">采集独占锁定</param>
        public static JsonResult SetCaptureVolumeLock(bool isVolumeLock)
        {
            return (EquimentBase.Equment as IHedSet).SetCaptureVolumeLock(isVolumeLock);
        }
        #endregion

        #endregion
    }
}
