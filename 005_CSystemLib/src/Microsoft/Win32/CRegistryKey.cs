/*
 * Turns launch at logon on or off for an executable. It writes or deletes a value under the
 * current user's Run registry key.
 */
using Microsoft.Win32;
using System.IO;

namespace CSystemLib.Microsoft.Win32
{
    public class CRegistryKey
    {
        /// <summary>
        /// 開機啟動
        /// </summary>
        /// <param name="R_startPath">The execute file path.</param>
        /// <param name="bOpen">Open or close.</param>
        public static void BootStartUp(string R_startPath, bool bOpen)
        {
            // A path that does not exist is ignored without notice, both when adding and when
            // removing.
            if (!File.Exists(R_startPath)) return;

            // The value name is the file name with its extension, for example "app.exe". Two
            // programs with the same file name therefore share one entry.
            string valueName = new FileInfo(R_startPath).Name;
            RegistryKey rgSubKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
            if (rgSubKey == null)
            {
                rgSubKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
            }
            if (bOpen)
            {
                rgSubKey.SetValue(valueName, R_startPath);
            }
            else
            {
                // Passing false means no exception is raised when the value is already absent.
                rgSubKey.DeleteValue(valueName, false);
            }

            rgSubKey.Close();
        }
    }
}
