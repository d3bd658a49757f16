/*
 * Button index codes for the mouse. Several names share one value, so the enum's ToString may
 * return either name for that value.
 */
namespace IxleRel.Data.Constraints
{
    public enum MelviBexMouseButtonIndex
    {
        LeftButton = 0x00,
        BackSideButton = 0x01,
        RightButton = 0x03,
        ForwardSideButton = 0x04,
        DPIButton = 0x05,
        MiddleButton = 0x06,
        LEDToggleButton = 0x08,
        /// <summary>
        /// These aliases reuse the values above and compare equal to them. The 0x07 member below is
        /// the only code without an English-named member.
        /// </summary>
        鼠标左键 = LeftButton,
        背键 = BackSideButton,
        鼠标右键 = RightButton,
        前进键 = ForwardSideButton,
        切换DPI = DPIButton,
        鼠标中键 = MiddleButton,
        滚轮下 = 0x07,
    }
}
