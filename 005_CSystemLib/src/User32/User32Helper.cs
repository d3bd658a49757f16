/*
 * Wraps several User32 calls. Key state is read with exceptions logged and replaced by -1, and
 * active display paths are queried for monitor resolution, color encoding and friendly name.
 * Resolution lookup gets buffer sizes, allocates arrays and queries the active paths. Color and
 * name lookups fill a device-info header with size, adapter LUID, target id and request type
 * before calling DisplayConfigGetDeviceInfo. Any non-zero status in the display methods becomes a
 * Win32Exception carrying that code.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using ILoggerLib;
using CSystemLib.User32;
using static USBHIDControl.HDROper;

namespace CSystemLib.User32
{
    public static class User32Helper
    {
        /// <summary>
        /// Each native status is compared against this zero value.
        /// </summary>
        public const int ERROR_SUCCESS = 0;


        private static readonly Type LOG_TAG = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType;

        /// <summary>
        /// GetKeyState sets the high bit while the key is down and the low bit while it is toggled.
        /// </summary>
        [DllImport("USER32.dll")]
        private static extern short GetKeyState(VirtualKeyStates nVirtKey);
        
        
        /// <summary>
        /// User32 Func GetKeyState Catch Warp
        /// </summary>
        /// <param name="nVirtKey"></param>
        /// <returns></returns>
        public static short GetKeyStateWithCatch(VirtualKeyStates nVirtKey)
        {
            try
            {
                return GetKeyState(nVirtKey);
            }
            catch (Exception e)
            {
                if(CILogger.Logger != null)
                {
                    CILogger.Logger.LogError(LOG_TAG, "USER32 Func GetKeyState fail :" + e.ToString());
                }
                // After logging, if a logger is set, the caller receives -1 instead of an
                // exception.
                return -1;
            }
        }

        /// <summary>
        /// displayId is a zero-based position among the target-type mode entries of active paths,
        /// not a Windows display number. The result looks like "1920x1080", and it is null when
        /// displayId is negative or past the last target entry, because ElementAtOrDefault yields a
        /// string's default.
        /// </summary>
        public static string GetActiveSignalResolution(int displayId)
        {
            int errorCode;
            uint pathArrayElementCount;
            uint modeArrayElementCount;

            errorCode = User32Wrapper.GetDisplayConfigBufferSizes(QUERY_DEVICE_CONFIG_FLAGS.QDC_ONLY_ACTIVE_PATHS, out pathArrayElementCount, out modeArrayElementCount);
            if (errorCode != ERROR_SUCCESS) { throw new Win32Exception(errorCode); }

            DISPLAYCONFIG_PATH_INFO[] pathInfoArray = new DISPLAYCONFIG_PATH_INFO[pathArrayElementCount];
            DISPLAYCONFIG_MODE_INFO[] modeInfoArray = new DISPLAYCONFIG_MODE_INFO[modeArrayElementCount];
            // Both arrays are sized from the counts of the preceding call and are queried with the
            // same active-paths flag.
            errorCode = User32Wrapper.QueryDisplayConfig(QUERY_DEVICE_CONFIG_FLAGS.QDC_ONLY_ACTIVE_PATHS, ref pathArrayElementCount, pathInfoArray, ref modeArrayElementCount, modeInfoArray, IntPtr.Zero);
            if (errorCode != ERROR_SUCCESS) { throw new Win32Exception(errorCode); }

            // There could be multiple target modes, but for now we will just use the first one.
            return modeInfoArray
                .Where(mode => mode.infoType == DISPLAYCONFIG_MODE_INFO_TYPE.DISPLAYCONFIG_MODE_INFO_TYPE_TARGET)
                .Select(mode => mode.modeInfo.targetMode)
                .Select(target => target.targetVideoSignalInfo.activeSize.Convert2DRegionToString())
                .ElementAtOrDefault(displayId);
        }

        /// <summary>
        /// Returns the name of the advanced-color encoding for one target. If the value matches no
        /// enum member, the number is returned as text.
        /// </summary>
        public static string GetDisplayColorFormat(LUID adapterId, uint targetId)
        {
            DISPLAYCONFIG_GET_ADVANCED_COLOR_INFO result = new DISPLAYCONFIG_GET_ADVANCED_COLOR_INFO();
            // Size must cover the entire request structure, not only the header, for the request
            // to be read correctly.
            result.header.size = (uint)Marshal.SizeOf(typeof(DISPLAYCONFIG_GET_ADVANCED_COLOR_INFO));
            result.header.adapterId = adapterId;
            result.header.id = targetId;
            result.header.type = DISPLAYCONFIG_DEVICE_INFO_TYPE.DISPLAYCONFIG_DEVICE_INFO_GET_ADVANCED_COLOR_INFO;  

            var status = User32Wrapper.DisplayConfigGetDeviceInfo(ref result);
            if (status != ERROR_SUCCESS) { throw new Win32Exception(status); }
            return result.colorEncoding.ToString();
        }


        /// <summary>
        /// Returns the friendly monitor name for one target, using the same header-then-call
        /// pattern as GetDisplayColorFormat.
        /// </summary>
        public static string MonitorFriendlyName(LUID adapterId, uint targetId)
        {
            DISPLAYCONFIG_TARGET_DEVICE_NAME targetName = new DISPLAYCONFIG_TARGET_DEVICE_NAME();
            targetName.header.size = (uint)Marshal.SizeOf(typeof(DISPLAYCONFIG_TARGET_DEVICE_NAME));
            targetName.header.adapterId = adapterId;
            targetName.header.id = targetId;
            targetName.header.type = DISPLAYCONFIG_DEVICE_INFO_TYPE.DISPLAYCONFIG_DEVICE_INFO_GET_TARGET_NAME;

            var status = User32Wrapper.DisplayConfigGetDeviceInfo(ref targetName);
            if (status != ERROR_SUCCESS) { throw new Win32Exception(status); }


            return targetName.monitorFriendlyDeviceName;
        }

        /// <summary>
        /// Formats a region as width "x" height, for example cx 2560 and cy 1440 give "2560x1440".
        /// </summary>
        private static string Convert2DRegionToString(this DISPLAYCONFIG_2DREGION regionData)
        {
            return regionData.cx.ToString() + "x" + regionData.cy.ToString();
        }


    }
}
