/*
 * A Cdecl delegate type, used as the function pointer handed to Device_SetCallBack.
 */
using System.Runtime.InteropServices;
using System;

namespace IxleRel.Data
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void MelviBexCallBack(IntPtr pProfileVal, IntPtr pCurrentDPI, IntPtr thisptr);
}
