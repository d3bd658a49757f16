/*
 * Stand-in for the ENE embedded-controller library ENELib (ENEWrapper, EcDEV) through which
 * CUSBENE6K7750Base (013_GToolBase/src/GTooleBase/Option/BRISALIO/MNT) writes the light registers
 * of the ENE 6K7750 light-sync hub. Only the members the code calls. Each EC handle has its own
 * 64 KiB register space that keeps what is written to it.
 */
using System;
using System.Collections.Generic;

namespace ENELib
{
    /// <summary>
    /// 一个 EC 设备: 句柄与连接状态
    /// </summary>
    public struct EcDEV
    {
        public IntPtr hEc;
        public bool IsConnected;
    }

    public static class ENEWrapper
    {
        private static readonly Dictionary<IntPtr, byte[]> registers = new Dictionary<IntPtr, byte[]>();

        /// <summary>
        /// 从 reg 起写 len 个寄存器; 句柄无效时失败
        /// </summary>
        public static bool Ec_WriteRegs(IntPtr hEc, uint reg, byte[] buf, int len)
        {
            if (hEc == IntPtr.Zero || buf == null || len < 0 || len > buf.Length || reg + (uint)len > 0x10000)
            {
                return false;
            }
            lock (registers)
            {
                if (!registers.TryGetValue(hEc, out byte[] space))
                {
                    registers[hEc] = space = new byte[0x10000];
                }
                Array.Copy(buf, 0, space, reg, len);
            }
            return true;
        }
    }
}
