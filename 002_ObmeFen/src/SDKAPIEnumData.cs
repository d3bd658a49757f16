/*
 * 声卡SDK接口用到的枚举：音频端点数据流向（DeviceType 的取值来源）和插孔类型（RenderDeviceInit
 * 用它挑选播放设备）。
 */
namespace ObmeFen
{
    /// <summary>
    /// 音频端点数据流向，取值与系统音频端点接口一致：播放 0，录音 1
    /// </summary>
    public enum EDataFlow
    {
        eRender = 0,
        eCapture = 1
    }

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
