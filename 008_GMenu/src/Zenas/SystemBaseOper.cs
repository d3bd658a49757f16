using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace Zenas.ClassLib
{
    public static class SystemBaseOper
    {
        /// <summary>Starts the program at fileName unless a process of that name already runs.</summary>
        public static JsonResult StartExe(string fileName)
        {
            try
            {
                if (Process.GetProcessesByName(Path.GetFileNameWithoutExtension(fileName)).Length == 0)
                {
                    Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
                }
                return new JsonResult();
            }
            catch (Exception ex)
            {
                return new JsonResult { err_code = 9, err_msg = ex.ToString() };
            }
        }

        /// <summary>Whether a program whose name holds softwareName is installed (Windows' uninstall list).</summary>
        public static object CheckSoftware(string softwareName)
        {
            foreach (RegistryKey root in new[] { Registry.LocalMachine, Registry.CurrentUser })
            {
                using RegistryKey uninstall = root.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall");
                if (uninstall != null && uninstall.GetSubKeyNames().Any(name => (uninstall.OpenSubKey(name)?.GetValue("DisplayName") as string)?.Contains(softwareName) == true))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public enum PortType
    {
        TCP,
        UDP
    }

    public static class PortHelper
    {
        /// <summary>Ends the other processes that listen on the port, so that this program can bind it; never throws.</summary>
        public static void PortClose(int port, PortType type)
        {
            try
            {
                string table = type == PortType.TCP ? "tcp" : "udp";
                string hexPort = ":" + port.ToString("X4");
                var inodes = new[] { table, table + "6" }
                    .Select(name => "/proc/net/" + name).Where(File.Exists)
                    .SelectMany(File.ReadLines).Skip(1)
                    .Select(line => line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    .Where(cols => cols.Length > 9 && cols[1].EndsWith(hexPort) && (type == PortType.UDP || cols[3] == "0A"))
                    .Select(cols => "socket:[" + cols[9] + "]").ToHashSet();
                if (inodes.Count == 0)
                {
                    return;
                }
                foreach (Process process in Process.GetProcesses())
                {
                    try
                    {
                        if (process.Id != Environment.ProcessId
                            && Directory.EnumerateFiles($"/proc/{process.Id}/fd").Any(fd => inodes.Contains(new FileInfo(fd).LinkTarget ?? "")))
                        {
                            process.Kill();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
