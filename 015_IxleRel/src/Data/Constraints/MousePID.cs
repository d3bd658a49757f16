using System;

namespace IxleRel.Data.Constraints
{
    public enum MousePID : UInt16
    {
        KEY_Left = 0x01,
        KEY_Right = 0x02,
        KEY_Middle = 0x04,
        KEY_SideBack = 0x08,
        KEY_SideForward = 0x16
    }
}
