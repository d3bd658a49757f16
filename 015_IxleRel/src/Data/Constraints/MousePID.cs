/*
 * Mouse button codes in a 16-bit value, each one a distinct single bit.
 */
using System;

namespace IxleRel.Data.Constraints
{
    public enum MousePID : UInt16
    {
        KEY_Left = 0x01,
        KEY_Right = 0x02,
        KEY_Middle = 0x04,
        KEY_SideBack = 0x08,
        KEY_SideForward = 0x10,
        鼠标左 = KEY_Left,
        鼠标右 = KEY_Right,
        鼠标中 = KEY_Middle,
        鼠标侧键1 = KEY_SideBack,
        /// <summary>
        /// This shares 0x10 with KEY_SideForward, so the two compare equal.
        /// </summary>
        鼠标滚轮 = 0x10
    }
}
