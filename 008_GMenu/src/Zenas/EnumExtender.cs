using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Zenas.ClassLib
{
    /// <summary>Leaves an enum member out of <see cref="EnumExtender.GetDatas"/>.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class UnbindEnumExtendedAttribute : Attribute
    {
    }

    /// <summary>The text of an enum member where it has no [Description].</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class LogicDescriptionAttribute : Attribute
    {
        public LogicDescriptionAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }

    public static class EnumExtended
    {
    }

    public static class EnumExtender
    {
        /// <summary>One item per member of the enum, in declaration order, leaving out members marked [UnbindEnumExtended].</summary>
        public static List<EnumItem> GetDatas(this Type enumType)
        {
            List<EnumItem> list = new List<EnumItem>();
            foreach (FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (field.IsDefined(typeof(UnbindEnumExtendedAttribute), false))
                {
                    continue;
                }
                list.Add(new EnumItem { Name = field.Name, Value = (int)Convert.ToInt64(field.GetValue(null)), Text = GetText(field) });
            }
            return list;
        }

        /// <summary>The [Description] text, else the [LogicDescription] text, else the member's name.</summary>
        public static string GetText(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field == null ? value.ToString() : GetText(field);
        }

        private static string GetText(FieldInfo field)
        {
            return field.GetCustomAttribute<DescriptionAttribute>()?.Description
                ?? field.GetCustomAttribute<LogicDescriptionAttribute>()?.Text
                ?? field.Name;
        }

        /// <summary>Converts a name, a number or another enum to T; default(T) where that fails.</summary>
        public static T Parse<T>(this object value)
        {
            try
            {
                Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                if (!type.IsEnum)
                {
                    return (T)Convert.ChangeType(value, type);
                }
                if (value is string text)
                {
                    return Enum.TryParse(type, text.Trim(), out object result) ? (T)result : default(T);
                }
                return (T)Enum.ToObject(type, value is Enum ? Convert.ToInt64(value) : value);
            }
            catch
            {
                return default(T);
            }
        }

        public static bool Belongs<T>(this T value, params T[] values)
        {
            foreach (T item in values)
            {
                if (EqualityComparer<T>.Default.Equals(value, item))
                {
                    return true;
                }
            }
            return false;
        }
    }
}

namespace Evrenor.ClassLib
{
    public static class EnumExtender
    {
        public static List<Zenas.ClassLib.EnumItem> GetDatas(Type enumType) => Zenas.ClassLib.EnumExtender.GetDatas(enumType);
    }
}
