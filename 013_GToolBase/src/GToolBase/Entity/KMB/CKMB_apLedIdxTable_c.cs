/*
 * Gives each LED slot of a keyboard lighting table a fixed number: the nested enum's members take
 * the values 0 to 129 in declaration order, so a member's value is its slot, and each Description
 * holds its display text. The outer class has no fields and only scopes the enum. The placeholder
 * members NULL and NULL0 to NULL3 occupy slots with no named key, so every member after them keeps
 * its number.
 */
using System.ComponentModel;

namespace GToolBase.Entity.KMB
{
    public class CKMB_apLedIdxTable_c
    {
        /// <summary>
        /// Numbering is implicit, so inserting, removing or reordering any member shifts the value
        /// of every member after it.
        /// </summary>
        public enum LedRgb_apLedIdxTable
        {
            /// <summary>
            /// G1 to G5 take slots 0 to 4, ahead of ESC at 5, so every later key sits five places
            /// further on than its KEY_ counterpart in the KMD table.
            /// </summary>
            [Description("G1")]
            LEDRGB_LED_M1,

            [Description("G2")]
            LEDRGB_LED_M2,

            [Description("G3")]
            LEDRGB_LED_M3,

            [Description("G4")]
            LEDRGB_LED_M4,

            [Description("G5")]
            LEDRGB_LED_M5,

            [Description("ESC")]
            LEDRGB_LED_ESC,

            /// <summary>
            /// F1 to F12 take 6 to 17; for example F5 is 6 + 4 = 10.
            /// </summary>
            [Description("F1")]
            LEDRGB_LED_F1,

            [Description("F2")]
            LEDRGB_LED_F2,

            [Description("F3")]
            LEDRGB_LED_F3,

            [Description("F4")]
            LEDRGB_LED_F4,

            [Description("F5")]
            LEDRGB_LED_F5,

            [Description("F6")]
            LEDRGB_LED_F6,

            [Description("F7")]
            LEDRGB_LED_F7,

            [Description("F8")]
            LEDRGB_LED_F8,

            [Description("F9")]
            LEDRGB_LED_F9,

            [Description("F10")]
            LEDRGB_LED_F10,

            [Description("F11")]
            LEDRGB_LED_F11,

            [Description("F12")]
            LEDRGB_LED_F12,

            [Description("PRINTSCREEN")]
            LEDRGB_LED_PRINTSCREEN,

            [Description("SCROLLLOCK")]
            LEDRGB_LED_SCROLLLOCK,

            [Description("PAUSEBREAK")]
            LEDRGB_LED_PAUSEBREAK,

            [Description("ACCENT")]
            LEDRGB_LED_GRAVE_ACCENT,

            /// <summary>
            /// Digits run 1 to 9 and then 0 as 22 to 31, so LEDRGB_LED_0 is 31, not 22.
            /// </summary>
            [Description("1")]
            LEDRGB_LED_1,

            [Description("2")]
            LEDRGB_LED_2,

            [Description("3")]
            LEDRGB_LED_3,

            [Description("4")]
            LEDRGB_LED_4,

            [Description("5")]
            LEDRGB_LED_5,

            [Description("6")]
            LEDRGB_LED_6,

            [Description("7")]
            LEDRGB_LED_7,

            [Description("8")]
            LEDRGB_LED_8,

            [Description("9")]
            LEDRGB_LED_9,

            [Description("0")]
            LEDRGB_LED_0,

            [Description("DASH")]
            LEDRGB_LED_DASH,

            [Description("EQU")]
            LEDRGB_LED_EQU,

            [Description("BACKSPACE")]
            LEDRGB_LED_BACKSPACE,

            [Description("INSERT")]
            LEDRGB_LED_INSERT,

            [Description("HOME")]
            LEDRGB_LED_HOME,

            [Description("PAGEUP")]
            LEDRGB_LED_PAGEUP,

            [Description("NUMLOCK")]
            LEDRGB_LED_NUMLOCK,

            [Description("NDIV")]
            LEDRGB_LED_NDIV,

            [Description("NMUL")]
            LEDRGB_LED_NMUL,

            [Description("NSUB")]
            LEDRGB_LED_NSUB,

            [Description("TAB")]
            LEDRGB_LED_TAB,

            /// <summary>
            /// Q to P take 43 to 52 in keyboard row order, not alphabetical order.
            /// </summary>
            [Description("Q")]
            LEDRGB_LED_Q,

            [Description("W")]
            LEDRGB_LED_W,

            [Description("E")]
            LEDRGB_LED_E,

            [Description("R")]
            LEDRGB_LED_R,

            [Description("T")]
            LEDRGB_LED_T,

            [Description("Y")]
            LEDRGB_LED_Y,

            [Description("U")]
            LEDRGB_LED_U,

            [Description("I")]
            LEDRGB_LED_I,

            [Description("O")]
            LEDRGB_LED_O,

            [Description("P")]
            LEDRGB_LED_P,

            [Description("LBRACKETS")]
            LEDRGB_LED_LBRACKETS,

            [Description("RBRACKETS")]
            LEDRGB_LED_RBRACKETS,

            /// <summary>
            /// This member is 55 and shares the description OBLIQUELINE with LEDRGB_LED_OBLIQUELINE
            /// at 89, so the text alone does not identify which of the two is meant.
            /// </summary>
            [Description("OBLIQUELINE")]
            LEDRGB_LED_BACK_OBLIQUELINE,

            [Description("DELETE")]
            LEDRGB_LED_DELETE,

            [Description("END")]
            LEDRGB_LED_END,

            [Description("PAGEDOWN")]
            LEDRGB_LED_PAGEDOWN,

            [Description("N7")]
            LEDRGB_LED_N7,

            [Description("N8")]
            LEDRGB_LED_N8,

            [Description("N9")]
            LEDRGB_LED_N9,

            [Description("NADD")]
            LEDRGB_LED_NADD,

            [Description("CAPSLOCK")]
            LEDRGB_LED_CAPSLOCK,

            /// <summary>
            /// A to L take 64 to 72.
            /// </summary>
            [Description("A")]
            LEDRGB_LED_A,

            [Description("S")]
            LEDRGB_LED_S,

            [Description("D")]
            LEDRGB_LED_D,

            [Description("F")]
            LEDRGB_LED_F,

            [Description("G")]
            LEDRGB_LED_G,

            [Description("H")]
            LEDRGB_LED_H,

            [Description("J")]
            LEDRGB_LED_J,

            [Description("K")]
            LEDRGB_LED_K,

            [Description("L")]
            LEDRGB_LED_L,

            [Description("SEMICOLON")]
            LEDRGB_LED_SEMICOLON,

            [Description("MARK")]
            LEDRGB_LED_QUOTATION_MARK,

            [Description("ENTER")]
            LEDRGB_LED_ENTER,

            [Description("N4")]
            LEDRGB_LED_N4,

            [Description("N5")]
            LEDRGB_LED_N5,

            [Description("N6")]
            LEDRGB_LED_N6,

            [Description("LSHIFT")]
            LEDRGB_LED_LSHIFT,

            /// <summary>
            /// Z to M take 80 to 86.
            /// </summary>
            [Description("Z")]
            LEDRGB_LED_Z,

            [Description("X")]
            LEDRGB_LED_X,

            [Description("C")]
            LEDRGB_LED_C,

            [Description("V")]
            LEDRGB_LED_V,

            [Description("B")]
            LEDRGB_LED_B,

            [Description("N")]
            LEDRGB_LED_N,

            [Description("M")]
            LEDRGB_LED_M,

            [Description("COMMA")]
            LEDRGB_LED_COMMA,

            [Description("DOT")]
            LEDRGB_LED_DOT,

            [Description("OBLIQUELINE")]
            LEDRGB_LED_OBLIQUELINE,

            [Description("RSHIFT")]
            LEDRGB_LED_RSHIFT,

            [Description("UP")]
            LEDRGB_LED_UP,

            [Description("N1")]
            LEDRGB_LED_N1,

            [Description("N2")]
            LEDRGB_LED_N2,

            [Description("N3")]
            LEDRGB_LED_N3,

            [Description("NENTER")]
            LEDRGB_LED_NENTER,

            [Description("LCTRL")]
            LEDRGB_LED_LCTRL,

            [Description("LWIN")]
            LEDRGB_LED_LWIN,

            [Description("LALT")]
            LEDRGB_LED_LALT,

            [Description("SPACE")]
            LEDRGB_LED_SPACE,

            [Description("RALT")]
            LEDRGB_LED_RALT,

            [Description("FN")]
            LEDRGB_LED_FN,

            [Description("APP")]
            LEDRGB_LED_APP,

            /// <summary>
            /// NULL is 103 and sits between APP at 102 and RCTRL at 104, holding a slot that has no
            /// named key.
            /// </summary>
            [Description("NULL")]
            NULL,

            [Description("RCTRL")]
            LEDRGB_LED_RCTRL,

            [Description("LEFT")]
            LEDRGB_LED_LEFT,

            [Description("DOWN")]
            LEDRGB_LED_DOWN,

            [Description("RIGHT")]
            LEDRGB_LED_RIGHT,

            [Description("N0")]
            LEDRGB_LED_N0,

            [Description("NDOT")]
            LEDRGB_LED_NDOT,

            [Description("K45")]
            LEDRGB_LED_K45,

            /// <summary>
            /// NULL0 is 111 and NULL1 is 113, so they sit on either side of WIN_LOCK at 112.
            /// </summary>
            [Description("NULL0")]
            NULL0,

            [Description("LOCK")]
            LEDRGB_LED_WIN_LOCK,

            [Description("NULL1")]
            NULL1,

            [Description("MUTE")]
            LEDRGB_LED_MUTE,

            [Description("MODE")]
            LEDRGB_LED_LIGHT_MODE,

            /// <summary>
            /// PREV_TRACK at 116 and NEXT_TRACK at 118 both carry the description TRACK, so only
            /// the member name or value tells them apart.
            /// </summary>
            [Description("TRACK")]
            LEDRGB_LED_PREV_TRACK,

            [Description("PAUSE")]
            LEDRGB_LED_PLAY_PAUSE,

            [Description("TRACK")]
            LEDRGB_LED_NEXT_TRACK,

            [Description("STOP")]
            LEDRGB_LED_STOP,

            [Description("LIGHT_MODE_CHG")]
            LEDRGB_LED_LIGHT_MODE_CHG,

            [Description("ON")]
            LEDRGB_LED_ON,

            [Description("WEB_HOME")]
            LEDRGB_LED_WEB_HOME,

            [Description("DPAD_CHG")]
            LEDRGB_LED_DPAD_CHG,

            [Description("MEDIA")]
            LEDRGB_LED_MEDIA,

            [Description("LOGO1")]
            LEDRGB_LED_LOGO1,

            /// <summary>
            /// NULL2 is 126 and NULL3 is 128, so they sit on either side of K56 at 127.
            /// </summary>
            [Description("NULL2")]
            NULL2,

            [Description("K56")]
            LEDRGB_LED_K56,

            [Description("NULL3")]
            NULL3,

            /// <summary>
            /// ZZ_LASTONE is 129, which equals the number of members declared before it, so its
            /// value can serve as the slot count or as a loop bound.
            /// </summary>
            [Description("LASTONE")]
            ZZ_LASTONE,
        }

        /// <summary>
        /// The constructor does nothing, because the class holds no state of its own.
        /// </summary>
        public CKMB_apLedIdxTable_c()
        {
        }
    }
}
