/*
 * Builds a tree of SupportInfo entries describing which display features and options are
 * supported. BuildSupports first turns a capabilities string into entries for the standard VCP
 * codes (SplitSpaceExceptParentheses, then ConvertToVCPCode, then BuildStandChildSupports), then
 * turns a StandardGMenuSupportFun_E flag mask into extra named entries (BuildExternSupports, then
 * GetSupports), and joins both lists. GetChild supplies the child options of each extra entry and
 * marks them supported up to a maximum read from DDCHelperAttrOper. All members are static, and
 * ResolutionDisplayFrequencySopport is shared state that GetChild reads when it builds resolution
 * children.
 */
using CSDDCHelperAPILib.VCPCodeCmd;
using CSDDCHelperLib.Entity;
using ILoggerLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Zenas.ClassLib;

namespace CSDDCHelperLib
{
    public class SupportOper
    {
        /// <summary>
        /// Evaluated in a static initializer, so the declaring type is SupportOper; it is passed as
        /// the tag to the logger.
        /// </summary>
        public static Type LOG_TAG = MethodBase.GetCurrentMethod().DeclaringType;

        /// <summary>
        /// Shared across all calls. GetChild adds these same objects, not copies, as the children
        /// of "curResolutionDisplayFrequency", so it must hold its entries before that entry is
        /// built.
        /// </summary>
        public static List<SupportInfo> ResolutionDisplayFrequencySopport { get; set; } = new List<SupportInfo>();

        #region 支持解析

        /// <summary>
        /// Standard entries come first, followed by the extra entries. Any exception from either
        /// step is written to the console and the logger, and then null is returned instead of a
        /// partial list.
        /// </summary>
        public static List<SupportInfo> BuildSupports(string strCapabilites, StandardGMenuSupportFun_E G_TPVDDCCI_VCPSupportFun_e)
        {
            try
            {
                var Standard = BuildStandSupports(strCapabilites);
                var Extern = BuildExternSupports(Standard, G_TPVDDCCI_VCPSupportFun_e);
                return Standard.Concat(Extern).ToList();
            }
            catch (Exception e)
            {
                Zenas.ClassLib.ConsoleExtend.WriteLine("获取支持失败" + e.ToString(), true);
                if (CILogger.Logger != null) CILogger.Logger.LogError(LOG_TAG, e.ToString());
                return null;
            }
        }

        public static StandardeVCPOpCode_E ConvertToVCPCode(string Source) => ConvertToVCPCode<StandardeVCPOpCode_E>(Source);

        /// <summary>
        /// Only the first two characters are read, as hex, so "14(05 06)" gives 0x14 = 20 and that
        /// value is parsed into T. A token shorter than two characters or with non-hex digits, or
        /// any failure inside the parse, yields default(T).
        /// </summary>
        public static T ConvertToVCPCode<T>(string Source)
        {
            try
            {
                return EnumExtender.Parse<T>(Convert.ToInt32(Source.Substring(0, 2), 16));
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Drops the first four characters and the last one, then takes each word, with an optional
        /// parenthesised group attached. For example, "abc(10 14(05 06) 60)" becomes "10 14(05 06)
        /// 60", which gives "10", "14(05 06)" and "60". The group is matched lazily, so it ends at
        /// the first ')'. An input shorter than five characters throws, and null is returned.
        /// </summary>
        public static List<string> SplitSpaceExceptParentheses(string Source)
        {
            try
            {
                return new Regex(@"\w+(\(.*?\))?").Matches(Source.Substring(4, Source.Length - 5)).Cast<Match>().Select(m => m.Value.Trim()).ToList();
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string GetStringInParenthesis(string Source)
        {
            try
            {
                // Splitting "14(05 06)" on both brackets gives ["14", "05 06", ""], so element 1
                // is the inner text. With no '(' there is only one element, the index throws, and
                // the result is null.
                return Source.Split(new char[] { '(', ')' })[1];
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region 标准支持构建

        /// <summary>
        /// Starts with every StandardeVCPOpCode_E item whose Text differs from its Name, each
        /// marked unsupported. Each capability token then marks its matching entry supported and
        /// attaches its children. Tokens whose converted name matches no entry are ignored. A null
        /// token list from SplitSpaceExceptParentheses makes the foreach throw, which BuildSupports
        /// catches.
        /// </summary>
        private static List<SupportInfo> BuildStandSupports(string strCapabilites)
        {
            var standards = new List<SupportInfo>();
            foreach (var item in EnumExtender.GetDatas(typeof(StandardeVCPOpCode_E)))
            {
                if (item.Text != item.Name)
                {
                    standards.Add(new SupportInfo()
                    {
                        Name = item.Name,
                        value = item.Value,
                        IsSupport = false
                    });
                }
            }

            if (!string.IsNullOrEmpty(strCapabilites))
            {
                foreach (var Capabilites in SplitSpaceExceptParentheses(strCapabilites))
                {
                    // The enum member's ToString is the key, so it must equal the Name that
                    // EnumExtender reported for the same member.
                    var item_name = ConvertToVCPCode(Capabilites).ToString();
                    var info = standards.Where(s => s.Name.Equals(item_name)).FirstOrDefault();
                    if (info != null)
                    {
                        info.IsSupport = true;
                        info.SupportChild = BuildStandChildSupports(item_name, Capabilites);
                    }
                }
            }
            return standards;
        }

        /// <summary>
        /// Chooses the child enum from the VCP code name. Codes not listed get null children
        /// instead of an empty list.
        /// </summary>
        private static List<SupportInfo> BuildStandChildSupports(string VCPCodeName, string ChildCapabilites)
        {
            switch (VCPCodeName)
            {
                case "OP_DC_DisplayApplication":
                    return _BuildStandChildSupports<StandardGameModes_E>(ChildCapabilites).ToList();
                case "OP_14_SelectColorPreset":
                    return _BuildStandChildSupports<StandardLANRALINColorTemplate_E>(ChildCapabilites).ToList();
                case "OP_D6_PowerMode":
                    return _BuildStandChildSupports<StandardPowerMode_E>(ChildCapabilites).ToList();
                case "OP_86_DisplayScaling":
                    return _BuildStandChildSupports<StandardDisplayScaling_E>(ChildCapabilites).ToList();
                case "OP_8D_AudioMute":
                    // Audio mute children are every StandardMuteType value, whatever the token's
                    // parentheses contain.
                    return _BuildStandChildSupports<StandardMuteType>().ToList();
                case "OP_60_InputSource":
                    return _BuildStandChildSupports<StandardSource_E>(ChildCapabilites).ToList();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Lists every value of T. For an int-backed enum, GetHashCode returns the underlying
        /// number, so value holds the raw code.
        /// </summary>
        private static IEnumerable<SupportInfo> _BuildStandChildSupports<T>()
        {
            foreach (Enum item in Enum.GetValues(typeof(T)))
            {
                yield return new SupportInfo()
                {
                    Name = item.ToString(),
                    value = item.GetHashCode()
                };
            }
        }

        /// <summary>
        /// Lazy iterator, run by the caller's ToList. The inner text is split on single spaces, so
        /// "05 06" yields two children. No parentheses gives no children. Each token goes through
        /// the first-two-hex-digit conversion, so unknown codes become default(T) entries.
        /// </summary>
        private static IEnumerable<SupportInfo> _BuildStandChildSupports<T>(string support)
        {
            foreach (var item in GetStringInParenthesis(support)?.Trim().Split(' ') ?? new string[0])
            {
                var vcpCode = ConvertToVCPCode<T>(item);
                yield return new SupportInfo()
                {
                    Name = vcpCode.ToString(),
                    value = vcpCode.GetHashCode()
                };
            }
        }

        #endregion 标准支持构建

        #region 额外支持构建

        /// <summary>
        /// Gathers extra feature names as strings for GetSupports. It includes each flag that is
        /// set in the mask and not already the name of a standard entry, plus the related option
        /// names, and always every SupportExtend name.
        /// </summary>
        private static List<SupportInfo> BuildExternSupports(List<SupportInfo> SupportInfos, StandardGMenuSupportFun_E G_TPVDDCCI_VCPSupportFun_e)
        {
            // Lazy query over SupportInfos; it is evaluated again on each Contains call in the
            // loop.
            var names = SupportInfos.Select(info => info.Name.Trim());
            List<string> supports = new List<string>();
            foreach (StandardGMenuSupportFun_E item in Enum.GetValues(typeof(StandardGMenuSupportFun_E)))
            {
                if (G_TPVDDCCI_VCPSupportFun_e.HasFlag(item) && !names.Contains(item.ToString()))
                {
                    //添加额外属性
                    supports.Add(item.ToString());
                }
            }
            // When LightFX was newly added, its mode, pattern and user-pattern names are added,
            // along with every option name. The LightFX mode names depend on the maximum read in
            // GetLightFXMode(). LEDColor and LEDIntensity are then dropped whenever the LightFX
            // flag is set.
            if (G_TPVDDCCI_VCPSupportFun_e.HasFlag(StandardGMenuSupportFun_E.LightFX))
            {
                if (supports.Contains(StandardGMenuSupportFun_E.LightFX.ToString()))
                {
                    //添加灯光模式
                    supports.Add("LightFXMode");
                    supports.Add("Pattern");
                    supports.Add("PatternUserDefine");
                    foreach (EnumItem item in EnumExtender.GetDatas(typeof(LightFX_E)))
                    {
                        supports.Add(item.Name);
                    }

                    foreach (EnumItem item in GetLightFXMode())
                    {
                        supports.Add(item.Name);
                    }

                    foreach (EnumItem item in EnumExtender.GetDatas(typeof(Pattern_E)))
                    {
                        supports.Add(item.Name);
                    }

                    foreach (EnumItem item in EnumExtender.GetDatas(typeof(PatternUserDefine_E)))
                    {
                        supports.Add(item.Name);
                    }
                }

                //去掉灯光支持选项
                if (supports.Contains(StandardGMenuSupportFun_E.LEDColor.ToString()))
                {
                    // List.Remove removes only the first occurrence, which is enough because each
                    // flag name is added at most once above.
                    supports.Remove(StandardGMenuSupportFun_E.LEDColor.ToString());
                }
                if (supports.Contains(StandardGMenuSupportFun_E.LEDIntensity.ToString()))
                {
                    supports.Remove(StandardGMenuSupportFun_E.LEDIntensity.ToString());
                }
            }
            else
            {
                if (G_TPVDDCCI_VCPSupportFun_e.HasFlag(StandardGMenuSupportFun_E.LEDColor))
                {
                    if (supports.Contains(StandardGMenuSupportFun_E.LightFX.ToString()))
                    {
                        //去掉灯光支持选项
                        supports.Remove(StandardGMenuSupportFun_E.LightFX.ToString());
                    }
                }
            }

            if (supports.Contains(StandardGMenuSupportFun_E.FrameCounter.ToString()))
            {
                // This is the literal string "OverDrive_E". It is not a flag name, so GetSupports
                // gives it a top-level entry through GetResult(string).
                supports.Add("OverDrive_E");
            }

            if (supports.Contains(StandardGMenuSupportFun_E.ColorBoost.ToString()))
            {
                //添加mode模式
                foreach (EnumItem item in EnumExtender.GetDatas(typeof(DCBModel)))
                {
                    supports.Add(item.Name);
                }
            }

            //添加状态
            foreach (EnumItem item in EnumExtender.GetDatas(typeof(SupportExtend)))
            {
                supports.Add(item.Name);
            }

            // Each name added here may match a StandardGMenuSupportFun_E or SupportExtend item in
            // GetSupports, or be left over and given an entry of its own.
            return GetSupports(supports);
        }

        /// <summary>
        /// Produces one entry for every StandardGMenuSupportFun_E item and every SupportExtend
        /// item, in enum order. Items whose names are missing from list are marked unsupported.
        /// Names in list that match no item of either enum are appended afterwards as separate
        /// entries.
        /// </summary>
        public static List<SupportInfo> GetSupports(List<string> list)
        {
            List<SupportInfo> result = new List<SupportInfo>();
            // total tracks the names not yet turned into an entry. Each Remove takes out one
            // occurrence, so a name listed twice leaves one copy behind.
            List<string> total = new List<string>();
            total.AddRange(list);
            foreach (EnumItem item in EnumExtender.GetDatas(typeof(StandardGMenuSupportFun_E)))
            {
                var supportInfo = GetResult(item, list);
                total.Remove(item.Name);
                result.Add(supportInfo);
            }
            foreach (EnumItem item in EnumExtender.GetDatas(typeof(SupportExtend)))
            {
                var supportInfo = GetResult(item, list);
                total.Remove(item.Name);
                result.Add(supportInfo);
            }
            var items = EnumExtender.GetDatas(typeof(DCBModel));
            // DCBModel names are removed from the leftovers only when no ColorBoost entry was
            // produced. Otherwise they stay in total and each becomes its own top-level entry
            // after the enum items.
            if (result.FindIndex(x => x.Name == StandardGMenuSupportFun_E.ColorBoost.ToString()) < 0)
            {
                foreach (EnumItem item in items)
                {
                    total.Remove(item.Name);
                }
            }
            foreach (var item in total)
            {
                result.Add(GetResult(item));
            }
            return result;
        }

        /// <summary>
        /// For a leftover name, the value is set only when the name parses to a non-zero
        /// eVCPOpCode_E. Otherwise value is left as SupportInfo sets it by default.
        /// </summary>
        private static SupportInfo GetResult(string name)
        {
            SupportInfo supportInfo = new SupportInfo()
            {
                Name = name,
                SupportChild = GetChild(name)
            };
            var code = EnumExtender.Parse<eVCPOpCode_E>(name);
            if (code != 0)
            {
                supportInfo.value = code.GetHashCode();
            }
            return supportInfo;
        }

        /// <summary>
        /// If the item is present in list, its entry keeps its children as GetChild marked them. If
        /// it is absent, the entry and every child are forced to unsupported.
        /// </summary>
        private static SupportInfo GetResult(EnumItem item, List<string> list)
        {
            if (list.FindIndex(x => x == item.Name) >= 0)
            {
                return new SupportInfo()
                {
                    Name = item.Name,
                    value = item.Value,
                    SupportChild = GetChild(item.Name)
                };
            }
            else
            {
                var child = GetChild(item.Name);
                foreach (var childItem in child)
                {
                    childItem.IsSupport = false;
                }
                return new SupportInfo()
                {
                    Name = item.Name,
                    value = item.Value,
                    IsSupport = false,
                    SupportChild = child
                };
            }
        }

        /// <summary>
        /// Maps an entry name to its child options. Names that are not handled return an empty list
        /// rather than null. Most cases cap support at the MaxValue for that name, taken from
        /// DDCHelperAttrOper; -1 means every option is supported.
        /// </summary>
        private static List<SupportInfo> GetChild(string name)
        {
            List<SupportInfo> supportInfos = new List<SupportInfo>();
            switch (name)
            {
                case "OP_DC_DisplayApplication":
                    return GetChild(EnumExtender.GetDatas(typeof(StandardGameModes_E)), DDCHelperAttrOper.GetValue(name, true).MaxValue);
                case "FrameCounter":
                    return GetChild(EnumExtender.GetDatas(typeof(FrameCounter)), -1);
                case "OP_14_SelectColorPreset":
                    return GetChild(EnumExtender.GetDatas(typeof(StandardLANRALINColorTemplate_E)), DDCHelperAttrOper.GetValue(name, true).MaxValue);
                case "OverDrive":
                    return GetChild(EnumExtender.GetDatas(typeof(OverDrive_E)), -1);
                case "Gamma":
                    return GetChild(EnumExtender.GetDatas(typeof(Gamma_E)), -1);
                case "ColorBoost":
                    // Every DCBModel option is marked supported, with no maximum check.
                    foreach (var item in EnumExtender.GetDatas(typeof(DCBModel)))
                    {
                        supportInfos.Add(new SupportInfo()
                        {
                            Name = item.Name,
                            value = item.Value,
                            IsSupport = true,
                        });
                    }
                    return supportInfos;
                case "DialPoint":
                    return GetChild(EnumExtender.GetDatas(typeof(DialPoint)), -1);
                case "DCR":
                    return GetChild(EnumExtender.GetDatas(typeof(DCR)), -1);
                case "LowBlueMode":
                    return GetChild(EnumExtender.GetDatas(typeof(LowBlueMode)), DDCHelperAttrOper.GetValue(name, true).MaxValue);
                case "ECOMode":
                    return GetChild(EnumExtender.GetDatas(typeof(ECOMode)), -1);
                case "OP_D6_PowerMode":
                    return GetChild(EnumExtender.GetDatas(typeof(StandardPowerMode_E)), DDCHelperAttrOper.GetValue(name, true).MaxValue);
                case "LEDColor":
                    return GetChild(EnumExtender.GetDatas(typeof(LEDColor_E)), DDCHelperAttrOper.GetValue(name, true).MaxValue);
                case "LightFX":
                    return GetChild(EnumExtender.GetDatas(typeof(LightFX_E)), -1);
                case "LEDIntensity":
                    return GetChild(EnumExtender.GetDatas(typeof(LEDIntensity)), DDCHelperAttrOper.GetValue(name, true).MaxValue);
                case "LightFXMode":
                    return GetChild(GetLightFXMode(), DDCHelperAttrOper.GetValue(name, true).MaxValue);
                case "Pattern":
                    // Pattern children are the Pattern_E options, up to the maximum, plus one
                    // "Pattern_UserDefine" node holding the PatternUserDefine_E options. Adding to
                    // that node's SupportChild requires a new SupportInfo to start with a non-null
                    // list.
                    var pattern = GetChild(EnumExtender.GetDatas(typeof(Pattern_E)), DDCHelperAttrOper.GetValue(name, true).MaxValue);
                    var userDefinePattern = new SupportInfo()
                    {
                        Name = "Pattern_UserDefine"
                    };
                    foreach (var item in EnumExtender.GetDatas(typeof(PatternUserDefine_E)))
                    {
                        userDefinePattern.SupportChild.Add(new SupportInfo()
                        {
                            Name = item.Name,
                            value = item.Value
                        });
                    }
                    pattern.Add(userDefinePattern);
                    return pattern;
                case "OP_86_DisplayScaling":
                    return GetChild(EnumExtender.GetDatas(typeof(StandardDisplayScaling_E)), DDCHelperAttrOper.GetValue(name, true).MaxValue);
                case "OP_8D_AudioMute":
                    return GetChild(EnumExtender.GetDatas(typeof(StandardMuteType)), DDCHelperAttrOper.GetValue(name, true).MaxValue);
                case "OP_60_InputSource":
                    return GetChild(EnumExtender.GetDatas(typeof(StandardSource_E)), DDCHelperAttrOper.GetValue(name, true).MaxValue);
                case "HDRMode":
                    // The HDR maximum chooses the option enum: 3 uses StandardHDRMode_E, 4 uses
                    // StandardHDR_E, and any other value uses StandardHDR_O. All options in the
                    // chosen enum are supported.
                    var hdr = DDCHelperAttrOper.GetValue(eVCPOpCode_E.HDRMode, name, true).MaxValue;
                    switch (hdr)
                    {
                        case 3: return GetChild(EnumExtender.GetDatas(typeof(StandardHDRMode_E)), -1);
                        case 4: return GetChild(EnumExtender.GetDatas(typeof(StandardHDR_E)), -1);
                        default: return GetChild(EnumExtender.GetDatas(typeof(StandardHDR_O)), -1);
                    }
                case "curOrientation":
                    foreach (var item in EnumExtender.GetDatas(typeof(Orientation)))
                    {
                        supportInfos.Add(new SupportInfo()
                        {
                            Name = item.Text,
                            value = item.Value,
                            IsSupport = true,
                        });
                    }
                    return supportInfos;
                case "curResolutionDisplayFrequency":
                    foreach (var item in ResolutionDisplayFrequencySopport)
                    {
                        supportInfos.Add(item);
                    }
                    return supportInfos;
                default:
                    return supportInfos;
            }
        }


        /// <summary>
        /// An option is supported when its value is at or below maxValue, or when maxValue is -1.
        /// For example, with maxValue 3, values 0 to 3 are supported and 4 is not.
        /// </summary>
        private static List<SupportInfo> GetChild(List<EnumItem> list, int maxValue)
        {
            List<SupportInfo> supportInfos = new List<SupportInfo>();
            foreach (var item in list)
            {
                if (item.Value.ToInt32() <= maxValue || maxValue == -1)
                {
                    supportInfos.Add(new SupportInfo()
                    {
                        Name = item.Name,
                        value = item.Value,
                        IsSupport = true,
                    });
                }
                else
                {
                    supportInfos.Add(new SupportInfo()
                    {
                        Name = item.Name,
                        value = item.Value,
                        IsSupport = false,
                    });
                }
            }
            return supportInfos;
        }

        public static List<EnumItem> GetLightFXMode()
        {
            // Reads the maximum for the LightFXMode code and uses it to pick the mode enum.
            return GetLightFXMode(DDCHelperAttrOper.GetValue(new AttributeInfo("LightFXMode").EVCPOpCode, true).MaxValue.ToInt32());
        }

        /// <summary>
        /// Values 12 to 15 each select a different LightFX mode enum. Any other value gives an
        /// empty list, so no mode names are added or listed.
        /// </summary>
        public static List<EnumItem> GetLightFXMode(int lightFX)
        {
            switch (lightFX)
            {
                case 12:
                    return EnumExtender.GetDatas(typeof(LightFXMode_C));
                case 13:
                    return EnumExtender.GetDatas(typeof(LightFXMode_D));
                case 14:
                    return EnumExtender.GetDatas(typeof(LightFXMode_E));
                case 15:
                    return EnumExtender.GetDatas(typeof(LightFXMode_F));
                default:
                    return new List<EnumItem>();
            }
        }

        /// <summary>
        /// Parses lightFXName in the enum chosen by lightFX, as in the overload above, and returns
        /// its number through GetHashCode. Any lightFX outside 12 to 15 returns 0.
        /// </summary>
        public static int GetLightFXMode(int lightFX, string lightFXName)
        {
            switch (lightFX)
            {
                case 12:
                    return EnumExtender.Parse<LightFXMode_C>(lightFXName).GetHashCode();
                case 13:
                    return EnumExtender.Parse<LightFXMode_D>(lightFXName).GetHashCode();
                case 14:
                    return EnumExtender.Parse<LightFXMode_E>(lightFXName).GetHashCode();
                case 15:
                    return EnumExtender.Parse<LightFXMode_F>(lightFXName).GetHashCode();
                default:
                    return 0;
            }
        }

        #endregion 额外支持构建

        #endregion 支持解析
    }
}
