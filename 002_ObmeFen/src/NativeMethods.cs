/*
 * Imports winmm's mciSendString, which runs an MCI command string and writes its reply into
 * returnValue, limited by returnLength.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace ObmeFen
{
    internal static class NativeMethods
    {
        [DllImport("winmm.dll")]
        public static extern uint mciSendString(
            string command,
            StringBuilder returnValue,
            int returnLength,
            nint winHandle);
    }


}
