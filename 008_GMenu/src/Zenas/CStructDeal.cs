using System;
using System.Runtime.InteropServices;

namespace CToolClassLib.StructDeal
{
    /// <summary>Structs to bytes and back, as the device reports carry them.</summary>
    public static class CStructDeal
    {
        public static byte[] StructToBytes(this object structure)
        {
            int size = Marshal.SizeOf(structure.GetType());
            byte[] bytes = new byte[size];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(structure, buffer, false);
                Marshal.Copy(buffer, bytes, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            return bytes;
        }

        /// <summary>The struct at the start of bytes; a shorter buffer leaves the rest zero.</summary>
        public static object BytesToStruct(byte[] bytes, Type type)
        {
            int size = Marshal.SizeOf(type);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(new byte[size], 0, buffer, size);
                Marshal.Copy(bytes, 0, buffer, Math.Min(size, bytes.Length));
                return Marshal.PtrToStructure(buffer, type);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>A text of the object's content: equal content gives an equal text.</summary>
        public static string serializeObjToStr(object obj)
        {
            return obj != null && obj.GetType().IsValueType
                ? Convert.ToBase64String(StructToBytes(obj))
                : Zenas.ClassLib.ConvertExtender.JsonSerialize(obj);
        }
    }
}

namespace CToolClassLib.StrDeal
{
    public static class CStrDeal
    {
        public static bool bIsNullOrEmptyString(this string s)
        {
            return string.IsNullOrEmpty(s);
        }
    }
}
