/*
 * Exposes the kernel32 GetTickCount millisecond counter as a static call.
 */
using System.Runtime.InteropServices;

namespace CSystemLib.Kernel32.Tick
{
    public class CTick
    {
        [DllImport("kernel32.dll")]
        public static extern int GetTickCount();

    }
}
