/*
 * Declares the full device contract the tool calls. Besides its own members, an implementer must
 * also satisfy IHedSet, IDTS and IDisPlay. Its members cover connection checks, hardware and
 * firmware queries, profile file management, button, macro, DPI and polling settings, lighting,
 * and Apply, Cancel and Reset. Most return a JsonResult, while a few return raw values or nothing.
 * Settings arrive mostly as strings or ints, so parsing and range checking are left to each
 * implementation.
 */
using GtoolBase.DevUSBEvent;
using GToolBase.Entity;
using GTool.Core;
using GToolBase.Entity.Common;
using GToolBase.Entity.Common.Profile;
using System.Collections.Generic;
using Zenas.ClassLib;

namespace GToolBase.Option.Common.Profile
{
    public interface IEqument : IHedSet, IDTS, IDisPlay
    {
        /* 外部调用驱动的方法声明 */

        /// <summary>
        /// 调试时候用的方法
        /// </summary>
        /// <returns></returns>
        JsonResult Test();

        JsonResult test(string a, int b, bool c, uint d);

        Device_E GetDevice();

        /// <summary>
        /// Returns object, so callers must cast the result to the implementation's own profile
        /// type.
        /// </summary>
        object ProfileData();

        bool ConnectionCkecked(string sUSBDeviceActivity);
        bool GetConnectionState();

        void USBIni();

        void EquipmentDataClear();

        void fnSyncLight(SyncDevFile syncfile);

        void ParameterToDevLightColor(SyncDevFile syncDevFile);


        void ParameterToDevice();

        HardwareInformationInfo HardwareInformation();
        void SethIDD_ATTRIBUTES_VersionNumber();
        int FWVersion();
        string ProtileName();

        int GetCurDevInFile();

        void SoftProfileSave();

        //软件未点击应用前获得硬件信息
        JsonResult GetHIDD_ATTRIBUTES();

        SoftProfileAssInfo SoftProfileCancel();
        JsonResult GetProfile();

        JsonResult GetModelList();
        JsonResult GetModelFile();
        JsonResult ModelFileChange(int modelFile);

        JsonResult GetProlist();
        JsonResult GetProfileList();
        JsonResult ProfileAdd(string file_name);

        void DiscoverFile(string file_name, string discover_name);

        JsonResult ProfileDel(string file_name);
        /// <summary>
        /// Returns void, unlike ProfileAdd, ProfileDel and the other profile calls, so the caller
        /// gets no result. The reName default of false follows the same call-site rule as
        /// KeyMacroSet's smartKeyTime.
        /// </summary>
        void ProfileSave(bool reName = false);
        JsonResult ProfileChange(string file_name);
        JsonResult ProfileUpdate(int index, string file_name);
        JsonResult ProfileRename(string old_name, string new_name);
        JsonResult ProfileImport(string file_name);
        JsonResult ProfileExport(string file_name, string export_name);

        JsonResult LightCancel(string device);
        JsonResult ProfileSuffix();

        /* HID设备的方法 */

        JsonResult GetSmartKeyTime();

        JsonResult GetBottonList();

        JsonResult LeftHandModeChange(string model);

        /// <summary>
        /// The default of 20 is compiled into callers that call through IEqument. An
        /// implementation's own default applies only when it is called through the class type, so
        /// changing the default here changes those callers' behaviour after they are recompiled.
        /// </summary>
        JsonResult KeyMacroSet(int key_id, string key_name, string child_menu, int smartKeyTime = 20);

        /// <summary>
        /// 提交宏设置
        /// </summary>
        /// <param name="key_id">按键id</param>
        JsonResult MacroSumbit(int key_id, string key_name, string macro_name, string repeatType, int repeatCount = 1);

        JsonResult GetHotKeyList(int key_id);

        JsonResult HotKeySumbit(int key_id, string key_name, string hotKeys);

        JsonResult GetGameMode();

        JsonResult SetGameMode(string gameMode, bool is_checked);

        JsonResult GetSensitiveData();

        /// <summary>
        /// The DPI level is named by a string here and in DPIEnabled, not by an enum, so a mistyped
        /// name still compiles.
        /// </summary>
        JsonResult DPIChange(string dPIType, int ivaule);

        JsonResult DPIEnabled(string dPIType, bool is_enabled);

        JsonResult PollingTypeChange(string pollingType);

        JsonResult DoubleClickChange(int iValue);

        JsonResult PointEnhanceChange(bool isChecked);

        JsonResult PointSpeedChange(int iValue);

        JsonResult ScrollOnePageChange(bool isChecked);

        JsonResult ScrollSpeedChanged(int iValue);

        JsonResult Calibration();

        JsonResult CheckReset();

        JsonResult DelayTimeChanged(string delayTime);

        JsonResult ReplySpeedChanged(int iValue);

        JsonResult RateChanged(string reportRate);

        JsonResult GetLightData();

        JsonResult SyncAdd(string device);

        JsonResult EffectChanged(int effect);

        JsonResult TrackBarColorChanged(List<ColorInfo> colors);

        JsonResult LightSpeedChanged(int iValue);

        JsonResult BrightnessChanged(int iValue);

        JsonResult StopTimeChanged(int iValue);

        JsonResult DirectionChanged(bool wise);

        JsonResult LedChanged(string ledEffect);

        JsonResult LightTypeChanged(string lightType);

        JsonResult GetDPIColor();

        JsonResult GetKeyColors();

        /// <summary>
        /// r, g and b are plain ints, so this contract sets no 0–255 bound; any limit is up to the
        /// implementation.
        /// </summary>
        JsonResult SetKeyColors(int key_id, string key_name, int r, int g, int b);

        void SysTickCountToDevice();

        JsonResult Cancel();

        JsonResult CancelAll();

        JsonResult Apply();

        JsonResult Reset();

        JsonResult UpdateFirmware(string filePath);
    }
}
