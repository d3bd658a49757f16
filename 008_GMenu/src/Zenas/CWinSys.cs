/*
 * Wraps user32 calls for input settings, display modes, idle time, the foreground window and
 * monitor power, each in a static class with its own P/Invoke declarations. CWinSysDisplay reads
 * the current DEVMODE of a display, changes only the fields it flags in dmFields, and writes the
 * result back through ChangeDisplaySettingsEx. It converts between DEVMODE and text such as
 * "1920x1080@60Hz" or "90°". Display reads and writes throw on failure, the input-setting methods
 * return the bool from SystemParametersInfo, and the idle query returns 0 on failure. CExtendInfo
 * combines the display and idle parts into one log line.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using CSystemLib.Kernel32.Tick;
using ILoggerLib;

namespace CToolClassLib.Sys
{
    /// <summary>
    /// 系统鼠标、键盘设置 (user32 SystemParametersInfo)
    /// </summary>
    public static class CWinSysInfo
    {
        /// <summary>
        /// These are the Win32 SPI_ action codes and SPIF_ flags. WHEEL_PAGESCROLL is
        /// uint.MaxValue, which Windows reads as one page per wheel notch instead of a line count.
        /// </summary>
        private const uint SPI_SETMOUSE = 0x0004;
        private const uint SPI_SETKEYBOARDSPEED = 0x000B;
        private const uint SPI_SETKEYBOARDDELAY = 0x0017;
        private const uint SPI_SETDOUBLECLICKTIME = 0x0020;
        private const uint SPI_SETWHEELSCROLLLINES = 0x0069;
        private const uint SPI_SETMOUSESPEED = 0x0071;
        private const uint SPIF_UPDATEINIFILE = 0x01;
        private const uint SPIF_SENDCHANGE = 0x02;
        private const uint WHEEL_PAGESCROLL = uint.MaxValue;

        [DllImport("user32.dll", EntryPoint = "SystemParametersInfoW", SetLastError = true)]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, IntPtr pvParam, uint fWinIni);

        /// <summary>
        /// This overload marshals the int array as a pointer to its first element, which
        /// SPI_SETMOUSE needs for its three values. The other overload passes a plain value or null
        /// in pvParam.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfoW", SetLastError = true)]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, int[] pvParam, uint fWinIni);

        /// <summary>
        /// When update is set, the change is saved to the user profile and WM_SETTINGCHANGE is
        /// broadcast. With 0, the setting lasts only for the session and no other program is
        /// notified.
        /// </summary>
        private static uint WinIni(bool update) => update ? SPIF_UPDATEINIFILE | SPIF_SENDCHANGE : 0;

        /// <summary>键盘重复延迟 DelayTime 0/3/6/9, 系统取 0~3</summary>
        public static bool setOsKeyboardRepeatDelay(uint delay, bool update) => SystemParametersInfo(SPI_SETKEYBOARDDELAY, delay / 3, IntPtr.Zero, WinIni(update));

        /// <summary>键盘重复速度 0~31</summary>
        public static bool setOsKeyboardRepeatSpeed(uint speed, bool update) => SystemParametersInfo(SPI_SETKEYBOARDSPEED, speed, IntPtr.Zero, WinIni(update));

        /// <summary>鼠标双击间隔(毫秒)</summary>
        public static bool setOsMouseDoubleClickTime(uint milliseconds, bool update) => SystemParametersInfo(SPI_SETDOUBLECLICKTIME, milliseconds, IntPtr.Zero, WinIni(update));

        /// <summary>提高指针精确度: 阈值 6/10, 加速 1 或 0</summary>
        public static bool setOsMouse(bool enhancePointerPrecision, bool update) => SystemParametersInfo(SPI_SETMOUSE, 0, enhancePointerPrecision ? new int[] { 6, 10, 1 } : new int[] { 0, 0, 0 }, WinIni(update));

        /// <summary>指针速度 1~20</summary>
        public static bool setOsMouseSpeed(uint speed) => SystemParametersInfo(SPI_SETMOUSESPEED, 0, (IntPtr)speed, WinIni(true));

        /// <summary>滚轮一次滚动一页, 或 lines 行</summary>
        public static bool setOsMouseDoubleOnePage(bool onePage, uint lines, bool update) => SystemParametersInfo(SPI_SETWHEELSCROLLLINES, onePage ? WHEEL_PAGESCROLL : lines, IntPtr.Zero, WinIni(update));
    }

    /// <summary>
    /// 显示器分辨率、刷新率、方向 (user32 EnumDisplaySettings / ChangeDisplaySettingsEx)
    /// 分辨率串: "宽x高@刷新率Hz", 方向串: "0°" "90°" "180°" "270°"
    /// </summary>
    public static class CWinSysDisplay
    {
        /// <summary>
        /// ENUM_CURRENT_SETTINGS (-1) makes EnumDisplaySettings return the mode in use rather than
        /// a numbered mode. The DM_ bits tell ChangeDisplaySettingsEx which DEVMODE fields to
        /// apply.
        /// </summary>
        private const int ENUM_CURRENT_SETTINGS = -1;
        private const int DM_DISPLAYORIENTATION = 0x00000080;
        private const int DM_PELSWIDTH = 0x00080000;
        private const int DM_PELSHEIGHT = 0x00100000;
        private const int DM_DISPLAYFREQUENCY = 0x00400000;
        /// <summary>
        /// CDS_UPDATEREGISTRY applies the mode now and also stores it in the registry, so it
        /// survives a restart.
        /// </summary>
        private const uint CDS_UPDATEREGISTRY = 0x00000001;
        private const int DISP_CHANGE_SUCCESSFUL = 0;

        /// <summary>
        /// Mirrors the native wide DEVMODE, using the display variant of its unions, so field order
        /// and sizes must stay exactly as they are. dmSize tells the API which size of the struct
        /// it is given.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct DEVMODE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmDeviceName;
            public short dmSpecVersion;
            public short dmDriverVersion;
            public short dmSize;
            public short dmDriverExtra;
            public int dmFields;
            public int dmPositionX;
            public int dmPositionY;
            /// <summary>
            /// Holds 0 to 3 in quarter turns. getCurDisplaySetting and setOrientation convert it to
            /// and from degrees.
            /// </summary>
            public int dmDisplayOrientation;
            public int dmDisplayFixedOutput;
            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmFormName;
            public short dmLogPixels;
            public int dmBitsPerPel;
            public int dmPelsWidth;
            public int dmPelsHeight;
            public int dmDisplayFlags;
            public int dmDisplayFrequency;
            public int dmICMMethod;
            public int dmICMIntent;
            public int dmMediaType;
            public int dmDitherType;
            public int dmReserved1;
            public int dmReserved2;
            public int dmPanningWidth;
            public int dmPanningHeight;
        }

        [DllImport("user32.dll", EntryPoint = "EnumDisplaySettingsW", CharSet = CharSet.Unicode)]
        private static extern bool EnumDisplaySettings(string lpszDeviceName, int iModeNum, ref DEVMODE lpDevMode);

        [DllImport("user32.dll", EntryPoint = "ChangeDisplaySettingsExW", CharSet = CharSet.Unicode)]
        private static extern int ChangeDisplaySettingsEx(string lpszDeviceName, ref DEVMODE lpDevMode, IntPtr hwnd, uint dwflags, IntPtr lParam);

        public struct CCurDisplaySetting
        {
            public string curResolutionDisplayFrequency;
            public string curOrientation;
        }

        /// <summary>
        /// A shared instance whose two strings start as null. getCurDisplaySetting fills whatever
        /// instance it is passed by ref.
        /// </summary>
        public static CCurDisplaySetting CCurDisplaySetting_c;

        /// <summary>
        /// EnumDisplaySettings needs dmSize set before the call. Every DEVMODE here starts from
        /// this method, with the other fields zero and the strings null.
        /// </summary>
        private static DEVMODE NewDevMode() => new DEVMODE { dmSize = (short)Marshal.SizeOf(typeof(DEVMODE)) };

        /// <summary>
        /// For example, width 2560, height 1440 and frequency 165 give "2560x1440@165Hz". Bit depth
        /// is left out of the text.
        /// </summary>
        private static string ToDisplaySetting(DEVMODE devMode) => devMode.dmPelsWidth + "x" + devMode.dmPelsHeight + "@" + devMode.dmDisplayFrequency + "Hz";

        private static DEVMODE CurDevMode(string deviceName)
        {
            DEVMODE devMode = NewDevMode();
            // Throws rather than returning a zeroed DEVMODE, so callers that change settings never
            // write back empty fields.
            if (!EnumDisplaySettings(deviceName, ENUM_CURRENT_SETTINGS, ref devMode))
            {
                throw new Exception("EnumDisplaySettings fail: " + deviceName);
            }
            return devMode;
        }

        private static void ChangeDisplaySettings(string deviceName, DEVMODE devMode)
        {
            int result = ChangeDisplaySettingsEx(deviceName, ref devMode, IntPtr.Zero, CDS_UPDATEREGISTRY, IntPtr.Zero);
            // Any result other than DISP_CHANGE_SUCCESSFUL becomes an exception carrying the
            // numeric code and the device name. This includes a change that needs a restart.
            if (result != DISP_CHANGE_SUCCESSFUL)
            {
                throw new Exception("ChangeDisplaySettingsEx fail: " + result + " " + deviceName);
            }
        }

        /// <summary>
        /// 显示器支持的所有分辨率/刷新率
        /// </summary>
        public static List<string> getAllDisplaySetting(string deviceName)
        {
            List<string> list = new List<string>();
            DEVMODE devMode = NewDevMode();
            // Mode numbers are tried from 0 upward until EnumDisplaySettings returns false. The
            // same devMode is reused each time, so dmSize stays set.
            for (int i = 0; EnumDisplaySettings(deviceName, i, ref devMode); i++)
            {
                string setting = ToDisplaySetting(devMode);
                // Modes that differ only in fields left out of the text, such as colour depth,
                // produce the same string. Only the first is kept, so the list follows the
                // driver's order.
                if (!list.Contains(setting))
                {
                    list.Add(setting);
                }
            }
            return list;
        }

        /// <summary>
        /// 当前分辨率/刷新率与方向
        /// </summary>
        public static void getCurDisplaySetting(ref CCurDisplaySetting setting, string deviceName)
        {
            DEVMODE devMode = CurDevMode(deviceName);
            setting.curResolutionDisplayFrequency = ToDisplaySetting(devMode);
            // For example, dmDisplayOrientation 3 gives "270°".
            setting.curOrientation = (devMode.dmDisplayOrientation * 90) + "°";
        }

        /// <summary>
        /// 设置分辨率/刷新率 (getAllDisplaySetting 的一项)
        /// </summary>
        public static void ChangeScreenDisplaySetting(string displaySetting, string deviceName)
        {
            // For example, "1920x1080@144Hz" becomes "1920x1080@144" and then "1920", "1080" and
            // "144". Text in any other form throws during the indexing or int.Parse, before
            // anything is changed.
            string[] values = displaySetting.Replace("Hz", string.Empty).Split('x', '@');
            DEVMODE devMode = CurDevMode(deviceName);
            devMode.dmPelsWidth = int.Parse(values[0]);
            devMode.dmPelsHeight = int.Parse(values[1]);
            devMode.dmDisplayFrequency = int.Parse(values[2]);
            // Only these three fields are applied; the orientation and everything else in the
            // current mode read above stay as they are.
            devMode.dmFields = DM_PELSWIDTH | DM_PELSHEIGHT | DM_DISPLAYFREQUENCY;
            ChangeDisplaySettings(deviceName, devMode);
        }

        /// <summary>
        /// 设置屏幕方向 "0°" "90°" "180°" "270°"; 横竖切换时宽高互换
        /// </summary>
        public static void setOrientation(string orientation, string deviceName)
        {
            // The degree sign is trimmed and the number is divided by 90, so "180°" gives 2.
            // Integer division truncates, so "100°" gives 1.
            int newOrientation = int.Parse(orientation.TrimEnd('°')) / 90;
            DEVMODE devMode = CurDevMode(deviceName);
            // An odd sum means switching between landscape and portrait. From 0 at 1920x1080 to
            // "90°", the sum is 0+1, so the size becomes 1080x1920. From 1 to 3 the sum is 4, so
            // the size stays.
            if ((devMode.dmDisplayOrientation + newOrientation) % 2 == 1)
            {
                (devMode.dmPelsWidth, devMode.dmPelsHeight) = (devMode.dmPelsHeight, devMode.dmPelsWidth);
            }
            devMode.dmDisplayOrientation = newOrientation;
            devMode.dmFields = DM_DISPLAYORIENTATION | DM_PELSWIDTH | DM_PELSHEIGHT;
            ChangeDisplaySettings(deviceName, devMode);
        }
    }

    /// <summary>
    /// 用户无操作时长 (user32 GetLastInputInfo)
    /// </summary>
    public static class CWinSysWithoutOperate
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct LASTINPUTINFO
        {
            public uint cbSize;
            public uint dwTime;
        }

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        /// <summary>
        /// 距最后一次键盘鼠标输入的毫秒数
        /// </summary>
        public static long GetLastInputTime()
        {
            // cbSize must hold the struct size before the call, or GetLastInputInfo fails.
            LASTINPUTINFO lastInputInfo = new LASTINPUTINFO { cbSize = (uint)Marshal.SizeOf(typeof(LASTINPUTINFO)) };
            if (!GetLastInputInfo(ref lastInputInfo))
            {
                // A failed query returns 0, which looks the same as input that happened just now.
                return 0;
            }
            // Both values are millisecond tick counts that wrap around, and the unchecked uint
            // subtraction stays correct across the wrap: tick 0x00000010 minus dwTime 0xFFFFFFF0
            // gives 0x20, which is 32 ms. The result stays below 2^32 ms, about 49.7 days.
            return unchecked((uint)CTick.GetTickCount() - lastInputInfo.dwTime);
        }
    }

    /// <summary>
    /// 前台窗口 (user32 GetForegroundWindow)
    /// </summary>
    public static class CWinSysGetWnd
    {
        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        private static extern IntPtr GetForegroundWindowNative();

        public static IntPtr GetForegroundWindow() => GetForegroundWindowNative();
    }

    /// <summary>
    /// 窗口消息 (user32 SendMessage)
    /// </summary>
    public static class CSendMessage
    {
        private const uint WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// With SC_MONITORPOWER in wParam, an lParam of 2 turns the display off and -1 turns it on.
        /// SendMessage waits until hWnd has handled the message.
        /// </summary>
        private const int SC_MONITORPOWER = 0xF170;
        private const int MONITOR_OFF = 2;
        private const int MONITOR_ON = -1;

        [DllImport("user32.dll", EntryPoint = "SendMessageW")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// 关闭(off = true)或打开屏幕电源
        /// </summary>
        public static void fnDisplayState(IntPtr hWnd, bool off)
        {
            SendMessage(hWnd, WM_SYSCOMMAND, (IntPtr)SC_MONITORPOWER, (IntPtr)(off ? MONITOR_OFF : MONITOR_ON));
        }
    }

    /// <summary>
    /// 启动时记录系统信息
    /// </summary>
    public static class CExtendInfo
    {
        /// <summary>
        /// Resolved once through reflection to the declaring type, CExtendInfo, and used as the tag
        /// on every log entry from this class.
        /// </summary>
        private static readonly Type LOG_TAG = MethodBase.GetCurrentMethod().DeclaringType;

        public static void SysInfo()
        {
            CWinSysDisplay.CCurDisplaySetting setting = new CWinSysDisplay.CCurDisplaySetting();
            // A null device name reads the display the calling thread runs on. If that read fails,
            // the exception from CurDevMode leaves SysInfo before anything is logged.
            CWinSysDisplay.getCurDisplaySetting(ref setting, null);
            // When Logger is null, the whole call is skipped, including building the text and the
            // GetLastInputTime query inside it. The display read above still runs.
            CILogger.Logger?.LogInfo(LOG_TAG, "OS:" + Environment.OSVersion + " Machine:" + Environment.MachineName + " CPU:" + Environment.ProcessorCount
                + " 64Bit:" + Environment.Is64BitOperatingSystem + " Display:" + setting.curResolutionDisplayFrequency + " " + setting.curOrientation
                + " Idle:" + CWinSysWithoutOperate.GetLastInputTime() + "ms");
        }
    }
}
