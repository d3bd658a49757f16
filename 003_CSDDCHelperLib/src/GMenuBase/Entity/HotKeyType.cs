/*
 * Lists hotkey actions as paired steps for game mode, brightness, shadow control and volume, each
 * member carrying its Chinese label text in a Description attribute.
 */
using System.ComponentModel;

namespace GMenuBase.Entity
{
    public enum HotKeyType
    {
        [Description("前一个游戏模式")]
        GameModelUp,
        [Description("后一个游戏模式")]
        GameModelDown,
        [Description("亮度-")]
        LuminanceUp,
        [Description("亮度+")]
        LuminanceDown,
        [Description("暗场控制-")]
        ShadowUp,
        [Description("暗场控制+")]
        ShadowDown,
        [Description("音量-")]
        VolumeUp,
        [Description("音量+")]
        VolumeDown
    }
}
