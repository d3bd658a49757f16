/*
 * P/Invoke entry points into one native library for reading and writing mouse settings: VID and
 * PID, the product string, CPI levels and their colors, user colors, lighting mode and rate, macro
 * keys, sensor rotation, report rate, and bulk configuration and macro transfer. Each import
 * returns an int status and moves values through uint, byte, array and out parameters, with colors
 * split into separate R, G and B bytes. Every method is a thin pass-through with no checking, so
 * keeping ranges and buffer sizes right is the caller's job.
 */
using System;
using System.Runtime.InteropServices;
using IxleRel.Data;

namespace IxleRel
{
    public static class DllWrapper
    {
        /// <summary>
        /// A relative path, resolved by the runtime's native library search on the first call to
        /// any import. If the file is missing or cannot load, that call throws (for example
        /// DllNotFoundException or BadImageFormatException) rather than returning a status.
        /// </summary>
        public const string DllPath = @"lib/MelviBex/MelvibexITMCU_x86.dll";

        /// <summary>
        /// SetLastError = true saves the native last-error value after each call. Read it with
        /// Marshal.GetLastWin32Error before any other interop call overwrites it.
        /// </summary>
        [DllImport(DllPath, EntryPoint = "Device_Get_VID", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Get_VID(out uint pVID);

        [DllImport(DllPath, EntryPoint = "Device_Set_VID", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Set_VID(uint VID);

        [DllImport(DllPath, EntryPoint = "Device_Get_PID", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Get_PID(out uint pPID);

        [DllImport(DllPath, EntryPoint = "Device_Set_PID", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Set_PID(uint PID);

        /// <summary>
        /// EntryPoint strings must match the library's exports exactly, so the Devcie spelling has
        /// to stay as exported. A mismatch throws EntryPointNotFoundException on the first call.
        /// </summary>
        [DllImport(DllPath, EntryPoint = "Devcie_Set_USB_Product_String", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Devcie_Set_USB_Product_String(char[] product_string);

        /// <summary>
        /// No buffer length is passed, so the caller's array must be at least as long as whatever
        /// the native side writes. The char[] is marshaled under the default ANSI character set.
        /// </summary>
        [DllImport(DllPath, EntryPoint = "Devcie_Get_USB_Product_String", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Devcie_Get_USB_Product_String(char[] product_string);

        /// <summary>
        /// filePath is marshaled as a null-terminated ANSI string, so characters missing from the
        /// system code page may not survive conversion.
        /// </summary>
        [DllImport(DllPath, EntryPoint = "EEPROM_Save_Configuration", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int EEPROM_Save_Configuration(string filePath);

        [DllImport(DllPath, EntryPoint = "Devcie_Import_Patch_Code", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Devcie_Import_Patch_Code(out byte patchCode);

        [DllImport(DllPath, EntryPoint = "Devcie_Import_Configuration", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Devcie_Import_Configuration(out byte configBuf);

        [DllImport(DllPath, EntryPoint = "Devcie_Get_Sensor_Rotation", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Devcie_Get_Sensor_Rotation(out uint pSensorRotation);

        [DllImport(DllPath, EntryPoint = "Devcie_Set_Sensor_Rotation", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Devcie_Set_Sensor_Rotation(uint SensorRotation);

        [DllImport(DllPath, EntryPoint = "InitMCUDevice", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int InitMCUDevice(uint VID, uint PID);

        /// <summary>
        /// The delegate becomes a native function pointer. The caller must keep a reference to the
        /// MelviBexCallBack instance for as long as the library may invoke it, or the garbage
        /// collector can reclaim it. Its convention is Cdecl, set on the delegate type, unlike the
        /// StdCall imports.
        /// </summary>
        [DllImport(DllPath, EntryPoint = "Device_SetCallBack", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_SetCallBack(MelviBexCallBack callBack, IntPtr thisptr);

        [DllImport(DllPath, EntryPoint = "Device_Get_Number_CPI", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Get_Number_CPI(out uint pNumber_CPI);

        [DllImport(DllPath, EntryPoint = "Device_Set_Number_CPI", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Set_Number_CPI(uint number_CPI);

        [DllImport(DllPath, EntryPoint = "Device_Get_Current_CPI_Gear", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Get_Current_CPI_Gear(out uint pCurrentGear);

        [DllImport(DllPath, EntryPoint = "Device_Set_Current_CPI_Gear", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Set_Current_CPI_Gear(uint CurrentGear);

        /// <summary>
        /// CpiIndex is passed through unchecked.
        /// </summary>
        [DllImport(DllPath, EntryPoint = "Device_Get_CPI_Value", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Get_CPI_Value(uint CpiIndex, out uint pCpiValue);

        [DllImport(DllPath, EntryPoint = "Device_Set_CPI_Value", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Set_CPI_Value(uint CpiIndex, uint CpiValue);

        /// <summary>
        /// The color comes back as three separate out bytes, each 0–255, not a packed value. The
        /// Set counterpart takes them in the same R, G, B order.
        /// </summary>
        [DllImport(DllPath, EntryPoint = "Device_Get_CPI_Color", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Get_CPI_Color(uint CpiIndex, out byte pR, out byte pG, out byte pB);

        [DllImport(DllPath, EntryPoint = "Device_Set_CPI_Color", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Set_CPI_Color(uint CpiIndex, byte R, byte G, byte B);

        [DllImport(DllPath, EntryPoint = "Device_Get_User_Color", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Get_User_Color(uint UserColorIndex, out byte pR, out byte pG, out byte pB);

        [DllImport(DllPath, EntryPoint = "Device_Set_User_Color", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Set_User_Color(uint UserColorIndex, byte R, byte G, byte B);

        /// <summary>
        /// The parameter is a plain uint, so a Mouse_EFFECT value needs a cast to be passed here.
        /// </summary>
        [DllImport(DllPath, EntryPoint = "Device_Set_LED_Breath_Mode", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Set_LED_Breath_Mode(uint LEDIndex);

        [DllImport(DllPath, EntryPoint = "Device_Get_LED_Breath_Mode", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Get_LED_Breath_Mode(out uint pLEDIndex);

        [DllImport(DllPath, EntryPoint = "Device_Set_LED_Breath_Rate", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Set_LED_Breath_Rate(uint LEDBreathRate);

        [DllImport(DllPath, EntryPoint = "Device_Get_LED_Breath_Rate", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Get_LED_Breath_Rate(out uint pLEDBreathRate);

        /// <summary>
        /// Each macro key entry is four raw bytes addressed by a mode and an index. ModifyKey and
        /// MousePID values need a cast to byte. All their defined values, including every ModifyKey
        /// combination, are at most 0xFF, so nothing is lost.
        /// </summary>
        [DllImport(DllPath, EntryPoint = "Devcie_Get_Macro_Key", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Devcie_Get_Macro_Key(uint KeyMode, uint KeyIndex, out byte pData0, out byte pData1, out byte pData2, out byte pData3);

        [DllImport(DllPath, EntryPoint = "Devcie_Set_Macro_Key", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Devcie_Set_Macro_Key(uint KeyMode, uint KeyIndex, byte Data0, byte Data1, byte Data2, byte Data3);

        [DllImport(DllPath, EntryPoint = "Devcie_Set_Key_Mode", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Devcie_Set_Key_Mode(uint KeyMode);

        /// <summary>
        /// byte[] is blittable, so the marshaler pins the array and passes its address for the
        /// duration of the call. No length travels with it, so the array must cover everything the
        /// native code reads.
        /// </summary>
        [DllImport(DllPath, EntryPoint = "Devcie_Import_Base_Macro", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Devcie_Import_Base_Macro(byte[] macroBuf);

        /// <summary>
        /// The array is pinned the same way, so native writes land directly in macroBuf. It must
        /// already be large enough before the call.
        /// </summary>
        [DllImport(DllPath, EntryPoint = "Device_Export_Base_Macro", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Device_Export_Base_Macro(byte[] macroBuf);

        [DllImport(DllPath, EntryPoint = "Devcie_Get_Report_Rate", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Devcie_Get_Report_Rate(out uint pReportrate);

        [DllImport(DllPath, EntryPoint = "Devcie_Set_Report_Rate", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Devcie_Set_Report_Rate(uint Reportrate);
    }
}
