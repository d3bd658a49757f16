// Stand-in for the BeiYing vendor library BeiYingUSBLib (BeiYingUSBLib.Keyboard.GK530Controller):
// opens the GK530 keyboard when devices.txt lists it and keeps what is written to it in memory, per mode
// (profile 1, 2, ...): lights, key matrix and macros, the custom key colours, the light-sync data and the tick count.
using System;
using System.Collections.Generic;
using System.Drawing;
using BeiYingUSBLib.Data;
using BeiYingUSBLib.Data.Entities;
using GtoolBase.DevUSBEvent;

namespace BeiYingUSBLib.Keyboard
{
    public class GK530Controller
    {
        private static GK530Controller _instance;

        public static GK530Controller Instance => _instance ??= new GK530Controller();

        private bool _opened;
        private int _mode = 1;
        private readonly Dictionary<int, BeiYingLight> _lights = new Dictionary<int, BeiYingLight>();
        private readonly Dictionary<int, int[]> _matrixes = new Dictionary<int, int[]>();
        private readonly Dictionary<int, byte[]> _macros = new Dictionary<int, byte[]>();
        private readonly Dictionary<int, byte[][]> _keyColors = new Dictionary<int, byte[][]>();
        private TMain_ParameterSet _syncData;
        private long _tickCount;

        /// <summary>
        /// 打开键盘
        /// </summary>
        public bool Init()
        {
            _opened = PluggedDevices.IsPluggedIn(BeiYingConstraint.GetEquipment(Device_E.BEIYING_CDeviceGK530));
            return _opened;
        }

        /// <summary>
        /// 当前模式（从0开始）
        /// </summary>
        public int GetDeviceMode()
        {
            return _mode - 1;
        }

        public void SetLED(BeiYingLight light, int mode)
        {
            _lights[mode] = light.Copy();
        }

        public void SetKeyMatrix(int[] matrix, byte[] macro, int mode)
        {
            _matrixes[mode] = (int[])matrix.Clone();
            _macros[mode] = (byte[])macro.Clone();
        }

        /// <summary>
        /// 自定义键色，下标为 KeyboardCustomColorIndex
        /// </summary>
        public void SetKeyColor(byte[] r, byte[] g, byte[] b, int mode)
        {
            _keyColors[mode] = new[] { (byte[])r.Clone(), (byte[])g.Clone(), (byte[])b.Clone() };
        }

        /// <summary>
        /// 当前模式的键色，下标为 KeyboardButtonColorIndex
        /// </summary>
        public Color[] GetButtonColors()
        {
            _keyColors.TryGetValue(_mode, out byte[][] rgb);
            int count = Enum.GetValues(typeof(KeyboardButtonColorIndex)).Length;
            Color[] colors = new Color[count];
            for (int i = 0; i < count; i++)
            {
                colors[i] = rgb == null || i >= rgb[0].Length ? Color.Black : Color.FromArgb(rgb[0][i], rgb[1][i], rgb[2][i]);
            }
            return colors;
        }

        public void SendSyncData(TMain_ParameterSet syncData)
        {
            _syncData = syncData.Copy();
        }

        public void SysTickCountToDevice()
        {
            _tickCount = Environment.TickCount64;
        }
    }
}
