using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenas.ClassLib
{
    public static class ConvertExtender
    {
        private static readonly MethodInfo MemberwiseCloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>One-line JSON (Newtonsoft defaults).</summary>
        public static string JsonSerialize(this object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>Reads T from JSON text (or converts another object); default(T) for null, empty or invalid input.</summary>
        public static T JsonDeserialize<T>(this object json)
        {
            try
            {
                if (json is string text)
                {
                    return string.IsNullOrWhiteSpace(text) ? default(T) : JsonConvert.DeserializeObject<T>(text);
                }
                return json == null ? default(T) : JToken.FromObject(json).ToObject<T>();
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>A deep copy that keeps the runtime type of every member.</summary>
        public static T ToCloning<T>(this T obj)
        {
            return (T)DeepCopy(obj, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
        }

        private static object DeepCopy(object source, Dictionary<object, object> copies)
        {
            if (source == null)
            {
                return null;
            }
            Type type = source.GetType();
            if (type.IsPrimitive || type.IsEnum || source is string || source is decimal || source is Delegate || source is Type)
            {
                return source;
            }
            if (copies.TryGetValue(source, out object done))
            {
                return done;
            }
            if (source is Array array)
            {
                Array arrayCopy = (Array)array.Clone();
                copies[source] = arrayCopy;
                if (!type.GetElementType().IsPrimitive)
                {
                    int[] index = new int[array.Rank];
                    for (int i = 0; i < array.Length; i++)
                    {
                        int rest = i;
                        for (int d = array.Rank - 1; d >= 0; d--)
                        {
                            index[d] = rest % array.GetLength(d);
                            rest /= array.GetLength(d);
                        }
                        arrayCopy.SetValue(DeepCopy(array.GetValue(index), copies), index);
                    }
                }
                return arrayCopy;
            }
            object copy = MemberwiseCloneMethod.Invoke(source, null);
            copies[source] = copy;
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.FieldType.IsPrimitive)
                    {
                        field.SetValue(copy, DeepCopy(field.GetValue(source), copies));
                    }
                }
            }
            return copy;
        }

        public static int ToInt32(this object value)
        {
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public static byte ToByte(this object value)
        {
            return Convert.ToByte(value, CultureInfo.InvariantCulture);
        }

        public static ushort ToUInt16(this object value)
        {
            return Convert.ToUInt16(value, CultureInfo.InvariantCulture);
        }

        public static float ToFloat(this string value)
        {
            return float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static List<T> ToList<T>(this T[] array)
        {
            return new List<T>(array);
        }

        public static string ToString(this ushort value, int toBase)
        {
            return Convert.ToString(value, toBase);
        }

        /// <summary>The number in the text, kept within 0 to 100.</summary>
        public static int KeepValue0_100(string value)
        {
            return Math.Clamp(ToInt32(value), 0, 100);
        }

        /// <summary>Little-endian bytes of the value.</summary>
        public static byte[] ToBytes(this int value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            if (!BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }
    }
}
