/*
 * 耳机灯效，值即 USB_LED_Control.ControlMode 的模式号。4（雷达）可选方向，6（螺旋彩虹）不选颜色
 * （见 AGH600Controller.CalculateColorMode 与 AGH600Oper.GetEffectModeList）。
 */
using System.ComponentModel;

namespace VelneRex.Data
{
    /// <summary>
    /// Values run without gaps from 1 to 6, so 0 names no effect; HeadsetLight starts at Static
    /// (1).
    /// </summary>
    public enum Headset_EFFECT
    {
        [Description("常亮")]
        Static = 1,
        [Description("呼吸")]
        Breathing = 2,
        [Description("闪烁")]
        Flash = 3,
        [Description("雷达")]
        Radar = 4,
        [Description("警告")]
        Warning = 5,
        [Description("螺旋彩虹")]
        SpiralRainBow = 6,
    }
}
