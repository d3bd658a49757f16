/*
 * Reads and writes monitor settings over DDC/CI by VCP op code, and every read or write first
 * passes SupportDetection against the global support flag and SupportInfos in DDCHelAPIOper. Op
 * codes travel as strings in AttributeInfo. A string is tried first as a StandardeVCPOpCode_E,
 * which goes through the standard get/set calls, then as an eVCPOpCode_E, which goes through the
 * extended calls using the F8/E1 prefixes and the enum's byte. Failures come back as an
 * AttributeInfo with err_code 9 rather than as an exception. Every call uses the currently
 * selected display index and logs with the current display name.
 */
using System;
using System.Linq;
using System.Reflection;

using Evrenor.ClassLib;

using CSDDCHelperAPILib;
using CSDDCHelperAPILib.VCPCodeCmd;
using CSDDCHelperLib.Entity;

namespace CSDDCHelperLib
{
    public static class DDCHelperAttrOper
    {
        /// <summary>
        /// Fills an object from the device: each public property is read by treating the property's
        /// name as an op code. The properties must be AttributeInfo-typed and named after op codes.
        /// The string overload never returns null, so in practice every property is assigned. flag
        /// is passed on as enableUnsafe.
        /// </summary>
        public static T GetValue<T>(this T t, bool flag = false)
        {
            PropertyInfo[] propertyInfos = t.GetType().GetProperties();
            foreach (PropertyInfo propertyInfo in propertyInfos)
            {
                if (propertyInfo.Name.GetValue(flag) != null)
                {
                    propertyInfo.SetValue(t, propertyInfo.Name.GetValue(flag), null);
                }
            }
               
            return t;
        }

        public static AttributeInfo GetValue(this AttributeInfo attribute)
        {
            // With one argument, C# picks the single-parameter string overload over the one with
            // an optional parameter, so this goes through GetValue(string) and then
            // GetValue(string, false).
            return attribute.EVCPOpCode.GetValue();
        }
        public static AttributeInfo GetValue(this string eVCPOpCode)
        {
            return eVCPOpCode.GetValue(false);
        }
        public static AttributeInfo GetValue(this string eVCPOpCode, bool enableUnsafe = false)
        {
            // The code treats a parse result of OP_00_NULL as "not a standard code" and a result
            // of None as "not an extended code". A string that is neither gets back a bare
            // AttributeInfo holding only the code, with no device read.
            if (!eVCPOpCode.Parse<StandardeVCPOpCode_E>().Equals(StandardeVCPOpCode_E.OP_00_NULL))
            {
                return eVCPOpCode.Parse<StandardeVCPOpCode_E>().GetValue(enableUnsafe);
            }
            else if (!eVCPOpCode.Parse<eVCPOpCode_E>().Equals(eVCPOpCode_E.None))
            {
                return eVCPOpCode.Parse<eVCPOpCode_E>().GetValue(eVCPOpCode, enableUnsafe);
            }
            return new AttributeInfo()
            {
                EVCPOpCode = eVCPOpCode
            };
        }
        public static AttributeInfo GetValue(this StandardeVCPOpCode_E eVCPOpCode, bool enableUnsafe = false)
        {
            ConsoleExtend.WriteLine(string.Format(DDCHelAPIOper.G_CurDisplayName + DateTime.Now.ToString("HH:mm:ss") + " 获取{0} name:{1}", eVCPOpCode.GetText(), eVCPOpCode.ToString()), true);
            AttributeInfo result = SupportDetection(eVCPOpCode.ToString());
            // enableUnsafe skips only the early return. An unsupported code is still read from the
            // device, and the error result is replaced by a fresh one.
            if (!enableUnsafe && result.err_code > 0)
            {
                if (DDCHelAPIOper.G_bSupportDDCCICommand)
                {
                    ConsoleExtend.WriteLine(string.Format(DDCHelAPIOper.G_CurDisplayName + DateTime.Now.ToString("HH:mm:ss") + " 获取{0} name:{1} 不支持", eVCPOpCode.GetText(), eVCPOpCode.ToString()), true);
                }
                return result;
            }
            result = new AttributeInfo()
            {
                EVCPOpCode = eVCPOpCode.ToString(),
            };
            int currentValue = 0;
            int maximum = 0;
            // The current value is returned, and the maximum comes back through the ref parameter.
            // Both are stored on a new result, so err_code stays at its default.
            currentValue = DDCHelperAPI.getStandardDDCCIValue_CS(DDCHelAPIOper.G_DisplayIDIndex, eVCPOpCode, ref maximum);
            ConsoleExtend.WriteLine(string.Format(DDCHelAPIOper.G_CurDisplayName + DateTime.Now.ToString("HH:mm:ss") + " 获取{0} name:{1} value:{2}成功", eVCPOpCode.GetText(), eVCPOpCode.ToString(), currentValue), true);
            result.Value = currentValue;
            result.MaxValue = maximum;
            return result;
        }
        public static AttributeInfo GetValue(this eVCPOpCode_E eVCPOpCode, string code, bool enableUnsafe = false)
        {
            // The log uses the enum's display text only when code is exactly the enum name. Any
            // other string is logged as given.
            string name = eVCPOpCode.ToString() == code ? eVCPOpCode.GetText() : code;
            ConsoleExtend.WriteLine(string.Format(DDCHelAPIOper.G_CurDisplayName + DateTime.Now.ToString("HH:mm:ss") + " 获取{0} name:{1}", name, code), true);
            AttributeInfo result = SupportDetection(code);
            if (!enableUnsafe && result.err_code > 0)
            {
                if (DDCHelAPIOper.G_bSupportDDCCICommand)
                {
                    ConsoleExtend.WriteLine(string.Format(DDCHelAPIOper.G_CurDisplayName + DateTime.Now.ToString("HH:mm:ss") + " 获取{0} name:{1}不支持", name, code), true);
                }
                return result;
            }
            result = new AttributeInfo()
            {
                EVCPOpCode = code,
            };
            int currentValue = 0;
            int maximum = 0;
            // Extended codes are read through the prefix pair OP_F8_HDR/OP_E1_NULL, with the
            // enum's byte as the sub-code.
            currentValue = DDCHelperAPI.getBRISALIOExternDDCCIValue_CS(DDCHelAPIOper.G_DisplayIDIndex, StandardeVCPOpCode_E.OP_F8_HDR, StandardeVCPOpCode_E.OP_E1_NULL, eVCPOpCode.ToByte(), ref maximum);
            ConsoleExtend.WriteLine(string.Format(DDCHelAPIOper.G_CurDisplayName + DateTime.Now.ToString("HH:mm:ss") + " 获取{0} name:{1} value:{2}成功", name, code, currentValue), true);
            result.Value = currentValue;
            result.MaxValue = maximum;
            return result;
        }
        /// <summary>
        /// Every public property is cast to AttributeInfo, so a property of any other type throws.
        /// The returned result belongs to the last non-null property and earlier ones are
        /// discarded. With no non-null property, it is an empty AttributeInfo.
        /// </summary>
        public static AttributeInfo SetValue<T>(this T t)
        {
            PropertyInfo[] propertyInfos = t.GetType().GetProperties();
            var result = new AttributeInfo();
            foreach (PropertyInfo propertyInfo in propertyInfos)
            {
                AttributeInfo attribute = (AttributeInfo)propertyInfo.GetValue(t, null);
                if (attribute != null)
                {
                    result = SetValue(attribute);
                }
            }
            return result;
        }
        public static void SetValue(this AttributeInfo attribute, object value)
        {
            // A write goes to the device only when the value changes, judged by hash code. For
            // example, a stored 50 with a new 50 does nothing, while 51 stores it and writes it.
            // value must be non-null because GetHashCode is called on it.
            if (attribute.Value == null || attribute.Value.GetHashCode() != value.GetHashCode())
            {
                attribute.Value = value;
                attribute.SetValue();
            }
        }
        public static AttributeInfo SetValue(this AttributeInfo attribute)
        {
            return SetValue(attribute.EVCPOpCode, attribute.Value);
        }
        public static AttributeInfo SetValue(string eVCPOpCode, object Value)
        {
            // A null value never reaches the device. It only produces an AttributeInfo that pairs
            // the code with null.
            if (Value != null)
            {
                if (!eVCPOpCode.Parse<StandardeVCPOpCode_E>().Equals(StandardeVCPOpCode_E.OP_00_NULL))
                {
                    return SetValue(eVCPOpCode.Parse<StandardeVCPOpCode_E>(), Value.ToInt32());
                }
                else if (!eVCPOpCode.Parse<eVCPOpCode_E>().Equals(eVCPOpCode_E.None))
                {
                    return SetValue(eVCPOpCode.Parse<eVCPOpCode_E>(), Value.ToInt32());
                }
                try
                {
                    // This is reached only when the code is neither a standard nor an extended op
                    // code. The value is just wrapped, and any exception from the constructor
                    // becomes err_code 9.
                    return new AttributeInfo(eVCPOpCode, Value);
                }
                catch (Exception ex)
                {
                    ConsoleExtend.WriteLine(ex.ToString(), true);
                    return new AttributeInfo()
                    {
                        err_code = 9,
                        err_msg = ex.ToString(),
                        EVCPOpCode = eVCPOpCode.ToString()
                    };
                }
            }
            else
            {
                return new AttributeInfo(eVCPOpCode, null);
            }
        }
        public static AttributeInfo SetValue(StandardeVCPOpCode_E eVCPOpCode, int i32Value)
        {
            ConsoleExtend.WriteLine(string.Format(DDCHelAPIOper.G_CurDisplayName + DateTime.Now.ToString("HH:mm:ss") + " 设置{0} name:{1} value:{2}", eVCPOpCode.GetText(), eVCPOpCode.ToString(), i32Value), true);
            try
            {
                var result = SupportDetection(eVCPOpCode.ToString());
                // Unlike the read path, there is no bypass here: an unsupported code always stops
                // the write.
                if (result.err_code > 0)
                {
                    if (DDCHelAPIOper.G_bSupportDDCCICommand)
                    {
                        ConsoleExtend.WriteLine(string.Format(DDCHelAPIOper.G_CurDisplayName + DateTime.Now.ToString("HH:mm:ss") + " 设置{0} name:{1} value:{2}不支持", eVCPOpCode.GetText(), eVCPOpCode.ToString(), i32Value), true);
                    }
                    return result;
                }
                DDCHelperAPI.setStandardDDCCIValue_CS(DDCHelAPIOper.G_DisplayIDIndex, eVCPOpCode,i32Value);
                if (eVCPOpCode.ToString().IndexOf("86") > -1)
                {
                    int i32CurrentValue = 0;
                    DDCHelperAPI.getStandardDDCCIValue_CS(DDCHelAPIOper.G_DisplayIDIndex, eVCPOpCode, ref i32CurrentValue);
                }
                ConsoleExtend.WriteLine(string.Format(DDCHelAPIOper.G_CurDisplayName + DateTime.Now.ToString("HH:mm:ss") + " 设置{0} name:{1} value:{2}成功", eVCPOpCode.GetText(), eVCPOpCode.ToString(), i32Value), true);
                // On success the result carries the requested value, not a value read back from
                // the device.
                return new AttributeInfo(eVCPOpCode.ToString(), i32Value);
            }
            catch (Exception ex)
            {
                ConsoleExtend.WriteLine(ex.ToString(), true);
                return new AttributeInfo()
                {
                    err_code = 9,
                    err_msg = ex.ToString(),
                    EVCPOpCode = eVCPOpCode.ToString()
                };
            }
        }
        public static AttributeInfo SetValue(eVCPOpCode_E eVCPOpCode, int i32Value)
        {
            ConsoleExtend.WriteLine(string.Format(DDCHelAPIOper.G_CurDisplayName + DateTime.Now.ToString("HH:mm:ss") + " 设置{0} name:{1} value:{2}", eVCPOpCode.GetText(), eVCPOpCode.ToString(), i32Value), true);
            try
            {
                var result = SupportDetection(eVCPOpCode.ToString());
                if (result.err_code > 0)
                {
                    if (DDCHelAPIOper.G_bSupportDDCCICommand)
                    {
                        ConsoleExtend.WriteLine(string.Format(DDCHelAPIOper.G_CurDisplayName + DateTime.Now.ToString("HH:mm:ss") + " 设置{0} name:{1} value:{2}不支持", eVCPOpCode.GetText(), eVCPOpCode.ToString(), i32Value), true);
                    }
                    // Even when the write is refused, the caller gets the Tag that a successful
                    // result for this code and value would have carried.
                    result.Tag = new AttributeInfo(eVCPOpCode.ToString(), i32Value).Tag;
                    return result;
                }
                // Writes use the same F8/E1 prefix pair and enum byte as the extended read.
                DDCHelperAPI.setBRISALIOExternDDCCIValue_CS(DDCHelAPIOper.G_DisplayIDIndex, StandardeVCPOpCode_E.OP_F8_HDR, StandardeVCPOpCode_E.OP_E1_NULL, eVCPOpCode.ToByte(), i32Value);
                ConsoleExtend.WriteLine(string.Format(DDCHelAPIOper.G_CurDisplayName + DateTime.Now.ToString("HH:mm:ss") + " 设置{0} name:{1} value:{2}成功", eVCPOpCode.GetText(), eVCPOpCode.ToString(), i32Value), true);
                return new AttributeInfo(eVCPOpCode.ToString(), i32Value);
            }
            catch (Exception ex)
            {
                ConsoleExtend.WriteLine(ex.ToString(), true);
                return new AttributeInfo()
                {
                    err_code = 9,
                    err_msg = ex.ToString(),
                    EVCPOpCode = eVCPOpCode.ToString()
                };
            }
        }
        /// <summary>
        /// 声明不支持
        /// </summary>
        /// <param name="fun"></param>
        /// <returns></returns>
        private static AttributeInfo SupportDetection(string fun)
        {
            // err_code stays at its default only when both checks pass: the global DDC/CI flag is
            // true, and SupportInfos has an entry whose Name equals fun exactly and whose
            // IsSupport is true. Otherwise the result is the same error object.
            AttributeInfo result = new AttributeInfo() { EVCPOpCode = fun };
            if (!DDCHelAPIOper.G_bSupportDDCCICommand)
            {
                result = new AttributeInfo()
                {
                    err_code = 9,
                    err_msg = "The current display does not support this feature",
                    EVCPOpCode = fun
                };
            }
            // This check runs even when the global flag has already failed. It produces an
            // identical result, so the outcome does not depend on which check failed.
            if (DDCHelAPIOper.SupportInfos.Where(info => info.Name.Equals(fun) && info.IsSupport).FirstOrDefault() == null)
            {
                result = new AttributeInfo()
                {
                    err_code = 9,
                    err_msg = "The current display does not support this feature",
                    EVCPOpCode = fun
                };
            }
            return result;
        }
        /// <summary>
        /// 恢复出厂设置
        /// </summary>
        public static void RestoreFactoryDefaults()
        {
            // Writes 1 to op code 04 through the string-based SetValue path and discards the
            // result. It then blocks the calling thread for a fixed eight seconds before DataLoad
            // reloads the cached display data.
            SetValue(new AttributeInfo(StandardeVCPOpCode_E.OP_04_RestoreFactoryDefaults, 01));
            System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(8000));
            DDCHelAPIOper.DataLoad();
        }
    }
}
