// Stand-in for the BeiYing vendor library BeiYingUSBLib (BeiYingUSBLib.Data.DeviceData): the devices'
// default data. Each getter returns a new array, so a profile never shares one with another.
using System.Linq;
using BeiYingUSBLib.Data.Entities;
using GtoolBase.DevUSBEvent;

namespace BeiYingUSBLib.Data
{
    public static class DeviceData
    {
        public const int DPI_MIN = 100;
        public const int DPI_MAX = 16000;

        /// <summary>
        /// 8 个默认颜色，0x00BBGGRR
        /// </summary>
        public static uint[] BeiYingDefalutColors => new uint[] { 0x0000FF, 0x00FF00, 0xFF0000, 0x00FFFF, 0xFFFF00, 0xFF00FF, 0x0080FF, 0xFFFFFF };

        /// <summary>
        /// 键盘默认键矩阵：每键为其键码（无修饰键的组合键）
        /// </summary>
        public static int[] GK530DefaultMatrix => KeyboardKeys.Usages.Select(u => u == 0 ? 0 : ButtonData.GetCombineButtonValue(u, 0)).ToArray();

        public static int[] CreateGK530DefaultMatrix()
        {
            return GK530DefaultMatrix;
        }

        /// <summary>
        /// 鼠标默认键矩阵（20 键）
        /// </summary>
        public static int[] GetDefaultMatrix(Device_E device)
        {
            int[] matrix = new int[20];
            BeiYingButtonDataType[] keys =
            {
                BeiYingButtonDataType.MouseLeftClick, BeiYingButtonDataType.MouseRightClick, BeiYingButtonDataType.MouseWheelClick,
                BeiYingButtonDataType.MouseForwardClick, BeiYingButtonDataType.MouseBackClick, BeiYingButtonDataType.DpiPlus,
                BeiYingButtonDataType.DpiMinus, BeiYingButtonDataType.DpiLoop, BeiYingButtonDataType.MouseWheelUp,
                BeiYingButtonDataType.MouseWheelDoen, BeiYingButtonDataType.LedSwitch,
            };
            for (int i = 0; i < keys.Length; i++)
            {
                matrix[i] = (int)keys[i];
            }
            return matrix;
        }

        /// <summary>
        /// 鼠标默认的 8 档分辨率
        /// </summary>
        public static int[] GetDefaultDPIs(Device_E device)
        {
            return new int[] { 400, 800, 1600, 3200, 4800, 6400, 8000, 16000 };
        }

        public static bool isDPIInRange(Device_E device, int dpi)
        {
            return dpi >= DPI_MIN && dpi <= DPI_MAX;
        }

        public static TMain_ParameterSet TMain_ParameterSetDefault()
        {
            return new TMain_ParameterSet
            {
                light = new TMain_Light { rgb = new byte[] { 0xFF, 0x00, 0x00 }, on = 1, mode = Mouse_EFFECT.NORMAL },
                brightness = 3,
                speed = 1,
            };
        }
    }
}
