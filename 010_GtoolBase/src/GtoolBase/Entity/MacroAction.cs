/*
 * Declares the macro action and macro device enums used by profile data. Each enum starts at Null
 * = 0. The extra members marked UnbindEnumExtended are aliases that share a primary member's
 * value, so Enum.Parse on "press" or "按下" gives Dowm (1).
 */
using Zenas.ClassLib;
using System.ComponentModel;

namespace GToolBase.Entity
{
    /// <summary>
    /// 宏动作
    /// </summary>
    public enum MacroAction
    {
        [UnbindEnumExtendedAttribute]
        Null,
        /// <summary>
        /// 下
        /// </summary>
        [Description("↓")]
        Dowm,

        /// <summary>
        /// 上
        /// </summary>
        [Description("↑")]
        Up,
        // 北鹰(BeiYing)、MelviBex 设备用的名
        [UnbindEnumExtended]
        press = Dowm,
        /// <summary>
        /// key maps to Up (2), not to Dowm, so a parsed "key" means the release action.
        /// </summary>
        [UnbindEnumExtended]
        key = Up,
        [UnbindEnumExtended]
        按下 = Dowm,
    }

    /// <summary>
    /// 宏设备
    /// </summary>
    public enum MacroEquipment
    {
        [UnbindEnumExtendedAttribute]
        Null,

        /// <summary>
        /// 键盘
        /// </summary>
        [Description("键盘")]
        KeyBoard,

        /// <summary>
        /// 鼠标
        /// </summary>
        [Description("鼠标")]
        Mouse,
        // 北鹰(BeiYing)、MelviBex 设备用的名
        [UnbindEnumExtended]
        unused = Null,
        [UnbindEnumExtended]
        keyboard = KeyBoard,
        [UnbindEnumExtended]
        mouse = Mouse,
        [UnbindEnumExtended]
        键盘 = KeyBoard,
        [UnbindEnumExtended]
        鼠标 = Mouse,
    }
}
