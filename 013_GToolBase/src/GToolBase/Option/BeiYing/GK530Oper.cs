/*
 * Exposes GK530 keyboard settings to the UI layer as JsonResult replies: key assignments, macros,
 * hot keys, lighting, per-key colors, game-mode lock flags and sensitivity. Each setter edits the
 * in-memory DeviceData and writes it to the device's current file through the inherited
 * ParameterToDevice or ParameterNvrToDeviceTemp. On success it answers with a fresh read of the
 * same view, so the UI gets back the data it just sent. The lighting setters skip the write when
 * the value is unchanged. One instance per Device_E is cached and handed out by Equipment, and the
 * interface region forwards IEqument calls to the base class.
 */
using BeiYingUSBLib.Common;
using BeiYingUSBLib.Data;
using BeiYingUSBLib.Data.Entities;
using GtoolBase.DevUSBEvent;
using GtoolBase.GTool.Dev;
using GTool.Core;
using GTool.Core.Option;
using GToolBase.Entity;
using GToolBase.Entity.Common.Profile;
using GToolBase.Entity.JsionEntity;
using GToolBase.Option.Common.Extend;
using GToolBase.Option.Common.Profile;
using ILoggerLib;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenas.ClassLib;
using BeiYingUSBLib.Keyboard;
using GToolBase.Entity.Common.Light;

namespace GToolBase.Option.BeiYing
{
    /// <summary>
    /// All device writes made here go through the inherited ParameterToDevice, which is
    /// synchronized on the instance.
    /// </summary>
    public class GK530Oper : CDeviceGK530, IEqument, IHedSet, IDTS, IDisPlay
    {

        /// <summary>
        /// 设备实体列表
        /// </summary>
        private static Dictionary<Device_E, GK530Oper> _Equment { get; set; } = new Dictionary<Device_E, GK530Oper>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="device"></param>
        public GK530Oper(Device_E device) : base(device)
        {
        }

        /// <summary>
        /// Creates an instance on first use and caches it per device, so repeated calls share the
        /// same DeviceData and profile state.
        /// </summary>
        public static GK530Oper Equipment(Device_E device)
        {          
            if (!_Equment.ContainsKey(device)) _Equment.Add(device, new GK530Oper(device));
            return _Equment[device];
        }

        /// <summary>
        /// Returns the macro slot stored in the second byte pair of a matrix entry. Callers
        /// subtract one from it, so the value is one-based.
        /// </summary>
        public int GetMacroIndex(int buttonData)
        {
            return BeiYingDataConverter.GetSecondBytePair(buttonData);
        }

        public override JsonResult GetBottonList()
        {
            var list = new List<ButtonInfo>();
            // There is one entry per KeyboardButtonIndex member, and its value is used directly as
            // the matrix index.
            foreach (var s in EnumExtender.GetDatas(typeof(KeyboardButtonIndex)))
            {
                var info = new ButtonInfo
                {
                    key_id = s.Value,
                    key_name = s.Name
                };
                try
                {
                    var button = DeviceData.Matrix[GetMatrixIndex(info.key_id)];
                    info.child_menu = BeiYingDataConverter.GetMacroType(button);
                    string macroName;
                    // For a macro entry, the name stored for its slot is shown (the slot is
                    // one-based, hence the minus one). Other types show their enum name.
                    if (info.child_menu.Equals(MacroType.宏))
                    {
                        macroName = DeviceData.MacroNames[GetMacroIndex(button) - 1];
                    }
                    else {
                        macroName = Enum.GetName(info.child_menu.GetType(), info.child_menu);
                    }
                    // A key that still holds its GK530 default entry gets no name, so only
                    // reassigned keys carry one.
                    if (button == BeiYingUSBLib.Data.DeviceData.GK530DefaultMatrix[s.Value])
                    {
                        info.macro_name = null;
                    }
                    else
                    {
                        info.macro_name = macroName;
                    }
                    info.RepeatType = BeiYingDataConverter.GetRepeatType(button);
                    // The repeat count lives in the top byte: an entry of 0x05000000 gives 5.
                    info.RepeatCount = button >>24;
                }
                catch(Exception err)
                {
                    // A failure on one key is logged at debug level, and the key is still listed
                    // with whatever fields were set before the failure.
                    CILogger.Logger?.LogDebug(LOG_TAG, "GetBottonList " + err.Message);
                }
                list.Add(info);
            }
            var buttonlist = new ButtonListInfo()
            {
                ButtonList = list
            };
            return new JsonResult() { Tag = buttonlist };
        }

        public override JsonResult KeyMacroSet(int key_id, string key_name, string child_menu, int smartKeyTime = 20)
        {
            // Types for which Belongs with 默认 and DPI切换 is false are written as a plain button
            // code. The rest get error 9.
            var macroType = EnumExtender.Parse<MacroType>(child_menu);
            if(!EnumExtender.Belongs(macroType, MacroType.默认, MacroType.DPI切换))
            {
                DeviceData.Matrix[GetMatrixIndex(key_id)] = BeiYingDataConverter.GetButtonData(macroType);
                // This writes to the current file. DeviceData keeps the new matrix entry even if
                // the write reports an error.
                var jr = base.ParameterToDevice(DeviceData);
                if (jr.err_code > 0) return jr;
                return GetBottonList();
            }
            return new JsonResult() { err_code = 9,err_msg = "不是默认宏菜单"};
        }

        public bool TrySetMacro(string macro_name, out int macroIndex)
        {
            // Holds the zero-based macro slots still referenced by some key. The query is lazy, so
            // it runs again on each Contains call below.
            var indexs = DeviceData.Matrix.Where(i => BeiYingDataConverter.GetFirstBytePair(i) == (int)BeiYingButtonDataType.MACRO)
                .Select(i => BeiYingDataConverter.GetSecondBytePair(i) - 1);
            // First pass: a slot that already holds this name is reused. While scanning, the names
            // of slots that no key refers to are cleared so they can be taken. Scanning stops at a
            // match, so slots after it are not cleared when a name is reused.
            for (var i = 0; i < DeviceData.MacroNames.Length; i++)
            {
                if (DeviceData.MacroNames[i] == macro_name)
                {
                    macroIndex = i;
                    return true;
                }
                if (!indexs.Contains(i))
                {
                    DeviceData.MacroNames[i] = string.Empty;
                }
            }
            // Second pass takes the first empty slot. For example, with names [A, B, C] and only
            // slot 0 referenced, submitting D clears B and C in the first pass and picks slot 1
            // here.
            for (var i = 0; i < DeviceData.MacroNames.Length; i++)
            {
                if (string.IsNullOrEmpty(DeviceData.MacroNames[i]))
                {
                    DeviceData.MacroNames[i] = macro_name;
                    macroIndex = i;
                    return true;
                }
            }
            // Every slot is named and in use, so there is no room; MacroSumbit then reports the
            // macro list as full.
            macroIndex = -1;
            return false;
        }

        public override JsonResult MacroSumbit(int key_id, string key_name, string macro_name, string repeatType, int repeatCount = 1)
        {
            var mr = MacroOper.GetMacro(Facturer_E.北鹰.ToString(), macro_name);
            if (mr.err_code == 0)
            {
                var list = (MacroList)mr.Tag;
                var key_index = GetMatrixIndex(key_id);
                if (TrySetMacro(macro_name, out var marcoIndex))
                {
                    // Each macro slot owns a 512-byte region of the Macro buffer, so slot 2 starts
                    // at byte 1024.
                    BeiYingDataConverter.ConvertKeyboardMacroListToBytes(list).CopyTo(DeviceData.Macro, marcoIndex * 512);
                    // The key's entry now points at the slot, with the repeat mode and count
                    // packed into it.
                    DeviceData.Matrix[key_index] = BeiYingDataConverter.GenerateMacroButtonData(marcoIndex, repeatType, repeatCount);
                    mr = base.ParameterToDevice(DeviceData);
                    if (mr.err_code > 0) return mr;
                    return GetBottonList();
                }
                return new JsonResult() { err_code = 9, err_msg = "宏数量已满" };
            }
            return mr;
        }

        public override JsonResult GetHotKeyList(int key_id)
        {
            var key_index = GetMatrixIndex(key_id);
            var hotKeys = BeiYingDataConverter.GetHotKeyInfo(DeviceData.Matrix[key_index]);
            return new JsonResult() { Tag = hotKeys };
        }

        /// <summary>
        /// Key ids are used unchanged as matrix indexes, and every key lookup in this class goes
        /// through here.
        /// </summary>
        public int GetMatrixIndex(int key_id)
        {
            return key_id;
        }

        public override JsonResult HotKeySumbit(int key_id, string key_name, string hotKeys)
        {
            // A null deserialization result falls back to an empty HotKeyInfo.
            var hotKey = hotKeys.JsonDeserialize<HotKeyInfo>() ?? new HotKeyInfo();
            DeviceData.Matrix[GetMatrixIndex(key_id)] = BeiYingDataConverter.GetHotKeyButtonData(hotKey.WinKey, hotKey.HotKeyList);
            var jr = base.ParameterToDevice(DeviceData);
            if (jr.err_code > 0) return jr;
            return GetBottonList();
        }

        public LightBaseInfo LightData
        {
            get
            {
                // RGB true maps to 单色 and false to 炫彩. Direction is true only when Direct is 1, so
                // any other Direct value reads as false.
                var light = new LightBaseInfo
                {
                    EffectColors = BeiYingDataConverter.GetColors(DeviceData.LightInfo.Colors).ToList(),
                    Effect = DeviceData.LightInfo.LightMode,
                    Effect_Mode_List = GetEffectModeList(),
                    Speed = DeviceData.LightInfo.Speed,
                    Brightness = DeviceData.LightInfo.Brightness,
                    LedEffect = DeviceData.LightInfo.RGB ? LedEffect.单色 : LedEffect.炫彩,
                    LightType = SetupData.LightType,
                    ColorList = GetColorList(),
                    Direction = DeviceData.LightInfo.Direct == 1
                };
                return light;
            }
        }

        public override JsonResult GetLightData()
        {
            return new JsonResult() { Tag = LightData };
        }

        public List<EffectModeInfo> GetEffectModeList()
        {
            var list = new List<EffectModeInfo>();
            foreach (var called in EnumExtender.GetDatas(typeof(Keyboard_EFFECT)))
            {
                // Every display switch is on for every effect, so the UI shows all controls
                // whatever effect is chosen.
                var effectmode = new EffectModeInfo
                {
                    Text = called.Text,
                    Name = called.Name,
                    Value = called.Value,
                    MainLightDisPlay = true,
                    BrightnessDisPlay = true,
                    DirectionDisPlay = true,
                    SpeedDisPlay = true,
                    TrackBarColorDisPlay = true
                };
                list.Add(effectmode);
            }
            return list;
        }

        private List<ColorInfo> GetColorList()
        {
            var list = new List<ColorInfo>();
            // Colors are packed with red in the low byte: 0x00332211 gives R 0x11, G 0x22 and B
            // 0x33.
            for (int i = 0; i < DeviceData.LightInfo.Colors.Length; i++)
            {
                list.Add(new ColorInfo()
                {
                    R =(DeviceData.LightInfo.Colors[i] & 0xff).ToInt32(),
                    G =((DeviceData.LightInfo.Colors[i] & 0xff00) >> 8).ToInt32(),
                    B =((DeviceData.LightInfo.Colors[i] & 0xff0000) >> 16).ToInt32()
                });
            }
            return list;
        }

        public override JsonResult TrackBarColorChanged(List<ColorInfo> colors)
        {
            // Comparing the JSON forms skips the device write when the list matches the stored
            // colors.
            if (colors.JsonSerialize() != GetColorList().JsonSerialize())
            {
                for (int i = 0; i < DeviceData.LightInfo.Colors.Length; i++)
                {
                    // Missing entries reuse the first color: with one color and five slots, all
                    // five get it. Entries beyond the slot count are ignored.
                    var c = colors[0];
                    if (i < colors.Count)
                        c = colors[i];
                    DeviceData.LightInfo.Colors[i] = Utils.RGB(c.R, c.G, c.B);
                }
                var jr = ParameterNvrToDeviceTemp();
                if (jr.err_code > 0) return jr;
            }
            return GetLightData();
        }

        public override JsonResult LedChanged(string ledEffect)
        {
            var active = ledEffect.Parse<LedEffect>();
            var rgb = active == LedEffect.单色;
            if (rgb != DeviceData.LightInfo.RGB)
            {
                DeviceData.LightInfo.RGB = rgb;
                var jr = ParameterNvrToDeviceTemp();
                // Only error code 9, the code ParameterToDevice returns on failure, is passed
                // back. Otherwise the refreshed light data is returned. The speed, brightness,
                // direction, effect and key-color setters follow the same pattern.
                if (jr.err_code == 9)
                {
                    return jr;
                }
            }
            return GetLightData();
        }

        public override JsonResult LightSpeedChanged(int iValue)
        {
            if (iValue != DeviceData.LightInfo.Speed)
            {
                DeviceData.LightInfo.Speed = iValue;
                var jr = ParameterNvrToDeviceTemp();
                if (jr.err_code == 9)
                {
                    return jr;
                }
            }
            return GetLightData();
        }

        public override JsonResult BrightnessChanged(int iValue)
        {
            if (iValue != DeviceData.LightInfo.Brightness)
            {
                DeviceData.LightInfo.Brightness = iValue;
                var jr = ParameterNvrToDeviceTemp();
                if (jr.err_code == 9)
                {
                    return jr;
                }
            }
            return GetLightData();
        }

        public override JsonResult DirectionChanged(bool wise)
        {
            if ((DeviceData.LightInfo.Direct == 1) != wise)
            {
                // True is stored as 1 and false as 0, matching the Direct == 1 test in LightData.
                DeviceData.LightInfo.Direct = wise ? 1 : 0;
                var jr = ParameterNvrToDeviceTemp();
                if (jr.err_code == 9)
                {
                    return jr;
                }
            }
            return GetLightData();
        }

        public override JsonResult EffectChanged(int val)
        {
            if (val != DeviceData.LightInfo.LightMode)
            {
                DeviceData.LightInfo.LightMode = val;
                var jr = ParameterNvrToDeviceTemp();
                if (jr.err_code == 9)
                {
                    return jr;
                }
            }
            return GetLightData();
        }

        public int GetColorIndex(string KeyName)
        {
            try
            {
                // Enum.Parse also accepts numeric strings and throws on unknown names. Any failure
                // falls back to index 0.
                return (int)Enum.Parse(typeof(KeyboardCustomColorIndex), KeyName);
            }
            catch (Exception )
            {
            }
            return 0;
        }

        public override JsonResult SetKeyColors(int keyid, string key_name, int r, int g, int b)
        {
            // The name is validated up front, so the zero fallback in GetColorIndex is not reached
            // from here.
            if (!Enum.TryParse<KeyboardCustomColorIndex>(key_name, out _)) return new JsonResult() { err_code = 9, err_msg = "按键名称无效" };
            var index = GetColorIndex(key_name);
            // An index beyond the color tables is ignored, and the current light data is returned
            // without an error.
            if (index >= DeviceData.clrKeyR.Length) return GetLightData();
            var cr = DeviceData.clrKeyR[index];
            var cg = DeviceData.clrKeyG[index];
            var cb = DeviceData.clrKeyB[index];
            // The new components are stored through ToByte, and the write happens only when at
            // least one of them differs.
            if (cr != r || cg != g || cb != b)
            {
                DeviceData.clrKeyR[index] = r.ToByte();
                DeviceData.clrKeyG[index] = g.ToByte();
                DeviceData.clrKeyB[index] = b.ToByte();
                var jr = ParameterNvrToDeviceTemp();
                if (jr.err_code == 9)
                {
                    return jr;
                }
            }
            return GetLightData();
        }

        /// <summary>
        /// Speed is shown against a fixed maximum of 31, and the rate list holds the ReportRate
        /// values.
        /// </summary>
        public SensitiveInfo GK530Sensitive => new SensitiveInfo()
        {
            DelayTime = SetupData.DelayTime,
            Speed = SetupData.Speed.ToInt32(),
            MaxSpeed = 31,
            Rate = SetupData.Rate,
            RateList = EnumExtender.GetDatas(typeof(ReportRate)),
        };

        public override JsonResult GetSensitiveData()
        {
            return new JsonResult() { Tag = GK530Sensitive };
        }

        public override JsonResult GetGameMode()
        {
            var list = new List<GameModeInfo>();
            // Each lock flag is matched to the GameMode of the same name through GetEnumName. A
            // flag with the value zero would show as checked, because HasFlag with zero is true.
            foreach (var @enum in Enum.GetValues(typeof(KeyboardLockFlag)))
            {
                var gameMode = new GameModeInfo
                {
                    gameMode = BeiYingDataConverter.GetEnumName<Enum>((Enum)@enum).Parse<GameMode>()
                };
                var lockFlags = (KeyboardLockFlag)DeviceData.LightInfo.LockFlags;
                gameMode.is_checked = lockFlags.HasFlag((Enum)@enum);
                list.Add(gameMode);
            }
            return new JsonResult() { Tag = list };
        }

        public override JsonResult SetGameMode(string gameMode, bool is_checked)
        {
            var mode = gameMode.Parse<GameMode>();
            // If no flag matches the mode, FirstOrDefault yields the zero value, which leaves the
            // flags unchanged, although the data is still written.
            var lockButton = Enum.GetValues(typeof(KeyboardLockFlag)).Cast<KeyboardLockFlag>().FirstOrDefault(f => BeiYingDataConverter.GetEnumName(f).Parse<GameMode>() == mode);
            var lockFlags = (KeyboardLockFlag)DeviceData.LightInfo.LockFlags;
            if (lockFlags.HasFlag(lockButton) && !is_checked)
            {
                // Subtraction clears the bit only because HasFlag has confirmed it is set: 0b0110
                // minus 0b0100 gives 0b0010. Unchecking a flag that is not set leaves the flags as
                // they are.
                lockFlags -= lockButton;
            }
            else if (is_checked)
            {
                lockFlags |= lockButton;
            }
            DeviceData.LightInfo.LockFlags = (int)lockFlags;
            var jr = ParameterToDevice(DeviceData);
            if (jr.err_code > 0) return jr;
            return GetGameMode();
        }

        public override JsonResult GetKeyColors()
        {
            try
            {
                // Colors are read live from the device, not from DeviceData.
                var colors = _controller.GetButtonColors();
                var ls = new List<KeyLed>();
                foreach (var s in EnumExtender.GetDatas(typeof(KeyboardButtonColorIndex)))
                {
                    var idex = s.Value.ToInt32();
                    // Each color-index name must also be a KeyboardButtonIndex member, or
                    // Enum.Parse throws. That exception, or an index past the end of the color
                    // array, is reported in full as error 9.
                    var keyid = (int)Enum.Parse(typeof(KeyboardButtonIndex), s.Name);
                    ls.Add(new KeyLed()
                    {
                        KeyID = keyid,
                        Name = s.Name,
                        LedColor = colors[idex]
                    });
                }
                return new JsonResult() { Tag = ls};
            }
            catch (Exception err)
            {
                return new JsonResult() { err_code = 9, err_msg = err.ToString() };
            }
        }

        #region 接口实现

        /// <summary>
        /// These explicit implementations forward to the base class, so they are reachable only
        /// through an IEqument reference.
        /// </summary>
        Device_E IEqument.GetDevice()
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
