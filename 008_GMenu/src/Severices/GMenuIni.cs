/*
 * Startup routine that ends running processes matching two given names, then calls
 * CExtendInfo.SysInfo.
 */
using CToolClassLib.Sys;
using ILoggerLib;
using System;
using System.Diagnostics;
using System.Reflection;
using Zenas.ClassLib;

namespace G_Menu.Severices
{
    public class GMenuIni
    {
        public static readonly Type LOG_TAG = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType;

        public static void StartIni()
        {
            try
            {
                var list = Process.GetProcesses();
                for (int i = 0; i <= list.Length - 1; i++)
                {
                    // Kills each process whose name satisfies Belongs against the two listed
                    // names.
                    if (list[i].ProcessName.Belongs(new string[] { "LANRALIN G-Tools", "6533_x64" }))
                    {
                        list[i].Kill();
                    }
                }
                CExtendInfo.SysInfo();
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the host keeps starting even if a kill or
                // SysInfo fails.
                ConsoleExtend.WriteLine(ex.ToString());
                if (CILogger.Logger != null)
                {
                    CILogger.Logger.LogError(LOG_TAG, ex.ToString());
                }
            }
        }
    }
}
