using System.ComponentModel;
using Zenas.ClassLib;

namespace Gtool.Entity.LightEffect
{
    public enum MNTLightEffect
    {
        LIGHT_EFFECT_FullLight = 0,
        LIGHT_EFFECT_BreathCycle = 1,
        LIGHT_EFFECT_SIMPLE_SHIFT = 2,
        LIGHT_EFFECT_GRADIENT_SHIFT = 3,
        LIGHT_EFFECT_SIMPLE_FILLING = 4,
        LIGHT_EFFECT_1_WAY_FILLING = 5,
        LIGHT_EFFECT_2_WAY_FILLING = 6,
        LIGHT_EFFECT_MOTION_POINT = 7,
        LIGHT_EFFECT_ZOOM = 8,
        LIGHT_EFFECT_DISCOLOR = 9,
        LIGHT_EFFECT_WATER_WAVE = 10,
        LIGHT_EFFECT_Blink = 11,
        LIGHT_EFFECT_AUTO = 12,
        LIGHT_EFFECT_MUSIC = 13,

        // 用以定义特效选项总个数
        LIGHT_EFFECT_TOTAL = 14,

        LIGHT_EFFECT_Default = 13,

        /// <summary>
        /// 随音乐律动的波浪
        /// </summary>
        [UnbindEnumExtended]
        瞬_波浪 = LIGHT_EFFECT_MUSIC,

        /// <summary>
        /// 击杀纳什男爵
        /// </summary>
        [Description("击杀纳什男爵")]
        LIGHT_EFFECT_Baron_Nashor_Killed = 16,

        /// <summary>
        /// 红方胜利
        /// </summary>
        [Description("红方胜利")]
        LIGHT_EFFECT_Victory_RedNexusFall = 17,

        /// <summary>
        /// 蓝方胜利
        /// </summary>
        [Description("蓝方胜利")]
        LIGHT_EFFECT_Victory_BlueNexusFall = 18,

        /// <summary>
        /// 红方失败
        /// </summary>
        [Description("红方失败")]
        LIGHT_EFFECT_Defeat_RedNexusFall = 19,

        /// <summary>
        /// 蓝方失败
        /// </summary>
        [Description("蓝方失败")]
        LIGHT_EFFECT_Defeat_BlueNexusFall = 20,

        /// <summary>
        /// 击杀远古巨龙
        /// </summary>
        [Description("击杀远古巨龙")]
        LIGHT_EFFECT_Elder_Dragon_Killed = 21,

        /// <summary>
        /// 击杀
        /// </summary>
        [Description("击杀")]
        LIGHT_EFFECT_Kill = 22,

        /// <summary>
        /// 双杀
        /// </summary>
        [Description("双杀")]
        LIGHT_EFFECT_Double_Kill = 23,

        /// <summary>
        /// 三杀
        /// </summary>
        [Description("三杀")]
        LIGHT_EFFECT_Triple_Kill = 24,

        /// <summary>
        /// 四杀
        /// </summary>
        [Description("四杀")]
        LIGHT_EFFECT_Quadra_Kill = 25,

        /// <summary>
        /// 五杀
        /// </summary>
        [Description("五杀")]
        LIGHT_EFFECT_Penta_Kill = 26,

        /// <summary>
        /// 击杀海洋亚龙
        /// </summary>
        [Description("击杀海洋亚龙")]
        LIGHT_EFFECT_Ocean_Drake_Killed = 27,

        /// <summary>
        /// 击杀地狱亚龙
        /// </summary>
        [Description("击杀地狱亚龙")]
        LIGHT_EFFECT_Infernal_Drake_Killed = 28,

        /// <summary>
        /// 击杀山脉亚龙
        /// </summary>
        [Description("击杀山脉亚龙")]
        LIGHT_EFFECT_Cloud_Drake_Killed = 29,

        /// <summary>
        /// 击杀云霄亚龙
        /// </summary>
        [Description("击杀云霄亚龙")]
        LIGHT_EFFECT_Mountain_Drake_Killed = 30,

        /// <summary>
        /// 击杀峡谷先锋
        /// </summary>
        [Description("击杀峡谷先锋")]
        LIGHT_EFFECT_Rift_Herald_Killed = 31,

        /// <summary>
        /// LIGHT_EFFECT_First_Blood
        /// </summary>
        [Description("第一滴血")]
        LIGHT_EFFECT_First_Blood = 32,

        /// <summary>
        /// 我方第一块砖
        /// </summary>
        [Description("我方第一块砖")]
        LIGHT_EFFECT_First_Turret_Destroyed_By_Team = 33,

        /// <summary>
        /// 敌方第一块砖
        /// </summary>
        [Description("敌方第一块砖")]
        LIGHT_EFFECT_First_Turret_Destroyed_By_Enemy = 34,

        /// <summary>
        /// 等级6
        /// </summary>
        [Description("等级6")]
        LIGHT_EFFECT_Level_6 = 35,

        /// <summary>
        /// 等级11
        /// </summary>
        [Description("等级11")]
        LIGHT_EFFECT_Level_11 = 36,

        /// <summary>
        /// 等级18
        /// </summary>
        [Description("等级18")]
        LIGHT_EFFECT_Level_18 = 37,

        /// <summary>
        /// LIGHT_EFFECT_Turrets_destroyed_by_team
        /// </summary>
        [Description("我方摧毁防御塔")]
        LIGHT_EFFECT_Turrets_destroyed_by_team = 38,

        /// <summary>
        /// 敌方摧毁防御塔
        /// </summary>
        [Description("敌方摧毁防御塔")]
        LIGHT_EFFECT_Turrets_Destroyed_By_Enemy = 39,

        /// <summary>
        /// 游戏开始
        /// </summary>
        [Description("游戏开始")]
        LIGHT_EFFECT_Game_Start = 43,

        /// <summary>
        /// 固定(常亮)
        /// </summary>
        [UnbindEnumExtended]
        FIXED = LIGHT_EFFECT_FullLight,

        /// <summary>
        /// 霓虹(颜色循环变化)
        /// </summary>
        [UnbindEnumExtended]
        Neon = LIGHT_EFFECT_DISCOLOR,
    }

}
