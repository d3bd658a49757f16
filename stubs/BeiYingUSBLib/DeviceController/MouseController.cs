// Stand-in for the BeiYing vendor library BeiYingUSBLib (BeiYingUSBLib.DeviceController.MouseController):
// opens a BeiYing mouse when devices.txt lists it and keeps what is written to it in memory, per device and
// per mode (profile 1, 2, ...): lights, DPI, key matrix and macros, the light-sync data and the tick count.
using System;
using System.Collections.Generic;
using BeiYingUSBLib.Data;
using BeiYingUSBLib.Data.Entities;
using GtoolBase.DevUSBEvent;

namespace BeiYingUSBLib.DeviceController
{
    /// <summary>
    /// 设备消息：第一字节模式（从1开始），第二字节低4位 DPI 档位（从1开始）
    /// </summary>
    public delegate void DeviceNotifyHandler(int nCode);

    public class MouseController
    {
        private class MouseState
        {
            public bool Opened;
            public int Mode = 1;
            public readonly Dictionary<int, BeiYingLight> Lights = new Dictionary<int, BeiYingLight>();
            public readonly Dictionary<int, BeiYingDPI> DPIs = new Dictionary<int, BeiYingDPI>();
            public readonly Dictionary<int, int[]> Matrixes = new Dictionary<int, int[]>();
            public readonly Dictionary<int, byte[]> Macros = new Dictionary<int, byte[]>();
            public TMain_ParameterSet SyncData;
            public long TickCount;
        }

        /// <summary>
        /// 设备的状态留在设备上，不随控制器对象
        /// </summary>
        private static readonly Dictionary<Device_E, MouseState> States = new Dictionary<Device_E, MouseState>();

        private readonly MouseState _state;

        public event DeviceNotifyHandler Notify;

        public MouseController(Device_E device)
        {
            lock (States)
            {
                if (!States.TryGetValue(device, out _state))
                {
                    _state = new MouseState();
                    States.Add(device, _state);
                }
            }
        }

        /// <summary>
        /// 打开设备：1 成功，0 设备不在
        /// </summary>
        public int Init(Device_E device)
        {
            _state.Opened = PluggedDevices.IsPluggedIn(BeiYingConstraint.GetEquipment(device));
            return _state.Opened ? 1 : 0;
        }

        /// <summary>
        /// 当前模式（从0开始）
        /// </summary>
        public int GetDeviceMode()
        {
            return _state.Mode - 1;
        }

        public void SetLED(BeiYingLight light, int mode)
        {
            _state.Lights[mode] = light.Copy();
        }

        /// <summary>
        /// 写入当前模式时，设备以消息报告其档位
        /// </summary>
        public void SetDPI(BeiYingDPI dpi, int mode)
        {
            _state.DPIs[mode] = dpi.Copy();
            if (mode == _state.Mode)
            {
                Notify?.Invoke(((dpi.CurDPI + 1) & 0x0F) << 8 | mode);
            }
        }

        public void SetKeyMatrix(int[] matrix, byte[] macro, int mode)
        {
            _state.Matrixes[mode] = (int[])matrix.Clone();
            _state.Macros[mode] = (byte[])macro.Clone();
        }

        public void SendSyncData(TMain_ParameterSet syncData)
        {
            _state.SyncData = syncData.Copy();
        }

        public void SysTickCountToDevice()
        {
            _state.TickCount = Environment.TickCount64;
        }
    }
}
