/*
 * Wraps the native SDK behind one static entry point. SDKInit starts the library and registers a
 * notification callback that ignores every notification; DeviceInit then reads devices and, if a
 * render device exists, builds the property lists. Properties are created from enum types, and
 * each member goes to the render list, the capture list or both, by its declared support. Base
 * properties come first because their GetSupportFeature values fill the jack feature masks that
 * decide which extra DSP properties get created. The virtual surround methods read and write
 * single features through one named property on the render device.
 */
using ObmeFen.PropertiesData;
using System;
using System.Collections.Generic;


namespace ObmeFen
{
    /// <summary>
    /// 
    /// 封装SDK接口，便于统一调度SDK（隐藏器具体接口及属性的区别）
    /// 
    /// </summary>

    public static class ObmeFenHelper
    {
        /// <summary>
        /// Name of the SDK property that every virtual surround get and set goes through on the
        /// render device.
        /// </summary>
        private const string VirtualSurroundEffect = "VirtualSurroundEffectControl";
        /// <summary>
        /// 声卡SDK初始化
        /// </summary>
        /// <returns></returns>
        public static bool SDKInit()
        {
            // Any exception from initialization or callback registration is caught and reported as
            // false.
            try
            {
                SDKExtend.ResultHandle(DllWrapper.ConfLibInit());
                // Registration runs only after ConfLibInit has passed through ResultHandle without
                // throwing.
                SDKExtend.RegisterCallbackFunction(lPCNotify);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 属性初始化，用于创建当前支持的属性对象
        /// </summary>
        public static bool DeviceInit()
        {
            // With zero render devices nothing is created and the result is false; capture devices
            // are not counted here.
            SDKExtend.DeviceInit();
            if (SDKExtend.RenderDevCount == 0)
                return false;
            AllPropertyInit();
            return true;
        }

        private static void AllPropertyInit()
        {
            //属性创建
            CreateProperties();

            //属性初始化（加载配置表信息并记录默认属性）
            PropertyExtend.PropertiesInit(RenderProperties, isControlProperty: false);
            // PropertiesInit runs only after both base and extra properties exist, so it covers
            // every created property in each list.
            PropertyExtend.PropertiesInit(CaptureProperties, isControlProperty: false);
        }


        #region Property

        /// <summary>
        /// Ignores every notification; it lives in a static readonly field so the delegate handed
        /// to native code stays alive for the life of the process.
        /// </summary>
        private static readonly LPCNotifyRoutine lPCNotify = delegate (int _, int _, int _, uint _)
        {
            return;
        };
        /// <summary>
        /// Filled by _CreateProperties; each entry is bound to DeviceType.Render, and its capture
        /// twin, if any, goes to CaptureProperties.
        /// </summary>
        private static readonly List<Property> RenderProperties = new();
        private static readonly List<Property> CaptureProperties = new();

        /// <summary>
        /// 创建属性列表及其相关联的扩展属性
        /// </summary>
        private static void CreateProperties()
        {
            // Order matters: base creation sets the render feature masks that
            // CreateExtraProperties reads to choose the DSP properties.
            CreateBaseProperties();
            CreateExtraProperties();
        }

        /// <summary>
        /// 创建基础属性（即100%支持的属性）
        /// </summary>
        private static void CreateBaseProperties()
        {
            _CreateProperties<DeviceMangementProperty>();
            _CreateProperties<VolumeControlProperty>();
            _CreateProperties<MonitorVolumeControlProperty>();
            _CreateProperties<DeviceFormatProperty>();
            _CreateProperties<NoiseReductionProperty>();
            _CreateProperties<SystemInformationProperty>();
            _CreateProperties<VirtualSurroundEffectProperty>();
            // Each device type's GetSupportFeature string, when that property exists, initializes
            // the matching jack device info; if the property is absent, the null-conditional
            // passes null instead.
            SDKExtend.GlobalDeviceInfoInit(SDKExtend.JackDevRender,
                GetRenderProperty(DeviceMangementProperty.GetSupportFeature)?.GetStringValue());

            SDKExtend.GlobalDeviceInfoInit(SDKExtend.JackDevCapture,
                GetCaptureProperty(DeviceMangementProperty.GetSupportFeature)?.GetStringValue());
        }


        /// <summary>
        /// 创建扩展属性列表
        /// </summary>
        private static void CreateExtraProperties()
        {
            // Only the render device's DSP mask decides which extra property sets are created;
            // _CreateProperties still routes each member to render or capture by its own support.
            var extraDsp = (CMediaDSP0)SDKExtend.JackDevRender.m_dwCMediaDSP0;
            foreach (Enum item in Enum.GetValues(typeof(CMediaDSP0)))
            {
                // Example: a mask with the MagicVoice and VirtualBass bits set creates those two
                // property sets and skips VoiceClarity.
                if (extraDsp.HasFlag(item))
                    _CreateExtraProperties(item);
            }
        }
        /// <summary>
        /// 
        /// MagicVoice，VoiceClarity，VirtualBass
        /// 
        ///     - 均需扩展属性对象
        /// </summary>
        /// <param name="e">表征扩展属性</param>
        private static void _CreateExtraProperties(Enum e)
        {
            // Values of other enum types, and CMediaDSP0 flags without a property set here, are
            // ignored.
            if (e is CMediaDSP0 cMediaDSP0)
            {
                switch (cMediaDSP0)
                {
                    case CMediaDSP0.MagicVoice:
                        _CreateProperties<MagicVoiceProperty>();
                        break;
                    case CMediaDSP0.VoiceClarity:
                        _CreateProperties<VoiceClarityProperty>();
                        break;
                    case CMediaDSP0.VirtualBass:
                        _CreateProperties<VirtualBassProperty>();
                        break;
                    default : return;
                }
            }
        }

        /// <summary>
        /// 创建属性对象并将其记录属性列表
        /// 
        /// 注：T是有属性所构成的一个枚举
        /// </summary>
        private static void _CreateProperties<T>() where T : struct
        {
            // Each member of T becomes one property; Enum.GetValues throws ArgumentException if T
            // is not an enum.
            foreach (Enum item in Enum.GetValues(typeof(T)))
            {
                // A member whose support is not Capture, Render or CaptureAndRender is added to
                // neither list; CaptureAndRender builds two separate Property objects, one for
                // each device type.
                switch (item.GetPropertySupport())
                {
                    case PropertySupport.Capture:
                        CaptureProperties.Add(new Property(item.GetPropertyInfo(), DeviceType.Capture).ControlPropertyInit());
                        break;

                    case PropertySupport.Render:
                        RenderProperties.Add(new Property(item.GetPropertyInfo(), DeviceType.Render).ControlPropertyInit());
                        break;

                    case PropertySupport.CaptureAndRender:
                        RenderProperties.Add(new Property(item.GetPropertyInfo(), DeviceType.Render).ControlPropertyInit());
                        CaptureProperties.Add(new Property(item.GetPropertyInfo(), DeviceType.Capture).ControlPropertyInit());
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilt on each access; it leaves out properties whose info reports
        /// PropertySupport.None.
        /// </summary>
        public static List<Property> RenderSupportProperties => RenderProperties.FindAll(p => !p.PropertyInfo.PropertySupport.Equals(PropertySupport.None));

        public static Property GetRenderProperty(Enum e)
        {
            // Searches every render property, unsupported ones included, by PropertyId equality,
            // and returns null when nothing matches.
            return RenderProperties.Find(p => p.PropertyInfo.PropertyId.Equals(e));
        }

        /// <summary>
        /// [isReadDevice]
        /// 
        ///     - true:从设备中读取；
        ///     - false:初始化时设定的FeatureString(默认)
        /// </summary>
        /// <param name="isReadDevice"></param>
        /// <returns></returns>
        public static IEnumerable<Enum> GetRenderSupportFeature(bool isReadDevice = false)
        {
            // With isReadDevice set, the feature string is read again from the device and the
            // render masks are rebuilt before filtering. Being an iterator, none of this runs
            // until enumeration starts.
            if (isReadDevice)
                SDKExtend.GlobalDeviceInfoInit(SDKExtend.JackDevRender, PropertyExtend.ReadPropertyAndKeepProperty(GetRenderProperty(DeviceMangementProperty.GetSupportFeature)).GetStringValue());
            foreach (Enum item in Enum.GetValues(typeof(CMediaDSP0)))
            {
                // An int-based enum's GetHashCode is its underlying value, so this is a bitwise
                // test against the mask; for example, a mask of 0x5 yields the members valued 0x1
                // and 0x4.
                if ((item.GetHashCode() & SDKExtend.JackDevRender.m_dwCMediaDSP0) != 0)
                    yield return item;
            }
            // ExtraStreamFunc members are tested against the separate extra-stream mask and
            // yielded after all DSP matches.
            foreach (Enum item in Enum.GetValues(typeof(ExtraStreamFunc)))
            {
                if ((item.GetHashCode() & SDKExtend.JackDevRender.m_dwExtraStreamFunc) != 0)
                    yield return item;
            }
        }

        #endregion Property
        #region 虚拟环绕音效
        private static REGISTER_OPERATION Init(this REGISTER_OPERATION value)
        {
            value.Operation = -1;
            value.Feature = -1;
            value.valueType = VirtualSurroundValueType.ValueType_LONG;
            return value;
        }

        private static int GetVirtualSurroundFeature(VirtualSurroundFeature feature)
        {
            // The request selects the params-value operation, the feature by its integer value and
            // a long value type. The returned data is turned into a string and parsed as Int32, so
            // a null string gives 0 and non-numeric text throws FormatException.
            REGISTER_OPERATION reg = new() { Operation = (int)Operation.KSPROPERTY_VIRTUALSURROUND_PARAMSVALUE, Feature = feature.GetHashCode(), valueType = VirtualSurroundValueType.ValueType_LONG };
            return Convert.ToInt32((SDKExtend.ConvertToString(SDKExtend.GetPropertyValue<REGISTER_OPERATION>(SDKExtend.JackDevRender.m_devInfo, VirtualSurroundEffect, reg))));
        }

        public static int GetVirtualSurroundState()
        {
            return GetVirtualSurroundFeature(VirtualSurroundFeature.RegOperation_Feature_Enable);
        }

        public static int GetVirtualSurroundMode()
        {
            return GetVirtualSurroundFeature(VirtualSurroundFeature.Reg_XearSurroundHP_Mode);
        }

        public static int GetVirtualSurroundRoom()
        {
            return GetVirtualSurroundFeature(VirtualSurroundFeature.Reg_XearSurroundHP_Room);
        }

        private static bool SetVirtualSurroundFeature(VirtualSurroundFeature feature, byte[] value)
        {
            // Same request shape as the getter, with the raw value bytes passed alongside.
            REGISTER_OPERATION reg = new() { Operation = (int)Operation.KSPROPERTY_VIRTUALSURROUND_PARAMSVALUE, Feature = feature.GetHashCode(), valueType = VirtualSurroundValueType.ValueType_LONG };
            // Any failure in the native write is caught and reported as false instead of
            // propagating.
            try
            {
                SDKExtend.SetPropertyValue<REGISTER_OPERATION>(SDKExtend.JackDevRender.m_devInfo, VirtualSurroundEffect, value, reg);
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        public static void SetVirtualSurroundState(bool State)
        {
            // BitConverter.GetBytes(bool) gives one byte, 1 for true or 0 for false, while the
            // mode and room setters send four bytes in machine byte order; for example, mode 2 is
            // {2,0,0,0} on little-endian hardware.
            SetVirtualSurroundFeature(VirtualSurroundFeature.RegOperation_Feature_Enable, BitConverter.GetBytes((State)));
        }
        public static void SetVirtualSurroundMode(int mode)
        {
            SetVirtualSurroundFeature(VirtualSurroundFeature.Reg_XearSurroundHP_Mode, BitConverter.GetBytes(mode));
        }

        public static void SetVirtualSurroundRoom(int room)
        {
            SetVirtualSurroundFeature(VirtualSurroundFeature.Reg_XearSurroundHP_Room, BitConverter.GetBytes(room));
        }
        #endregion

        #region CaptureSDK
        /// <summary>
        /// Like RenderSupportProperties, this is rebuilt on each access.
        /// </summary>
        public static List<Property> CaptureSupportProperties => CaptureProperties.FindAll(p => !p.PropertyInfo.PropertySupport.Equals(PropertySupport.None));

        public static Property GetCaptureProperty(Enum e)
        {
            // Unlike GetRenderProperty, this searches only supported capture properties, so an
            // unsupported one returns null.
            return CaptureSupportProperties.Find(p => p.PropertyInfo.PropertyId.Equals(e));
        }

        /// <summary>
        /// [isReadDevice]
        /// 
        ///     - true:从设备中读取；
        ///     - false:初始化时设定的FeatureString(默认)
        /// </summary>
        /// <param name="isReadDevice"></param>
        /// <returns></returns>
        public static IEnumerable<Enum> GetCaptureSupportFeature(bool isReadDevice = false)
        {
            // Same flow as GetRenderSupportFeature, but against the capture device and its masks.
            if (isReadDevice)
                SDKExtend.GlobalDeviceInfoInit(SDKExtend.JackDevCapture, PropertyExtend.ReadPropertyAndKeepProperty(GetCaptureProperty(DeviceMangementProperty.GetSupportFeature)).GetStringValue());
            // Declaring the loop variable as CMediaDSP0 visits the same members; each is boxed
            // back to Enum when yielded.
            foreach (CMediaDSP0 item in Enum.GetValues(typeof(CMediaDSP0)))
            {
                if ((item.GetHashCode() & SDKExtend.JackDevCapture.m_dwCMediaDSP0) != 0)
                    yield return item;
            }
            foreach (Enum item in Enum.GetValues(typeof(ExtraStreamFunc)))
            {
                if ((item.GetHashCode() & SDKExtend.JackDevCapture.m_dwExtraStreamFunc) != 0)
                    yield return item;
            }
        }
        #endregion

    }
}
