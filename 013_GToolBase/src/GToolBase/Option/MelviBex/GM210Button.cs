/*
 * Button slots numbered 0 to 6 in declaration order, labelled in Chinese: left, right, middle,
 * forward, back, DPI cycle and the lighting on/off switch.
 */
using System.ComponentModel;

namespace GToolBase.Option.MelviBex
{
    public enum GM210Button
    {
        [Description("左键")]
        ButtonTable_msBtnL,
        [Description("右键")]
        ButtonTable_msBtnR,
        [Description("中键")]
        ButtonTable_msBtnM,
        [Description("前进键")]
        ButtonTable_userBtnForward,
        [Description("后退键")]
        ButtonTable_userBtnBack,
        [Description("DPI切换")]
        ButtonTable_userBtnDpiCycle,
        [Description("灯效开关")]
        ButtonTable_lightEnable
    }
}
