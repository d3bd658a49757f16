/*
 * Reads, writes and decodes property values held as raw byte arrays, reaching the device through
 * SDKExtend. A Property pairs its cached Value and ExtraValue buffers with the PropertyInfo
 * metadata from PropertyEnumExtend. ValueHanle fills missing buffers with defaults, and the init
 * methods seed the volume channel and then read the current value. WriteProperty turns a caller
 * value into bytes with ConvertToDeviceValue, checks it against the allowed range, and sends it
 * only when it differs from the cache or is forced. A failed read sets the property's
 * PropertySupport to None, and the typed getters decode Value by the metadata's value type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ObmeFen;
using LibraryLog = ILoggerLib.CILogger;

namespace ObmeFen.PropertiesData
{
    /// <summary>
    /// 属性扩展类
    /// </summary>
    public static class PropertyExtend
    {
        /// <summary>
        /// The declaring type, PropertyExtend, used as the log tag in GetIntValue.
        /// </summary>
        private static readonly Type LOG_TAG = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType;

        /// <summary>
        /// 特殊处理（ACL错误值与原先应用层定义的枚举错位处理）
        /// </summary>
        static void HandleEspecial(this Property property)
        {
            // Seeds ExtraValue with a channel before a read, overwriting any extra value already
            // present.
            switch (property.PropertyInfo.PropertyId)
            {
                //特殊处理 由于逻辑通道与物理通道使用不同的一套通道枚举值所以需要初始化
                case VolumeControlProperty VolumeControl when VolumeControl == VolumeControlProperty.VolumeControl:
                case VolumeControlProperty VolumeScalarControl when VolumeScalarControl == VolumeControlProperty.VolumeScalarControl:
                    // Plain volume reads use the Master channel, sent as the 4 bytes BitConverter
                    // gives for the enum's int hash code.
                    property.ExtraValue = BitConverter.GetBytes(VolumeChannel.Master.GetHashCode());
                    break;
                case MonitorVolumeControlProperty AAVolumeControl when AAVolumeControl == MonitorVolumeControlProperty.AAVolumeControl:
                case MonitorVolumeControlProperty AAVolumeScalarControl when AAVolumeScalarControl == MonitorVolumeControlProperty.AAVolumeScalarControl:
                    // Monitor (AA) volume uses FrontLeft instead.
                    property.ExtraValue = BitConverter.GetBytes(VolumeChannel.FrontLeft.GetHashCode());
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns true only for IsSupportFormat, which PropertiesInit then skips.
        /// </summary>
        public static bool isUnInitproperty(this Property property)
        {
            switch (property.PropertyInfo.PropertyId)
            {
                case DeviceFormatProperty df1 when df1 == DeviceFormatProperty.IsSupportFormat:
                    return true;
                default:
                    return false;
            }
        }



        /// <summary>
        /// 控制属性初始化
        /// </summary>
        public static Property ControlPropertyInit(this Property property)
        {
            // Non-control properties are returned untouched, without being read.
            if (!property.PropertyInfo.IsControlProperty)
            {
                return property;
            }
            HandleEspecial(property);

            // Read failures are swallowed here. ReadProperty has already set PropertySupport to
            // None, so the caller gets back an unsupported property rather than an exception.
            return property.ReadPropertyAndKeepPropertyWithCatch();
        }

        /// <summary>
        /// 读取值 并保持属性与捕获异常
        /// </summary>
        internal static Property ReadPropertyAndKeepPropertyWithCatch(this Property property)
        {
            try
            {
                return property.ReadPropertyAndKeepProperty();
            }
            catch (Exception)
            {
                // The same instance comes back on failure, with Value unchanged.
                return property;
            }
        }


        /// <summary>
        /// 属性初始化，可用于初始化控制属性或者状态属性
        /// </summary>
        public static void PropertiesInit(this List<Property> properties, bool isControlProperty)
        {
            foreach (var property in properties)
            {
                // One pass reads either only control properties or only status properties,
                // depending on the flag.
                if (property.PropertyInfo.IsControlProperty == isControlProperty && !property.isUnInitproperty())
                {
                    //特殊处理 由于逻辑通道与物理通道使用不同的一套通道枚举值所以需要初始化
                    HandleEspecial(property);
                    try
                    {
                        // A failure has already marked the property unsupported, so the loop
                        // simply moves on to the next one.
                        property.ReadProperty();
                    }
                    catch (Exception)
                    {

                    }




                }
            }
        }


        /// <summary>
        /// 读取属性值
        /// </summary>
        public static void ReadProperty(this Property property)
        {
            try
            {
                // Reads using the property's current ExtraValue.
                property.Value = SDKExtend.GetPropertyValue(property);
            }
            catch (Exception e)
            {
                // The flag is set before rethrowing, so it stays set even when the caller catches
                // the exception.
                property.PropertyInfo.PropertySupport = PropertySupport.None;
                throw e;
            }
        }


        /// <summary>
        /// 读取值并保持属性(不修改附加值)
        /// </summary>
        public static Property ReadPropertyAndKeepProperty(this Property property)
        {
            // Returns the same instance so calls can be chained; this overload leaves ExtraValue
            // unchanged.
            property.ReadProperty();
            return property;
        }


        /// <summary>
        /// 读取值并保持属性（修改附加值）
        /// </summary>
        public static Property ReadPropertyAndKeepProperty<T>(this Property property, T extraValue)
        {
            // Unlike the overload above, this one may replace ExtraValue.
            property.ReadProperty(extraValue);
            return property;
        }




        /// <summary>
        /// 读取属性值(修改附加属性)
        /// </summary>
        public static void ReadProperty<T>(this Property property, T extraValue)
        {
            try
            {
                //转换数值
                var realValue = ConvertToDeviceValue(extraValue, property.PropertyInfo.ExtraValue);
                //无法转换附加属性则使用关联程序本身的附加属性
                if (realValue == null)
                {
                    // An extra value that cannot be converted or is out of range falls back to the
                    // last one used.
                    realValue = property.ExtraValue;
                }
                // The read must succeed before the new ExtraValue is stored. Unlike the
                // non-generic ReadProperty, a failure here is not rethrown.
                property.Value = SDKExtend.GetPropertyValue(property, realValue);
                property.ExtraValue = realValue;
            }
            catch (Exception)
            {
                //如果抛出异常，说明附加属性值不正确需要修改
                property.PropertyInfo.PropertySupport = PropertySupport.None;
            }
        }

        /// <summary>
        /// 写属性值
        /// </summary>
        public static void WriteProperty<T>(this Property property, T value, bool isForce = false)
        {
            // Read-only properties are rejected before any conversion.
            if (PropertyType.Read.Equals(property.PropertyInfo.PropertyType))
            {
                throw new Exception("try set only read property");
            }

            //获取属性值得值
            var realValue = ConvertToDeviceValue(value, property.PropertyInfo.Value);
            //无法转换则说明设备不支持该值
            if (realValue == null)
            {
                // An unsupported value becomes the cached value, so the comparison below finds no
                // change and nothing is written unless isForce is set. The comparison expects
                // Value to be non-null, which ValueHanle fills in.
                realValue = property.Value;
            }
            //判断是否需要修改 或者强制修改
            if (property.Value.SequenceEqual(realValue) == false || isForce)
            {

                // For MuteControl, a failed set is answered by reading the device's actual state.
                // For other properties the SDK exception propagates and Value is left unchanged.
                if (property.PropertyInfo.PropertyId.Equals(VolumeControlProperty.MuteControl))
                {
                    try
                    {
                        SDKExtend.SetPropertValue(property, realValue);
                        //记录该值
                        property.Value = realValue;
                    }
                    catch (Exception)
                    {
                        //获取值
                        property.Value = SDKExtend.GetPropertyValue(property);
                    }
                }
                else
                {
                    // The cache is updated only after the set call returns.
                    SDKExtend.SetPropertValue(property, realValue);
                    //记录该值
                    property.Value = realValue;
                }

            }
        }

        /// <summary>
        /// 写属性值并修改附加属性
        /// </summary>
        public static void WriteProperty<T, K>(this Property property, T value, K extraValue, bool isForce = false)
        {
            // Same guard as the single-value overload.
            if (PropertyType.Read.Equals(property.PropertyInfo.PropertyType))
            {
                throw new Exception("try set only read property");
            }
            //获取属性值的值
            var realValue = ConvertToDeviceValue(value, property.PropertyInfo.Value);
            //获取属性的附加值的值
            var realExtraValue = ConvertToDeviceValue(extraValue, property.PropertyInfo.ExtraValue);
            //无法转换则说明设备不支持该值
            if (realValue == null)
            {
                realValue = property.Value;
            }

            if (realExtraValue == null)
            {
                realExtraValue = property.ExtraValue;
            }
            //判断是否需要修改 或者强制修改
            if (property.Value.SequenceEqual(realValue) == false || property.ExtraValue.SequenceEqual(realExtraValue) == false || isForce == true)
            {
                // Both buffers are sent in one call and cached only after it succeeds. A new
                // channel with an unchanged level is still written, because the extra buffer
                // differs.
                SDKExtend.SetPropertValue(property, realValue, realExtraValue);
                
                property.ExtraValue = realExtraValue;
                property.Value = realValue;
            }

            

        }


        /// <summary>
        /// 转换值
        /// </summary>
        /// <returns></returns>
        public static byte[] ConvertToDeviceValue<T>(this T setValue, PropertyValue propertyValue)
        {
            // Dispatches on the runtime type name. A null setValue yields a null name and lands on
            // default, where Convert.ToInt32(null) gives 0.
            switch (setValue?.GetType().Name)
            {
                case "UInt32":
                    var ui = Convert.ToUInt32(setValue);
                    // A uint is range-checked as a float but sent as 4 uint bytes.
                    if (CheckValueSupport(propertyValue, (float)ui))
                    {
                        return BitConverter.GetBytes(ui);
                    }
                    break;
                case "UInt16":
                    var us = Convert.ToUInt16(setValue);
                    // A ushort is checked as an int and sent as 2 bytes.
                    if (CheckValueSupport(propertyValue, (int)us))
                    {
                        return BitConverter.GetBytes(Convert.ToUInt16(setValue));
                    }
                    break;
                case "Double":
                case "Single":
                    // A double is narrowed to float, so it always occupies 4 bytes.
                    var v = Convert.ToSingle(setValue);
                    if (CheckValueSupport(propertyValue, v))
                    {
                        return BitConverter.GetBytes(v);
                    }
                    break;
                case "String":
                    var s = Convert.ToString(setValue);
                    // Numeric strings are checked as ints; other strings pass whenever a
                    // PropertyValue exists. The text is encoded as UTF-16 little-endian.
                    if (int.TryParse(s, out var k) ? CheckValueSupport(propertyValue, k) : propertyValue != null)
                    {
                        return Encoding.Unicode.GetBytes(s);
                    }
                    break;
                case "ChannelCheck":
                    // A ChannelCheck struct is serialized without any range check.
                    return SDKExtend.getBytes(setValue);
                default:
                    // Everything else, enum values included, becomes a 4-byte int; on a
                    // little-endian machine, 5 becomes {5, 0, 0, 0}.
                    var f = Convert.ToInt32(setValue);
                    if (CheckValueSupport(propertyValue, f))
                    {
                        return BitConverter.GetBytes(f);
                    }
                    break;



            }
            // Null means the value is not supported, and callers fall back to their cached buffer.
            return null;
        }


        /// <summary>
        /// 获取浮点数值
        /// </summary>
        public static float GetFloatValue(this Property property)
        {
            // Only float-typed properties are accepted; any other type throws.
            if (!property.PropertyInfo.Value.ValueType.Name.Equals("Single"))
            {
                throw new Exception("property ValueType is not float");
            }
            return BitConverter.ToSingle(property.Value, 0);
        }

        /// <summary>
        /// 获取整数值
        /// </summary>
        public static int GetIntValue(this Property property)
        {
            try
            {
                switch (property.PropertyInfo.Value.ValueType.Name)
                {
                    case "Int32":
                        return BitConverter.ToInt32(property.Value, 0);
                    case "UInt32":
                        // UInt32 bytes are reinterpreted as a signed Int32.
                        return BitConverter.ToInt32(property.Value, 0);
                    case "Single":
                        // Float values are truncated toward zero.
                        return (int)BitConverter.ToSingle(property.Value, 0);
                    case "UInt16":
                        // UInt16 values go through GetStringValue and are then parsed as a number.
                        return Convert.ToInt32(property.GetStringValue());
                    default:
                        throw new Exception("property can not get int value");
                }
            }
            catch (Exception e)
            {
                // Any decoding error is logged when a logger exists, and -1 is returned.
                if (LibraryLog.Logger != null)
                {
                    LibraryLog.Logger.LogError(LOG_TAG, e.ToString());
                }
                return -1;
            }
        }

        public static uint GetUintValue(this Property property)
        {
            if (!property.PropertyInfo.Value.ValueType.Name.Equals("UInt32"))
            {
                // A property that is not UInt32 yields 0 instead of throwing.
                return 0;
            }
            return BitConverter.ToUInt32(property.Value, 0);
        }


        /// <summary>
        /// 获取字符串的值
        /// </summary>
        public static string GetStringValue(this Property property)
        {
            switch (property.PropertyInfo.Value.ValueType.Name)
            {
                case "Int32":
                    return BitConverter.ToInt32(property.Value, 0).ToString();
                case "UInt32":
                    return BitConverter.ToUInt32(property.Value, 0).ToString();
                case "Single":
                    return BitConverter.ToSingle(property.Value, 0).ToString();
                case "String":
                    // The bytes are decoded as UTF-16, then cut at the first NUL by Format.
                    return Encoding.Unicode.GetString(property.Value).Format();
                case "UInt16":
                    return Encoding.Unicode.GetString(property.Value).Format();
                //返回结构体
                case "DEVICEFORMAT":
                    // The buffer is marshaled back into a DEVICEFORMAT struct.
                    var format = SDKExtend.BytesToStructure<DEVICEFORMAT>(property.Value);
                    return format.ToString();
                default:
                    // Any other value type, or none, yields an empty string.
                    return string.Empty;
            }
        }
        /// <summary>
        /// 格式化字符串
        /// </summary>
        static string Format(this string str)
        {
            // Cuts fixed-size native buffers at the terminator: "Speakers\0\0" becomes "Speakers".
            var end = str.IndexOf('\0');
            if (end < 0)
            {
                return str;
            }
            return str.Substring(0, end);
        }


        /// <summary>
        /// 检查是否支持某个值
        /// </summary>
        public static bool CheckValueSupport(this PropertyValue propertyValue, int value)
        {
            // With no metadata, no value is supported.
            if (propertyValue == null)
            {
                return false;
            }
            // A null Range means the value is not limited to an explicit set, so any value passes.
            return propertyValue.Range == null ? true : propertyValue.Contains(value);
        }

        /// <summary>
        /// 检查是否支持某个值
        /// </summary>
        public static bool CheckValueSupport(this PropertyValue propertyValue, float value)
        {
            if (propertyValue == null)
            {
                return false;
            }
            return propertyValue.Range == null ? true : propertyValue.Contains(value);
        }

        /// <summary>
        /// 属性值处理
        /// </summary>
        public static void ValueHanle(this Property property)
        {
            // Fills in only missing buffers; values already read or written are kept.
            if (property.PropertyInfo.ExtraValue is PropertyValue extraValue)
            {
                if (property.ExtraValue == null)
                {
                    property.ExtraValue = extraValue.GetDefaultValue();
                }
            }
            if (property.PropertyInfo.Value is PropertyValue value)
            {
                if (property.Value == null)
                {
                    property.Value = value.GetDefaultValue();
                }
            }
        }

        static byte[] GetDefaultValue(this PropertyValue value)
        {
            byte[] d;
            if (value.Range != null)
            {
                try
                {
                    // The default is the first allowed value, as the 4 bytes of its hash code.
                    d = BitConverter.GetBytes(value.Range.First().GetHashCode());
                }
                catch (Exception)
                {

                    // An empty Range makes First throw, so a zeroed buffer is used instead.
                    d = new byte[SDKExtend.STATIC_BUFFER_SIZE];
                }
            }
            else
            {
                // A property with no explicit range starts with a zeroed buffer of
                // SDKExtend.STATIC_BUFFER_SIZE bytes.
                return new byte[SDKExtend.STATIC_BUFFER_SIZE];
            }
            return d;
        }
    }
}
