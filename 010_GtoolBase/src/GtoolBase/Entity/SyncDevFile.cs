/*
 * Holds the light-effect settings that device light classes share. The bool constructor calls
 * DataChecked and selects full light, while the parameterless one leaves the lists null.
 * DataChecked fills only missing or empty lists and keeps existing ones, and EffectName calls it
 * on each read. As a result ColorList, EffectList and LedEffectList are non-null once EffectName
 * has been read. ColorRest swaps in a black two-zone colour list.
 */
using CDirectoryDealLib;
using GtoolBase.DevUSBEvent;
using GToolBase.Entity.Common.Light;
using GToolBase.Entity.Profile;
using System;
using System.Collections.Generic;
using Zenas.ClassLib;

namespace GToolBase.Entity
{
    [Serializable]
    public class SyncDevFile
    {
        /// <summary>
        /// Speed starts at 1 and Brightness at 2, each below the fixed MaxSpeed of 2 and
        /// MaxBrightness of 3.
        /// </summary>
        public int Speed { get; set; } = 1;

        public int Brightness { get; set; } = 2;

        public List<ColorInfo> EffectColors { get; set; } = new List<ColorInfo>();

        public bool SysTick { get; set; } = true;

        /// <summary>
        /// Leaves ColorList, EffectList and LedEffectList null and Effect at 0 until DataChecked
        /// runs.
        /// </summary>
        public SyncDevFile()
        {
        }
        public SyncDevFile(bool create)
        {
            DataChecked();
            // Stores the underlying value of LIGHT_EFFECT_FullLight, which EffectName later
            // matches against EnumItem.Value.
            Effect = SYNC_EFFECT.LIGHT_EFFECT_FullLight.GetHashCode();
        }

        /// <summary>
        /// 数据检查
        /// </summary>
        public void DataChecked()
        {
            // A list that already has entries is kept as it is, even if it has only one zone.
            if (ColorList == null || ColorList.Count == 0)
            {
                //默认两个区域，红
                this.ColorList = new List<ColorInfo>()
                {
                    new ColorInfo(255,0,0,LightType.MainLight),
                    new ColorInfo(255,0,0,LightType.SideLight)
                };
            }

            if (EffectList == null || EffectList.Count == 0)
            {
                this.EffectList = Zenas.ClassLib.EnumExtender.GetDatas(typeof(SYNC_EFFECT));
            }

            if (LedEffectList == null || LedEffectList.Count == 0)
            {
                this.LedEffectList = Zenas.ClassLib.EnumExtender.GetDatas(typeof(LedEffect));
            }
        }

        public int Effect { get; set; }

        public List<EffectModeInfo> Effect_Mode_List { get; set; }

        /// <summary>
        /// 光效列表
        /// </summary>
        public List<EnumItem> EffectList { get; set; }

        /// <summary>
        /// 光效名称
        /// </summary>
        public string EffectName
        {
            get
            {
                DataChecked();
                // When no item's Value equals Effect, the name of a freshly built EnumItem is
                // returned instead of throwing.
                return (this.EffectList.Find(x => { return x.Value == Effect; }) ?? new EnumItem()).Name;
            }
        }

        /// <summary>
        /// 最大速度
        /// </summary>
        public int MaxSpeed { get { return 2; } }

        /// <summary>
        /// 最大亮度
        /// </summary>
        public int MaxBrightness { get { return 3; } }

        /// <summary>
        /// 灯光模式
        /// </summary>
        public LedEffect LedEffect { get; set; }

        /// <summary>
        /// 获取该区域LedRgb模式
        /// 随机色模式
        /// </summary>
        public bool RgbMode
        {
            get
            {
                // True only when LedEffect is Random; every other mode reports false.
                return this.LedEffect == LedEffect.Random;
            }
        }

        /// <summary>
        /// 灯光模式列表
        /// </summary>
        public List<EnumItem> LedEffectList { get; set; }

        /// <summary>
        /// 颜色列表:背光 + RGB 颜色
        /// </summary>
        public List<ColorInfo> ColorList { get; set; }

        public void ColorRest()
        {
            // Assigns a new list with black main and side entries rather than changing the old
            // one, so other holders of the previous list keep their colours.
            this.ColorList = new List<ColorInfo>()
                {
                     new ColorInfo(0,0,0,LightType.MainLight),new ColorInfo(0,0,0,LightType.SideLight)
                };
        }

        #region GK500、GM500、GK500_1特殊字段

        public int StopTime { get; set; }


        /// <summary>
        /// Sync是必须先初始化颜色
        /// </summary>
        public bool bInit { get; set; }
        #endregion

    }
}
