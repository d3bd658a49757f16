/*
 * 耳机灯光设置。LightMode 取 Headset_EFFECT 的值；Brightness 为亮度等级（0 关、1 低、2 中、3 高），
 * Speed 为速度等级（0 快、1 中、2 慢），Direct 为雷达灯效的方向（0/1）；RGB 为 false 时用 Colors[0]。
 */
using System.Drawing;

namespace VelneRex.Data
{
    public class HeadsetLight
    {
        public int LightMode { get; set; } = (int)Headset_EFFECT.Static;

        public int Brightness { get; set; } = 2;

        public int Speed { get; set; } = 1;

        public bool RGB { get; set; }

        public int Direct { get; set; }

        /// <summary>
        /// 单色模式的颜色，至少一个
        /// </summary>
        public Color[] Colors { get; set; } = new Color[] { Color.Red };
    }
}
