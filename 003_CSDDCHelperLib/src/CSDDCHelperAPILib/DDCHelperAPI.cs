/*
 * Wraps the native DDCHelperLib.dll in static C# methods for enumerating displays, reading a
 * monitor's capability string, EDID information and factory serial number, and reading or writing
 * VCP values. Each _CS wrapper follows the same sequence: build a marshaled struct, run the native
 * call on a thread-pool task while holding DDCCIDrvLock and block until it finishes, then fetch
 * the DLL's log buffer, write it to CILogger and clear it. Results come back through return
 * values, ref parameters or the public static struct fields, and each call overwrites those
 * fields. VCP packages start with step byte 0x01 for reads or 0x03 for writes, followed by opcode
 * bytes and, for writes, a 16-bit value with the high byte first.
 */
using CSDDCHelperAPILib.VCPCodeCmd;
using ILoggerLib;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Zenas.ClassLib;

namespace CSDDCHelperAPILib
{
    public class DDCHelperAPI
    {
        /// <summary>
        /// Resolves to DDCHelperAPI itself and is passed as the tag on every CILogger call in this
        /// class.
        /// </summary>
        private static readonly Type LOG_TAG = MethodBase.GetCurrentMethod().DeclaringType;

        /// <summary>
        /// Captures the process working directory when a DDCHelperAPI instance is constructed; the
        /// static members never read it.
        /// </summary>
        private readonly string sDDCLibPath = Environment.CurrentDirectory;

        /// <summary>
        /// Sets the SizeConst of the serial-number string in stMonitorSNDeal_T, so a serial number
        /// returned through that struct holds at most 32 characters.
        /// </summary>
        public const int MID_LEN = 32;
        /// <summary>
        /// Doubled to 520, this sizes the send and receive byte arrays and the display-name strings
        /// in the packages; the wrappers allocate abSend and abRecv at exactly 520 so they match
        /// the ByValArray SizeConst.
        /// </summary>
        public const int MAX_PATH = 260; //指定缓冲区的最大大小

        /// <summary>
        /// Overwritten by each EnumDisplayIDIni_CS call; its strName, strDeviceName and
        /// curDispIndex are parsed after the native call returns.
        /// </summary>
        public static stDisplayPackage_T stDisplayPackage_t;

        /// <summary>
        /// Holds the last capability request; EnumMonitorCapabilitesStr_CS replaces strCapabilites
        /// with the trimmed "vcp(...)" section, or with an empty string when none is found.
        /// </summary>
        public static stMonitorCapPackage_T stMonitorCapPackage_t;

        /// <summary>
        /// Filled by DDCSupportJudge_CS; MonitorGetFactorySN_CS later logs its sSerialNumber and
        /// overwrites it with the factory serial number.
        /// </summary>
        public static stMonitorEDIDInfo_T stMonitorEDIDInfo_t;

        /// <summary>
        /// Overwritten by each MonitorGetFactorySN_CS call, which passes it by ref to the native
        /// call and then reads sSerialNumber back.
        /// </summary>
        public static stMonitorSNDeal_T stMonitorSNDeal_t;

        #region 回传数据包

        /// <summary>
        /// Every wrapper calls logDDCDrvClean through logDDCDrvRecord after copying the DLL's log
        /// text, so each call logs only the text produced since the previous wrapper call.
        /// </summary>
        [DllImport("DDCHelperLib.dll", EntryPoint = "logDDCDrvClean", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int logDDCDrvClean();

        [DllImport("DDCHelperLib.dll", EntryPoint = "logGetDDCDrv", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern string logGetDDCDrv();

        /// <summary>
        /// Copies the DLL's pending log text into the 52000-character sLogBuf of stLogBuf_T; each
        /// wrapper calls this right after its native call.
        /// </summary>
        [DllImport("DDCHelperLib.dll", EntryPoint = "logBufGetDDCDrv", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int logBufGetDDCDrv(ref stLogBuf_T stLogBuf_t);

        [DllImport("DDCHelperLib.dll", EntryPoint = "DDCCIStruct", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int DDCCIStruct(ref stDDCAPIPackage_T stDDCAPIPackage_t);

        /// <summary>
        /// Private; callers go through DDCCIHelperIni_CS, which adds the locking, the worker-task
        /// wait and the log forwarding.
        /// </summary>
        [DllImport("DDCHelperLib.dll", EntryPoint = "DDCCIHelperIni", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int DDCCIHelperIni();

        [DllImport("DDCHelperLib.dll", EntryPoint = "EnumDisplayIDIni", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int EnumDisplayIDIni(ref stDisplayPackage_T stDisplayPackage_t);

        /// <summary>
        /// Private; EnumMonitorCapabilitesStr_CS passes the static stMonitorCapPackage_t and parses
        /// the string the DLL writes into it.
        /// </summary>
        [DllImport("DDCHelperLib.dll", EntryPoint = "EnumMonitorCapabilitesStr", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int EnumMonitorCapabilitesStr(ref stMonitorCapPackage_T stMonitorCapPackage_t);

        [DllImport("DDCHelperLib.dll", EntryPoint = "DDCSupportJudge_C", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int DDCSupportJudge_C(int DispIndex, ref stMonitorEDIDInfo_T stMonitorEDIDInfo_t);

        [DllImport("DDCHelperLib.dll", EntryPoint = "MonitorGetFactorySN_C", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int MonitorGetFactorySN_C(int DispIndex, ref stMonitorSNDeal_T stMonitorSNDeal_t);

        /// <summary>
        /// The get/set entry points take a stDDCAPIPackage_T whose abSend begins with the step byte
        /// and whose iabSendLength tells the DLL how many bytes of abSend are valid.
        /// </summary>
        [DllImport("DDCHelperLib.dll", EntryPoint = "getStandardDDCCIValue_C", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int getStandardDDCCIValue_C(ref stDDCAPIPackage_T stDDCAPIPackage_t);

        [DllImport("DDCHelperLib.dll", EntryPoint = "setStandardDDCCIValue_C", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int setStandardDDCCIValue_C(ref stDDCAPIPackage_T stDDCAPIPackage_t);

        [DllImport("DDCHelperLib.dll", EntryPoint = "getBRISALIOExternDDCCIValue_C", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int getBRISALIOExternDDCCIValue_C(ref stDDCAPIPackage_T stDDCAPIPackage_t);

        [DllImport("DDCHelperLib.dll", EntryPoint = "setBRISALIOExternDDCCIValue_C", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int setBRISALIOExternDDCCIValue_C(ref stDDCAPIPackage_T stDDCAPIPackage_t);

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
        private static readonly string sLogBugSave = string.Empty;

        #endregion 回传数据包

        #region

        /// <summary>
        /// 工具Lock
        /// </summary>
        private static readonly object DDCCIDrvLock = new object();

        /// <summary>
        ///  写DLL日志
        /// </summary>
        /// <param name="iRow">代码行</param>
        /// <param name="sLog">日志信息</param>
        private static void logDDCDrvRecord(int iRow, string sLog)
        {
            // Clearing happens only inside this branch, so when no logger is set the DLL's log
            // buffer is not cleared by these wrappers.
            if (CILogger.Logger != null)
            {
                // The line number comes from GetLineNum at the caller, so the entry shows which
                // wrapper produced the DLL text.
                CILogger.Logger.LogDebug(LOG_TAG, "--R:" + iRow + "--:" + sLog);
                DDCHelperAPI.logDDCDrvClean();
            }
        }

        /// <summary>
        ///  面向C#代理
        /// </summary>
        /// <returns></returns>
        public static int DDCCIHelperIni_CS()
        {
            // Every wrapper below follows this template: take DDCCIDrvLock, run the native call
            // through AsyncHandle, then read and forward the log buffer while the lock is still
            // held.
            int i32RetResult = 0;

            lock (DDCCIDrvLock)
            {
                // AsyncHandle waits for the task, so i32RetResult already holds the native result
                // when it is returned.
                AsyncHandle(() =>
                {
                    i32RetResult = DDCHelperAPI.DDCCIHelperIni();
                });

                stLogBuf_T stLogBuf_t = new stLogBuf_T();
                DDCHelperAPI.logBufGetDDCDrv(ref stLogBuf_t);

                logDDCDrvRecord(GetLineNum, stLogBuf_t.sLogBuf);
            }
            return i32RetResult;
        }

        /// <summary>
        /// Maps each display entry, with its "index-" prefix when two or more displays exist, to a
        /// device path such as \\.\DISPLAY1; EnumDisplayIDIni_CS replaces the whole dictionary on
        /// each successful parse.
        /// </summary>
        public static Dictionary<string, string> dicDisplayAndDeviceName = new Dictionary<string, string>();

        /// <summary>
        ///  屏幕序号分析
        /// </summary>
        /// <param name="aListDisplay"></param>
        /// <param name="CurDisplayName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static int EnumDisplayIDIni_CS(ref List<string> aListDisplay, ref string CurDisplayName)
        {
            // Replaced before the native call so no value from an earlier enumeration survives
            // into this one.
            stDisplayPackage_t = new stDisplayPackage_T();
            Dictionary<string, string> dicDisplay = new Dictionary<string, string>();
            lock (DDCCIDrvLock)
            {
                AsyncHandle(() => { DDCHelperAPI.EnumDisplayIDIni(ref stDisplayPackage_t); });

                stLogBuf_T stLogBuf_t = new stLogBuf_T();
                DDCHelperAPI.logBufGetDDCDrv(ref stLogBuf_t);

                logDDCDrvRecord(GetLineNum, stLogBuf_t.sLogBuf);
            }

            // Returns the native curDispIndex without touching aListDisplay, CurDisplayName or the
            // dictionary when strName is empty or has no ';' separator; a name list the DLL writes
            // without any ';' takes this path.
            if (string.IsNullOrEmpty(DDCHelperAPI.stDisplayPackage_t.strName) || !stDisplayPackage_t.strName.Contains(";"))
            {
                CILogger.Logger?.LogWarn(LOG_TAG, "stDisplayPackage_t.strName == Empty");
                return DDCHelperAPI.stDisplayPackage_t.curDispIndex;
            }
            // RemoveEmptyEntries drops a trailing empty entry (for example, "A;B;" gives [A, B]),
            // while the device list below uses None and keeps empty entries, so device names stay
            // aligned with display names by position.
            var aListDisplayTmp = DDCHelperAPI.stDisplayPackage_t.strName.Split(
                        new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();

            var aListDeviceNameTmp = DDCHelperAPI.stDisplayPackage_t.strDeviceName.Split(
               new string[] { ";" }, StringSplitOptions.None).ToList<string>();

            CILogger.Logger?.LogInfo(LOG_TAG, "stDisplayPackage_t.strDeviceName =" + stDisplayPackage_t.strDeviceName);

            // Fills dicDisplay for one index; falling back to \\.\DISPLAY1 keeps each display key
            // in the map even when its device name is missing or not a DISPLAY path.
            Action<int> Run = (iIndex) =>
            {
                try
                {
                    if (aListDeviceNameTmp[iIndex].ToUpper().Contains("DISPLAY"))
                    {
                        // Example: "\\.\DISPLAY2\Monitor0" splits on '\', the last piece
                        // "Monitor0" is removed together with its backslash, and "\\.\DISPLAY2" is
                        // stored.
                        string[] aDevice = aListDeviceNameTmp[iIndex].Split(new string[] { @"\" }, StringSplitOptions.None);
                        string sTmp = aListDeviceNameTmp[iIndex].Replace(@"\" + aDevice[aDevice.Length - 1], string.Empty);
                        dicDisplay.Add(aListDisplayTmp[iIndex], sTmp);
                    }
                    else
                    {
                        dicDisplay.Add(aListDisplayTmp[iIndex], @"\\.\DISPLAY1");
                    }
                }
                catch (Exception ex)
                {
                    // If the Add in this catch also throws, for example on a duplicate name, the
                    // exception reaches the outer catch and the method returns 0.
                    CILogger.Logger?.LogError(LOG_TAG, ex.ToString());
                    dicDisplay.Add(aListDisplayTmp[iIndex], @"\\.\DISPLAY1");
                }
                // Points the public map at this call's dictionary after each entry, so callers see
                // the new dictionary as soon as the first display is added.
                DDCHelperAPI.dicDisplayAndDeviceName = dicDisplay;
            };
            try
            {
                // 只有一个显示器时, index = 0
                if (aListDisplayTmp.Count >= 2)
                {
                    for (int iIndex = 0; iIndex < aListDisplayTmp.Count; iIndex++)
                    {
                        // The prefix is applied before Run, so the dictionary keys and the list
                        // returned to the caller both read like "0-A" and "1-B".
                        aListDisplayTmp[iIndex] = iIndex + "-" + aListDisplayTmp[iIndex];
                        Run(iIndex);
                    }
                }
                else
                {
                    // With one display the name keeps no prefix; an empty list makes the index
                    // access throw, and the outer catch then returns 0.
                    Run(0);
                }
                aListDisplay = aListDisplayTmp;
                if (aListDisplay.Count > 0)
                {
                    // curDispIndex is used directly as a list index; a value outside the list
                    // throws and the outer catch returns 0.
                    CurDisplayName = aListDisplay[DDCHelperAPI.stDisplayPackage_t.curDispIndex];
                }

                CILogger.Logger?.LogInfo(LOG_TAG, "stDisplayPackage_t.strName ==" + DDCHelperAPI.stDisplayPackage_t.ToString());
                return stDisplayPackage_t.curDispIndex;
            }
            catch (Exception ex)
            {
                CILogger.Logger?.LogWarn(LOG_TAG, "stDisplayPackage_t.strName == Empty error:" + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// 取显示器支持的VCP功能串
        /// </summary>
        /// <param name="DispIndex"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static bool EnumMonitorCapabilitesStr_CS(int DispIndex)
        {
            // Writes into the static field so the native call fills the same struct that the
            // parsing below reads.
            stMonitorCapPackage_t = new stMonitorCapPackage_T
            {
                curDispIndex = DispIndex,
            };
            lock (DDCCIDrvLock)
            {
                AsyncHandle(() => { DDCHelperAPI.EnumMonitorCapabilitesStr(ref stMonitorCapPackage_t); });

                stLogBuf_T stLogBuf_t = new stLogBuf_T();
                DDCHelperAPI.logBufGetDDCDrv(ref stLogBuf_t);

                logDDCDrvRecord(GetLineNum, stLogBuf_t.sLogBuf);
            }
            if (CILogger.Logger != null)
            {
                CILogger.Logger.LogDebug(LOG_TAG, "CapString:" + stMonitorCapPackage_t.strCapabilites);
            }
            // Runs as a separate task without waiting, so this console line can appear after the
            // method has returned.
            Task.Run(() => { Console.WriteLine("CapString:" + stMonitorCapPackage_t.strCapabilites); });
            //解析 vcp功能串
            string strCapabilites = stMonitorCapPackage_t.strCapabilites.ToUpper();
            CSDDCHelperLib.DDCHelAPIOper.ShowMsgRun("支持的vcp功能项:" + strCapabilites);
            // Example: "(PROT(MONITOR)VCP(02 10 14(05 08)))" splits into "(PROT(MONITOR)" and "02
            // 10 14(05 08)))"; only the text after the first "VCP(" is parsed, up to any second
            // "VCP(".
            string[] vcpArr = strCapabilites.Split(new string[] { "VCP(" }, StringSplitOptions.None);
            if (vcpArr.Length > 1)
            {
                // Parentheses become braces and a "{" is prepended, giving "{02 10 14{05 08}}}"
                // for the example above, so that the balancing-group regex can match a
                // brace-delimited group.
                strCapabilites = string.Format("{0}{1}{2}", "{", vcpArr[1].Replace("(", "{").Replace(")", "}"), "");
                // The Open balancing group pushes on each nested "{" and pops on each "}", and
                // (?(Open)(?!)) rejects a match while any "{" is still open, so the first match
                // ends at the brace that closes the VCP list.
                Regex rg = new Regex(@"{[^{}]*(((?<Open>{)[^{}]*)+((?<-Open>})[^{}]*)+)*(?(Open)(?!))}");
                List<string> listTxt = new List<string>();
                foreach (Match mat in rg.Matches(strCapabilites))
                {
                    listTxt.Add(mat.Value);
                }
                if (listTxt.Count == 0)
                {
                    stMonitorCapPackage_t.strCapabilites = string.Empty;
                    return false;
                }
                // The first balanced match is converted back to parentheses, turning the example
                // into "vcp(02 10 14(05 08))"; the extra closing brace from the outer capability
                // list is discarded.
                stMonitorCapPackage_t.strCapabilites = string.Format("vcp{0}", listTxt[0].Replace("{", "(").Replace("}", ")"));
                return true;
            }
            else
            {
                stMonitorCapPackage_t.strCapabilites = string.Empty;
            }
            return false;
        }

        /// <summary>
        /// 取显示器信息
        /// </summary>
        /// <param name="DispIndex"></param>
        /// <returns></returns>
        public static bool DDCSupportJudge_CS(int DispIndex)
        {
            // EDID 信息结构
            stMonitorEDIDInfo_t = new stMonitorEDIDInfo_T();
            int i32Ret = 0;
            lock (DDCCIDrvLock)
            {
                // Passes the static field by ref so the EDID data stays available after the call;
                // success means the native function returned 0.
                AsyncHandle(() => { i32Ret = DDCHelperAPI.DDCSupportJudge_C(DispIndex, ref DDCHelperAPI.stMonitorEDIDInfo_t); });

                stLogBuf_T stLogBuf_t = new stLogBuf_T();
                DDCHelperAPI.logBufGetDDCDrv(ref stLogBuf_t);

                logDDCDrvRecord(GetLineNum, stLogBuf_t.sLogBuf);
            }
            if (i32Ret == 0)
            {
                return true;
            }
            return false;
        }

        public static bool MonitorGetFactorySN_CS(int DispIndex, int iSNLength = 20, int iReadLength = 32)
        {
            int i32Ret = 0;
            // Monitor 信息结构
            lock (DDCCIDrvLock)
            {
                // Built inside the lock because the struct is static and is shared with the DLL
                // call; extCode, iReadLength and iSNLength are passed to the DLL as given.
                stMonitorSNDeal_t = new stMonitorSNDeal_T()
                {
                    extCode = 0x13,//19
                    iReadLength = iReadLength,
                    iSNLength = iSNLength,
                };
                AsyncHandle(() => { i32Ret = DDCHelperAPI.MonitorGetFactorySN_C(DispIndex, ref DDCHelperAPI.stMonitorSNDeal_t); });
                stLogBuf_T stLogBuf_t = new stLogBuf_T();
                DDCHelperAPI.logBufGetDDCDrv(ref stLogBuf_t);
                logDDCDrvRecord(GetLineNum, stLogBuf_t.sLogBuf);

                // A serial number is accepted only when the native call returns 0 and the result
                // has at least 13 characters; anything shorter is logged as a failure.
                if (i32Ret == 0 && (DDCHelperAPI.stMonitorSNDeal_t.sSerialNumber.Length >= 13))
                {
                    // Logs whatever DDCSupportJudge_CS last stored before it is overwritten below.
                    logDDCDrvRecord(GetLineNum, "EDID    SN=" + DDCHelperAPI.stMonitorEDIDInfo_t.sSerialNumber);
                    logDDCDrvRecord(GetLineNum, "Factory SN=" + DDCHelperAPI.stMonitorSNDeal_t.sSerialNumber);
                    // Example: a 20-character result keeps its first 14 characters, while a
                    // 13-character result is copied whole into the EDID struct.
                    if (DDCHelperAPI.stMonitorSNDeal_t.sSerialNumber.Length >= 14)
                        DDCHelperAPI.stMonitorEDIDInfo_t.sSerialNumber = DDCHelperAPI.stMonitorSNDeal_t.sSerialNumber.Substring(0, 14);
                    else
                        DDCHelperAPI.stMonitorEDIDInfo_t.sSerialNumber = DDCHelperAPI.stMonitorSNDeal_t.sSerialNumber;
                    return true;
                }

                logDDCDrvRecord(GetLineNum, "Factory SN = Fail");
            }
            return false;
        }

        private static bool AsyncHandle(Action Action)
        {
            // Runs the action on a thread-pool thread and blocks the caller until it finishes; an
            // exception in the action reaches the caller from Wait wrapped in an
            // AggregateException, and the method returns true whenever it returns.
            Task.Run(() => { Action.Invoke(); }).Wait();
            return true;
        }


        #region 扩展TPV命令
        /// <summary>
        ///  取扩展支持功能项nVCP( Operation Code Value ) Discrete nvlist
        /// </summary>
        /// <param name="DispIndex"></param>
        /// <param name="eVCPOpBRISALIOAppCommand_e"></param>
        /// <param name="eVCPOpTPVACode_e"></param>
        /// <returns></returns>
        public static uint getBRISALIOExternDDCCI_VCPSupportFun_CS(int DispIndex, StandardeVCPOpCode_E eVCPOpBRISALIOAppCommand_e, StandardeVCPOpCode_E eVCPOpTPVACode_e, byte extCode)
        {
            stDDCAPIPackage_T stDDCAPIPackage_t = new stDDCAPIPackage_T()
            {
                curDispIndex = DispIndex,
                abSend = new byte[MAX_PATH * 2],
                abRecv = new byte[MAX_PATH * 2],
            };
            // The four bytes sent are step 0x01, the command code, the VCP code and extCode; the
            // reply length is fixed at 8 bytes.
            stDDCAPIPackage_t.iFlag = 1;
            stDDCAPIPackage_t.abSend[0] = 0x01;//step
            stDDCAPIPackage_t.abSend[1] = (byte)eVCPOpBRISALIOAppCommand_e; //vcp操作码】 1-APP命令 3-首参数CODE
            stDDCAPIPackage_t.abSend[2] = (byte)eVCPOpTPVACode_e; //vcp操作码
            stDDCAPIPackage_t.abSend[3] = extCode;
            stDDCAPIPackage_t.iabSendLength = 4; //HDR要求修改至4
            stDDCAPIPackage_t.iabRecvLength = 8;//C2 01 00 01 00 64 00 02  当前值0064，最大值下01 0000
            lock (DDCCIDrvLock)
            {
                // The native return code is discarded; the result is taken only from CurValue
                // after the call.
                AsyncHandle(() => { DDCHelperAPI.getBRISALIOExternDDCCIValue_C(ref stDDCAPIPackage_t); });
                stLogBuf_T stLogBuf_t = new stLogBuf_T();
                DDCHelperAPI.logBufGetDDCDrv(ref stLogBuf_t);
                //APP处理
                logDDCDrvRecord(GetLineNum, stLogBuf_t.sLogBuf);
                // Casting to uint reinterprets a negative CurValue, so -1 becomes 4294967295.
                return (uint)stDDCAPIPackage_t.CurValue;
            }
        }

        #endregion

        #region 标准VCP
        /// <summary>
        /// 取VCP
        /// </summary>
        /// <param name="DispIndex"></param>
        /// <param name="eVCPOpCode_e"></param>
        /// <param name="iMaxValue">特殊情况为最大值高位低位</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static int getStandardDDCCIValue_CS(int DispIndex, StandardeVCPOpCode_E eVCPOpCode_e, ref int iMaxValue)
        {
            // Command is set to the same opcode that is written into abSend[1].
            stDDCAPIPackage_T stDDCAPIPackage_t = new stDDCAPIPackage_T()
            {
                curDispIndex = DispIndex,
                abSend = new byte[MAX_PATH * 2],
                abRecv = new byte[MAX_PATH * 2],
                Command = (byte)eVCPOpCode_e
            };
            stDDCAPIPackage_t.iFlag = 1;
            stDDCAPIPackage_t.abSend[0] = 0x01;//step
            stDDCAPIPackage_t.abSend[1] = (byte)eVCPOpCode_e; //vcp操作码
            // Only two bytes are sent, the step and the opcode, and iabRecvLength stays 0, so the
            // DLL decides how much of the reply it reads.
            stDDCAPIPackage_t.iabSendLength = 2;
            lock (DDCCIDrvLock)
            {
                AsyncHandle(() => { DDCHelperAPI.getStandardDDCCIValue_C(ref stDDCAPIPackage_t); });
                stLogBuf_T stLogBuf_t = new stLogBuf_T();
                DDCHelperAPI.logBufGetDDCDrv(ref stLogBuf_t);
                //APP处理
                logDDCDrvRecord(GetLineNum, stLogBuf_t.sLogBuf);
                // Both values come from fields that the DLL fills in the package; the native
                // return code is not checked.
                iMaxValue = stDDCAPIPackage_t.MaxValue;
                return stDDCAPIPackage_t.CurValue;
            }
        }

        /// <summary>
        /// 设置VCP
        /// </summary>
        /// <param name="DispIndex"></param>
        /// <param name="eVCPOpCode_e"></param>
        /// <param name="i32Value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static int setStandardDDCCIValue_CS(int DispIndex, StandardeVCPOpCode_E eVCPOpCode_e, int i32Value)
        {
            stDDCAPIPackage_T stDDCAPIPackage_t = new stDDCAPIPackage_T()
            {
                curDispIndex = DispIndex,
                abSend = new byte[MAX_PATH * 2],
                Command = (byte)eVCPOpCode_e
            };
            stDDCAPIPackage_t.iFlag = 1;
            // The step byte 0x03 marks this package as a write, in contrast to 0x01 in the get
            // wrappers.
            stDDCAPIPackage_t.abSend[0] = 0x03;//step
            stDDCAPIPackage_t.abSend[1] = (byte)eVCPOpCode_e;
            // The value is split high byte first; for 300 (0x012C) this sends 0x01 then 0x2C, and
            // bits above 16 are dropped, so 70000 (0x11170) sends 0x11 then 0x70.
            stDDCAPIPackage_t.abSend[2] = (byte)((i32Value >> 8) & 0xff);
            stDDCAPIPackage_t.abSend[3] = (byte)(i32Value & 0xff);
            stDDCAPIPackage_t.iabSendLength = 4; //HDR要求修改至4
            // The full value is also passed in CurValue alongside the two bytes in abSend.
            stDDCAPIPackage_t.CurValue = i32Value;
            int iRetResult = 0;
            lock (DDCCIDrvLock)
            {
                // Unlike the get wrappers, this returns the native result code instead of a value
                // read from the package.
                AsyncHandle(() => { iRetResult = DDCHelperAPI.setStandardDDCCIValue_C(ref stDDCAPIPackage_t); });
                stLogBuf_T stLogBuf_t = new stLogBuf_T();
                DDCHelperAPI.logBufGetDDCDrv(ref stLogBuf_t);
                //APP处理
                logDDCDrvRecord(GetLineNum, stLogBuf_t.sLogBuf);
                return iRetResult;
            }
        }

        #endregion

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static int getBRISALIOExternDDCCIValue_CS(int DispIndex, StandardeVCPOpCode_E eVCPOpBRISALIOAppCommand_e, StandardeVCPOpCode_E eVCPOpTPVACode_e, byte extCode, ref int iMaxValue)
        {
            stDDCAPIPackage_T stDDCAPIPackage_t = new stDDCAPIPackage_T()
            {
                curDispIndex = DispIndex,
                abSend = new byte[MAX_PATH * 2],
                abRecv = new byte[MAX_PATH * 2],
            };
            // Same package as getBRISALIOExternDDCCI_VCPSupportFun_CS, but this version returns
            // CurValue as a signed int and also hands back MaxValue.
            stDDCAPIPackage_t.iFlag = 1;
            stDDCAPIPackage_t.abSend[0] = 0x01;//step
            stDDCAPIPackage_t.abSend[1] = (byte)eVCPOpBRISALIOAppCommand_e; //vcp操作码】 1-APP命令 3-首参数CODE
            stDDCAPIPackage_t.abSend[2] = (byte)eVCPOpTPVACode_e; //vcp操作码
            stDDCAPIPackage_t.abSend[3] = extCode;
            stDDCAPIPackage_t.iabSendLength = 4; //HDR要求修改至4
            stDDCAPIPackage_t.iabRecvLength = 8;//C2 01 00 01 00 64 00 02  当前值0064，最大值下01 0000
            lock (DDCCIDrvLock)
            {
                AsyncHandle(() => { DDCHelperAPI.getBRISALIOExternDDCCIValue_C(ref stDDCAPIPackage_t); });
                stLogBuf_T stLogBuf_t = new stLogBuf_T();
                DDCHelperAPI.logBufGetDDCDrv(ref stLogBuf_t);
                //APP处理
                logDDCDrvRecord(GetLineNum, stLogBuf_t.sLogBuf);
                iMaxValue = stDDCAPIPackage_t.MaxValue;
                return stDDCAPIPackage_t.CurValue;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static int setBRISALIOExternDDCCIValue_CS(int DispIndex, StandardeVCPOpCode_E eVCPOpBRISALIOAppCommand_e, StandardeVCPOpCode_E eVCPOpTPVACode_e, byte extCode, int i32Value)
        {
            stDDCAPIPackage_T stDDCAPIPackage_t = new stDDCAPIPackage_T()
            {
                curDispIndex = DispIndex,
                abSend = new byte[MAX_PATH * 2],
            };
            // Extended writes pass iFlag 2, whereas setStandardDDCCIValue_CS passes 1 with the
            // same 0x03 step.
            stDDCAPIPackage_t.iFlag = 2;
            stDDCAPIPackage_t.abSend[0] = 0x03;//setp
            stDDCAPIPackage_t.abSend[1] = (byte)eVCPOpBRISALIOAppCommand_e; //vcp操作码】 1-APP命令 3-首参数CODE
            stDDCAPIPackage_t.abSend[2] = (byte)eVCPOpTPVACode_e; //vcp操作码
            stDDCAPIPackage_t.abSend[3] = extCode;
            // Six bytes are sent: step, command code, VCP code, extCode, value high byte and value
            // low byte; the value is truncated to 16 bits as in setStandardDDCCIValue_CS.
            stDDCAPIPackage_t.abSend[4] = (byte)((i32Value >> 8) & 0xff);
            stDDCAPIPackage_t.abSend[5] = (byte)(i32Value & 0xff);
            stDDCAPIPackage_t.iabSendLength = 6;
            stDDCAPIPackage_t.CurValue = i32Value;
            int iRetResult = 0;
            lock (DDCCIDrvLock)
            {
                AsyncHandle(() => { iRetResult = DDCHelperAPI.setBRISALIOExternDDCCIValue_C(ref stDDCAPIPackage_t); });
                stLogBuf_T stLogBuf_t = new stLogBuf_T();
                DDCHelperAPI.logBufGetDDCDrv(ref stLogBuf_t);
                //APP处理
                logDDCDrvRecord(GetLineNum, stLogBuf_t.sLogBuf);
            }
            return iRetResult;
        }

        /// <summary>
        /// 取扩展VCP
        /// </summary>
        /// <param name="DispIndex"></param>
        /// <param name="bArraySend"></param>
        /// <param name="iArrayLength"></param>
        /// <param name="bArrayRecv">回复值</param>
        /// <param name="iRecv">回复数字长度 C2 01 00 01 00 64 00 02 返回 8</param>
        /// <returns></returns>
        public static int getExternDDCCIValue_CS(int DispIndex, byte[] bArraySend, int iArrayLength, byte[] bArrayRecv, int iRecv = 8)
        {
            stDDCAPIPackage_T stDDCAPIPackage_t = new stDDCAPIPackage_T()
            {
                curDispIndex = DispIndex,
                abSend = new byte[MAX_PATH * 2],
                abRecv = new byte[MAX_PATH * 2],
            };
            stDDCAPIPackage_t.iFlag = 1;
            //组合数组
            stDDCAPIPackage_t.abSend[0] = 0x01;//step
            // bArraySend must hold at least iArrayLength bytes, and iArrayLength must be at most
            // 519 so that index i + 1 stays within the 520-byte abSend.
            for (int i = 0; i < iArrayLength; i++)
            {
                stDDCAPIPackage_t.abSend[i + 1] = bArraySend[i];
            }
            // The length is stored as a byte, so 1 + iArrayLength wraps above 255; for example, an
            // iArrayLength of 300 is sent as 45.
            stDDCAPIPackage_t.iabSendLength = (byte)(1 + iArrayLength);
            stDDCAPIPackage_t.iabRecvLength = (byte)iRecv;//C2 01 00 01 00 64 00 02  当前值0064，最大值下01 0000

            lock (DDCCIDrvLock)
            {
                AsyncHandle(() =>
                {
                    DDCHelperAPI.getBRISALIOExternDDCCIValue_C(ref stDDCAPIPackage_t);
                    // The copy happens inside the worker task, after the DLL call, using the
                    // iabRecvLength left in the package, so bArrayRecv must be at least that long
                    // (8 by default).
                    Array.Copy(stDDCAPIPackage_t.abRecv, bArrayRecv, stDDCAPIPackage_t.iabRecvLength);
                });
                stLogBuf_T stLogBuf_t = new stLogBuf_T();
                DDCHelperAPI.logBufGetDDCDrv(ref stLogBuf_t);
                //APP处理
                logDDCDrvRecord(GetLineNum, stLogBuf_t.sLogBuf);
                // Returns the received length rather than the native result code.
                return stDDCAPIPackage_t.iabRecvLength;
            }
        }



        /// <summary>
        /// 设置扩展VCP
        /// </summary>
        /// <param name="DispIndex"></param>
        /// <param name="bArraySend"></param>
        /// <param name="iArrayLength"></param>
        /// <returns></returns>
        public static int setExternDDCCIValue_CS(int DispIndex, byte[] bArraySend, int iArrayLength)
        {
            stDDCAPIPackage_T stDDCAPIPackage_t = new stDDCAPIPackage_T()
            {
                curDispIndex = DispIndex,
                abSend = new byte[MAX_PATH * 2],
            };
            // Takes the same path as setBRISALIOExternDDCCIValue_CS, with step 0x03 and iFlag 2,
            // but the bytes after the step come from the caller.
            stDDCAPIPackage_t.iFlag = 2;
            stDDCAPIPackage_t.abSend[0] = 0x03;//step
            for (int i = 0; i < iArrayLength; i++)
            {
                stDDCAPIPackage_t.abSend[i + 1] = bArraySend[i];
            }
            // The same byte truncation as in getExternDDCCIValue_CS applies to the sent length.
            stDDCAPIPackage_t.iabSendLength = (byte)(1 + iArrayLength);
            int iRetResult = 0;
            lock (DDCCIDrvLock)
            {
                AsyncHandle(() => { iRetResult = DDCHelperAPI.setBRISALIOExternDDCCIValue_C(ref stDDCAPIPackage_t); });
                stLogBuf_T stLogBuf_t = new stLogBuf_T();
                DDCHelperAPI.logBufGetDDCDrv(ref stLogBuf_t);
                //APP处理
                logDDCDrvRecord(GetLineNum, stLogBuf_t.sLogBuf);
            }
            return iRetResult;
        }

        #endregion 扩展TPV命令

        /// <summary>
        /// 返回调用点代码行
        /// </summary>
        private static int GetLineNum
        {
            get
            {
                // Skipping one frame removes this getter, so frame 0 is the calling wrapper; the
                // line number is 0 when no debug symbols are available.
                return new System.Diagnostics.StackTrace(1, true).GetFrame(0).GetFileLineNumber();
            }
        }

        public static bool AsyncHandleFlag = false;
    }
}
