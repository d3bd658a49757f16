/*
 * Wraps the native DDC/CI helper with static state that tracks which monitors are present, which
 * one is current, and which features it supports. DDCHelAPIIni starts the helper, lists the
 * displays, keeps only those matching the requested types, and switches to the first match.
 * DisPlayChange works out the display index, reruns the support probe in DDCHelAPISupport and, if
 * asked, fills DeviceLANRALIN_T through DataLoad. All fields are static, so every caller reads and
 * changes the same current-display state. DDCHelResult packs that state into a JsonResult.
 */
using CSDDCHelperAPILib;
using CSDDCHelperAPILib.VCPCodeCmd;
using CSDDCHelperLib.Entity;
using CSDDCHelperLib.Entity.GmenuBase;
using GMenuBase.Entity;
using ILoggerLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using USBHIDControl;
using Evrenor.ClassLib;

namespace CSDDCHelperLib
{
    public class DDCHelAPIOper
    {
        public delegate void ShowMsg(string msg);

        /// <summary>
        /// Subscribers receive progress text during initialization; with no subscribers the
        /// messages are dropped.
        /// </summary>
        public static event ShowMsg ShowMsgEvent;

        public static void ShowMsgRun(string msg)
        {
            if (ShowMsgEvent != null)
            {
                ShowMsgEvent(msg);
            }
        }

        /// <summary>
        /// Every display name found by the last enumeration, before filtering; DisPlayChange uses
        /// its count to decide whether names carry an index prefix.
        /// </summary>
        public static List<string> G_AllDisplayName { get; set; } = new List<string>();

        /// <summary>
        /// Display names left after filtering by CSDDCType; this is the list callers see.
        /// </summary>
        public static List<string> G_aListDisplayName = new List<string>();
        public static string G_CurDisplayName = string.Empty;
        /// <summary>
        /// Native display index used in every DDCHelperAPI call for the current monitor.
        /// </summary>
        public static int G_DisplayIDIndex { get; set; } = 0;

        public static string CurDisplayName = string.Empty;

        public static bool G_bSupportDDCCICommand { get; set; } = false;

        /// <summary>
        /// Guards DDCCIHelperIni_CS so the native helper is initialized at most once per process.
        /// </summary>
        private static bool DDCCIHelperIniFlg = false;

        public static bool bResult { get; set; } = false;

        /// <summary>
        /// Monitor names that have answered DDC/CI, added without duplicates.
        /// </summary>
        public static List<string> sDeviceName { get; set; } = new List<string>();

        /// <summary>
        /// Profile file path for the current monitor, set on each support probe.
        /// </summary>
        public static string StdDefaultFile { get; set; }

        /// <summary>
        /// Settings read from the current monitor; set to null on every display switch until
        /// DataLoad runs again.
        /// </summary>
        public static DeviceLANRALIN_T DeviceLANRALIN_T { get; set; }

        public delegate void Support();

        /// <summary>
        /// 支持属性通知事件
        /// </summary>
        public static event Support SupportEvent;

        /// <summary>
        /// 支持属性通知事件数量
        /// </summary>
        public static int SupportEventCount
        {
            // Reports how many handlers are attached; 0 when there are none.
            get
            {
                if (SupportEvent != null)
                {
                    return SupportEvent.GetInvocationList().Length;
                }

                return 0;
            }
        }

        public static void SupportEventRun()
        {
            if (SupportEvent != null)
            {
                SupportEvent();
            }
        }

        public static List<SupportInfo> SupportInfos { get; set; } = new List<SupportInfo>();

        public static bool DDCHelAPIIniResult { get; set; } = false;

        public static List<HDRInfo> HDRList { get; set; } = new List<HDRInfo>();

        /// <summary>
        /// Returns the HDR entry whose MonitorName matches the loaded monitor, or null if no entry
        /// matches. When nothing is loaded, it returns a new HDRInfo whose MonitorName is null.
        /// </summary>
        public static HDRInfo currHdr
        {
            get
            {
                var name = DeviceLANRALIN_T?.stMonitorEDIDInfo_T.sMonitorName;
                if (DeviceLANRALIN_T != null)
                {
                   return HDRList.Find(x=>x.MonitorName==name);
                }
                else
                {
                    return new HDRInfo() { MonitorName= name };
                }
            }
        }

        /// <summary>
        /// Logging tag; it resolves to the declaring type, DDCHelAPIOper.
        /// </summary>
        private static readonly Type LOG_TAG = MethodInfo.GetCurrentMethod().DeclaringType;
        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent initializations run one
        /// after another.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void DDCHelAPIIni(List<CSDDCType> types,bool isDataLoad=false)
        {
            ShowMsgRun("开始初始化");
            if (!DDCCIHelperIniFlg)
            {
                ShowMsgRun("开始执行DDCHelperAPI.DDCCIHelperIni_CS()");
                CSDDCHelperAPILib.DDCHelperAPI.DDCCIHelperIni_CS();
                DDCCIHelperIniFlg = true;
                ShowMsgRun("执行DDCHelperAPI.DDCCIHelperIni_CS()完成");
            }
            else
            {
                // On repeat calls the helper is already up; this 2-second pause happens before the
                // displays are enumerated again.
                Thread.Sleep(2000);
            }

            ShowMsgRun("开始执行G_DisplayIDIndex");
            // Fills both the name list and the current name by ref and returns the index chosen by
            // the native side.
            G_DisplayIDIndex = DDCHelperAPI.EnumDisplayIDIni_CS(ref G_aListDisplayName, ref G_CurDisplayName);

            ConsoleExtend.WriteLine("获取可识别的显示器完成：G_DisplayIDIndex" + G_DisplayIDIndex.ToString());
            G_AllDisplayName = G_aListDisplayName.ToCloning();
            ShowMsgRun("获取可识别的显示器完成：G_AllDisplayName" + G_AllDisplayName.JsonSerialize());

            var tmp = new List<string>();
            // Keeps names containing any requested type text, compared case-insensitively. A name
            // matching two types is added twice, and an empty types list leaves no displays.
            foreach (var t in types)
            {
                ShowMsgRun("开始筛选含有" + t + "显示器");
                foreach (var item in G_aListDisplayName)
                {
                    if (item.ToLower().IndexOf(t.ToString().ToLower()) >= 0)
                    {
                        tmp.Add(item);
                        ShowMsgRun("找到显示器：" + item);
                    }
                }
            }
            G_aListDisplayName = tmp;

            ShowMsgRun("筛选显示器完成：G_aListDisplayName：" + G_aListDisplayName.JsonSerialize());

            ConsoleExtend.WriteLine("获取系统可识别的显示器完成：G_aListDisplayName" + G_aListDisplayName.JsonSerialize());
            if (G_aListDisplayName.Count > 0)
            {
                // Clearing the current name makes DisPlayChange see a different name, so it always
                // reprobes the first display.
                G_CurDisplayName = string.Empty;
                ConsoleExtend.WriteLine("切换到第一个系统可识别的显示器：" + G_aListDisplayName[0]);
                DisPlayChange(G_aListDisplayName[0], isDataLoad);
            }
            else
            {
                // With no matching display, support is marked off and SupportInfos keeps whatever
                // it held before.
                G_bSupportDDCCICommand = false;
                ConsoleExtend.WriteLine("未找到系统可识别的显示器！");
            }

            DDCHelAPIIniResult = true;

            // The HDR list is reloaded after the display switch, so currHdr during that switch
            // searches the previous list.
            HDRList = HDROper.HDRMain();

            ConsoleExtend.WriteLine("显示器初始化完成！");
        }

        private static void DDCHelAPISupport()
        {
            // Sets the support flag that decides whether the capability, profile-name and feature
            // reads below run.
            G_bSupportDDCCICommand = DDCHelperAPI.DDCSupportJudge_CS(G_DisplayIDIndex);
            CILogger.Logger?.LogInfo(LOG_TAG, "G_DisplayIDIndex =" + G_DisplayIDIndex.ToString() + " G_bSupportDDCCICommand =" + G_bSupportDDCCICommand.ToString());
            // Uses the EDID monitor name, or the model name when the monitor name is empty.
            var curModelName = string.IsNullOrEmpty(DDCHelperAPI.stMonitorEDIDInfo_t.sMonitorName) ? DDCHelperAPI.stMonitorEDIDInfo_t.sModelName : DDCHelperAPI.stMonitorEDIDInfo_t.sMonitorName;
            string defaultFile = FileConfig.ConfigPath + "GToolConfig\\Profile\\" + curModelName;
            if (!Directory.Exists(defaultFile))
            {
                Directory.CreateDirectory(defaultFile);
            }
            // For a monitor named "M1" this gives ConfigPath + GToolConfig\Profile\M1\Profile.M1.
            StdDefaultFile = defaultFile + "\\Profile." + curModelName;
            if (G_bSupportDDCCICommand)
            {
                DDCHelperAPI.MonitorGetFactorySN_CS(G_DisplayIDIndex, 20, 32);
                bResult = DDCHelperAPI.EnumMonitorCapabilitesStr_CS(G_DisplayIDIndex);
                if (!sDeviceName.Contains(DDCHelperAPI.stMonitorEDIDInfo_t.sMonitorName))
                {
                    sDeviceName.Add(DDCHelperAPI.stMonitorEDIDInfo_t.sMonitorName);
                }

                var VCPSupport = (StandardGMenuSupportFun_E)DDCHelperAPI.getBRISALIOExternDDCCI_VCPSupportFun_CS(G_DisplayIDIndex, StandardeVCPOpCode_E.OP_F8_HDR, StandardeVCPOpCode_E.OP_E1_NULL, 0);
                CILogger.Logger?.LogInfo(LOG_TAG, "G_TPVDDCCI_VCPSupportFun_e = " + VCPSupport.ToString());

                // Handlers run before SupportInfos is replaced, so at that point they still see
                // the previous list.
                SupportEventRun();

                // Builds the feature list from the capabilities string filled by
                // EnumMonitorCapabilitesStr_CS together with the HDR support flags.
                SupportInfos = SupportOper.BuildSupports( DDCHelperAPI.stMonitorCapPackage_t.strCapabilites, VCPSupport);
            }
            else
            {
                SupportInfos = new List<SupportInfo>();
            }
        }

        /// <summary>
        /// Switches the current display and returns its state. An empty name or any exception
        /// returns err_code 9, and the exception text goes into err_msg.
        /// </summary>
        public static JsonResult DisPlayChange(string curDisplayName,bool isDataLoad)
        {
         
            try
            {

                if (string.IsNullOrEmpty(curDisplayName))
                {
                    return new JsonResult()
                    {
                        err_code = 9,
                        err_msg = "There is no display"
                    };
                }

          
                //重复切换
                if ((G_CurDisplayName != curDisplayName) || (!G_bSupportDDCCICommand && G_aListDisplayName.Contains(curDisplayName)))
                {
                    G_CurDisplayName = curDisplayName;
                    // With two or more displays, names look like "index-name": "2-Mon" gives index
                    // 2. A single display has no prefix and uses index 0.
                    G_DisplayIDIndex = G_AllDisplayName.Count >= 2 ? G_CurDisplayName.Split('-')[0].ToInt32() : 0; // 只有一个显示器时, 名称无 "index-" 前缀, index = 0

                    DeviceLANRALIN_T = null;

                    DDCHelAPISupport();
                   
                    if (isDataLoad)
                    {
                        DataLoad();
                    }
                }
                return DDCHelResult();
            }
            catch (Exception ex)
            {
                ConsoleExtend.WriteLine(ex.ToString());
                CILogger.Logger?.LogError(LOG_TAG, ex.ToString());
                return new JsonResult()
                {
                    err_code = 9,
                    err_msg = ex.ToString()
                };
            }
        }

        /// <summary>
        /// Reads the current monitor's settings into a new DeviceLANRALIN_T. An exception is logged
        /// and swallowed, which can leave the object partly filled.
        /// </summary>
        public static void DataLoad()
        {
            try
            {
                DeviceLANRALIN_T = new DeviceLANRALIN_T(true);
                // The EDID info is copied even when DDC/CI is unsupported, so currHdr can still
                // match by monitor name.
                DeviceLANRALIN_T.stMonitorEDIDInfo_T = DDCHelperAPI.stMonitorEDIDInfo_t;
                if (G_bSupportDDCCICommand)
                {
                    DDCHelperAttrOper.GetValue(DeviceLANRALIN_T.DisPlayInfo, false);

                    DDCHelperAttrOper.GetValue(DeviceLANRALIN_T.ECOModeInfo, false);

                    if (DeviceLANRALIN_T.DisPlayInfo.OP_DC_DisplayApplication.Value != null)
                    {
                        // Game-mode settings are read only when the display application is not
                        // FPS, Racing or RTS. The values are compared through GetHashCode, which
                        // for these enums gives the underlying number.
                        if (!DeviceLANRALIN_T.DisPlayInfo.OP_DC_DisplayApplication.Value.GetHashCode().Belongs(StandardGameModes_E.FPS.GetHashCode(), StandardGameModes_E.Racing.GetHashCode(), StandardGameModes_E.RTS.GetHashCode()))
                        {
                            DDCHelperAttrOper.GetValue(DeviceLANRALIN_T.GameModeInfo, false);
                        }
                    }
                    else
                    {
                        // A missing display application value is set to Off so later readers get a
                        // value instead of null.
                        DeviceLANRALIN_T.DisPlayInfo.OP_DC_DisplayApplication.Value = StandardGameModes_E.Off;
                    }



                    // Hotkeys are not read from the monitor here; they start as an empty
                    // HotKeyInfo.
                    DeviceLANRALIN_T.HotKeyInfo = new HotKeyInfo();

                    DDCHelperAttrOper.GetValue(DeviceLANRALIN_T.LightFXInfo, false);

                    if (DeviceLANRALIN_T.LightFXInfo.Pattern.Value != null)
                    {
                        //PatternUserDefine
                        if (DeviceLANRALIN_T.LightFXInfo.Pattern.Value.GetHashCode() == Pattern_E.Pattern_UserDefine.GetHashCode())
                        {
                            DeviceLANRALIN_T.LightFXInfo.PatternUserDefine = new AttributeInfo("PatternUserDefine", value: new List<AttributeInfo>());

                            var tmp = new List<AttributeInfo>();
                            // Each PatternUserDefine_E entry is read by its name and gathered into
                            // one list-valued attribute.
                            foreach (var item in typeof(PatternUserDefine_E).GetDatas())
                            {
                                tmp.Add(DDCHelperAttrOper.GetValue(item.Name));

                            }

                            DeviceLANRALIN_T.LightFXInfo.PatternUserDefine = new AttributeInfo("PatternUserDefine", value: tmp);

                        }
                    }

                    //VGA 菜单
                    if (DeviceLANRALIN_T.DisPlayInfo.OP_60_InputSource.Value != null)
                    {
                        var res = DeviceLANRALIN_T.DisPlayInfo.OP_60_InputSource.Value.GetHashCode();

                        // VGA-only settings are read only when the input source is analog VGA.
                        if (res.Equals(StandardSource_E.VGA_analog.GetHashCode()))
                        {
                            DDCHelperAttrOper.GetValue(DeviceLANRALIN_T.VGAInfo, false);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                ConsoleExtend.WriteLine("G_bSupportDDCCICommand:" + G_bSupportDDCCICommand.ToString() + "," + ex.ToString());

                CILogger.Logger?.LogError(LOG_TAG, "G_bSupportDDCCICommand:" + G_bSupportDDCCICommand.ToString() + "," + ex.ToString());
            }
        }


        /// <summary>
        /// Uses the current static state as it stands and does no probing of its own.
        /// </summary>
        public static JsonResult DDCHelResult()
        {
            var ddcHelInfo = new DDCHelInfo()
            {
                G_aListDisplayName = G_aListDisplayName,
                G_CurDisplayName = G_CurDisplayName,
                G_DisplayIDIndex = G_DisplayIDIndex,

                SupportList = SupportInfos

            };
            return new JsonResult()
            {
                Tag = ddcHelInfo,
            };
        }
    }
}
