using GToolBase.Entity;
using GToolBase.Entity.Common;
using Zenas.ClassLib;

namespace GTool.Core
{
    /// <summary>
    /// 头显设置接口
    /// </summary>
    public interface IHedSet : IDTS
    {
        /// <summary>
        /// 检查设备可访问性
        /// </summary>
        /// <returns></returns>
        JsonResult CheckDeviceAccessible();

        /// <summary>
        /// 获取输出设备数据
        /// </summary>
        /// <returns></returns>
        JsonResult GetRenderData();

        /// <summary>
        /// 获取设备支持项
        /// </summary>
        /// <returns></returns>
        JsonResult GetSupportFeatures();

        /// <summary>
        /// 设置输出设备的音量
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        JsonResult VolumeChanged(float iValue, string channel = "Master");

        /// <summary>
        /// 设置输出设备的音量百分比 PC
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        JsonResult VolumeScalarChanged(int iValue, string channel = "Master");

        /// <summary>
        /// 设置输出设备静音状态 PC
        /// </summary>
        /// <param name="featureState"></param>
        /// <returns></returns>
        JsonResult MuteChanged(bool featureState);

        /// <summary>
        /// 虚拟低音状态 PC
        /// </summary>
        /// <param name="featureState"></param>
        /// <returns></returns>
        JsonResult VirtualBassChanged(bool featureState);

        /// <summary>
        /// 虚拟低音模式 PC
        /// </summary>
        /// <param name="virtualBassMode"></param>
        /// <returns></returns>
        JsonResult VirtualBassModeChanged(string virtualBassMode);

        /// <summary>
        /// 虚拟低音级别 PC
        /// </summary>
        /// <param name="virtualBassLevel"></param>
        /// <returns></returns>
        JsonResult VirtualBassLevelChanged(uint virtualBassLevel);

        /// <summary>
        /// 虚拟低音截止频率 PC
        /// </summary>
        /// <param name="virtualBassCutOffFrequency"></param>
        /// <returns></returns>
        JsonResult VirtualBassCutOffFrequencyChanged(uint virtualBassCutOffFrequency);

        /// <summary>
        /// 清晰语音状态 PC
        /// </summary>
        /// <param name="featureState"></param>
        /// <returns></returns>
        JsonResult VoiceClarityChanged(bool featureState);

        /// <summary>
        /// 清晰语音级别 PC
        /// </summary>
        /// <param name="voiceClarityLevel"></param>
        /// <returns></returns>
        JsonResult VoiceClarityLevelChanged(uint voiceClarityLevel);

        /// <summary>
        /// 键盘噪音抑制级别
        /// </summary>
        /// <param name="noiseSuppressionLevel"></param>
        /// <returns></returns>
        JsonResult VoiceClarityNoiseSuppressionLevelChanged(uint noiseSuppressionLevel);

        /// <summary>
        /// 虚拟环绕声状态
        /// </summary>
        /// <param name="featureState"></param>
        /// <returns></returns>
        JsonResult VirtualSurroundChanged(bool featureState);

        /// <summary>
        /// 虚拟环绕声模式
        /// </summary>
        /// <param name="virtualSurroundMode"></param>
        /// <returns></returns>
        JsonResult VirtualSurroundModeChanged(string virtualSurroundMode);

        /// <summary>
        /// 虚拟属相方式
        /// </summary>
        /// <param name="virtualSurroundRoom"></param>
        /// <returns></returns>
        JsonResult VirtualSurroundRoomChanged(string virtualSurroundRoom);

        /// <summary>
        /// 设置输出设备采样率
        /// </summary>
        /// <param name="sampleRate"></param>
        /// <returns></returns>
        JsonResult RenderSampleRateChanged(string sampleRate);

        /// <summary>
        /// 设置输出设备采样位数
        /// </summary>
        /// <param name="bitDepth"></param>
        /// <returns></returns>
        JsonResult RenderBitDepthChanged(string bitDepth);

        /// <summary>
        /// 播放测试音
        /// </summary>
        /// <returns></returns>
        JsonResult PlayTestAudio(string channel);

        /// <summary>
        /// 音量锁定设置 输出设备
        /// </summary>
        /// <param name="isVolumeLock"></param>
        /// <returns></returns>
        JsonResult SetRenderVolumeLock(bool isVolumeLock);

        /// <summary>
        /// 侧音控制
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        JsonResult SetSideTone(int level);

        /// <summary>
        /// 设置默认音频设备
        /// </summary>
        /// <param name="soundName"></param>
        /// <returns></returns>
        JsonResult SetDefaultSoundDevice(string soundName);

        /// <summary>
        /// 设置游戏音量百分比
        /// </summary>
        /// <returns></returns>
        JsonResult GamingVolumeScalarChanged(int iValue, string channel = "Master");

        /// <summary>
        /// 获取输入设备数据
        /// </summary>
        /// <returns></returns>
        JsonResult GetCaptureData();

        /// <summary>
        /// 设置输入设备的音量
        /// </summary>
        /// <param name="iValue"></param>
        /// <param name="channel"></param>
        /// <returns></returns>
        JsonResult MonitorVolumeChanged(float iValue, string channel);

        /// <summary>
        /// 设置输入设备的音量百分比
        /// </summary>
        /// <param name="iValue"></param>
        /// <param name="channel"></param>
        /// <returns></returns>
        JsonResult MonitorVolumeScalarChanged(int iValue, string channel);

        /// <summary>
        /// 设置输入设备静音状态
        /// </summary>
        /// <param name="featureState"></param>
        /// <returns></returns>
        JsonResult CaptureMuteChanged(bool featureState);

        /// <summary>
        /// 魔声 状态
        /// </summary>
        /// <param name="featureState"></param>
        /// <returns></returns>
        JsonResult MagicVoiceChanged(bool featureState);

        /// <summary>
        /// 魔声 模式
        /// </summary>
        /// <param name="magicVoiceMode"></param>
        /// <returns></returns>
        JsonResult MagicVoiceSelectionChanged(string magicVoiceMode);

        /// <summary>
        /// 降噪处理状态 PC
        /// </summary>
        /// <returns></returns>
        JsonResult NoiseReductionChanged(bool featureState);

        /// <summary>
        /// 降噪处理级别 PC
        /// </summary>
        /// <returns></returns>
        JsonResult NoiseReductionLevelChanged(uint noiseReductionLevel);

        /// <summary>
        /// 设置输入设备采样率
        /// </summary>
        /// <param name="sampleRate"></param>
        /// <returns></returns>
        JsonResult CaptureSampleRateChanged(string sampleRate);

        /// <summary>
        /// 设置输入设备采样位数
        /// </summary>
        /// <param name="bitDepth"></param>
        /// <returns></returns>
        JsonResult CaptureBitDepthChanged(string bitDepth);

        /// <summary>
        /// 音量锁定设置 输入设备
        /// </summary>
        /// <param name="isVolumeLock"></param>
        /// <returns></returns>
        JsonResult SetCaptureVolumeLock(bool isVolumeLock);
    }
}
