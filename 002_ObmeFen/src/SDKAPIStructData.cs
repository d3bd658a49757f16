/*
 * Defines the data shared with the native audio SDK: the device info struct it returns, the device
 * state and data-flow enums, and its error codes.
 */
using CoreAudioApi;
using ObmeFen.PropertiesData;
using System.Runtime.InteropServices;

namespace ObmeFen
{

    /// <summary>
    /// native api 返回的数据结构体
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct DEVICEINFO
    {
        /// <summary>
        /// Sequential layout keeps these fields in declaration order for native marshaling.
        /// </summary>
        public int id;
        public int JackType;
        public int DataFlow;
        public uint DeviceState;
    }


    /// <summary>
    /// 设备状态
    /// </summary>
    enum DEVICESTATE
    {
        UnknowState = 0,
        Active = 1,
        Nopresent = 2,
        Disabled = 3,
        Unplugged = 4,
        JDUnplugged = 8
    }

    /// <summary>
    /// 音频设备数据流向
    /// </summary>
    public enum DeviceType
    {
        /// <summary>
        /// Values equal EDataFlow's, and eRender and eCapture are aliases of Render and Capture.
        /// </summary>
        Render = EDataFlow.eRender,
        Capture = EDataFlow.eCapture,
        eRender = Render,
        eCapture = Capture,
    }

    /// <summary>
    /// 错误码
    /// </summary>
    public enum ErrorCode
    {
        ACL_ERROR_NOT_SUPPORT = -1,

        ACL_ERROR_NO_ERROR = 0,                     // no error

        ACL_ERROR_GENERAL = 1,                      // general error

        ACL_ERROR_DEVICE_NOT_FOUND = 2,             // device not found

        /// <summary>
        /// Property-access errors share the 0x0001xxxx range.
        /// </summary>
        ACL_ERROR_PROPERTY_ACCESS_PREPARE = 0x00010001,

        ACL_ERROR_PROPERTY_INVALID_PARAMETER = 0x00010002,

        ACL_ERROR_SET_PROPERTY = 0x00010003,

        ACL_ERROR_GET_PROPERTY = 0x00010004,

        unkown = 0x00010005,
    }


}
