/*
 * 耳机音频设置：游戏与聊天两个声卡端点的各声道音量（百分比）、默认声音设备名和侧音等级。
 * 音量数组为 null 时 AGH600Controller.SetAudio 不改动该端点的音量。
 */
namespace VelneRex.Data
{
    public class AudioInfo
    {
        /// <summary>
        /// 游戏端点各声道音量（0~100），最多 8 个声道
        /// </summary>
        public int[] GameChannelVolumeScalar { get; set; }

        /// <summary>
        /// 聊天端点各声道音量（0~100），最多 2 个声道
        /// </summary>
        public int[] ChatChannelVolumeScalar { get; set; }

        /// <summary>
        /// 默认声音设备名（去掉括号后缀）
        /// </summary>
        public string DefaultDeviceName { get; set; }

        /// <summary>
        /// 侧音等级
        /// </summary>
        public int SideTone { get; set; }
    }
}
