/*
 * Modifier keys as bit flags in a 16-bit field, with one bit per left or right key, combined with
 * bitwise OR.
 */
using System;

namespace IxleRel.Data.Constraints
{
    [Flags]
    public enum ModifyKey : UInt16
    {
        KEY_LCTRL = 0x01,
        KEY_LSHIFT = 0x02,
        KEY_LALT = 0x04,
        KEY_LWIN = 0x08,
        KEY_RCTRL = 0x10,
        KEY_RSHIFT = 0x20,
        KEY_RALT = 0x40,
        KEY_RWIN = 0x80,
        /// <summary>
        /// NONE is zero, so HasFlag(NONE) is true for every value. Test for it with equality
        /// instead.
        /// </summary>
        NONE = 0x00,
        /// <summary>
        /// These short names alias the left-hand bits, so Ctrl | Shift equals 0x03.
        /// </summary>
        Ctrl = KEY_LCTRL,
        Shift = KEY_LSHIFT,
        Alt = KEY_LALT,
        Win = KEY_LWIN
    }
}
