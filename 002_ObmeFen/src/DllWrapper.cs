/*
 * Declares P/Invoke entry points into the native configuration library loaded from the
 * lib/Cmedia/x86 folder. Every function returns an int status code, which the callers in this code
 * pass to SDKExtend.ResultHandle. ObmeFenHelper.SDKInit calls ConfLibInit before any other call,
 * and ConfLibUnInit undoes that initialization. DEVICEINFO is marshalled by value for most calls
 * and by ref where the library fills it in.
 */
using System;
using System.Runtime.InteropServices;

namespace ObmeFen
{
    internal class DllWrapper
    {
        private const string SDKPath_x86 = "./lib/Cmedia/x86/osConfLib.dll";

        #region 新sdk
        [DllImport(SDKPath_x86, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern int ConfLibInit();

        [DllImport(SDKPath_x86, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern int ConfLibInitWithGUID(Guid driverInterfaceGUID);

        [DllImport(SDKPath_x86, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern int GetDeviceById(int type, int id, ref DEVICEINFO DeviceList);

        [DllImport(SDKPath_x86, EntryPoint = "PropertyControl", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern int PropertyControl(DEVICEINFO DevInfo, string PropertyName, [In, Out] ref IntPtr Buffer, [In, Out] ref IntPtr ExtraData, byte RorW);

        [DllImport(SDKPath_x86, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern int RegisterCallbackFunction(LPCNotifyRoutine pNotifyRoutine, IntPtr hWnd);

        [DllImport(SDKPath_x86, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern int GetDeviceCount(int type, ref uint DevCount);

        /// <summary>
        /// 获取当前电脑中的Codec设备数量（主要用于判断电脑支持声卡的数量）
        /// </summary>
        /// <returns>-&gt; 0</returns>
        [DllImport(SDKPath_x86, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern int CreateDeviceList();


        /// <summary>
        /// 该函数对它做的工作（释放内存等 ）做逆操作。
        /// </summary>
        /// <returns>-&gt; 0</returns>
        [DllImport(SDKPath_x86, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern int ConfLibUnInit();

//测试声道播放Sound文件。
//参数：FileName 文件绝对路径。
//参数：ChannelIndex 代表了声道位置。
//      0x1 代表了左前
//		0x2 代表了右前
//      0x04 代表中置
//		0x08 代表低音
//      0x10 代表后左
//		0x20 代表后右
//		0x200 代表侧左
//      0x400 代表侧右
        [DllImport(SDKPath_x86, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern int PlayTestSound(string FileName, uint ChannelIndex, DEVICEINFO DevInfo);

//听声功能 参数为设备，输出方式是到jack对应的输出设备
        [DllImport(SDKPath_x86, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern int RunListen2Device(DEVICEINFO DevInfo);

//停止听声功能
        [DllImport(SDKPath_x86, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern int StopListen2Device(DEVICEINFO DevInfo);
        #endregion

    }
}
