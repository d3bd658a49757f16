/*
 * Provides enum conversion helpers with fallbacks instead of exceptions, and reads a wave file's
 * length through three MCI string commands.
 */
using System;
using System.Text;

namespace ObmeFen
{
    public static class Utility
    {
        /// <summary>
        /// Enum.GetName returns null for a value with no defined name.
        /// </summary>
        public static string GetEnumName<T>(this T t) where T : Enum
        {
            return Enum.GetName(t.GetType(), t);
        }

        /// <summary>
        /// Enum.ToObject accepts undefined numbers, so the result may not be a named member.
        /// </summary>
        public static T ParseEnum<T>(this int value) where T : Enum
        {
            try
            {
                return (T)Enum.ToObject(typeof(T), value);
            }
            catch { return default(T); }
        }

        public static int ToInt(this Enum value)
        {
            try
            {
                // Unboxing to int works only for int-backed enums; others throw
                // InvalidCastException and give 0.
                return (int)(object)value;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        #region GetSoundLength

        /// <summary>
        /// Opens the file under the fixed alias "wave", reads its length as text in the device's
        /// current time format, and closes it. Unparsable text yields 0.
        /// </summary>
        public static int GetSoundLength(string fileName)
        {
            StringBuilder lpReturnString = new StringBuilder(32);

            NativeMethods.mciSendString(string.Format(@"open ""{0}"" type waveaudio alias wave", fileName), null, 0, IntPtr.Zero);
            NativeMethods.mciSendString(@"status wave length", lpReturnString, lpReturnString.Capacity, IntPtr.Zero);
            NativeMethods.mciSendString(@"close wave", null, 0, IntPtr.Zero);

            int.TryParse(lpReturnString.ToString(), out int length);

            return length;
        }

        #endregion
    }
}
