/*
 * Holds managed mirrors of the Windows display-configuration structures and enums, and uses them
 * through User32 P/Invoke to read and switch the monitor topology (internal, clone, extend,
 * external). GetCurrentMonitorMode first asks GetDisplayConfigBufferSizes how many path and mode
 * entries exist. It then allocates arrays of exactly those sizes and fills them with
 * QueryDisplayConfig. Only the DatabaseCurrent query asks Windows for the topology. SetMonitorMode
 * sends a topology bit plus SDC_APPLY to SetDisplayConfig without any path or mode arrays. Both
 * methods turn a non-zero status into an Exception.
 */
using System;
using System.Runtime.InteropServices;


namespace CSystemLib.User32
{
    public class DisplayConfig
    {
        /// <summary>
        /// Explicit offsets reproduce the native union: targetMode and sourceMode both start at
        /// byte 16. Which of the two holds real data depends on infoType, Target or Source.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct DisplayConfigModeInfo
        {
            [FieldOffset(0)]
            public DisplayConfigModeInfoType infoType;
            [FieldOffset(4)]
            public uint id;
            /// <summary>
            /// The adapter Luid is two uints, 8 bytes, so it fills offsets 8 to 15 and the union
            /// starts right after it.
            /// </summary>
            [FieldOffset(8)]
            public Luid adapterId;
            [FieldOffset(16)]
            public DisplayConfigTargetMode targetMode;
            [FieldOffset(16)]
            public DisplayConfigSourceMode sourceMode;
        }

        /// <summary>
        /// These are Win32 error codes as returned by the display-configuration calls. Success is
        /// 0, and 122 means a supplied buffer was too small for the data.
        /// </summary>
        public enum StatusCode : uint
        {
            Success = 0,
            InvalidParameter = 87,
            NotSupported = 50,
            AccessDenied = 5,
            GenFailure = 31,
            BadConfiguration = 1610,
            InSufficientBuffer = 122
        }


        /// <summary>
        /// A path links a source on an adapter to a target display. Its modeInfoIdx fields index
        /// into the mode array returned by the same query.
        /// </summary>
        public struct DisplayConfigPathInfo
        {
            public DisplayConfigPathSourceInfo sourceInfo;
            public DisplayConfigPathTargetInfo targetInfo;
            public DisplayConfigFlags flags;
        }

        public struct DisplayConfigPathSourceInfo
        {
            public Luid adapterId;
            public uint id;
            /// <summary>
            /// This index is valid only for the mode array returned together with this path array.
            /// </summary>
            public uint modeInfoIdx;
            public DisplayConfigSourceStatus statusFlags;
        }

        public struct DisplayConfigPathTargetInfo
        {
            public Luid adapterId;
            public uint id;
            public uint modeInfoIdx;
            public DisplayConfigVideoOutputTechnology outputTechnology;
            public DisplayConfigRotation rotation;
            public DisplayConfigScaling scaling;
            /// <summary>
            /// The refresh rate is numerator over denominator. For example, 60000/1001 is about
            /// 59.94 Hz.
            /// </summary>
            public DisplayConfigRational refreshRate;
            public DisplayConfigScanLineOrdering scanLineOrdering;
            /// <summary>
            /// In a struct, bool marshals by default as a 4-byte Win32 BOOL, which keeps the
            /// following field at its native offset.
            /// </summary>
            public bool targetAvailable;
            public DisplayConfigTargetStatus statusFlags;
        }

        /// <summary>
        /// Each member is a distinct code, and a field holds one of them.
        /// </summary>
        [Flags]
        public enum D3DmdtVideoSignalStandard : uint
        {
            Uninitialized = 0,
            VesaDmt = 1,
            VesaGtf = 2,
            VesaCvt = 3,
            Ibm = 4,
            Apple = 5,
            NtscM = 6,
            NtscJ = 7,
            Ntsc443 = 8,
            PalB = 9,
            PalB1 = 10,
            PalG = 11,
            PalH = 12,
            PalI = 13,
            PalD = 14,
            PalN = 15,
            PalNc = 16,
            SecamB = 17,
            SecamD = 18,
            SecamG = 19,
            SecamH = 20,
            SecamK = 21,
            SecamK1 = 22,
            SecamL = 23,
            SecamL1 = 24,
            Eia861 = 25,
            Eia861A = 26,
            Eia861B = 27,
            PalK = 28,
            PalK1 = 29,
            PalL = 30,
            PalM = 31,
            Other = 255
        }

        public struct DisplayConfig2DRegion
        {
            public uint cx;
            public uint cy;
        }

        /// <summary>
        /// PathActive marks a path that is currently driving a display.
        /// </summary>
        [Flags]
        public enum DisplayConfigFlags : uint
        {
            Zero = 0x0,
            PathActive = 0x00000001
        }

        [Flags]
        public enum DisplayConfigModeInfoType : uint
        {
            Zero = 0x0,
            Source = 0x00000001,
            Target = 0x00000002
        }


        [Flags]
        public enum DisplayConfigPixelFormat : uint
        {
            Zero = 0x0,
            Pixelformat8Bpp = 0x00000001,
            Pixelformat16Bpp = 0x00000002,
            Pixelformat24Bpp = 0x00000003,
            Pixelformat32Bpp = 0x00000004,
            PixelformatNongdi = 0x00000005
        }

        /// <summary>
        /// The value represented is numerator divided by denominator, for example 144/1 for 144 Hz.
        /// </summary>
        public struct DisplayConfigRational
        {
            public uint numerator;
            public uint denominator;
        }

        [Flags]
        public enum DisplayConfigRotation : uint
        {
            Zero = 0x0,
            Identity = 0x00000001,
            Rotate90 = 0x00000002,
            Rotate180 = 0x00000003,
            Rotate270 = 0x00000004
        }

        [Flags]
        public enum DisplayConfigScaling : uint
        {
            Zero = 0x0,
            Identity = 0x00000001,
            Centered = 0x00000002,
            Stretched = 0x00000003,
            Aspectratiocenteredmax = 0x00000004,
            Custom = 0x00000005,
            Preferred = 0x00000080
        }

        [Flags]
        public enum DisplayConfigScanLineOrdering : uint
        {
            Unspecified = 0x00000000,
            Progressive = 0x00000001,
            Interlaced = 0x00000002,
            /// <summary>
            /// Interlaced and InterlacedUpperfieldfirst share the value 2, so formatting a stored 2
            /// can yield either name.
            /// </summary>
            InterlacedUpperfieldfirst = 0x00000002,
            InterlacedLowerfieldfirst = 0x00000003
        }

        /// <summary>
        /// This describes a source surface: its pixel size, its format, and its position in the
        /// desktop coordinate space shared by all sources.
        /// </summary>
        public struct DisplayConfigSourceMode
        {
            public int width;
            public int height;
            public DisplayConfigPixelFormat pixelFormat;
            public PointL position;
        }

        [Flags]
        public enum DisplayConfigSourceStatus : int
        {
            Zero = 0x0,
            InUse = 0x00000001
        }

        public struct DisplayConfigTargetMode
        {
            public DisplayConfigVideoSignalInfo targetVideoSignalInfo;
        }

        [Flags]
        public enum DisplayConfigTargetStatus : uint
        {
            Zero = 0x0,
            InUse = 0x00000001,
            Forcible = 0x00000002,
            ForcedAvailabilityBoot = 0x00000004,
            ForcedAvailabilityPath = 0x00000008,
            ForcedAvailabilitySystem = 0x00000010
        }

        /// <summary>
        /// Each topology is a single bit. GetCurrentMonitorMode returns one, and SetMonitorMode ORs
        /// it with SDC_APPLY, so Extend gives 0x04 | 0x80 = 0x84.
        /// </summary>
        [Flags]
        public enum DisplayConfigTopologyId : uint
        {
            Zero = 0x0,
            Internal = 0x00000001,
            Clone = 0x00000002,
            Extend = 0x00000004,
            External = 0x00000008
        }

        /// <summary>
        /// Other is all ones and Internal is the top bit only, while the remaining members are
        /// small sequential codes.
        /// </summary>
        [Flags]
        public enum DisplayConfigVideoOutputTechnology : uint
        {
            Other = 0xffffffff,
            Hd15 = 0,
            Svideo = 1,
            CompositeVideo = 2,
            ComponentVideo = 3,
            Dvi = 4,
            Hdmi = 5,
            Lvds = 6,
            DJpn = 8,
            Sdi = 9,
            DisplayportExternal = 10,
            DisplayportEmbedded = 11,
            UdiExternal = 12,
            UdiEmbedded = 13,
            Sdtvdongle = 14,
            Internal = 0x80000000
        }

        public struct DisplayConfigVideoSignalInfo
        {
            /// <summary>
            /// Declared as 64-bit, matching the native 64-bit pixel rate field.
            /// </summary>
            public long pixelRate;
            public DisplayConfigRational hSyncFreq;
            public DisplayConfigRational vSyncFreq;
            public DisplayConfig2DRegion activeSize;
            public DisplayConfig2DRegion totalSize;
            public D3DmdtVideoSignalStandard videoStandard;
            public DisplayConfigScanLineOrdering scanLineOrdering;
        }

        /// <summary>
        /// This is an adapter identifier split into low and high 32-bit halves.
        /// </summary>
        public struct Luid
        {
            public uint LowPart;
            public uint HighPart;
        };

        public struct PointL
        {
            public int x;
            public int y;
        };

        /// <summary>
        /// AllPaths and OnlyActivePaths select which paths are returned. DatabaseCurrent is the
        /// only choice that also returns a topology.
        /// </summary>
        [Flags]
        public enum QueryDisplayFlags : uint
        {
            Zero = 0x0,
            AllPaths = 0x00000001,
            OnlyActivePaths = 0x00000002,
            DatabaseCurrent = 0x00000004
        }

        #region Native methods

        /// <summary>
        /// This flag makes SetDisplayConfig apply the request rather than only checking it.
        /// </summary>
        private const uint SDC_APPLY = 0x00000080;

        [DllImport("User32.dll")]
        private static extern StatusCode GetDisplayConfigBufferSizes(QueryDisplayFlags flags, out int numPathArrayElements, out int numModeInfoArrayElements);

        /// <summary>
        /// This overload passes the topology pointer as IntPtr, defaulting to a null pointer, so no
        /// topology is requested.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern StatusCode QueryDisplayConfig(QueryDisplayFlags flags, ref int numPathArrayElements, [Out] DisplayConfigPathInfo[] pathInfoArray, ref int modeInfoArrayElements, [Out] DisplayConfigModeInfo[] modeInfoArray, System.IntPtr topologyId = new System.IntPtr());

        /// <summary>
        /// This overload receives the topology through an out parameter and is used only for
        /// DatabaseCurrent queries.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern StatusCode QueryDisplayConfig(QueryDisplayFlags flags, ref int numPathArrayElements, [Out] DisplayConfigPathInfo[] pathInfoArray, ref int modeInfoArrayElements, [Out] DisplayConfigModeInfo[] modeInfoArray, out DisplayConfigTopologyId topologyId);

        /// <summary>
        /// The arrays are taken as IntPtr so that SetMonitorMode can pass IntPtr.Zero with zero
        /// counts and rely on the topology flag alone.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern long SetDisplayConfig(uint numPathArrayElements, IntPtr pathArray, uint numModeArrayElements, IntPtr modeArray, uint flags);

        #endregion
        /// <summary>
        /// Returns the current topology, or Zero for any flag other than DatabaseCurrent. Failures
        /// in either native call throw an Exception that contains the status.
        /// </summary>
        public static DisplayConfigTopologyId GetCurrentMonitorMode(QueryDisplayFlags pathType = QueryDisplayFlags.DatabaseCurrent)
        {
            DisplayConfigTopologyId type = DisplayConfigTopologyId.Zero;

            StatusCode status;
            int pathCount;
            int modeCount;

            // Determine the needed buffer size to retrieve the display information.
            status = GetDisplayConfigBufferSizes(pathType, out pathCount, out modeCount);
            // If the size query fails, the query call is skipped and the status is reported in the
            // exception.
            if (status != StatusCode.Success)
            {
                throw new Exception(String.Format("GetDisplayConfigBufferSizesFailed() failed. Status: {0}", status));
            }

            // Create all the buffers
            DisplayConfigPathInfo[] pathArray = new DisplayConfigPathInfo[pathCount];
            // Both arrays are sized from the counts just read. A config change between the two
            // calls can make the next call fail, for example with InSufficientBuffer.
            DisplayConfigModeInfo[] modeArray = new DisplayConfigModeInfo[modeCount];

            // Obtain the display information.
            status = (pathType == QueryDisplayFlags.DatabaseCurrent) ?
                QueryDisplayConfig(pathType, ref pathCount, pathArray, ref modeCount, modeArray, out type) :
                QueryDisplayConfig(pathType, ref pathCount, pathArray, ref modeCount, modeArray);

            if (status != StatusCode.Success)
            {
                throw new Exception(String.Format("QueryDisplayConfig() failed. Status: {0}", status));
            }

            // Zero is returned unchanged when the non-DatabaseCurrent overload was used, because
            // that call writes no topology.
            return type;
        }

        /// <summary>
        /// Switches Windows to the given topology in a single SetDisplayConfig call. Any non-zero
        /// result throws an Exception carrying the numeric code.
        /// </summary>
        public static void SetMonitorMode(DisplayConfigTopologyId type)
        {
            try
            {
                // For example, Clone (0x02) with SDC_APPLY (0x80) gives nFlags 0x82.
                uint nFlags = SDC_APPLY | (uint)type;

                var result = SetDisplayConfig(0, System.IntPtr.Zero, 0, System.IntPtr.Zero, nFlags);
                // The result is narrowed to int, and only 0 is treated as success.
                if ((int)result != 0)
                {
                    throw new Exception(String.Format("SetDisplayConfig() failed. Status: {0}", (int)result));
                }
            }
            catch (Exception)
            {
                throw;
            }

        }
    }
}
