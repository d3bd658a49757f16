/*
 * Reports whether any process on the local machine has the given name, passed either bare or as a
 * file path.
 */
using System;

namespace CSystemLib.DiagnosticSelf.ProcessSelf
{
    public class CProcess
    {
        /// <summary>
        /// 解覆process是否己執行
        /// </summary>
        /// <param name="sProcessName"></param>
        /// <returns></returns>
        public static bool fnJudgeProcessOpen(string sProcessName)
        {
            // Path and extension are dropped, so "C:\app\tool.exe" becomes "tool", the form
            // Process.ProcessName uses. The comparison below is ordinal and case-sensitive.
            sProcessName = System.IO.Path.GetFileNameWithoutExtension(sProcessName);
            foreach (System.Diagnostics.Process tmpProcess in System.Diagnostics.Process.GetProcesses(Environment.MachineName))
            {
                if (sProcessName.Equals(tmpProcess.ProcessName))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
