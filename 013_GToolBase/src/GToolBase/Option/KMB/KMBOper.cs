/*
 * KMBOper keeps one shared instance per Device_E and edits that device's in-memory DeviceData
 * image: the button macro table, the NVR config flags and per-effect light slots, and the
 * user-mode colour bitmap. Each setter maps the UI key id to a slot, changes the record,
 * recomputes a checksum where the record carries one, pushes the data to the device and then
 * returns the matching getter's refreshed view as a JsonResult. Button and game-mode writes go
 * through ParameterToDevice and stop on any err_code above zero. Light writes go through
 * ParameterNvrToDeviceTemp and stop only on err_code 9. Every light getter and setter indexes
 * mode[] by the current effect, so EffectChanged decides which slot the others read and write.
 */
using GTool.Core;
using GTool.Core.Option;
using GtoolBase.DevUSBEvent;
using GToolBase.Entity;
using GToolBase.Entity.Common;
using GToolBase.Entity.Common.Light;
using GToolBase.Entity.JsionEntity;
using GToolBase.Entity.KMB;
using GToolBase.Option.Common.Profile;
using GToolBase.Option.Maco;
using GtoolBase.GTool.Dev;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using DraraNo.GTool.Main.KeyBoard;
using Zenas.ClassLib;
using static GToolBase.Option.KMB.KMBOper;
namespace GToolBase.Option.KMB
{
    public partial class KMBOper : DraraNo.GTool.Dev.CDeviceKMB, IEqument, IHedSet, IDTS, IDisPlay
    {
        /// <summary>
        /// Lock object guarding _Equipment, so that the check-then-add in Equipment runs as one
        /// step.
        /// </summary>
        private static readonly Object obj = new Object();
        /// <summary>
        /// Static cache holding one KMBOper per Device_E, shared by every caller of Equipment for
        /// the life of the process.
        /// </summary>
        private static Dictionary<Device_E, KMBOper> _Equipment { set; get; } = new Dictionary<Device_E, KMBOper>();
        public KMBOper(Device_E device) : base(device)
        { }
        /// <summary>
        /// Creates the instance for a device on first request and returns the cached one
        /// afterwards, so two threads asking for the same device get the same object and the same
        /// DeviceData.
        /// </summary>
        public static KMBOper Equipment(Device_E device)
        {
            lock (obj)
            {
                if (!_Equipment.ContainsKey(device))
                {
                    _Equipment.Add(device, new KMBOper(device));
                }
                return _Equipment[device];
            }
        }

        #region 自定义按键设置保存按钮列表
        /// <summary>
        /// Reads the winLock flag straight from the NVR config in DeviceData; nothing is fetched
        /// from the device.
        /// </summary>
        public override bool GetWinLock()
        {
            return DeviceData.parameterNvr.set.config.winLock;
        }
        /// <summary>
        /// The LedRgb_apLedIdxTable enum doubles as the list of physical keys offered for
        /// customisation.
        /// </summary>
        public override List<EnumItem> GetButtonEnumItems()
        {
            return EnumExtender.GetDatas(typeof(CKMB_apLedIdxTable_c.LedRgb_apLedIdxTable));
        }
        /// <summary>
        /// Builds one ButtonInfo per key that GetKey maps to a button slot, and returns them in a
        /// ButtonListInfo as Tag. Any exception is logged and returned as err_code 9 with the
        /// exception text.
        /// </summary>
        public override JsonResult GetBottonList()
        {
            try
            {
                List<ButtonInfo> list = new List<ButtonInfo>();
                foreach (var EnumItem in EnumExtender.GetDatas(typeof(CKMB_apLedIdxTable_c.LedRgb_apLedIdxTable)))
                {
                    // A negative result means the key has no custom slot, so it is left out of the
                    // list instead of indexing button[-1].
                    var key = GetKey(EnumItem.Value);
                    if (key < 0)
                    {
                        continue;
                    }
                    var data = DeviceData.parameter.button[key];

                    var info = new ButtonInfo
                    {
                        key_id = EnumItem.Value
                    };

                    // 按键类型
                    if (data.item.data != null)
                    {
                        string macroFile = null;
                        // GetMacroType classifies the stored item and may output a macro file
                        // name. When the result is the default MacroType, that file name is
                        // resolved to the macro's display name without path or extension.
                        info.child_menu = MacroRecordOper.GetMacroType(data.item, out macroFile);
                        if (info.child_menu == default)
                        {
                            var macro = MacroOper.GetMacoName(Facturer_E.KMB, macroFile).JsonDeserialize<MacroList>();
                            info.macro_name = macro.macro_name.GetFileName().GetFileNameWithoutExtension();
                        }
                    }
                    else
                    {
                        // A button with no item payload is reported as MacroKeyMax instead of
                        // being parsed.
                        info.child_menu = MacroType.MacroKeyMax;
                    }

                    // 获取重复方式
                    {
                        int repeat = 0;
                        // Repeat type and count are decoded from the same item as the macro type.
                        info.RepeatType = MacroRecordOper.GetRepeat(data.item, out repeat);
                        info.RepeatCount = repeat;
                    }


                    // 按键名称
                    info.key_name = EnumExtender.Parse<CKMB_apLedIdxTable_c.LedRgb_apLedIdxTable>(info.key_id).ToString();

                    list.Add(info);
                }

                var data2 = new ButtonListInfo
                {
                    ButtonList = list,
                };
                return new JsonResult { Tag = data2 };
            }
            catch (Exception ex)
            {
                ConsoleExtend.WriteLine(ex.ToString());
                if (ILoggerLib.CILogger.Logger != null) { ILoggerLib.CILogger.Logger.LogError(GtoolBase.GTool.Dev.CUSBDevice.LOG_TAG, ex.ToString()); }
                // err_code 9 is the code the other methods here also use for failures.
                return new JsonResult { err_code = 9, err_msg = ex.ToString() };
            }
        }
        /// <summary>
        /// 根据hoskeyID获取ledkeyID
        /// </summary>
        /// <param name="key_id"></param>
        /// <returns></returns>
        private int GetKey(int key_id)
        {
            // The table stores slot numbers one-based, with 0 meaning the key cannot be
            // customised. For example, an entry of 5 gives slot 4 and an entry of 0 gives -1,
            // which every caller rejects. key_id must lie within reportBuff.
            return (keyboardMacroIdxTab_Report.reportBuff[key_id]) - 1;
        }
        /// <summary>
        /// 设置按键宏类型
        /// </summary>
        /// <param name="key_id"></param>
        /// <param name="key_name"></param>
        /// <param name="child_menu"></param>
        public override JsonResult KeyMacroSet(int key_id, string key_name, string child_menu, int smartKeyTime = 20)
        {
            // key_id is overwritten with the button slot index, so the key_id and key_name
            // parameters are not used after this point.
            key_id = GetKey(key_id);
            if (key_id < 0)
            {
                return new JsonResult { err_code = 9, err_msg = "The current key does not support the custom" };
            }
            MacroType children_menu = EnumExtender.Parse<MacroType>(child_menu);
            // When the parsed type matches default(MacroType) or MacroKeyGrvitiy, nothing is
            // written and only the refreshed button list is returned.
            if (EnumExtender.Belongs<MacroType>(children_menu, default(MacroType), MacroType.MacroKeyGrvitiy))
            { }
            else
            {
                // Replaces the whole item with the default macro for the chosen type.
                DeviceData.parameter.button[key_id].item = MacroRecordOper.GetDefaultMacro(children_menu);
                // The checksum covers the record except its last two bytes; a 66-byte record, for
                // example, is checked over 64 bytes. It has to be recomputed after the item
                // changes and before the push, or the stored value would no longer match the
                // record.
                DeviceData.parameter.button[key_id].checksum = CDeviceKMBInfo.CalcChecksum(DeviceData.parameter.button[key_id], Marshal.SizeOf(DeviceData.parameter.button[key_id].GetType()) - 2, Device);
                // Sends the whole DeviceData, not just this button; any err_code above zero is
                // passed back unchanged.
                var back = ParameterToDevice(DeviceData);
                if (back.err_code > 0)
                {
                    return back;
                }
            }
            return GetBottonList();
        }

        /// <summary>
        /// 三方录制宏绑定按键
        /// </summary>
        /// <param name="key_id"></param>
        /// <param name="key_name"></param>
        /// <param name="macro_name"></param>
        /// <param name="repeatType"></param>
        /// <param name="repeatCount"></param>
        /// <returns></returns>
        public override JsonResult MacroSumbit(int key_id, string key_name, string macro_name, string repeatType, int repeatCount = 1)
        {
            key_id = GetKey(key_id);
            if (key_id < 0)
            {
                return new JsonResult { err_code = 9, err_msg = "The current key does not support the custom" };
            }
            // Looks the macro up by manufacturer name and macro name. A lookup failure is returned
            // as is, and the device is left untouched.
            var ret = MacroOper.GetMacro(Facturer_E.KMB.ToString(), macro_name);
            if (ret.err_code == 0)
            {
                var macro = (MacroList)ret.Tag;
                // Encodes the macro together with the parsed repeat type and count into the
                // button's item.
                DeviceData.parameter.button[key_id].item = MacroRecordOper.MacroRecord(macro, Zenas.ClassLib.EnumExtender.Parse<RepeatType>(repeatType), repeatCount).ToCloning();
                DeviceData.parameter.button[key_id].checksum = CDeviceKMBInfo.CalcChecksum(DeviceData.parameter.button[key_id], Marshal.SizeOf(DeviceData.parameter.button[key_id].GetType()) - 2, Device);
                ret = ParameterToDevice(DeviceData);
                if (ret.err_code > 0)
                {
                    return ret;
                }
                return GetBottonList();
            }

            return ret;
        }

        /// <summary>
        /// 获取热键绑定按键
        /// </summary>
        /// <param name="key_id"></param>
        /// <returns></returns>
        public override JsonResult GetHotKeyList(int key_id)
        {
            key_id = GetKey(key_id);
            if (key_id < 0)
            {
                return new JsonResult { err_code = 9, err_msg = "The current key does not support the custom" };
            }
            // Read-only: the hot key is decoded from the stored item and no device traffic
            // happens.
            HotKeyInfo data = HotKeyOper.GetHotKey(DeviceData.parameter.button[key_id].item);
            return new JsonResult { Tag = data };
        }

        /// <summary>
        /// 设置热键绑定按键
        /// </summary>
        /// <param name="hotKeys"></param>
        /// <returns></returns>
        public override JsonResult HotKeySumbit(int key_id, string key_name, string hotKeys)
        {
            key_id = GetKey(key_id);
            if (key_id < 0)
            {
                return new JsonResult { err_code = 9, err_msg = "The current key does not support the custom" };
            }
            // If deserialization yields null, an empty HotKeyInfo is encoded in its place.
            var data = hotKeys.JsonDeserialize<HotKeyInfo>() ?? new HotKeyInfo();
            DeviceData.parameter.button[key_id].item = HotKeyOper.SetHotKey(data);
            DeviceData.parameter.button[key_id].checksum = CDeviceKMBInfo.CalcChecksum(DeviceData.parameter.button[key_id], Marshal.SizeOf(DeviceData.parameter.button[key_id].GetType()) - 2, Device);
            var ret = ParameterToDevice(DeviceData);
            if (ret.err_code > 0)
            {
                return ret;
            }
            return GetBottonList();
        }

        #endregion
        #region 驱动与系统模式设置
        /// <summary>
        /// Maps each GameMode to one NVR config flag. MOUSE is the negation of the KEYBOARD-mode
        /// bit, so those two always read opposite. Any other value reads false.
        /// </summary>
        private bool GameChecked(GameMode gameMode)
        {
            switch (gameMode)
            {
                case GameMode.ALT_TAB:
                    {
                        return DeviceData.parameterNvr.set.config.getEEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB();
                    }
                case GameMode.ALT_F4:
                    {
                        return DeviceData.parameterNvr.set.config.getEEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4();
                    }
                case GameMode.LOCK:
                    {
                        return DeviceData.parameterNvr.set.config.get_bool_winLock();
                    }
                case GameMode.EXCHANGE:
                    {
                        return DeviceData.parameterNvr.set.config.getEEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD();
                    }
                case GameMode.KEYBOARD:
                    {
                        return DeviceData.parameterNvr.set.config.get_bool_bmpKeyboardMode();
                    }
                case GameMode.MOUSE:
                    {
                        return !DeviceData.parameterNvr.set.config.get_bool_bmpKeyboardMode();
                    }
                default:
                    return false;
            }
        }
        public override JsonResult GetGameMode()
        {

            List<GameModeInfo> list = new List<GameModeInfo>();
            // Produces one entry per GameMode member, parsed back from its Name, with its checked
            // state read from the config.
            foreach (var EnumItem in EnumExtender.GetDatas(typeof(GameMode)))
            {
                var gameMode = new GameModeInfo { gameMode = EnumExtender.Parse<GameMode>(EnumItem.Name) };
                gameMode.is_checked = GameChecked(gameMode.gameMode);
                list.Add(gameMode);

            }
            return new JsonResult { Tag = list };
        }
        /// <summary>
        /// MOUSE writes the inverse of is_checked to the same bit as KEYBOARD, so checking MOUSE
        /// unchecks KEYBOARD and the other way round.
        /// </summary>
        public override JsonResult SetGameMode(string gameMode, bool is_checked)
        {
            var mode = EnumExtender.Parse<GameMode>(gameMode);
            switch (mode)
            {
                case GameMode.ALT_TAB:
                    {
                        DeviceData.parameterNvr.set.config.setEEPROM_WIN_LOCK_OPTION_DISABLE_ALT_TAB(is_checked);
                        break;
                    }
                case GameMode.ALT_F4:
                    {
                        DeviceData.parameterNvr.set.config.setEEPROM_WIN_LOCK_OPTION_DISABLE_ALT_F4(is_checked);
                        break;
                    }
                case GameMode.LOCK:
                    {
                        DeviceData.parameterNvr.set.config.set_bool_winLock(is_checked);
                        break;
                    }
                case GameMode.EXCHANGE:
                    {
                        DeviceData.parameterNvr.set.config.setEEPROM_WIN_LOCK_OPTION_EXCHANGE_DPAD(is_checked);
                        break;
                    }
                case GameMode.KEYBOARD:
                    {
                        DeviceData.parameterNvr.set.config.set_bool_bmpKeyboardMode(is_checked);
                        break;
                    }
                case GameMode.MOUSE:
                    {
                        DeviceData.parameterNvr.set.config.set_bool_bmpKeyboardMode(!is_checked);
                        break;
                    }
            }
            // The push happens even when the mode matched no case or the flag already had that
            // value.
            var back = ParameterToDevice(DeviceData);
            if (back.err_code > 0)
            {
                return back;
            }
            return GetGameMode();
        }
        #endregion
        #region 宏速设置
        public override JsonResult GetSensitiveData()
        {
            // DelayTime and Speed come from SetupData, while Rate comes from the device config.
            // MaxSpeed is fixed at 31 rather than read from the device.
            var data = new SensitiveInfo
            {
                DelayTime = EnumExtender.Parse<DelayTime>(SetupData.DelayTime.ToInt32()),
                Speed = SetupData.Speed.ToInt32(),
                MaxSpeed = 31,
                Rate = EnumExtender.Parse<ReportRate>(DeviceData.parameterNvr.set.config.get_reportTime()),
                RateList = EnumExtender.GetDatas(typeof(ReportRate))
            };
            return new JsonResult { Tag = data };
        }
        public override JsonResult RateChanged(string reportRate)
        {
            var reportTimeOfCtrl_report = EnumExtender.Parse<ReportRate>(reportRate);
            // For an int-backed enum, GetHashCode returns its numeric value, which is compared
            // with the stored report time. When they are equal, no write happens and the current
            // data is returned.
            if (reportTimeOfCtrl_report.GetHashCode() != DeviceData.parameterNvr.set.config.get_reportTime())
            {
                DeviceData.parameterNvr.set.config.set_reportTimeByte(reportTimeOfCtrl_report.GetHashCode());
                var back = ParameterToDevice(DeviceData);
                if (back.err_code > 0)
                {
                    return back;
                }
            }
            return GetSensitiveData();
        }
        #endregion
        #region 灯光设置
        /// <summary>
        /// Every effect starts with colour, speed and brightness controls shown. The switch then
        /// adds stop time, direction or stop count, or for the user-defined effect hides speed.
        /// </summary>
        public List<EffectModeInfo> GetEffectModeList()
        {
            var list = new List<EffectModeInfo>();
            foreach (var Effect in EnumExtender.GetDatas(typeof(CDeviceKMBInfo.KMB_EFFECT)))
            {
                var data = new EffectModeInfo
                {
                    Text = Effect.Text,
                    Name = Effect.Name,
                    Value = Effect.Value,
                    TrackBarColorDisPlay = true,
                    SpeedDisPlay = true,
                    BrightnessDisPlay = true

                };

                switch (EnumExtender.Parse<CDeviceKMBInfo.KMB_EFFECT>(data.Name))
                {
                    case CDeviceKMBInfo.KMB_EFFECT.LIGHT_EFFECT_FullLight:
                    case CDeviceKMBInfo.KMB_EFFECT.LIGHT_EFFECT_BreathCycle:
                    case CDeviceKMBInfo.KMB_EFFECT.ELedRgb_modeWaveColorW:
                        {
                            data.StopTimeDisPlay = true;
                            break;
                        }
                    case CDeviceKMBInfo.KMB_EFFECT.ELedRgb_modeWaveColorVertical:
                    case CDeviceKMBInfo.KMB_EFFECT.ELedRgb_modeCircle:
                    case CDeviceKMBInfo.KMB_EFFECT.ELedRgb_modeWaveColor:
                    case CDeviceKMBInfo.KMB_EFFECT.ELedRgb_modeConcentricCircles:
                        {
                            data.StopTimeDisPlay = true;
                            data.DirectionDisPlay = true;
                            break;
                        }
                    case CDeviceKMBInfo.KMB_EFFECT.LIGHT_EFFECT_Blink:
                        {
                            data.StopCountDisPlay = true;
                            break;
                        }
                    case CDeviceKMBInfo.KMB_EFFECT.ELedRgb_modeUserDefine:
                        {
                            data.SpeedDisPlay = false;
                            data.StopTimeDisPlay = true;
                            break;
                        }
                    default:
                        break;
                }

                list.Add(data);
            }
            return list;
        }
        /// <summary>
        /// Snapshot of the current effect's slot together with the effect list and the colour list,
        /// the shape every light setter returns.
        /// </summary>
        public override JsonResult GetLightData()
        {
            var data = new LightBaseInfo
            {
                Effect = DeviceData.parameterNvr.set.config.effect,
                Effect_Mode_List = GetEffectModeList(),
                ColorList = GetColorList(),
                Speed = LightSpeed,
                Brightness = Brightness(),
                StopTime = StopTime,
                Direction = Direction,
                LedEffect = LedEffect,
            };
            return new JsonResult { err_code = data.Brightness > 0 ? 1 : 0, Tag = data };
        }
        /// <summary>
        /// 灯光模式
        /// </summary>
        /// <param name="effect"></param>
        /// <returns></returns>
        public override JsonResult EffectChanged(int effect)
        {
            // Writes only when the effect actually changes and marks SetupData as not
            // customer-defined. Error codes other than 9 fall through to returning the light data.
            if (effect != DeviceData.parameterNvr.set.config.effect)
            {
                DeviceData.parameterNvr.set.config.set_effect(effect.ToByte());
                SetupData.customer = false;
                var back = ParameterNvrToDeviceTemp();
                if (back.err_code == 9)
                {
                    return back;
                }
            }
            return GetLightData();
        }
        /// <summary>
        /// 灯光色彩模式
        /// </summary>
        private LedEffect LedEffect
        {
            // The colorMode bit of the current effect's slot decides between colorful and single;
            // other effects' slots are not consulted.
            get
            {
                var effect = DeviceData.parameterNvr.set.config.effect;
                if (DeviceData.parameterNvr.set.config.mode[effect].get_bool_colorMode())
                {
                    return LedEffect.colorful;
                }
                else
                {
                    return LedEffect.single;
                }
            }
        }
        /// <summary>
        /// 灯光模式
        /// </summary>
        /// <param name="effect"></param>
        /// <returns></returns>
        public override JsonResult LedChanged(string effect)
        {
            // Only the current effect's slot is changed; each effect keeps its own colour mode.
            var status = EnumExtender.Parse<LedEffect>(effect);
            if (status != LedEffect)
            {
                var EFFECT = DeviceData.parameterNvr.set.config.effect;
                if (status == LedEffect.colorful)
                {
                    DeviceData.parameterNvr.set.config.mode[EFFECT].set_bool_colorMode(true);
                }
                else
                {
                    DeviceData.parameterNvr.set.config.mode[EFFECT].set_bool_colorMode(false);
                }

                var back = ParameterNvrToDeviceTemp();
                if (back.err_code == 9)
                {
                    return back;
                }
            }
            return GetLightData();
        }
        /// <summary>
        /// 获取灯光颜色
        /// </summary>
        /// <returns></returns>
        private List<ColorInfo> GetColorList()
        {
            // Always a one-element list, with R, G and B taken from entries 0, 1 and 2 of the
            // current effect's colorTab.
            var colors = new List<ColorInfo>();
            var effect = DeviceData.parameterNvr.set.config.effect;
            colors.Add(new ColorInfo()
            {
                R = DeviceData.parameterNvr.set.config.mode[effect].get_colorTab(0),
                G = DeviceData.parameterNvr.set.config.mode[effect].get_colorTab(1),
                B = DeviceData.parameterNvr.set.config.mode[effect].get_colorTab(2)
            });
            return colors;
        }
        /// <summary>
        /// 灯光颜色
        /// </summary>
        /// <param name="colors">单色值</param>
        /// <returns></returns>
        public override JsonResult TrackBarColorChanged(List<ColorInfo> colors)
        {
            // The lists are compared by their JSON text, so an identical colour causes no write.
            if (colors.JsonSerialize() != GetColorList().JsonSerialize())
            {
                var effect = DeviceData.parameterNvr.set.config.effect;
                if (DeviceData.parameterNvr.set.config.mode[effect].get_bool_colorMode())
                {
                    // Setting a single colour turns off colorful mode for this effect, so the
                    // chosen colour is what is shown.
                    DeviceData.parameterNvr.set.config.mode[effect].set_bool_colorMode(false);
                }
                {
                    // Only the first ColorInfo is used; its RGB bytes overwrite the start of
                    // colorTab.
                    Array.Copy(colors[0].RGB, DeviceData.parameterNvr.set.config.mode[effect].colorTab, colors[0].RGB.Length);
                }
                // The customer flag is set only when the active effect is the user-defined one.
                if (DeviceData.parameterNvr.set.config.effect == CDeviceKMBInfo.KMB_EFFECT.ELedRgb_modeUserDefine.GetHashCode())
                {
                    SetupData.customer = true;
                }
                else
                {
                    SetupData.customer = false;
                }
                var back = ParameterNvrToDeviceTemp();
                if (back.err_code == 9)
                {
                    return back;
                }
            }
            return GetLightData();
        }

        /// <summary>
        /// 获取按键颜色
        /// </summary>
        public override JsonResult GetKeyColors()
        {
            // Delegates to the inherited GetButtonColor.
            return GetButtonColor();
        }
        /// <summary>
        /// 设置按钮颜色
        /// </summary>
        /// <param name="key_id"></param>
        /// <param name="key_name"></param>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        public override JsonResult SetKeyColors(int key_id, string key_name, int r, int g, int b)
        {
            // ledRgbMatrixTab maps a key to a one-based LED index, with 0 meaning the key has no
            // LED. IsLedRgbIdxValValid turns the zero-based index into matrix x and y.
            byte ledRgbMatrix = ledRgbMatrixTab_Report.reportBuff[key_id];
            int iLed_x = 0, iLed_y = 0;
            if (ledRgbMatrix != 0
                && IsLedRgbIdxValValid((byte)(ledRgbMatrix - 1), ref iLed_x, ref iLed_y))
            {
                // colorBmp holds three planes, all red bytes, then green, then blue, each
                // segNum*comNum bytes long. For example, with segNum 21 and comNum 6 a plane is
                // 126 bytes, and LED x=3, y=2 sits at 45, 171 and 297.
                int iToSegLimit = usbVendorDeviceInfo_e.ledRgbSegNum * usbVendorDeviceInfo_e.ledRgbComNum;
                int iDiff = iLed_y * usbVendorDeviceInfo_e.ledRgbSegNum + iLed_x;

                DeviceData.parameterUserMode.mode.colorBmp[iDiff] = r.ToByte();
                DeviceData.parameterUserMode.mode.colorBmp[iDiff + iToSegLimit] = g.ToByte();
                DeviceData.parameterUserMode.mode.colorBmp[iDiff + (iToSegLimit * 2)] = b.ToByte();
                // After the three bytes change, the user-mode checksum is recomputed over
                // TMain_ParameterUserMode less its last two bytes.
                DeviceData.parameterUserMode.checksum = CDeviceKMBInfo.CalcChecksum(DeviceData.parameterUserMode.mode, (ushort)(Marshal.SizeOf(typeof(CDeviceKMBInfo.TMain_ParameterUserMode)) - 2), Device);
            }
            // The flag is set and the push runs even when the key had no valid LED and nothing was
            // changed. Success returns an empty JsonResult rather than refreshed colours.
            SetupData.customer = true;
            var back = ParameterNvrToDeviceTemp(); //根据解析器类型处理数据到设备
            if (back.err_code == 9)
            {
                return back;
            }
            return new JsonResult();
        }

        /// <summary>
        /// Reads back the colour written by SetKeyColors using the same plane layout. Keys without
        /// a valid LED report black.
        /// </summary>
        public Color GetUserKeyColor(int key_id)
        {
            byte ledRgbMatrix = ledRgbMatrixTab_Report.reportBuff[key_id];
            int iLed_x = 0, iLed_y = 0;
            if (ledRgbMatrix != 0
                && IsLedRgbIdxValValid((byte)(ledRgbMatrix - 1), ref iLed_x, ref iLed_y))
            {
                int iToSegLimit = usbVendorDeviceInfo_e.ledRgbSegNum * usbVendorDeviceInfo_e.ledRgbComNum;
                int iDiff = iLed_y * usbVendorDeviceInfo_e.ledRgbSegNum + iLed_x;

                return Color.FromArgb(DeviceData.parameterUserMode.mode.colorBmp[iDiff],
                DeviceData.parameterUserMode.mode.colorBmp[iDiff + iToSegLimit],
                DeviceData.parameterUserMode.mode.colorBmp[iDiff + (iToSegLimit * 2)]);

            }
            else
            {
                return Color.FromArgb(0, 0, 0);
            }
        }
        /// <summary>
        /// 灯光速度
        /// </summary>
        /// <returns></returns>
        private int LightSpeed
        {
            // Speed of the current effect's slot, so the value changes whenever the effect
            // changes.
            get
            {
                var effect = DeviceData.parameterNvr.set.config.effect;
                return DeviceData.parameterNvr.set.config.mode[effect].get_speed();
            }
        }
        /// <summary>
        ///灯光速度
        /// </summary>
        /// <param name="iValue"></param>
        public override JsonResult LightSpeedChanged(int iValue)
        {
            // Writes only on a change; iValue is converted to a byte before it is stored.
            if (iValue != LightSpeed)
            {
                var effect = DeviceData.parameterNvr.set.config.effect;
                DeviceData.parameterNvr.set.config.mode[effect].set_speed(iValue.ToByte());
                var back = ParameterNvrToDeviceTemp();
                if (back.err_code == 9)
                {
                    return back;
                }
            }
            return GetLightData();
        }
        /// <summary>
        /// 灯光亮度
        /// </summary>
        /// <returns></returns>
        public override int Brightness()
        {
            // Brightness is kept per effect, read from the current effect's slot.
            var effect = DeviceData.parameterNvr.set.config.effect;
            return DeviceData.parameterNvr.set.config.mode[effect].get_brightness();
        }
        /// <summary>
        ///灯光亮度
        /// </summary>
        /// <param name="iValue"></param>
        public override JsonResult BrightnessChanged(int iValue)
        {
            // Same compare, write and push pattern as the speed setter, applied to brightness.
            if (iValue != Brightness())
            {
                var effect = DeviceData.parameterNvr.set.config.effect;
                DeviceData.parameterNvr.set.config.mode[effect].set_brightness(iValue.ToByte());
                var back = ParameterNvrToDeviceTemp();
                if (back.err_code == 9)
                {
                    return back;
                }
            }
            return GetLightData();
        }
        /// <summary>
        /// 灯光时间
        /// </summary>
        /// <returns></returns>
        private int StopTime
        {
            get
            {
                var effect = DeviceData.parameterNvr.set.config.effect;
                // Play time is stored per effect; unlike speed and brightness, it is written as a
                // 16-bit value.
                return DeviceData.parameterNvr.set.config.mode[effect].get_playTime();
            }
        }
        /// <summary>
        /// 灯光时间
        /// </summary>
        /// <param name="iValue"></param>
        public override JsonResult StopTimeChanged(int iValue)
        {
            if (iValue != StopTime)
            {
                var effect = DeviceData.parameterNvr.set.config.effect;
                // ToUInt16 matches the 16-bit playTime field.
                DeviceData.parameterNvr.set.config.mode[effect].set_playTime(iValue.ToUInt16());
                var back = ParameterNvrToDeviceTemp();
                if (back.err_code == 9)
                {
                    return back;
                }
            }
            return GetLightData();
        }
        /// <summary>
        /// 灯光方向
        /// </summary>
        /// <returns></returns>
        private bool Direction
        {
            get
            {
                // The direction bit of the current effect's slot.
                return DeviceData.parameterNvr.set.config.mode[DeviceData.parameterNvr.set.config.effect].get_bool_direction();
            }
        }
        /// <summary>
        /// 灯光方向
        /// </summary>
        /// <param name="wise"></param>
        public override JsonResult DirectionChanged(bool wise)
        {
            // The new direction is stored in the current effect's slot only, and only when it
            // differs from the stored value.
            if (wise != Direction)
            {
                var effect = DeviceData.parameterNvr.set.config.effect;
                DeviceData.parameterNvr.set.config.mode[effect].set_bool_direction(wise);
                var back = ParameterNvrToDeviceTemp();
                if (back.err_code == 9)
                {
                    return back;
                }
            }
            return GetLightData();
        }
        #endregion
    }
}
