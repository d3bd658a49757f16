/*
 * Declares the report-rate, polling-type and light-effect enums. Alias members marked
 * UnbindEnumExtended reuse a primary member's number, so several names parse to one value. C# does
 * not fix which name it picks when formatting a duplicated value, so ToString on these enums may
 * not give the primary name.
 */
using Zenas.ClassLib;
using System.ComponentModel;

namespace GToolBase.Entity
{
    /// <summary>
    /// Each value equals its rate in Hz, so (int)Rate500 is 500.
    /// </summary>
    public enum ReportRate
    {
        [UnbindEnumExtendedAttribute]
        [Description("0Hz")]
        Rate0 = 0,
        [Description("125Hz")]
        Rate125 = 125,
        [Description("250Hz")]
        Rate250 = 250,
        [Description("500Hz")]
        Rate500 = 500,
        [Description("1000Hz")]
        Rate1000 = 1000
    }

    /// <summary>
    /// 轮询率
    /// </summary>
    public enum PollingType
    {
        /// <summary>
        /// Codes run opposite to rate: for the four Polling members, code × rate is 1000, for
        /// example 4 × 250.
        /// </summary>
        [Description("Polling1000")]
        Polling1000 = 1,
        [Description("Polling500")]
        Polling500 = 2,
        [Description("Polling250")]
        Polling250 = 4,
        [Description("Polling125")]
        Polling125 = 8,
        // 北鹰(BeiYing)、MelviBex 设备的回报率名
        [UnbindEnumExtended]
        P1000 = Polling1000,
        [UnbindEnumExtended]
        P500 = Polling500,
        [UnbindEnumExtended]
        P250 = Polling250,
        [UnbindEnumExtended]
        P125 = Polling125,
        /// <summary>
        /// There is no R250 alias, so Enum.Parse on "R250" throws.
        /// </summary>
        [UnbindEnumExtended]
        R1000 = Polling1000,
        [UnbindEnumExtended]
        R500 = Polling500,
        [UnbindEnumExtended]
        R125 = Polling125,
        [UnbindEnumExtended]
        R8000 = 16,
    }

    /// <summary>
    /// 灯光 特效
    /// </summary>
    public enum SYNC_EFFECT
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
        LIGHT_EFFECT_BreathCycle,

        /// <summary>
        /// 闪烁
        /// </summary>
        [Description("闪烁")]
        LIGHT_EFFECT_Blink,
        /// <summary>
        /// Takes the value 3 after LIGHT_EFFECT_Blink = 2, one past the last real effect. The
        /// aliases below set explicit values, so they don't move it.
        /// </summary>
        [UnbindEnumExtendedAttribute]
        ZZ_LastOne,
        /// <summary>
        /// 常亮
        /// </summary>
        [UnbindEnumExtended]
        Static = LIGHT_EFFECT_FullLight,
        // 鼠标 (JALBERIO AZ2) 使用的名称
        [UnbindEnumExtended]
        [Description("呼吸灯")]
        Respiration = LIGHT_EFFECT_BreathCycle,
        [UnbindEnumExtended]
        [Description("闪烁")]
        LightingMode = LIGHT_EFFECT_Blink,
        // 北鹰(BeiYing) 设备用的名
        [UnbindEnumExtended]
        Normal = LIGHT_EFFECT_FullLight,
        [UnbindEnumExtended]
        Breath = LIGHT_EFFECT_BreathCycle,
        [UnbindEnumExtended]
        Blink = LIGHT_EFFECT_Blink,
    };
}
