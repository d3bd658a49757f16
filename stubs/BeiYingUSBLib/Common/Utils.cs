// Stand-in for the BeiYing vendor library BeiYingUSBLib (BeiYingUSBLib.Common.Utils): colours are packed
// as 0x00BBGGRR, the way the callers unpack them (R = c & 0xff, G = (c >> 8) & 0xff, B = (c >> 16) & 0xff).
using System.Drawing;

namespace BeiYingUSBLib.Common
{
    public static class Utils
    {
        public static uint RGB(int r, int g, int b)
        {
            return (uint)((r & 0xff) | (g & 0xff) << 8 | (b & 0xff) << 16);
        }

        public static Color ConvertToColor(uint color)
        {
            return Color.FromArgb((int)(color & 0xff), (int)((color >> 8) & 0xff), (int)((color >> 16) & 0xff));
        }
    }
}
