// Stand-in for the BeiYing vendor library BeiYingUSBLib (a separate DLL, not in the first commit):
// which devices are plugged in, read from devices.txt next to the program (one device a line:
// VID PID USAGEPAGE USAGE in hex; a line starting with # is a comment).
using System;
using System.IO;
using System.Linq;
using GTool.Core.Entity;

namespace BeiYingUSBLib
{
    internal static class PluggedDevices
    {
        public static bool IsPluggedIn(EquipmentInfo info)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "devices.txt");
            if (info.USB_VID == 0 || !File.Exists(file))
                return false;
            return File.ReadAllLines(file)
                .Where(line => !line.TrimStart().StartsWith("#"))
                .Select(line => line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                .Any(f => f.Length >= 4
                    && Convert.ToUInt16(f[0], 16) == info.USB_VID && Convert.ToUInt16(f[1], 16) == info.USB_PID
                    && Convert.ToUInt16(f[2], 16) == info.USB_USAGE_PAGE && Convert.ToUInt16(f[3], 16) == info.USB_USAGE);
        }
    }
}
