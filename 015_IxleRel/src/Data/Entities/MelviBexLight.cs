using IxleRel.Data.Constraints;

namespace IxleRel.Data.Entities
{
    /// <summary>
    /// 灯效信息
    /// </summary>
    public class MelviBexLight
    {
        /// <summary>
        /// 呼吸模式（Mouse_EFFECT）
        /// </summary>
        public uint LEDBreathMode { get; set; } = (uint)Mouse_EFFECT.LED_Breath_Mode_CPI_Breath;

        /// <summary>
        /// 呼吸速度 0、1、2
        /// </summary>
        public uint BreathRate { get; set; } = 1;

        /// <summary>
        /// 模式是 Mouse_EFFECT 之一且速度在 0～2 之间
        /// </summary>
        public bool IsValueValid()
        {
            return LEDBreathMode <= (uint)Mouse_EFFECT.HW_OFF && BreathRate <= 2;
        }
    }
}
