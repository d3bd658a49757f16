/*
 * Turns UI requests for a keyboard into edits of the inherited DeviceData structures and sends
 * them to the hardware. Equipment caches one KMDOper per Device_E value, so every caller of the
 * same device shares one DeviceData. Button, game-mode and report-rate setters change DeviceData,
 * call ParameterToDevice and, if err_code is 0, return the refreshed list from their getter.
 * Lighting setters change the mode entry of the current effect, call ParameterNvrToDeviceTemp, and
 * treat only err_code 9 as a failure. UI key ids are turned into hardware indices through report
 * tables from the base class before any array is indexed.
 */
using GToolBase.Entity;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using Zenas.ClassLib;
using GtoolBase.GTool.Dev;
using GToolBase.Entity.KMD;
using GTool.Core;
using GToolBase.Option.Maco;
using GToolBase.Entity.JsionEntity;
using GToolBase.Entity.Common.Profile;
using GToolBase.Entity.Common.Light;
using GToolBase.Option.Common.Profile;


namespace DraraNo.GTool.Dev
{
    /// <summary>
    /// 设备操作类
    /// 2017-06-28
    /// </summary>
    public class KMDOper : CDevice10KMD, GToolBase.Option.Common.Profile.IEqument, global::GTool.Core.IHedSet, global::GTool.Core.IDTS, global::GTool.Core.IDisPlay
    {
        /// <summary>
        /// Equipment caches instances made here, one per device value; calling this constructor
        /// directly skips that cache and creates a second, separate DeviceData.
        /// </summary>
        public KMDOper(GtoolBase.DevUSBEvent.Device_E device)
            : base(device)
        { }

        /// <summary>
        /// 全局读保存
        /// </summary>
        private static Dictionary<GtoolBase.DevUSBEvent.Device_E, KMDOper> _Equment { get; set; } = new Dictionary<GtoolBase.DevUSBEvent.Device_E, KMDOper>();

        /// <summary>
        /// Creates the instance on the first call for a device, then returns the same object every
        /// time, so settings changed through one caller are seen by all the others.
        /// </summary>
        public static KMDOper Equipment(GtoolBase.DevUSBEvent.Device_E device)
        {
            if (!_Equment.ContainsKey(device))
            {
                _Equment.Add(device, new KMDOper(device));
            }
            return _Equment[device];
        }

        #region 基类

        /// <summary>
        /// Read from the cached NVR configuration in DeviceData; SetGameMode with NOWINKEY writes
        /// this flag.
        /// </summary>
        public override bool GetWinLock()
        {
            return base.DeviceData.parameterNvr.set.config.winLock;
        }
        public override List<EnumItem> GetButtonEnumItems()
        {
            // The enum items of LedRgb_apLedIdxTable are the UI key list that GetBottonList also
            // walks.
            return typeof(LedRgb_apLedIdxTable).GetDatas();
        }

        /// <summary>
        /// Any colour whose ARGB differs from opaque black comes back as red. The comparison
        /// includes alpha, so transparent black (ARGB 0) differs from Color.Black (0xFF000000) and
        /// also becomes red.
        /// </summary>
        public override Color FormatStateLedColor(Color color)
        {
            if (color.ToArgb() != Color.Black.ToArgb())
            {
                return Color.Red;
            }
            return color;
        }
        /// <summary>
        /// 取得硬件KEY_ID
        /// </summary>
        private int GetKey(int key_id)
        {
            // The report table stores 1-based button indices, so subtracting 1 gives the slot in
            // DeviceData.parameter.button. For example, a stored 3 gives slot 2, and a stored 0
            // gives -1, which the callers reject with err_code 9.
            return base.keyboardMacroIdxTab_Report.reportBuff[key_id] - 1;
        }
        #endregion

        #region 按键设置
        public override JsonResult GetBottonList()
        {
            List<ButtonInfo> lstButton = new List<ButtonInfo>();
            foreach (var item in typeof(LedRgb_apLedIdxTable).GetDatas())
            {
                var iKeyID = GetKey(item.Value);
                // Skips keys whose mapped slot is negative or past the end of the button array, so
                // unmapped keys never appear in the list.
                if (Enumerable.Range(0, base.DeviceData.parameter.button.Length).Contains(iKeyID))
                {
                    var button = base.DeviceData.parameter.button[iKeyID];
                    var button_info = new ButtonInfo() { key_id = item.Value };

                    // Null data is treated as no assignment and reported as MacroType.NULL.
                    if (button.item.data != null)
                    {
                        string data = null;
                        // Classifies the stored item and outputs a data string, which the MACRO
                        // branch then uses to look up the macro's name.
                        button_info.child_menu = GToolBase.Option.Maco.MacroRecordOper.GetMacroType(button.item, out data);
                        if (button_info.child_menu == MacroType.MACRO)
                        {
                            // The lookup always uses the ENE manufacturer. The UI shows the stored
                            // macro path as a bare file name without its extension.
                            MacroList macro = global::GTool.Core.Option.MacroOper.GetMacoName(GtoolBase.DevUSBEvent.Facturer_E.ENE, data).JsonDeserialize<MacroList>();
                            button_info.macro_name = macro.macro_name.GetFileName().GetFileNameWithoutExtension();
                        }
                    }
                    else
                    {
                        button_info.child_menu = MacroType.NULL;
                    }

                    int RepeatCount = 0;
                    // The repeat settings are read for every key, including keys with no
                    // assignment.
                    button_info.RepeatType = GToolBase.Option.Maco.MacroRecordOper.GetRepeat(button.item, out RepeatCount);
                    button_info.RepeatCount = RepeatCount;
                    // The display name is the enum name of the UI key id, not of the hardware
                    // slot.
                    button_info.key_name = button_info.key_id.Parse<LedRgb_apLedIdxTable>().ToString();
                    lstButton.Add(button_info);
                }

            }

            ButtonListInfo Info = new ButtonListInfo()
            {
                ButtonList = lstButton
            };

            return new JsonResult() { Tag = Info };
        }

        public override JsonResult GetHotKeyList(int key_id)
        {
            // The id is translated first, so the bounds check below works on the hardware slot.
            key_id = GetKey(key_id);
            if (key_id < 0)
            {
                return new JsonResult() { err_code = 9, err_msg = "The current key does not support the custom" };
            }
            // Builds the hotkey description from the slot's stored item for the UI to show.
            var Info = GToolBase.Option.HotKeyOper.GetHotKey(base.DeviceData.parameter.button[key_id].item);
            return new JsonResult()
            {
                Tag = Info
            };
        }

        public override JsonResult HotKeySumbit(int key_id, string key_name, string hotKeys)
        {
            key_id = GetKey(key_id);
            if (key_id < 0)
            {
                return new JsonResult() { err_code = 9, err_msg = "The current key does not support the custom" };
            }
            // If the JSON does not deserialize, an empty HotKeyInfo is used instead, so SetHotKey
            // still receives an object.
            var Info = hotKeys.JsonDeserialize<HotKeyInfo>();
            if (Info == null)
            {
                Info = new HotKeyInfo();
            }
            base.DeviceData.parameter.button[key_id].item = GToolBase.Option.HotKeyOper.SetHotKey(Info);
            // The checksum must be recomputed after every change to item and before sending. The
            // length passed is the marshalled struct size minus 2 bytes.
            base.DeviceData.parameter.button[key_id].checksum = base.CalcChecksum(base.DeviceData.parameter.button[key_id], Marshal.SizeOf(base.DeviceData.parameter.button[key_id].GetType()) - 2);

            // Any positive err_code is returned as is. Otherwise the refreshed button list shows
            // the new assignment.
            var result = ParameterToDevice(base.DeviceData);
            if (result.err_code > 0)
            {
                return result;
            }
            return GetBottonList();
        }

        public override JsonResult KeyMacroSet(int key_id, string key_name, string child_menu, int smartKeyTime = 20)
        {
            key_id = GetKey(key_id);
            if (key_id < 0)
            {
                return new JsonResult() { err_code = 9, err_msg = "The current key does not support the custom" };
            }
            // MACRO and ENDISABLE are not written here, since macros are assigned through
            // MacroSumbit. For those two types the device is left unchanged and only the list is
            // returned.
            if (!child_menu.Parse<MacroType>().Belongs(MacroType.MACRO, MacroType.ENDISABLE))
            {
                // Every other type gets the default item that MacroRecordOper gives for it.
                base.DeviceData.parameter.button[key_id].item = MacroRecordOper.GetDefaultMacro(child_menu.Parse<MacroType>());
                base.DeviceData.parameter.button[key_id].checksum = base.CalcChecksum(base.DeviceData.parameter.button[key_id], Marshal.SizeOf(base.DeviceData.parameter.button[key_id].GetType()) - 2);

                var result = ParameterToDevice(base.DeviceData);
                if (result.err_code > 0)
                {
                    return result;
                }
            }
            return GetBottonList();
        }
        public override JsonResult MacroSumbit(int key_id, string key_name, string macro_name, string repeatType, int repeatCount = 1)
        {
            key_id = GetKey(key_id);
            if (key_id < 0)
            {
                return new JsonResult() { err_code = 9, err_msg = "The current key does not support the custom" };
            }
            // The macro is fetched by manufacturer name and macro name. A lookup error is returned
            // without touching the button slot.
            var json = global::GTool.Core.Option.MacroOper.GetMacro(GtoolBase.DevUSBEvent.Facturer_E.ENE.ToString(), macro_name);
            if (json.err_code == 0)
            {
                var macro = (MacroList)json.Tag;
                // MacroRecord builds the item with the chosen repeat settings. ToCloning converts
                // it to the TMain_ParameterItem type that the button slot holds.
                base.DeviceData.parameter.button[key_id].item = MacroRecordOper.MacroRecord(macro, repeatType.Parse<RepeatType>(), repeatCount).ToCloning<DraraNo.GTool.Main.KeyBoard.CMainDefine.TMain_ParameterItem>();
                base.DeviceData.parameter.button[key_id].checksum = base.CalcChecksum(base.DeviceData.parameter.button[key_id], Marshal.SizeOf(base.DeviceData.parameter.button[key_id].GetType()) - 2);

                json = ParameterToDevice(base.DeviceData);
                if (json.err_code > 0)
                {
                    return json;
                }
                return GetBottonList();
            }
            return json;
        }
        #endregion

        #region 游戏模式
        public override JsonResult GetGameMode()
        {
            List<GameModeInfo> lstGameMode = new List<GameModeInfo>();
            // Lists every GameMode value, with its checked state read back from the cached
            // configuration.
            foreach (var item in typeof(GameMode).GetDatas())
            {
                GameModeInfo info = new GameModeInfo();
                info.gameMode = item.Name.Parse<GameMode>();
                info.is_checked = GameChecked(info.gameMode);
                lstGameMode.Add(info);
            }
            return new JsonResult() { Tag = lstGameMode };
        }
        public override JsonResult SetGameMode(string gameMode, bool is_checked)
        {
            // A value that matches no case changes nothing but is still sent to the device below.
            switch (gameMode.Parse<GameMode>())
            {
                case GameMode.NOALTTAB:
                    base.DeviceData.parameterNvr.set.config.setEEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB(is_checked);
                    break;
                case GameMode.NOALTF4:
                    base.DeviceData.parameterNvr.set.config.setEEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4(is_checked);
                    break;
                case GameMode.NOWINKEY:
                    base.DeviceData.parameterNvr.set.config.set_bool_winLock(is_checked);
                    break;
                case GameMode.HAND:
                    base.DeviceData.parameterNvr.set.config.setEEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD(is_checked);
                    break;
                case GameMode.WINDOWSMODE:
                    // WINDOWSMODE and BMPMODE share one flag with opposite meaning. For example,
                    // SetGameMode("BMPMODE", true) clears bmpKeyboardMode, so GameChecked then
                    // reports BMPMODE as true and WINDOWSMODE as false.
                    base.DeviceData.parameterNvr.set.config.set_bool_bmpKeyboardMode(is_checked);
                    break;
                case GameMode.BMPMODE:
                    base.DeviceData.parameterNvr.set.config.set_bool_bmpKeyboardMode(!is_checked);
                    break;
            }

            JsonResult Result = ParameterToDevice(base.DeviceData);
            if (Result.err_code > 0)
            {
                return Result;
            }
            return GetGameMode();
        }
        /// <summary>
        /// Mirrors the setter's switch, including the inverted BMPMODE flag. Modes with no case
        /// report false.
        /// </summary>
        private bool GameChecked(GameMode gameMode)
        {
            switch (gameMode)
            {
                case GameMode.NOALTTAB:
                    return base.DeviceData.parameterNvr.set.config.getEEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB();
                case GameMode.NOALTF4:
                    return base.DeviceData.parameterNvr.set.config.getEEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4();
                case GameMode.NOWINKEY:
                    return base.DeviceData.parameterNvr.set.config.get_bool_winLock();
                case GameMode.HAND:
                    return base.DeviceData.parameterNvr.set.config.getEEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD();
                case GameMode.WINDOWSMODE:
                    return base.DeviceData.parameterNvr.set.config.get_bool_bmpKeyboardMode();
                case GameMode.BMPMODE:
                    return !base.DeviceData.parameterNvr.set.config.get_bool_bmpKeyboardMode();
                default:
                    return false;
            }
        }
        #endregion

        #region 灵敏度
        /// <summary>
        /// Builds the sensitivity view from SetupData and the cached report time. MaxSpeed is fixed
        /// at 31, and RateList offers every ReportRate value.
        /// </summary>
        public SensitiveInfo KMDSensitive
        {
            get
            {
                return new SensitiveInfo()
                {
                    DelayTime = SetupData.DelayTime,
                    Speed = SetupData.Speed.ToInt32(),
                    MaxSpeed = 31,
                    Rate = base.DeviceData.parameterNvr.set.config.get_reportTime().Parse<ReportRate>(),
                    RateList = typeof(ReportRate).GetDatas(),
                };
            }
        }
        /// <summary>
        /// 回报率改变
        /// </summary>
        public override JsonResult RateChanged(string reportRate)
        {
            var rate = reportRate.Parse<ReportRate>();
            // For an enum, GetHashCode gives a value compared here with the stored report-time
            // byte. The device is written only when the rate actually changes; otherwise the
            // current data is just returned.
            if (rate.GetHashCode() != base.DeviceData.parameterNvr.set.config.get_reportTime())
            {
                base.DeviceData.parameterNvr.set.config.set_reportTimeByte(rate.GetHashCode());
                var result = ParameterToDevice(base.DeviceData);
                if (result.err_code > 0)
                {
                    return result;
                }
            }
            return GetSensitiveData();
        }


        public override JsonResult GetSensitiveData()
        {
            return new JsonResult()
            {
                Tag = KMDSensitive
            };
        }
        #endregion

        #region 灯效

        /// <summary>
        /// Each per-effect field is read from the mode entry indexed by the current effect byte, so
        /// changing the effect changes every value shown.
        /// </summary>
        public override JsonResult GetLightData()
        {
            LightBaseInfo Info = new LightBaseInfo()
            {
                Effect = (int)base.DeviceData.parameterNvr.set.config.effect,
                Effect_Mode_List = GetEffectModeList(),
                ColorList = GetColorList(),
                Speed = LightSpeed,
                Brightness = Brightness(),
                StopTime = StopTime,
                Direction = base.DeviceData.parameterNvr.set.config.mode[(int)base.DeviceData.parameterNvr.set.config.effect].get_bool_direction(),
                LedEffect = LedEffect,
            };
            return new JsonResult()
            {
                err_code = Info.Brightness > 0 ? 1 : 0,
                Tag = Info
            };
        }
        /// <summary>
        /// Every effect starts with colour, speed and brightness controls shown. The switch adds
        /// stop-time, direction or stop-count controls, and it hides speed for the user-defined
        /// mode. Effects with no case keep only the three defaults.
        /// </summary>
        public List<EffectModeInfo> GetEffectModeList()
        {
            var lstEffectMode = new List<EffectModeInfo>();
            foreach (var item in typeof(CDevice10KMDInfo.KMD_EFFECT).GetDatas())
            {
                var effect = new EffectModeInfo()
                {
                    Text = item.Text,
                    Name = item.Name,
                    Value = item.Value,
                    TrackBarColorDisPlay = true,
                    SpeedDisPlay = true,
                    BrightnessDisPlay = true,
                };
                switch (effect.Name.Parse<CDevice10KMDInfo.KMD_EFFECT>())
                {
                    case CDevice10KMDInfo.KMD_EFFECT.LIGHT_EFFECT_FullLight:
                    case CDevice10KMDInfo.KMD_EFFECT.LIGHT_EFFECT_BreathCycle:
                    case CDevice10KMDInfo.KMD_EFFECT.ELedRgb_modeWaveColorW:
                        effect.StopTimeDisPlay = true;
                        break;
                    case CDevice10KMDInfo.KMD_EFFECT.ELedRgb_modeWaveColorVertical:
                    case CDevice10KMDInfo.KMD_EFFECT.ELedRgb_modeCircle:
                    case CDevice10KMDInfo.KMD_EFFECT.ELedRgb_modeWaveColor:
                    case CDevice10KMDInfo.KMD_EFFECT.ELedRgb_modeConcentricCircles:
                        effect.StopTimeDisPlay = true;
                        effect.DirectionDisPlay = true;
                        break;
                    case CDevice10KMDInfo.KMD_EFFECT.LIGHT_EFFECT_Blink:
                        effect.StopCountDisPlay = true;
                        break;
                    case CDevice10KMDInfo.KMD_EFFECT.ELedRgb_modeUserDefine:
                        effect.SpeedDisPlay = false;
                        effect.StopTimeDisPlay = true;
                        break;
                    default:
                        break;
                }
                lstEffectMode.Add(effect);
            }
            return lstEffectMode;
        }
        public override JsonResult EffectChanged(int effect)
        {
            // The effect is only written and sent when it differs from the stored one. Choosing a
            // preset effect also clears SetupData.customer.
            if (effect != base.DeviceData.parameterNvr.set.config.effect)
            {
                base.DeviceData.parameterNvr.set.config.set_effect(effect.ToByte());
                SetupData.customer = false;

                // Only err_code 9 stops the method here; any other code falls through to
                // GetLightData.
                var json = ParameterNvrToDeviceTemp();
                if (json.err_code == 9)
                {
                    return json;
                }
            }
            return GetLightData();
        }

        /// <summary>
        /// The stop time is the playTime of the current effect's mode entry, so each effect keeps
        /// its own value.
        /// </summary>
        private int StopTime
        {
            get
            {
                var effect = base.DeviceData.parameterNvr.set.config.effect;
                return base.DeviceData.parameterNvr.set.config.mode[effect].get_playTime();
            }
        }

        public override JsonResult StopTimeChanged(int iValue)
        {
            // The value is narrowed with ToUInt16 before storing, and nothing is sent when it
            // already matches.
            if (iValue != StopTime)
            {
                var effect = base.DeviceData.parameterNvr.set.config.effect;
                base.DeviceData.parameterNvr.set.config.mode[effect].set_playTime(iValue.ToUInt16());

                var json = ParameterNvrToDeviceTemp();
                if (json.err_code == 9)
                {
                    return json;
                }
            }
            return GetLightData();
        }

        /// <summary>
        /// Reads the brightness of the current effect's mode entry, so each effect keeps its own
        /// brightness.
        /// </summary>
        public override int Brightness()
        {
            var effect = base.DeviceData.parameterNvr.set.config.effect;
            return base.DeviceData.parameterNvr.set.config.mode[effect].get_brightness();
        }

        public override JsonResult BrightnessChanged(int iValue)
        {

            // Writes only when the value changes. The value is narrowed with ToByte, so it must
            // fit 0 to 255.
            if (iValue != Brightness())
            {
                var effect = base.DeviceData.parameterNvr.set.config.effect;
                base.DeviceData.parameterNvr.set.config.mode[effect].set_brightness(iValue.ToByte());

                var json = ParameterNvrToDeviceTemp();
                if (json.err_code == 9)
                {
                    return json;
                }
            }
            return GetLightData();
        }

        public override JsonResult DirectionChanged(bool wise)
        {
            // The direction flag also lives in the current effect's mode entry.
            if (wise != base.DeviceData.parameterNvr.set.config.mode[(int)base.DeviceData.parameterNvr.set.config.effect].get_bool_direction())
            {
                var effect = base.DeviceData.parameterNvr.set.config.effect;
                base.DeviceData.parameterNvr.set.config.mode[effect].set_bool_direction(wise);

                var json = ParameterNvrToDeviceTemp();
                if (json.err_code == 9)
                {
                    return json;
                }
            }
            return GetLightData();
        }
        /// <summary>
        /// The colorMode flag set on the current effect means COLORFULL; cleared means MONOCHROME.
        /// </summary>
        private LedEffect LedEffect
        {
            get
            {
                var effect = base.DeviceData.parameterNvr.set.config.effect;
                if (base.DeviceData.parameterNvr.set.config.mode[effect].get_bool_colorMode())
                {
                    return LedEffect.COLORFULL;
                }
                return LedEffect.MONOCHROME;
            }
        }
        public override JsonResult LedChanged(string effect)
        {
            LedEffect led = effect.Parse<LedEffect>();
            // Nothing is written when the parsed choice already matches the current colour mode.
            if (led != LedEffect)
            {
                var byteEffect = base.DeviceData.parameterNvr.set.config.effect;
                if (led == LedEffect.COLORFULL)
                {
                    base.DeviceData.parameterNvr.set.config.mode[byteEffect].set_bool_colorMode(true);
                }
                else
                {
                    base.DeviceData.parameterNvr.set.config.mode[byteEffect].set_bool_colorMode(false);
                }

                var json = ParameterNvrToDeviceTemp();
                if (json.err_code == 9)
                {
                    return json;
                }
            }
            return GetLightData();
        }

        /// <summary>
        /// Speed is read from the current effect's mode entry, so each effect keeps its own speed.
        /// </summary>
        private int LightSpeed
        {
            get
            {
                var effect = base.DeviceData.parameterNvr.set.config.effect;
                return base.DeviceData.parameterNvr.set.config.mode[effect].get_speed();
            }
        }
        public override JsonResult LightSpeedChanged(int iValue)
        {
            // Writes only when the value changes. The value is narrowed with ToByte, so it must
            // fit 0 to 255.
            if (iValue != LightSpeed)
            {
                var effect = base.DeviceData.parameterNvr.set.config.effect;
                base.DeviceData.parameterNvr.set.config.mode[effect].set_speed(iValue.ToByte());

                var json = ParameterNvrToDeviceTemp();
                if (json.err_code == 9)
                {
                    return json;
                }
            }
            return GetLightData();
        }

        /// <summary>
        /// Returns a single entry built from colorTab slots 0, 1 and 2 of the current effect, as
        /// red, green and blue.
        /// </summary>
        private List<ColorInfo> GetColorList()
        {
            var lstColor = new List<ColorInfo>();
            var effect = base.DeviceData.parameterNvr.set.config.effect;
            lstColor.Add(new ColorInfo()
            {
                R = base.DeviceData.parameterNvr.set.config.mode[effect].get_colorTab(0),
                G = base.DeviceData.parameterNvr.set.config.mode[effect].get_colorTab(1),
                B = base.DeviceData.parameterNvr.set.config.mode[effect].get_colorTab(2),
            });
            return lstColor;
        }
        public override JsonResult TrackBarColorChanged(List<ColorInfo> colors)
        {
            // Change is detected by comparing JSON text. Only colors[0] is used, so the list must
            // have at least one entry.
            if (colors.JsonSerialize() != GetColorList().JsonSerialize())
            {
                var effect = base.DeviceData.parameterNvr.set.config.effect;
                // Setting an explicit colour switches the current effect to monochrome, so
                // LedEffect then reports MONOCHROME.
                if (base.DeviceData.parameterNvr.set.config.mode[effect].get_bool_colorMode())
                {
                    base.DeviceData.parameterNvr.set.config.mode[effect].set_bool_colorMode(false);
                }
                base.DeviceData.parameterNvr.set.config.mode[effect].set_colorTab(0, (byte)colors[0].R);
                base.DeviceData.parameterNvr.set.config.mode[effect].set_colorTab(1, (byte)colors[0].G);
                base.DeviceData.parameterNvr.set.config.mode[effect].set_colorTab(2, (byte)colors[0].B);

                // SetupData.customer becomes true only when the current effect is the user-defined
                // mode.
                if (base.DeviceData.parameterNvr.set.config.effect == CDevice10KMDInfo.KMD_EFFECT.ELedRgb_modeUserDefine.GetHashCode())
                {
                    SetupData.customer = true;
                }
                else
                {
                    SetupData.customer = false;
                }

                var json = ParameterNvrToDeviceTemp();
                if (json.err_code == 9)
                {
                    return json;
                }
            }
            return GetLightData();
        }
        #endregion

        #region 按键排光

        public override JsonResult GetKeyColors()
        {
            return GetButtonColor();
        }

        public override JsonResult SetKeyColors(int key_id, string key_name, int r, int g, int b)
        {
            // The UI key id is mapped through the LED matrix report table. A stored 0 means the
            // key has no LED, and IsLedRgbIdxValValid turns the 1-based value into a segment and
            // row.
            var iKeyID = base.ledRgbMatrixTab_Report.reportBuff[key_id];
            int iSeg = 0;
            int i = 0;
            if (iKeyID != 0 && base.IsLedRgbIdxValValid((byte)(iKeyID - 1), ref iSeg, ref i))
            {

                // colorBmp holds three planes of ledRgbSegNum*8 bytes each, for red, green and
                // blue. For example, with 4 segments, iSeg 1 and row 2, index is 9 and iRow1Sum is
                // 32, so red is at 9, green at 41 and blue at 73.
                var iRow1Sum = base.usbVendorDeviceInfo_e.ledRgbSegNum * 8;
                var index = i * base.usbVendorDeviceInfo_e.ledRgbSegNum + iSeg;
                // Red is written before the bounds check. Green, blue and the checksum are written
                // only when the blue offset fits inside the array.
                base.DeviceData.parameterUserMode.mode.colorBmp[index] = r.ToByte();
                if (base.DeviceData.parameterUserMode.mode.colorBmp.Length > index + iRow1Sum * 2)
                {
                    base.DeviceData.parameterUserMode.mode.colorBmp[index + iRow1Sum] = g.ToByte();
                    base.DeviceData.parameterUserMode.mode.colorBmp[index + iRow1Sum * 2] = b.ToByte();
                    base.DeviceData.parameterUserMode.checksum = base.CalcChecksum(base.DeviceData.parameterUserMode.mode, (ushort)(Marshal.SizeOf(typeof(CDevice10KMDInfo.TMain_ParameterUserMode)) - 2));
                }
            }
            // The custom flag is set and the data is sent even when the key has no valid LED. On
            // success an empty JsonResult is returned.
            SetupData.customer = true;
            var json = ParameterNvrToDeviceTemp();
            if (json.err_code == 9)
            {
                return json;
            }
            return new JsonResult();
        }

        /// <summary>
        /// Reads the same three-plane layout that SetKeyColors writes. It gives black when the key
        /// has no LED or the blue offset is past the end of colorBmp.
        /// </summary>
        public Color GetUserKeyColor(int key_id)
        {
            var iKeyID = base.ledRgbMatrixTab_Report.reportBuff[key_id];

            int iSeg = 0;
            int i = 0;
            if (iKeyID != 0 && base.IsLedRgbIdxValValid((byte)(iKeyID - 1), ref iSeg, ref i))
            {
                var iRow1Sum = base.usbVendorDeviceInfo_e.ledRgbSegNum * 8;
                var index = i * base.usbVendorDeviceInfo_e.ledRgbSegNum + iSeg;

                if (base.DeviceData.parameterUserMode.mode.colorBmp.Length > index + iRow1Sum * 2)
                {
                    return Color.FromArgb(
                        base.DeviceData.parameterUserMode.mode.colorBmp[index],
                        base.DeviceData.parameterUserMode.mode.colorBmp[index + iRow1Sum],
                        base.DeviceData.parameterUserMode.mode.colorBmp[index + iRow1Sum * 2]
                        );
                }
                else
                {
                    return Color.FromArgb(0, 0, 0);
                }
            }
            else
            {
                return Color.FromArgb(0, 0, 0);
            }
        }

        /// <summary>
        /// The explicit IEqument members forward to the base class, so callers holding the
        /// interface reach the base implementations directly.
        /// </summary>
        GtoolBase.DevUSBEvent.Device_E IEqument.GetDevice()
        {
            return base.GetDevice();
        }

        object IEqument.ProfileData()
        {
            return base.ProfileData();
        }

        void IEqument.USBIni()
        {
            base.USBIni();
        }

        void IEqument.ParameterToDevice()
        {
            base.ParameterToDevice();
        }

        void IEqument.SethIDD_ATTRIBUTES_VersionNumber()
        {
            base.SethIDD_ATTRIBUTES_VersionNumber();
        }

        string IEqument.ProtileName()
        {
            return base.ProtileName();
        }

        int IEqument.GetCurDevInFile()
        {
            return base.GetCurDevInFile();
        }

        void IEqument.SoftProfileSave()
        {
            base.SoftProfileSave();
        }

        SoftProfileAssInfo IEqument.SoftProfileCancel()
        {
            return base.SoftProfileCancel();
        }

        JsonResult IEqument.GetProfileList()
        {
            return base.GetProfileList();
        }

        void IEqument.DiscoverFile(string file_name, string discover_name)
        {
            base.DiscoverFile(file_name, discover_name);
        }

        void IEqument.ProfileSave(bool reName)
        {
            base.ProfileSave(reName);
        }
        #endregion
    }
}
