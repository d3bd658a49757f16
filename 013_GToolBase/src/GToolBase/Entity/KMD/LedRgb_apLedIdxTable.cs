/*
 * Numbers the keys of a lighting table in declaration order, from KEY_ESC at 0 to KEY_K107 at the
 * end, so each member's value is its slot. Unlike the KMB table, there are no leading G-key slots,
 * and M1 to M5 come near the end.
 */
namespace GToolBase.Entity.KMD
{
    public enum LedRgb_apLedIdxTable
    {
        KEY_ESC,
        KEY_F1,
        KEY_F2,
        KEY_F3,
        KEY_F4,
        KEY_F5,
        KEY_F6,
        KEY_F7,
        KEY_F8,
        KEY_F9,
        KEY_F10,
        KEY_F11,
        KEY_F12,

        KEY_PRINTSCREEN,
        KEY_SCROLLLOCK,
        KEY_PAUSEBREAK,

        KEY_GRAVE_ACCENT,
        KEY_1,
        KEY_2,
        KEY_3,
        KEY_4,
        KEY_5,
        KEY_6,
        KEY_7,
        KEY_8,
        KEY_9,
        KEY_0,
        KEY_DASH,
        KEY_EQU,

        KEY_BACKSPACE,

        KEY_INSERT,
        KEY_HOME,
        KEY_PAGEUP,

        KEY_NUMLOCK,
        KEY_NDIV,
        KEY_NMUL,
        KEY_NSUB,

        KEY_TAB,

        KEY_Q,
        KEY_W,
        KEY_E,
        KEY_R,
        KEY_T,
        KEY_Y,
        KEY_U,
        KEY_I,
        KEY_O,
        KEY_P,
        KEY_LBRACKETS,
        KEY_RBRACKETS,
        KEY_BACK_OBLIQUELINE,

        KEY_DELETE,
        KEY_END,
        KEY_PAGEDOWN,

        KEY_N7,
        KEY_N8,
        KEY_N9,
        KEY_NADD,

        KEY_CAPSLOCK,

        KEY_A,
        KEY_S,
        KEY_D,
        KEY_F,
        KEY_G,
        KEY_H,
        KEY_J,
        KEY_K,
        KEY_L,
        KEY_SEMICOLON,
        KEY_QUOTATION_MARK,

        KEY_ENTER,

        /// <summary>
        /// Counting from ESC at 0, ENTER lands on 70, so the explicit 71 continues the run without
        /// a gap; changing it would shift every key below it by the same amount.
        /// </summary>
        KEY_N4 = 71,
        KEY_N5,
        KEY_N6,

        KEY_LSHIFT,

        KEY_Z,
        KEY_X,
        KEY_C,
        KEY_V,
        KEY_B,
        KEY_N,
        KEY_M,
        KEY_COMMA,
        KEY_DOT,
        KEY_OBLIQUELINE,

        KEY_RSHIFT,

        KEY_UP,

        KEY_N1,
        KEY_N2,
        KEY_N3,
        KEY_NENTER,

        KEY_LCTRL,
        KEY_LWIN,
        KEY_LALT,
        KEY_SPACE,
        KEY_RALT,
        KEY_FN,
        KEY_APP,
        KEY_RWIN,
        KEY_RCTRL,

        KEY_LEFT,
        KEY_DOWN,
        KEY_RIGHT,

        KEY_N0,
        KEY_NDOT,

        KEY_NONUS_BACK_OBLIQUELINE,
        KEY_BACK_OBLIQUELINE1,

        KEY_WIN_LOCK,
        KEY_KEY_LOCK,

        KEY_MUTE,

        /// <summary>
        /// M1 to M5 take 110 to 114, after MUTE at 109.
        /// </summary>
        KEY_M1,
        KEY_M2,
        KEY_M3,
        KEY_M4,
        KEY_M5,

        KEY_LIGHT_MODE,
        KEY_PREV_TRACK,
        KEY_PLAY_PAUSE,
        KEY_NEXT_TRACK,

        KEY_K56,
        KEY_K107, //120
    }
}
