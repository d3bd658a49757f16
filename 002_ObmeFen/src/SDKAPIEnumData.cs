/*
 * 声卡SDK接口用到的枚举：插孔类型（RenderDeviceInit 用它挑选播放设备）。音频端点数据流向 EDataFlow
 * 是 CoreAudioApi 的。
 */
namespace ObmeFen
{
    /// <summary>
    /// DEVICEINFO.JackType 的插孔类型；2 是录音插孔（CaptureDeviceInit 只取 JackType == 2 的设备），
    /// 这里列出的都是播放插孔
    /// </summary>
    public enum JACKTYPE
    {
        JackSpeaker = 0,
        JackSPDIF = 1,
        JackHeadphone = 3,
        JackSpeakerQuarter = 4
    }
}
