/*
 * Names four GH300 light effects with values 0 to 3, each with a Chinese Description, and gives
 * each value a second name marked UnbindEnumExtended. Because two names share each value,
 * Enum.ToString on a value may return either name, and Enum.GetNames lists all eight.
 */
using System.ComponentModel;
using Zenas.ClassLib;

namespace Gtool.Entity.Headset.GH300
{
    public enum GH300_EFFECT
    {
        /// <summary>
        /// 全亮
        /// </summary>
        [Description("全亮")]
        LIGHT_EFFECT_FullLight = 0,
        /// <summary>
        /// 呼吸灯
        /// </summary>
        [Description("呼吸灯")]
        LIGHT_EFFECT_BreathCycle = 1,
        /// <summary>
        /// 闪烁
        /// </summary>
        [Description("闪烁")]
        LIGHT_EFFECT_Blink = 2,
        /// <summary>
        /// 心跳
        /// </summary>
        [Description("心跳")]
        LIGHT_EFFECT_HeartBeat = 3,

        // 设备层（CDeviceGH300）使用的短名，不列入灯效列表
        [UnbindEnumExtended]
        FullLight = LIGHT_EFFECT_FullLight,
        [UnbindEnumExtended]
        BreatheCycle = LIGHT_EFFECT_BreathCycle,
        [UnbindEnumExtended]
        Blink = LIGHT_EFFECT_Blink,
        [UnbindEnumExtended]
        HeartBeat = LIGHT_EFFECT_HeartBeat,
    }
}
