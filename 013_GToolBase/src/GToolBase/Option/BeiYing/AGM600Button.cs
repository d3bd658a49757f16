using System.ComponentModel;

namespace GToolBase.Option.BeiYing
{
    /// <summary>
    /// AGM600 (KM710) 鼠标按键（值为按键序号，GMBYOper.GetMatrixIndex 换算为键矩阵下标）
    /// </summary>
    public enum AGM600Button
    {
        [Description("左键")]
        ButtonTable_msBtnL = 0,
        [Description("右键")]
        ButtonTable_msBtnR = 1,
        [Description("中键")]
        ButtonTable_msBtnM = 2,
        [Description("后退键")]
        ButtonTable_userBtnBack = 3,
        [Description("前进键")]
        ButtonTable_userBtnForward = 4,
        [Description("DPI+")]
        ButtonTable_userBtnDpiInc = 5,
        [Description("DPI-")]
        ButtonTable_userBtnDpiDec = 6,
        [Description("DPI切换")]
        ButtonTable_userBtnDpiCycle = 7,
        [Description("灯效开关")]
        ButtonTable_lightEnable = 10
    }
}
