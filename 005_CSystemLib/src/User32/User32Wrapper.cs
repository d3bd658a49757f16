/*
 * Declares the user32 display-configuration calls and the structures they fill. A caller gets the
 * array sizes from GetDisplayConfigBufferSizes, allocates the path and mode arrays, and passes
 * them to QueryDisplayConfig. It then calls DisplayConfigGetDeviceInfo once per target to read
 * that target's name or its advanced-colour state.
 */
using System;
using System.Runtime.InteropServices;
using static USBHIDControl.HDROper;

namespace CSystemLib.User32
{
    /// <summary>
    /// user32 显示配置 (QueryDisplayConfig / DisplayConfigGetDeviceInfo)
    /// </summary>
    public static class User32Wrapper
    {
        /// <summary>
        /// The counts come back as out parameters. QueryDisplayConfig takes them by ref: going in
        /// they are the array capacity, and coming out they are the number of entries written. All
        /// four calls return a Win32 error code, which is 0 on success.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetDisplayConfigBufferSizes(QUERY_DEVICE_CONFIG_FLAGS flags, out uint numPathArrayElements, out uint numModeInfoArrayElements);

        /// <summary>
        /// With QDC_ONLY_ACTIVE_PATHS, the topology argument must be IntPtr.Zero.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int QueryDisplayConfig(QUERY_DEVICE_CONFIG_FLAGS flags, ref uint numPathArrayElements, [Out] DISPLAYCONFIG_PATH_INFO[] pathInfoArray, ref uint numModeInfoArrayElements, [Out] DISPLAYCONFIG_MODE_INFO[] modeInfoArray, IntPtr currentTopologyId);

        /// <summary>
        /// The two overloads differ only in the packet type. The header's type and size must match
        /// the struct passed, and the header must name the adapter and target taken from a queried
        /// path.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int DisplayConfigGetDeviceInfo(ref DISPLAYCONFIG_GET_ADVANCED_COLOR_INFO requestPacket);

        [DllImport("user32.dll")]
        public static extern int DisplayConfigGetDeviceInfo(ref DISPLAYCONFIG_TARGET_DEVICE_NAME requestPacket);
    }

    public enum QUERY_DEVICE_CONFIG_FLAGS : uint
    {
        QDC_ONLY_ACTIVE_PATHS = 0x00000002,
    }

    /// <summary>
    /// GetKeyState 虚拟键码
    /// </summary>
    public enum VirtualKeyStates
    {
        VK_CAPITAL = 0x14,
        VK_NUMLOCK = 0x90,
        VK_SCROLL = 0x91,
    }

    public struct DISPLAYCONFIG_VIDEO_SIGNAL_INFO
    {
        public ulong pixelRate;
        public DISPLAYCONFIG_RATIONAL hSyncFreq;
        public DISPLAYCONFIG_RATIONAL vSyncFreq;
        public DISPLAYCONFIG_2DREGION activeSize;
        public DISPLAYCONFIG_2DREGION totalSize;
        public uint videoStandard;
        public DISPLAYCONFIG_SCANLINE_ORDERING scanLineOrdering;
    }

    public struct DISPLAYCONFIG_GET_ADVANCED_COLOR_INFO
    {
        public DISPLAYCONFIG_DEVICE_INFO_HEADER header;
        /// <summary>
        /// value packs flags as bits. In Win32, bit 0 means advanced colour is supported and bit 1
        /// means it is enabled.
        /// </summary>
        public uint value;
        public DISPLAYCONFIG_COLOR_ENCODING colorEncoding;
        public uint bitsPerColorChannel;
    }

    /// <summary>
    /// The Unicode charset makes the two strings marshal as fixed UTF-16 buffers of 64 and 128
    /// characters, matching the native layout. Longer text is cut to fit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DISPLAYCONFIG_TARGET_DEVICE_NAME
    {
        public DISPLAYCONFIG_DEVICE_INFO_HEADER header;
        public DISPLAYCONFIG_TARGET_DEVICE_NAME_FLAGS flags;
        public DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY outputTechnology;
        public ushort edidManufactureId;
        public ushort edidProductCodeId;
        public uint connectorInstance;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string monitorFriendlyDeviceName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string monitorDevicePath;
    }
}
