/*
 * Reports the friendly name of each monitor on an active display path, and whether advanced color
 * (HDR) is supported and enabled there. HDRMain first asks GetDisplayConfigBufferSizes how many
 * path and mode records to allocate, then fills those arrays with QueryDisplayConfig. For each
 * path it sends two DisplayConfigGetDeviceInfo requests keyed by the target adapter and id. Every
 * native result is checked against zero, and a failure is logged and either ends the method or
 * skips that path. The nested enums and sequential structs mirror native layouts byte for byte, so
 * field order, types and sizes must not change.
 */
using System;
using System.Collections.Generic;
using Evrenor.ClassLib;
using CSDDCHelperLib.Entity;
using System.Runtime.InteropServices;

namespace USBHIDControl
{
    public class HDROper
    {
        #region HDR
        /// <summary>
        /// Returns zero on success or a Win32 error code. The two out counts size the arrays handed
        /// to QueryDisplayConfig.
        /// </summary>
        [DllImport("user32")]
        private static extern int GetDisplayConfigBufferSizes(QDC flags, out int numPathArrayElements, out int numModeInfoArrayElements);

        [DllImport("user32")]
        private static extern int QueryDisplayConfig(
            QDC flags,
            ref int numPathArrayElements, [In, Out] DISPLAYCONFIG_PATH_INFO[] pathArray,
            ref int numModeInfoArrayElements, [In, Out] DISPLAYCONFIG_MODE_INFO[] modeInfoArray,
            out DISPLAYCONFIG_TOPOLOGY_ID currentTopologyId);

        /// <summary>
        /// Takes the topology id as a raw pointer so HDRMain can pass IntPtr.Zero. Windows expects
        /// a null pointer there unless QDC_DATABASE_CURRENT is among the flags.
        /// </summary>
        [DllImport("user32")]
        private static extern int QueryDisplayConfig(
            QDC flags,
            ref int numPathArrayElements, [In, Out] DISPLAYCONFIG_PATH_INFO[] pathArray,
            ref int numModeInfoArrayElements, [In, Out] DISPLAYCONFIG_MODE_INFO[] modeInfoArray,
            IntPtr currentTopologyId);

        /// <summary>
        /// The three overloads share one native entry point and differ only in the packet type. The
        /// packet must match the header.type value set inside it, and header.size must equal that
        /// packet's marshaled size.
        /// </summary>
        [DllImport("user32")]
        private static extern int DisplayConfigGetDeviceInfo(ref DISPLAYCONFIG_GET_ADVANCED_COLOR_INFO requestPacket);

        [DllImport("user32")]
        private static extern int DisplayConfigGetDeviceInfo(ref DISPLAYCONFIG_SOURCE_DEVICE_NAME requestPacket);

        [DllImport("user32")]
        private static extern int DisplayConfigGetDeviceInfo(ref DISPLAYCONFIG_TARGET_DEVICE_NAME requestPacket);

        /// <summary>
        /// Returns one HDRInfo for each path whose two device queries both succeed. The list is
        /// empty when either setup call fails, and shorter than the path count when a per-path
        /// query fails. The calls must run in order (sizes, then the query with arrays of exactly
        /// those sizes, then the per-target lookups), because each step consumes the previous
        /// step's output.
        /// </summary>
        public static List<HDRInfo> HDRMain()
        {
            List<HDRInfo> hDRInfos = new List<HDRInfo>();

            int retCode;
            // QDC_ONLY_ACTIVE_PATHS limits both the counts and the later query to paths currently
            // in use, so inactive paths are left out.
            retCode = GetDisplayConfigBufferSizes(QDC.QDC_ONLY_ACTIVE_PATHS, out int pathCount, out int modeCount);
            if (retCode != 0)
            {
                // Win32Exception(int) turns the error code into its system message text for the
                // log. The method then returns the list, which is still empty.
                ConsoleExtend.WriteLine(new System.ComponentModel.Win32Exception(retCode), true);
                return hDRInfos;
            }

            // QueryDisplayConfig writes these arrays record by record. Each managed struct's
            // marshaled size must therefore equal the native record size: 72 bytes per path and 64
            // per mode, as laid out below.
            DISPLAYCONFIG_PATH_INFO[] paths = new DISPLAYCONFIG_PATH_INFO[pathCount];
            DISPLAYCONFIG_MODE_INFO[] modes = new DISPLAYCONFIG_MODE_INFO[modeCount];

            // pathCount and modeCount are passed by ref, so the call can rewrite them with the
            // number of records it actually wrote.
            retCode = QueryDisplayConfig(QDC.QDC_ONLY_ACTIVE_PATHS, ref pathCount, paths, ref modeCount, modes, IntPtr.Zero);
            if (retCode != 0)
            {
                ConsoleExtend.WriteLine(new System.ComponentModel.Win32Exception(retCode), true);
                return hDRInfos;
            }

            // Each path's targetInfo adapterId and id together identify the monitor end of the
            // path, and both requests below copy them into their headers.
            foreach (DISPLAYCONFIG_PATH_INFO path in paths)
            {
                DISPLAYCONFIG_TARGET_DEVICE_NAME deviceName = new DISPLAYCONFIG_TARGET_DEVICE_NAME();
                // header.type tells Windows which packet layout follows the header, so it must be
                // GET_TARGET_NAME for this struct.
                deviceName.header.type = DISPLAYCONFIG_DEVICE_INFO_TYPE.DISPLAYCONFIG_DEVICE_INFO_GET_TARGET_NAME;
                // Size covers the whole packet, not just the header, and comes to 420 bytes. That
                // is the 20-byte header, 16 bytes of flags, output technology, the two ushort EDID
                // ids and the connector instance, then 64 and 128 UTF-16 characters at two bytes
                // each.
                deviceName.header.size = Marshal.SizeOf(typeof(DISPLAYCONFIG_TARGET_DEVICE_NAME));
                deviceName.header.adapterId = path.targetInfo.adapterId;
                deviceName.header.id = path.targetInfo.id;
                retCode = DisplayConfigGetDeviceInfo(ref deviceName);
                if (retCode != 0)
                {
                    // A failure skips only this path. The serialized packet is appended so the log
                    // shows which adapter and target id failed.
                    ConsoleExtend.WriteLine(new System.ComponentModel.Win32Exception(retCode)?.ToString() + " at " + deviceName.JsonSerialize(), true);
                    continue;
                }

                DISPLAYCONFIG_GET_ADVANCED_COLOR_INFO deviceColor = new DISPLAYCONFIG_GET_ADVANCED_COLOR_INFO();
                deviceColor.header.type = DISPLAYCONFIG_DEVICE_INFO_TYPE.DISPLAYCONFIG_DEVICE_INFO_GET_ADVANCED_COLOR_INFO;
                // Marshal.SizeOf gives 32 here: the 20-byte header plus value, colorEncoding and
                // bitsPerColorChannel at four bytes each.
                deviceColor.header.size = Marshal.SizeOf(typeof(DISPLAYCONFIG_GET_ADVANCED_COLOR_INFO));
                deviceColor.header.adapterId = path.targetInfo.adapterId;
                deviceColor.header.id = path.targetInfo.id;
                retCode = DisplayConfigGetDeviceInfo(ref deviceColor);
                if (retCode != 0)
                {
                    // The log reuses the target-name packet filled in above, so the message names
                    // the monitor whose color query failed.
                    ConsoleExtend.WriteLine(new System.ComponentModel.Win32Exception(retCode)?.ToString() + " at " + deviceName.JsonSerialize(), true);
                    continue;
                }

                // Supported and Enabled come from bits 0 and 1 of the returned value, read through
                // the packet's computed properties.
                hDRInfos.Add(new HDRInfo { 
                    MonitorName = deviceName.monitorFriendlyDeviceName
                    , Supported = deviceColor.advancedColorSupported
                    , Enabled = deviceColor.advancedColorEnabled
                });
            }

            return hDRInfos;
        }

        #region enum

        // 重点对Union结构的处理
        // 正确的方法是当通过 DisplayConfigGetDeviceInfo 设置或读取一组 DISPLAYCONFIG_DECE_INFO_TYPE 值时，
        // 使用相应的结构来读取信息，如下例所示：
        // FieldOffset 符号
        [StructLayout(LayoutKind.Explicit)]
        private struct DISPLAYCONFIG_MODE_INFO_union
        {
            /// <summary>
            /// All three members start at offset 0, so the union takes the size of its largest
            /// member, the 48-byte target mode. Which member holds valid data is given by infoType
            /// in the enclosing DISPLAYCONFIG_MODE_INFO.
            /// </summary>
            [FieldOffset(0)]
            public DISPLAYCONFIG_TARGET_MODE targetMode;
            [FieldOffset(0)]
            public DISPLAYCONFIG_SOURCE_MODE sourceMode;
            [FieldOffset(0)]
            public DISPLAYCONFIG_DESKTOP_IMAGE_INFO desktopImageInfo;
        }

        /// <summary>
        /// Values count up from 0 in order, so RGB is 0 and INTENSITY is 4 when read from the
        /// advanced-color packet's colorEncoding field.
        /// </summary>
        private enum DISPLAYCONFIG_COLOR_ENCODING
        {
            DISPLAYCONFIG_COLOR_ENCODING_RGB,
            DISPLAYCONFIG_COLOR_ENCODING_YCBCR444,
            DISPLAYCONFIG_COLOR_ENCODING_YCBCR422,
            DISPLAYCONFIG_COLOR_ENCODING_YCBCR420,
            DISPLAYCONFIG_COLOR_ENCODING_INTENSITY
        }

        /// <summary>
        /// HDRMain sends GET_TARGET_NAME (2) and GET_ADVANCED_COLOR_INFO (9). The numbers must stay
        /// as written, because they are passed to Windows in header.type.
        /// </summary>
        public enum DISPLAYCONFIG_DEVICE_INFO_TYPE
        {
            DISPLAYCONFIG_DEVICE_INFO_GET_SOURCE_NAME = 1,
            DISPLAYCONFIG_DEVICE_INFO_GET_TARGET_NAME = 2,
            DISPLAYCONFIG_DEVICE_INFO_GET_TARGET_PREFERRED_MODE = 3,
            DISPLAYCONFIG_DEVICE_INFO_GET_ADAPTER_NAME = 4,
            DISPLAYCONFIG_DEVICE_INFO_SET_TARGET_PERSISTENCE = 5,
            DISPLAYCONFIG_DEVICE_INFO_GET_TARGET_BASE_TYPE = 6,
            DISPLAYCONFIG_DEVICE_INFO_GET_SUPPORT_VIRTUAL_RESOLUTION = 7,
            DISPLAYCONFIG_DEVICE_INFO_SET_SUPPORT_VIRTUAL_RESOLUTION = 8,
            DISPLAYCONFIG_DEVICE_INFO_GET_ADVANCED_COLOR_INFO = 9,
            DISPLAYCONFIG_DEVICE_INFO_SET_ADVANCED_COLOR_STATE = 10,
            DISPLAYCONFIG_DEVICE_INFO_GET_SDR_WHITE_LEVEL = 11
        }

        private enum DISPLAYCONFIG_MODE_INFO_TYPE
        {
            DISPLAYCONFIG_MODE_INFO_TYPE_SOURCE = 1,
            DISPLAYCONFIG_MODE_INFO_TYPE_TARGET = 2,
            DISPLAYCONFIG_MODE_INFO_TYPE_DESKTOP_IMAGE = 3
        }

        private enum DISPLAYCONFIG_PATH
        {
            DISPLAYCONFIG_PATH_ACTIVE = 1,
            DISPLAYCONFIG_PATH_PREFERRED_UNSCALED = 4,
            DISPLAYCONFIG_PATH_SUPPORT_VIRTUAL_MODE = 8
        }

        private enum DISPLAYCONFIG_PIXELFORMAT
        {
            DISPLAYCONFIG_PIXELFORMAT_8BPP = 1,
            DISPLAYCONFIG_PIXELFORMAT_16BPP = 2,
            DISPLAYCONFIG_PIXELFORMAT_24BPP = 3,
            DISPLAYCONFIG_PIXELFORMAT_32BPP = 4,
            DISPLAYCONFIG_PIXELFORMAT_NONGDI = 5
        }

        public enum DISPLAYCONFIG_ROTATION
        {
            DISPLAYCONFIG_ROTATION_IDENTITY = 1,
            DISPLAYCONFIG_ROTATION_ROTATE90 = 2,
            DISPLAYCONFIG_ROTATION_ROTATE180 = 3
        }

        public enum DISPLAYCONFIG_SCALING
        {
            DISPLAYCONFIG_SCALING_IDENTITY = 1,
            DISPLAYCONFIG_SCALING_CENTERED = 2,
            DISPLAYCONFIG_SCALING_STRETCHED = 3,
            DISPLAYCONFIG_SCALING_ASPECTRATIOCENTEREDMAX = 4,
            DISPLAYCONFIG_SCALING_CUSTOM = 5,
            DISPLAYCONFIG_SCALING_PREFERRED = 128
        }

        public enum DISPLAYCONFIG_SCANLINE_ORDERING
        {
            DISPLAYCONFIG_SCANLINE_ORDERING_UNSPECIFIED,
            DISPLAYCONFIG_SCANLINE_ORDERING_PROGRESSIVE,
            DISPLAYCONFIG_SCANLINE_ORDERING_INTERLACED,
            /// <summary>
            /// This name is defined as INTERLACED, so both carry the value 2 and compare equal,
            /// while LOWERFIELDFIRST is 3.
            /// </summary>
            DISPLAYCONFIG_SCANLINE_ORDERING_INTERLACED_UPPERFIELDFIRST =
                DISPLAYCONFIG_SCANLINE_ORDERING_INTERLACED,
            DISPLAYCONFIG_SCANLINE_ORDERING_INTERLACED_LOWERFIELDFIRST = 3
        }

        private enum DISPLAYCONFIG_SOURCE_FLAGS
        {
            DISPLAYCONFIG_SOURCE_IN_USE = 1
        }

        public enum DISPLAYCONFIG_TARGET_FLAGS
        {
            DISPLAYCONFIG_TARGET_IN_USE = 1,
            DISPLAYCONFIG_TARGET_FORCIBLE = 2,
            DISPLAYCONFIG_TARGET_FORCED_AVAILABILITY_BOOT = 4,
            DISPLAYCONFIG_TARGET_FORCED_AVAILABILITY_PATH = 8,
            DISPLAYCONFIG_TARGET_FORCED_AVAILABILITY_SYSTEM = 16,
            DISPLAYCONFIG_TARGET_IS_HMD = 32
        }

        private enum DISPLAYCONFIG_TOPOLOGY_ID
        {
            DISPLAYCONFIG_TOPOLOGY_INTERNAL = 1,
            DISPLAYCONFIG_TOPOLOGY_CLONE = 2,
            DISPLAYCONFIG_TOPOLOGY_EXTEND = 4,
            DISPLAYCONFIG_TOPOLOGY_EXTERNAL = 8,
        }

        public enum DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY
        {
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_OTHER = -1,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_HD15 = 0,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_SVIDEO = 1,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_COMPOSITE_VIDEO = 2,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_COMPONENT_VIDEO = 3,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_DVI = 4,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_HDMI = 5,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_LVDS = 6,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_D_JPN = 8,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_SDI = 9,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_DISPLAYPORT_EXTERNAL = 10,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_DISPLAYPORT_EMBEDDED = 11,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_UDI_EXTERNAL = 12,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_UDI_EMBEDDED = 13,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_SDTVDONGLE = 14,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_MIRACAST = 15,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_INDIRECT_WIRED = 16,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_INDIRECT_VIRTUAL = 17,
            /// <summary>
            /// unchecked is needed because 0x8000_0000 exceeds int.MaxValue. The cast wraps it to
            /// int.MinValue, -2147483648, which has the same 32-bit pattern as the native value.
            /// </summary>
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_INTERNAL = unchecked((int)0x8000_0000),
        }

        /// <summary>
        /// Each value is a single bit (1, 2, 4, 0x10, 0x20), so values can be combined with |.
        /// HDRMain passes only QDC_ONLY_ACTIVE_PATHS.
        /// </summary>
        private enum QDC
        {
            QDC_ALL_PATHS = 1,
            QDC_ONLY_ACTIVE_PATHS = 2,
            QDC_DATABASE_CURRENT = 4,
            QDC_VIRTUAL_MODE_AWARE = 0x10,
            QDC_INCLUDE_HMD = 0x20
        }

        #endregion enum

        #region Class
        [StructLayout(LayoutKind.Sequential)]
        public struct LUID
        {
            public uint LowPart;
            public int HighPart;

            public long Value
            {
                get
                {
                    // LowPart is a uint, so it widens to long without sign extension and fills
                    // only the low 32 bits. For HighPart 1 and LowPart 5 the result is 4294967301,
                    // which is 0x1_0000_0005.
                    return (long)HighPart << 32 | LowPart;
                }
            }

            public override string ToString()
            {
                // Prints the combined 64-bit Value rather than the two halves separately.
                return Value.ToString();
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct DISPLAYCONFIG_RATIONAL
        {
            public uint Numerator;
            public uint Denominator;

            public override string ToString()
            {
                // Numerator 60000 and Denominator 1000 print as "60000 / 1000". No division is
                // done, so a zero Denominator prints without error.
                return Numerator + " / " + Denominator;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct DISPLAYCONFIG_2DREGION
        {
            public uint cx;
            public uint cy;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct DISPLAYCONFIG_DESKTOP_IMAGE_INFO
        {
            public POINTL PathSourceSize;
            public RECT DesktopImageRegion;
            public RECT DesktopImageClip;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct DISPLAYCONFIG_DEVICE_INFO_HEADER
        {
            public DISPLAYCONFIG_DEVICE_INFO_TYPE type;
            public int size;
            public LUID adapterId;
            public uint id;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct DISPLAYCONFIG_GET_ADVANCED_COLOR_INFO
        {
            public DISPLAYCONFIG_DEVICE_INFO_HEADER header; // 此自定义类型（结构体）占用20字节, size 要求 20 byte
            public uint value;
            public DISPLAYCONFIG_COLOR_ENCODING colorEncoding;
            public int bitsPerColorChannel;

            /// <summary>
            /// Each flag tests one bit of value. With value 0x3, supported and enabled are true and
            /// the other two are false. With 0x1, the monitor reports support but advanced color is
            /// off.
            /// </summary>
            public bool advancedColorSupported => (this.value & 0x1U) == 1U;
            public bool advancedColorEnabled => (this.value & 0x2U) == 2U;
            public bool wideColorEnforced => (this.value & 0x4U) == 4U;
            public bool advancedColorForceDisabled => (this.value & 0x8U) == 8U;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct DISPLAYCONFIG_MODE_INFO
        {
            /// <summary>
            /// The 4-byte type, 4-byte id and 8-byte LUID put info at offset 16. The union's 8-byte
            /// alignment from pixelRate then makes the record 64 bytes, the stride
            /// QueryDisplayConfig uses for the modes array.
            /// </summary>
            public DISPLAYCONFIG_MODE_INFO_TYPE infoType;
            public uint id;
            public LUID adapterId;
            public DISPLAYCONFIG_MODE_INFO_union info;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct DISPLAYCONFIG_PATH_INFO
        {
            /// <summary>
            /// The 20-byte source info, 48-byte target info and 4-byte flags give the 72-byte
            /// native path record.
            /// </summary>
            public DISPLAYCONFIG_PATH_SOURCE_INFO sourceInfo;
            public DISPLAYCONFIG_PATH_TARGET_INFO targetInfo;
            public DISPLAYCONFIG_PATH flags;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct DISPLAYCONFIG_PATH_SOURCE_INFO
        {
            public LUID adapterId;
            public uint id;
            public uint modeInfoIdx;
            public DISPLAYCONFIG_SOURCE_FLAGS statusFlags;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct DISPLAYCONFIG_PATH_TARGET_INFO
        {
            public LUID adapterId;
            public uint id;
            public uint modeInfoIdx;
            public DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY outputTechnology;
            public DISPLAYCONFIG_ROTATION rotation;
            public DISPLAYCONFIG_SCALING scaling;
            public DISPLAYCONFIG_RATIONAL refreshRate;
            public DISPLAYCONFIG_SCANLINE_ORDERING scanLineOrdering;
            /// <summary>
            /// A bool field marshals as a 4-byte Win32 BOOL by default, which keeps the target info
            /// at 48 bytes.
            /// </summary>
            public bool targetAvailable;
            public DISPLAYCONFIG_TARGET_FLAGS statusFlags;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct DISPLAYCONFIG_SOURCE_DEVICE_NAME
        {
            public DISPLAYCONFIG_DEVICE_INFO_HEADER header;
            /// <summary>
            /// With CharSet.Unicode, ByValTStr reserves 32 UTF-16 characters (64 bytes) inline in
            /// the struct, and the managed string stops at the first null character.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string viewGdiDeviceName;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct DISPLAYCONFIG_SOURCE_MODE
        {
            public uint width;
            public uint height;
            public DISPLAYCONFIG_PIXELFORMAT pixelFormat;

            /// <summary>
            /// The upper-left coordinates of the source GDI device surface.
            /// </summary>
            public POINTL position;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct DISPLAYCONFIG_TARGET_DEVICE_NAME
        {
            public DISPLAYCONFIG_DEVICE_INFO_HEADER header;
            public DISPLAYCONFIG_TARGET_DEVICE_NAME_FLAGS flags;
            public DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY outputTechnology;
            public ushort edidManufactureId;
            public ushort edidProductCodeId;
            /// <summary>
            /// Because the field is uint, an unknown connector reads as 4294967295 rather than -1.
            /// </summary>
            public uint connectorInstance;   // Connector index starting at 0 . Or -1 if unknown.
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string monitorFriendlyDeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string monitorDevicePat;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct DISPLAYCONFIG_TARGET_DEVICE_NAME_FLAGS
        {
            /// <summary>
            /// Wraps a single uint of flag bits, keeping this position in the target-name packet at
            /// its native 4 bytes.
            /// </summary>
            public uint value;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct DISPLAYCONFIG_TARGET_MODE
        {
            public DISPLAYCONFIG_VIDEO_SIGNAL_INFO targetVideoSignalInfo;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct DISPLAYCONFIG_VIDEO_SIGNAL_INFO
        {
            /// <summary>
            /// The fields total 48 bytes (8 + 8 + 8 + 8 + 8 + 4 + 4), and pixelRate forces 8-byte
            /// alignment. This is the largest union member, so it sets the union's size.
            /// </summary>
            public ulong pixelRate;
            public DISPLAYCONFIG_RATIONAL hSyncFreq;
            public DISPLAYCONFIG_RATIONAL vSyncFreq;
            public DISPLAYCONFIG_2DREGION activeSize;
            public DISPLAYCONFIG_2DREGION totalSize;
            public uint videoStandard;
            public DISPLAYCONFIG_SCANLINE_ORDERING scanLineOrdering;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINTL
        {
            public int x;
            public int y;
        }

        // Win32
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
        #endregion Class!
        #endregion HDR
    }
}
