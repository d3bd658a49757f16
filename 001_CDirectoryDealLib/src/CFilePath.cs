/*
 * Reads the target path of a shortcut file through late-bound COM automation.
 * getShortCutTargetPath creates the shell COM object from its CLSID and casts it to the locally
 * declared WshShell interface. It then opens the shortcut with CreateShortcut and reads TargetPath
 * from the returned IWshShortcut. The interfaces in IWshRuntimeLibrary are declared here as COM
 * imports, and their DispId attributes identify the members called.
 */
using System;
using System.Runtime.InteropServices;

namespace CDirectoryDealLib
{
    public class CFilePath
    {
        /// <summary>
        /// Returns an empty string when the shortcut file does not exist; COM failures are not
        /// caught, so they reach the caller.
        /// </summary>
        public static string getShortCutTargetPath(string sShortPath)
        {
            string targetPathStr = String.Empty;

            if (System.IO.File.Exists(sShortPath))
            {
                IWshRuntimeLibrary.WshShell shell =
                   (IWshRuntimeLibrary.WshShell)Activator.CreateInstance(
                       Marshal.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")));

                IWshRuntimeLibrary.IWshShortcut iWshShortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(sShortPath);
                targetPathStr = iWshShortcut.TargetPath;
            }

            return targetPathStr;
        }
    }
}

namespace IWshRuntimeLibrary
{
    /// <summary>
    /// Declared as dispatch-only, so CreateShortcut is invoked through IDispatch with dispatch ID
    /// 1002; its result comes back as an IDispatch object, which the caller casts to IWshShortcut.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifier()]
    [System.Runtime.InteropServices.Guid("41904400-BE18-11D3-A28B-00104BD35090")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.ComImport()]
    public interface WshShell
    {
        [System.Runtime.InteropServices.DispId(1002)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object CreateShortcut([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PathLink);
    }

    [System.Runtime.InteropServices.TypeIdentifier()]
    [System.Runtime.InteropServices.Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [System.Reflection.DefaultMember("FullName")]
    [System.Runtime.InteropServices.ComImport()]
    public interface IWshShortcut
    {
        [System.Runtime.InteropServices.DispId(0)]
        string FullName { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)][System.Runtime.InteropServices.DispId(0)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]get; }

        /// <summary>
        /// Only the getter is used here; the value is read from the shortcut object and never
        /// written back.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1005)]
        string TargetPath { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)][System.Runtime.InteropServices.DispId(1005)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)][System.Runtime.InteropServices.DispId(1005)][param: System.Runtime.InteropServices.In()][param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]set; }
    }
}
