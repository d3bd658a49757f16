using CSDDCHelperAPILib.VCPCodeCmd;
using System;
using System.Runtime.InteropServices;

namespace CSDDCHelperAPILib
{
    #region DDCCI读写

    /// <summary>
    /// DDCCI读写
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct stDDCAPIPackage_T
    {
        ///Byte[520]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = DDCHelperAPI.MAX_PATH * 2)]
        public Byte[] abSend;

        ///Byte
        public Byte iabSendLength;

        ///Byte[520]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = DDCHelperAPI.MAX_PATH * 2)]
        public Byte[] abRecv;

        /// Byte
        public Byte iabRecvLength;

        /// int
        public Int32 curDispIndex;

        /// Byte
        public Byte Command;

        /// int
        public Int32 CurValue;

        /// int
        public Int32 iFlag;

        /// int
        public Int32 MaxValue;
    };

    #endregion DDCCI读写

    #region 查显示器系统的dxgi与dxgdi
    /// <summary>
    /// 查显示器系统的dxgi与dxgdi
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct stDisplayPackage_T
    {
        /// WCHAR[520]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DDCHelperAPI.MAX_PATH * 2)]
        public string strName;

        /// int[520]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = DDCHelperAPI.MAX_PATH * 2)]
        public Int32[] DispIndexArray;

        /// int
        public Int32 curDispIndex;

        /// WCHAR[520]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DDCHelperAPI.MAX_PATH * 2)]
        public string strDeviceName;
    };
    #endregion

    #region 获取显示器功能
    /// <summary>
    ///  获取显示器功能
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct stMonitorCapPackage_T
    {
        ///WCHAR[2600]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2600)]
        public string strCapabilites;

        /// int
        public int curDispIndex;

        /// Length
        public int Length;
    };
    #endregion

    #region EDIN 结构读取

    /// <summary>
    /// EDIN 结构读取
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct stMonitorEDIDInfo_T
    {
        /// WCHAR[32]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sManufacturer;

        /// WCHAR[32]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sMonitorName;

        /// WCHAR[32]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sModelName;

        /// WCHAR[32]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sSerialNumber;

        /// WCHAR[32]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sManufacturerDate;

        /// WCHAR[32]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sVersion;

        /// WCHAR[32]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string TimingRecommandation;

        /// WCHAR[32]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Description;

        /// WCHAR[32]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string ScreenSize;

        /// WCHAR[32]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string PlugAndPlayID;

        /// WCHAR[32]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string DisplayGamma;

        /// WCHAR[32]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string RedChromaticity;

        /// WCHAR[32]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string GreenChromaticity;

        /// WCHAR[32]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string BlueChromaticity;

        /// WCHAR[32]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string DisplayTypeAndSignal;

        /// WCHAR[32]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string WhitePoint;
    };
    #endregion


    #region SN/序列号
    /// <summary>
    /// 序列号
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct stMonitorSNDeal_T
    {
        /// WCHAR[32]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DDCHelperAPI.MID_LEN)]
        public string sSerialNumber;

        /// Byte
        public byte extCode;

        /// int
        public int iReadLength;

        /// int
        public int iSNLength;
    };
    #endregion SN/序列号

    #region Log 回传

    /// <summary>
    ///  logBufGetDDCDrv回传结构
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct stLogBuf_T
    {
        /// WCHAR[52000]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 52000)]
        public string sLogBuf;
    };
    #endregion Log 回传
}
