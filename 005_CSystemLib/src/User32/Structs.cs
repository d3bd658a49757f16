/*
 * Declares sequential-layout mirrors of the Windows display-configuration structures under their
 * native names. User32Helper allocates these for path and mode queries and for device-info
 * requests.
 */
using static USBHIDControl.HDROper;

namespace CSystemLib.User32
{
    #region Structs
    public struct DISPLAYCONFIG_2DREGION
    {
        public uint cx;
        public uint cy;
    }
    /// <summary>
    /// Every device-info request starts with this header. Size must be the size of the whole
    /// request structure, and type selects what is returned.
    /// </summary>
    public struct DISPLAYCONFIG_DEVICE_INFO_HEADER
    {
        public DISPLAYCONFIG_DEVICE_INFO_TYPE type;
        public uint size;
        public LUID adapterId;
        public uint id;
    }

    /// <summary>
    /// How modeInfo is read depends on infoType. User32Helper reads its targetMode only for entries
    /// of target type.
    /// </summary>
    public struct DISPLAYCONFIG_MODE_INFO
    {
        public DISPLAYCONFIG_MODE_INFO_TYPE infoType;
        public uint id;
        public LUID adapterId;
        public DISPLAYCONFIG_MODE_INFO_UNION modeInfo;
    }


    /// <summary>
    /// Unlike DisplayConfigPathInfo in DisplayConfig, flags here is a plain uint.
    /// </summary>
    public struct DISPLAYCONFIG_PATH_INFO
    {
        public DISPLAYCONFIG_PATH_SOURCE_INFO sourceInfo;
        public DISPLAYCONFIG_PATH_TARGET_INFO targetInfo;
        public uint flags;
    }

    /// <summary>
    /// modeInfoIdx indexes the mode array that came from the same query as this path.
    /// </summary>
    public struct DISPLAYCONFIG_PATH_SOURCE_INFO
    {
        public LUID adapterId;
        public uint id;
        public uint modeInfoIdx;
        public uint statusFlags;
    }

    /// <summary>
    /// The value is Numerator divided by Denominator.
    /// </summary>
    public struct DISPLAYCONFIG_RATIONAL
    {
        public uint Numerator;
        public uint Denominator;
    }



    /// <summary>
    /// Width and height are unsigned here, while the DisplayConfig counterpart uses int.
    /// </summary>
    public struct DISPLAYCONFIG_SOURCE_MODE
    {
        public uint width;
        public uint height;
        public DISPLAYCONFIG_PIXELFORMAT pixelFormat;
        public POINTL position;
    }

    public struct DISPLAYCONFIG_TARGET_DEVICE_NAME_FLAGS
    {
        public uint value;
    }

    /// <summary>
    /// This wraps the signal timing of a target, whose activeSize User32Helper formats as a
    /// resolution.
    /// </summary>
    public struct DISPLAYCONFIG_TARGET_MODE
    {
        public DISPLAYCONFIG_VIDEO_SIGNAL_INFO targetVideoSignalInfo;
    }

    #endregion


}
