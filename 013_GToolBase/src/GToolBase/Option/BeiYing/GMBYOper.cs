/*
 * Drives one BeiYing mouse by editing its DeviceData and SetupData and then writing them to the
 * device. Instances come from the locked static Equipment registry, so every caller asking for the
 * same Device_E shares one object. Button, macro and hot-key edits rewrite a Matrix entry chosen
 * through GetMatrixIndex, write through ParameterToDevice and return the rebuilt button list.
 * Lighting edits go through ParameterNvrToDeviceTemp and return LightData. DPI and polling edits
 * write through ParameterToDevice and return GetSensitiveData.
 */
using GTool.Core;
using GTool.Core.Option;
using GtoolBase.DevUSBEvent;
using GtoolBase.GTool.Dev;
using GToolBase.Entity;
using GToolBase.Entity.BeiYing;
using GToolBase.Entity.JsionEntity;
using GToolBase.Option.Common.Profile;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenas.ClassLib;
using BeiYingUSBLib.Common;
using BeiYingUSBLib.Data;
using BeiYingUSBLib.Data.Entities;
using GToolBase.Entity.Common.Light;
using ILoggerLib;
using GToolBase.Entity.Common.Profile;

namespace GToolBase.Option.BeiYing
{
    public class GMBYOper : CDeviceGMBY, IEqument, IHedSet, IDTS, IDisPlay
    {
        /// <summary>
        /// Passes the equipment description from BeiYingConstraint to the base class. Calling this
        /// directly bypasses the Equipment cache and yields a separate instance.
        /// </summary>
        public GMBYOper(Device_E device) : base(device, BeiYingConstraint.GetEquipment(device))
        {
        }

        /// <summary>
        /// Guards every read and insert of _Equment, so concurrent first calls for one device
        /// create only one instance.
        /// </summary>
        private static readonly object obj = new object();

        /// <summary>
        /// Holds one operator per Device_E. Entries are added lazily and never removed.
        /// </summary>
        private static Dictionary<Device_E, GMBYOper> _Equment { get; set; } = new Dictionary<Device_E, GMBYOper>();

        /// <summary>
        /// Returns the cached operator, creating it on the first request while the lock is held.
        /// </summary>
        public static GMBYOper Equipment(Device_E device)
        {
            lock (obj)
            {
                if (!_Equment.ContainsKey(device))
                {
                    _Equment.Add(device, new GMBYOper(device));
                }
                return _Equment[device];
            }
        }
        /// <summary>
        /// Decodes a macro button entry to a zero-based slot. The second byte pair is stored one
        /// higher, so a stored 1 yields slot 0. An entry not typed MACRO throws.
        /// </summary>
        public int GetMacroIndex(int buttonData)
        {
            if (BeiYingDataConverter.GetFirstBytePair(buttonData) == (int)BeiYingButtonDataType.MACRO)
            {
                return BeiYingDataConverter.GetSecondBytePair(buttonData) - 1;
            }
            throw new Exception("buttonData is not Macro");
        }

        /// <summary>
        /// Builds one ButtonInfo per button that GetButtons reports, reading its Matrix entry
        /// through the key-to-index swap. The list is returned sorted by key_id.
        /// </summary>
        public override JsonResult GetBottonList()
        {
            List<ButtonInfo> buttonInfos = new List<ButtonInfo>();
            foreach (var item in GetButtons())
            {
                ButtonInfo buttonInfo = new ButtonInfo()
                { key_id=item.Value};
                // A decoding failure is only logged. The button is still added with whatever
                // fields were filled before the throw, so a bad entry does not drop its key from
                // the list.
                try
                {

                    var buttonData = DeviceData.Matrix[GetMatrixIndex(buttonInfo.key_id)];
                    if (BeiYingDataConverter.TryGetMacroType(buttonData, out MacroType buttonEvent))
                    {
                        buttonInfo.child_menu = buttonEvent;
                        // Default means a user macro, whose name is looked up by slot. Any other
                        // macro type is shown by its enum name.
                        if (buttonInfo.child_menu == MacroType.Default)
                        {
                            buttonInfo.macro_name = DeviceData.MacroNames[GetMacroIndex(buttonData)];
                        }
                        else
                        {
                            buttonInfo.macro_name= System.Enum.GetName(buttonInfo.child_menu.GetType(), buttonInfo.child_menu);
                        }
                    }
                   
                    buttonInfo.RepeatType = BeiYingDataConverter.GetRepeatType(buttonData);
                    // The top byte of the entry holds the repeat count, e.g. 0x03000000 shifted
                    // right by 24 gives 3.
                    buttonInfo.RepeatCount = buttonData >> 24;
                }
                catch (Exception e)
                {
                    CILogger.Logger?.LogDebug(CUSBDevice.LOG_TAG, "GetBottonList " + e.Message);
                }
                buttonInfos.Add(buttonInfo);

            }
            ButtonListInfo buttonListInfo = new ButtonListInfo() { ButtonList = buttonInfos.OrderBy(x => x.key_id).ToList() };
            return new JsonResult() { Tag = buttonListInfo };
        }

      
        /// <summary>
        /// Assigns a built-in macro type to a key. Default and WebCut are rejected with error 9;
        /// any other type is encoded straight into the key's Matrix entry.
        /// </summary>
        public override JsonResult KeyMacroSet(int key_id,string key_name, string child_menu, int smartKeyTime = 20)

        {
            MacroType macroType = child_menu.Parse<MacroType>();
            if (!macroType.Belongs(MacroType.Default, MacroType.WebCut))
            {
                DeviceData.Matrix[GetMatrixIndex(key_id)] = BeiYingDataConverter.GetButtonData(macroType);
                // Passes the whole DeviceData, not just the changed entry.
                var jsonresult = ParameterToDevice(DeviceData);
                if (jsonresult.err_code > 0)
                {
                    return jsonresult;
                }
                return GetBottonList();
            }
            return new JsonResult() { err_code = 9, err_msg = "不是默认宏菜单" };
        }

        /// <summary>
        /// Finds or reserves a MacroNames slot for macro_name. The first pass returns a slot
        /// already holding that name, blanking on the way the names of slots that no Matrix entry
        /// references. The second pass takes the first blank slot. E.g. with names [A, B, ""], only
        /// slot 0 referenced and name C, B is blanked and slot 1 is returned. It returns false and
        /// -1 when every slot is named and referenced.
        /// </summary>
        public bool TrySetMacro(string macro_name, out int macroIndex)
        {
            // This is a deferred query that re-reads Matrix on every Contains call; Matrix is not
            // changed inside either loop.
            var exsitMacroIndexs = DeviceData.Matrix.Where(b => BeiYingDataConverter.GetFirstBytePair(b) == (int)BeiYingButtonDataType.MACRO).Select(d => BeiYingDataConverter.GetSecondBytePair(d) - 1);
            for (var j = 0; j < DeviceData.MacroNames.Length; j++)
            {
                if (DeviceData.MacroNames[j] == macro_name)
                {
                    macroIndex = j;
                    return true;
                }
                // Blanking happens even when the call ends up failing, so unreferenced names are
                // dropped from memory either way. Slots after a matching name are left untouched.
                if (!exsitMacroIndexs.Contains(j))
                {
                    DeviceData.MacroNames[j] = string.Empty;
                }
            }

            for (var j = 0; j < DeviceData.MacroNames.Length; j++)
            {
                if (string.IsNullOrEmpty(DeviceData.MacroNames[j]))
                {
                    DeviceData.MacroNames[j] = macro_name;

                    macroIndex = j;
                    return true;
                }
            }
            macroIndex = -1;
            return false;
        }

        /// <summary>
        /// Loads the saved macro by manufacturer and name and reserves a slot for it. It then
        /// writes the macro bytes into the Macro buffer at that slot's offset and points the key at
        /// the slot before writing to the device.
        /// </summary>
        public override JsonResult MacroSumbit(int key_id, string key_name, string macro_name, string repeatType, int repeatCount = 1)
        {
            var macroResult = GTool.Core.Option.MacroOper.GetMacro(Facturer_E.BeiYing.ToString(), macro_name);
            if (macroResult.err_code == 0)
            {
                var macroList = (MacroList)macroResult.Tag;
                int iKeyIndex = GetMatrixIndex(key_id);
                if (TrySetMacro(macro_name, out int macroIndex))
                {
                    var byteMacro = BeiYingDataConverter.ConvertMacroListToBytes(macroList);
                    // Slots are GetMacroSize bytes apart, so slot 2 starts at byte 1024.
                    byteMacro.CopyTo(DeviceData.Macro, macroIndex * GetMacroSize());
                    // The single device write below carries both the macro bytes and the key
                    // binding.
                    DeviceData.Matrix[iKeyIndex] = BeiYingDataConverter.GenerateMacroButtonData(macroIndex, repeatType, repeatCount);
                    macroResult = ParameterToDevice(DeviceData);
                    if (macroResult.err_code > 0)
                    {
                        return macroResult;
                    }
                    return GetBottonList();
                }
                else
                {
                    // When no slot is free, the result is error 10 with the current button list.
                    return GetOutOfMacroSizeResult();
                }
            }
            // A failed macro lookup is returned as it is, with nothing changed.
            return macroResult;
        }

        /// <summary>
        /// The current button list is still attached as Tag alongside error code 10.
        /// </summary>
        public JsonResult GetOutOfMacroSizeResult()
        {
            var jsonResult = GetBottonList();
            jsonResult.err_code = 10;
            return jsonResult;
        }
        /// <summary>
        /// Gives the byte length of one macro slot in DeviceData.Macro; MacroSumbit uses it as the
        /// stride between slots.
        /// </summary>
        public int GetMacroSize()
        {
            return 512;
        }

        /// <summary>
        /// Decodes the key's Matrix entry into hot-key details without touching the device.
        /// </summary>
        public override JsonResult GetHotKeyList(int key_id)
        {
            var iButtonIndex = GetMatrixIndex(key_id);
            var hotKeyInfo = BeiYingDataConverter.GetHotKeyInfo(DeviceData.Matrix[iButtonIndex]);
            return new JsonResult() { Tag = hotKeyInfo };
        }

        /// <summary>
        /// Maps a key id to its Matrix position. Ids 3 and 4 swap places and every other id maps to
        /// itself, e.g. 3 gives 4, 4 gives 3 and 5 gives 5. Every read and write of a key's Matrix
        /// entry in this class goes through here.
        /// </summary>
        public int GetMatrixIndex(int key_id)
        {
            int iButtonIndex;
            switch (key_id)
            {
                case 3:
                    iButtonIndex = 4;
                    break;
                case 4:
                    iButtonIndex = 3;
                    break;
                default:
                    iButtonIndex = key_id;
                    break;
            }
            return iButtonIndex;
        }

        public override JsonResult HotKeySumbit(int key_id, string key_name, string hotKeys)
        {
            // A null deserialization result becomes an empty HotKeyInfo, so the key is encoded
            // with no hot keys.
            var hotKeyInfo = hotKeys.JsonDeserialize<HotKeyInfo>()?? new HotKeyInfo();
            DeviceData.Matrix[GetMatrixIndex(key_id)] = BeiYingDataConverter.GetHotKeyButtonData(hotKeyInfo.WinKey, hotKeyInfo.HotKeyList);
            var jsonresult = ParameterToDevice(DeviceData);
            if (jsonresult.err_code > 0)
            {
                return jsonresult;
            }
            return GetBottonList();
        }

        /// <summary>
        /// Builds a fresh snapshot from DeviceData.LightInfo on each read, so changes to the
        /// returned object do not reach DeviceData.
        /// </summary>
        public LightBaseInfo LightData
        {
            get
            {
                LightBaseInfo gMLightInfo = new LightBaseInfo();
                gMLightInfo.EffectColors = BeiYingDataConverter.GetColors(DeviceData.LightInfo.Colors).ToList();
                gMLightInfo.Effect = DeviceData.LightInfo.LightMode;
                gMLightInfo.Effect_Mode_List = GetEffectModeList();
                gMLightInfo.Speed = DeviceData.LightInfo.Speed;
                gMLightInfo.Brightness = DeviceData.LightInfo.Brightness;
                // A true RGB flag maps to Full, otherwise Single. Direct equal to 1 reads as
                // Direction true.
                gMLightInfo.LedEffect = DeviceData.LightInfo.RGB ? LedEffect.Full : LedEffect.Single;
                gMLightInfo.LightType = SetupData.LightType;
                gMLightInfo.ColorList = GetColorList();
                gMLightInfo.Direction = DeviceData.LightInfo.Direct == 1;
                return gMLightInfo;
            }
        }
        public override JsonResult GetLightData()
        {
            return new JsonResult() { Tag = LightData };
        }

        /// <summary>
        /// Lists every Mouse_EFFECT entry with all controls visible except direction. Direction is
        /// shown only for value 4, the one mode in which DirectionChanged applies a change.
        /// </summary>
        public List<GToolBase.Entity.Common.Light.EffectModeInfo> GetEffectModeList()

        {
            var effect_Modes = new List<GToolBase.Entity.Common.Light.EffectModeInfo>() {
               
            };
            foreach (var item in typeof(Mouse_EFFECT).GetDatas())
            {
                EffectModeInfo effectMode = new EffectModeInfo()
                {
                    Text = item.Text,
                    Name = item.Name,
                    Value = item.Value,
                    MainLightDisPlay = true,
                    BrightnessDisPlay = true,
                    DirectionDisPlay = item.Value.Equals(4),
                    SpeedDisPlay = true,
                    TrackBarColorDisPlay = true, };
                effect_Modes.Add(effectMode);
            }
            return effect_Modes;
        }

        /// <summary>
        /// Unpacks each stored color with red in the low byte, green next and blue third. E.g.
        /// 0x00336699 gives R 0x99, G 0x66 and B 0x33.
        /// </summary>
        private List<ColorInfo> GetColorList()
        {
            List<ColorInfo> colorInfos = new List<ColorInfo>();
            for (int i = 0; i < DeviceData.LightInfo.Colors.Length; i++)
            {
                colorInfos.Add(
                    new ColorInfo()
                    {
                        R = (int)(DeviceData.LightInfo.Colors[i] & 0xff),
                        G = (int)((DeviceData.LightInfo.Colors[i] & 0xff00) >> 8),
                        B = (int)((DeviceData.LightInfo.Colors[i] & 0xff0000) >> 16)

                    }
                    );

            }

            return colorInfos;
        }

        /// <summary>
        /// Writes only when the incoming list serializes differently from the current one, so
        /// resending the same colors triggers no device write.
        /// </summary>
        public override JsonResult TrackBarColorChanged(List<ColorInfo> colors)

        {
            if (colors.JsonSerialize()!= GetColorList().JsonSerialize())
            {
                for (int i = 0; i < DeviceData.LightInfo.Colors.Length; i++)
                {
                  // Slots beyond the supplied list reuse the first color, e.g. two colors for four
                  // slots give c0, c1, c0, c0.
                  var  colorinfo=i < colors.Count?colors[i]:colors[0];
                    DeviceData.LightInfo.Colors[i] = Utils.RGB(colorinfo.R, colorinfo.G, colorinfo.B);                  
                }
                // Unlike the DPI and button edits, lighting goes through ParameterNvrToDeviceTemp.
                JsonResult jsonresult = ParameterNvrToDeviceTemp();

                if (jsonresult.err_code > 0)
                {
                    return jsonresult;
                }
            }
            return GetLightData();
        }


        /// <summary>
        /// Sets the RGB flag from the LED effect name, writing only when it changes.
        /// </summary>
        public override JsonResult LedChanged(string ledEffect)
        {
           var Effect= ledEffect.Parse<LedEffect>();
            if (   (Effect ==LedEffect.Full) != DeviceData.LightInfo.RGB)
            {
                
                DeviceData.LightInfo.RGB = Effect == LedEffect.Full;
                JsonResult jsonresult = ParameterNvrToDeviceTemp();
                // Only error code 9 is returned here; any other result falls through to the
                // refreshed light data. The speed, brightness, direction and effect setters below
                // behave the same way.
                if (jsonresult.err_code == 9)
                {
                    return jsonresult;
                }
            }
            return GetLightData();
        }
        public override JsonResult LightSpeedChanged(int iValue)
        {
            if (iValue != DeviceData.LightInfo.Speed)
            {
               
                DeviceData.LightInfo.Speed = iValue;
                JsonResult jsonresult = ParameterNvrToDeviceTemp();
                if (jsonresult.err_code == 9)
                {
                    return jsonresult;
                }
            }
            return GetLightData();
        }
        public override JsonResult BrightnessChanged(int iValue)
        {
            if (iValue != DeviceData.LightInfo.Brightness)
            {
                DeviceData.LightInfo.Brightness = iValue;
                JsonResult jsonresult = ParameterNvrToDeviceTemp();
                if (jsonresult.err_code == 9)
                {
                    return jsonresult;
                }
            }

            return GetLightData();
        }

        public override JsonResult DirectionChanged(bool wise)
        {
            // Direction is applied only in mode 4. In any other mode the request is ignored and
            // the current data is returned.
            if (DeviceData.LightInfo.Direct == 1 != wise)
            {
                if (DeviceData.LightInfo.LightMode != 4)
                {
                    return GetLightData();
                }
                DeviceData.LightInfo.Direct = wise ? 1 : 0;
                JsonResult jsonresult = ParameterNvrToDeviceTemp();
                if (jsonresult.err_code == 9)
                {
                    return jsonresult;
                }
            }
            return GetLightData();
        }

        /// <summary>
        /// Changing the mode leaves Direct as it is.
        /// </summary>
        public override JsonResult EffectChanged(int val)
        {
            if (val != DeviceData.LightInfo.LightMode)
            {
                DeviceData.LightInfo.LightMode = val;
                JsonResult jsonresult = ParameterNvrToDeviceTemp();
                if (jsonresult.err_code == 9)
                {
                    return jsonresult;
                }
            }
            return GetLightData();
        }

        /// <summary>
        /// Builds one entry per DPIType, using each item's Value as the index into DPIs and
        /// DPIColors. Only the current stage is checked and enabled. Limits are 200 to 16000 in
        /// steps of 50, with a maximum of 6200 for GM_AIR1X_WhiteRed.
        /// </summary>
        private List<DPIInfo> GetDPIList()
        {
            List<DPIInfo> DPIList = new List<DPIInfo>();
            foreach (var item in typeof(DPIType).GetDatas())
            {
                DPIInfo dPIInfo = new DPIInfo()
                {
                    DPIType = item.Name.Parse<DPIType>(),
                    DpiValue = DeviceData.DPIInfo.DPIs[item.Value],
                    MaxDpiValue = Device == Device_E.GM_AIR1X_WhiteRed ? 6200 : 16000,
                    MinDpiValue = 200,
                    DpiStep =50,
                    isChecked = DeviceData.DPIInfo.CurDPI == item.Value,
                    isEnable = DeviceData.DPIInfo.CurDPI == item.Value,
                    DpiColor=new ColorInfo( Utils.ConvertToColor(DeviceData.DPIInfo.DPIColors[item.Value]),LightType.Static)
                    
                };                
                // DPI450 entries are reported as DPI400.
                if (dPIInfo.DPIType == DPIType.DPI450)
                {
                    dPIInfo.DPIType = DPIType.DPI400;
                }
                DPIList.Add(dPIInfo);
            }

            return DPIList;
        }
        /// <summary>
        /// Maps the stored UsbRate to a PollingType, and an unlisted value is logged and read as
        /// R500. GetPollingTypeValue is the inverse for the four listed types.
        /// </summary>
        private PollingType GetPollingType(int nRate)
        {
           switch(nRate)
            {
                case 293: return PollingType.R8000;
                case 592:return PollingType.R1000;
                case 1280: return PollingType.R500;
                case 4096: return PollingType.R125;
                
                default:
                    CILogger.Logger.LogError(CUSBDevice.LOG_TAG," GetPollingType nRate Error");
                    return PollingType.R500;
            }
        }
        /// <summary>
        /// Unlike the reverse mapping, an unlisted type throws instead of falling back.
        /// </summary>
        private int GetPollingTypeValue(PollingType ollingType)
        {
            switch (ollingType)
            {
                case PollingType.R1000: return 592;
                case PollingType.R500: return 1280;
                case PollingType.R125: return 4096;
                case PollingType.R8000: return 293;

                default:
                    throw new Exception("nRate Error");
            }
        }
        /// <summary>
        /// Combines the DPI stages and the polling rate with the SetupData pointer, scroll and
        /// double-click settings, adding fixed minimum and maximum bounds.
        /// </summary>
        public override JsonResult GetSensitiveData()
        {

            SensitiveInfo sensitives = new SensitiveInfo()
            {    DPIList = GetDPIList(),
                PollingType = GetPollingType(DeviceData.DPIInfo.UsbRate),         
                DoubleClick = SetupData.DoubleClick,
                MaxDoubleClick = 900,
                MinDoubleClick = 200,
                PointEnhance = SetupData.PointEnhance,
                PointSpeed = SetupData.PointSpeed,
                MaxPointSpeed = 20,
                MinPointSpeed = 1,
                ScrollOnePage = SetupData.ScrollOnePage,
                ScrollSpeed = SetupData.ScrollSpeed,
                MaxScrollSpeed = 10,
                MinScrollSpeed = 0
            };
           
            return new JsonResult() { Tag = sensitives };
        }
        /// <summary>
        /// Selects a DPI stage and sets its value. The list position found here indexes DPIs and
        /// becomes CurDPI. It matches GetDPIList's indexing only while GetDatas yields the values
        /// 0, 1, 2 and so on in order.
        /// </summary>
        public override JsonResult DPIChange(string dPIType, int ivaule)
        {
            var DPI = dPIType.Parse<DPIType>();
            var dpiList = GetDPIList();
            var index = dpiList.FindIndex(x => x.DPIType == DPI);
            JsonResult jsonresult = new JsonResult();


            // The value is written only if it differs, but CurDPI is always set and the device
            // always written. Picking a stage whose value is unchanged therefore still switches to
            // that stage.
            if (ivaule != dpiList[index].DpiValue)
            {               
                DeviceData.DPIInfo.DPIs[index] = ivaule;
            }

            DeviceData.DPIInfo.CurDPI = index;
            jsonresult = ParameterToDevice(DeviceData);
            if (jsonresult.err_code > 0)
            {
                return jsonresult;
            }

            return GetSensitiveData();

        }

        /// <summary>
        /// Returns the color of the currently selected DPI stage.
        /// </summary>
        public override JsonResult GetDPIColor()
        {
            var index = DeviceData.DPIInfo.CurDPI;
                                      
            return new JsonResult() { Tag = new ColorInfo(Utils.ConvertToColor(DeviceData.DPIInfo.DPIColors[index]), LightType.Static) };
            
        }

        /// <summary>
        /// Packs the given RGB into the chosen stage's color slot, locating the stage the same way
        /// DPIChange does.
        /// </summary>
        public override JsonResult DPIColor(string dPIType, int r, int g, int b)
        {
            DPIType DPI = dPIType.Parse<DPIType>();
            var index = GetDPIList().FindIndex(x => x.DPIType == DPI);          
            DeviceData.DPIInfo.DPIColors[index] = BeiYingUSBLib.Common.Utils.RGB(r,g,b);
            JsonResult jsonResult = ParameterToDevice(DeviceData);
            if (jsonResult.err_code > 0)
            {
                return jsonResult;
            }
            return GetSensitiveData();
        }

        /// <summary>
        /// Writes only on a real change, updating both UsbRate in DeviceData and
        /// SetupData.PollingType so the two match.
        /// </summary>
        public override JsonResult PollingTypeChange(string pollingType)
        {
            PollingType Polling = pollingType.Parse<PollingType>();
            if (Polling != GetPollingType(DeviceData.DPIInfo.UsbRate))
            {
                 // An unlisted PollingType throws here before anything is changed.
                 DeviceData.DPIInfo.UsbRate  = GetPollingTypeValue(Polling);
                 SetupData.PollingType = Polling;
                JsonResult jsonResult = ParameterToDevice(DeviceData);
                if (jsonResult.err_code > 0)
                {
                    return jsonResult;
                }
            }
            return GetSensitiveData();
        }

       

        #region  IEqument 
        /// <summary>
        /// These explicit IEqument members forward to the base class methods of the same names with
        /// no added logic.
        /// </summary>
        Device_E IEqument.GetDevice()
        {
            return GetDevice();
        }

        object IEqument.ProfileData()
        {
            return ProfileData();
        }

        void IEqument.USBIni()
        {
            USBIni();
        }

        void IEqument.ParameterToDevice()
        {
            ParameterToDevice();
        }

        void IEqument.SethIDD_ATTRIBUTES_VersionNumber()
        {
            SethIDD_ATTRIBUTES_VersionNumber();
        }

        string IEqument.ProtileName()
        {
            return ProtileName();
        }

        int IEqument.GetCurDevInFile()
        {
            return GetCurDevInFile();
        }
        void IEqument.SoftProfileSave()
        {
            SoftProfileSave();
        }
        SoftProfileAssInfo IEqument.SoftProfileCancel()
        {
            return SoftProfileCancel();
        }
        JsonResult IEqument.GetProfileList()
        {
            return GetProfileList();
        }
        void IEqument.DiscoverFile(string file_name, string discover_name)
        {
            DiscoverFile(file_name, discover_name);
        }
        void IEqument.ProfileSave(bool reName)
        {
            ProfileSave(reName);
        }
        #endregion


    }
}
