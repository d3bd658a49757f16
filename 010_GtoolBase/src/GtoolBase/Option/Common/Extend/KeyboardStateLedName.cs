/*
 * Names four keyboard state LEDs, numbered 0 to 3 in declaration order.
 */
namespace GToolBase.Option.Common.Extend
{
    /// <summary>
    /// 设置键盘灯状态
    /// </summary>
    public enum KeyboardStateLedName
    {
        STATE_LED_NUM_LOCK,
        STATE_LED_CAPS_LOCK,
        STATE_LED_SCROLL_LOCK,
        STATE_LED_WIN_LOCK
    }
}
