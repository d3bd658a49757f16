using System;
using System.Reflection;
using ILoggerLib;

namespace Zenas.ClassLib
{
    /// <summary>Trace lines on the console; with flag set they also go to the log.</summary>
    public static class ConsoleExtend
    {
        private static readonly Type LOG_TAG = MethodBase.GetCurrentMethod().DeclaringType;

        private static readonly object Lock = new object();

        public static void WriteLine(this string message, bool flag = false)
        {
            lock (Lock)
            {
                Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {message}");
            }
            if (flag)
            {
                CILogger.Logger.LogInfo(LOG_TAG, message);
            }
        }

        public static void WriteLine(Exception ex, bool flag = false)
        {
            WriteLine(ex?.ToString(), flag);
        }
    }
}
