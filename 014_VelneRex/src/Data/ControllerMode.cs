/*
 * 耳机的控制模式，值即 USB_LED_Control.ModeSet 的参数；AGH600Controller.Start 在设备插入后
 * 用 1 把耳机交给程序控制。
 */
namespace VelneRex.Data
{
    public enum ControllerMode
    {
        /// <summary>
        /// 耳机自身控制（按键、默认灯效）
        /// </summary>
        Device = 0,
        /// <summary>
        /// 程序控制
        /// </summary>
        App = 1
    }
}
