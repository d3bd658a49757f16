/*
 * Connects property reads and writes to a native driver reached through DllWrapper. Init starts
 * the library, builds the device list, and stores the first matching playback and capture devices
 * in the shared JackDevRender and JackDevCapture objects. Property reads and writes find their
 * device from the Property's DeviceType and copy data into fixed 1024-byte unmanaged buffers. They
 * call PropertyControl with mode 0 to read or 1 to write, then copy the result back. Every native
 * return code passes through ResultHandle, and read results are parsed from null-terminated UTF-16
 * text into binary int or float bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using ObmeFen.PropertiesData;

namespace ObmeFen
{
    internal static class SDKExtend
    {
        static readonly Guid _driverInterfaceGUID = new Guid(0x384ed603, 0x68b4, 0x4492, 0xa4, 0xb, 0x14, 0x45, 0x79, 0xd, 0xc9, 0x25);

        /// <summary>
        /// Every value and extra buffer sent to the driver has exactly this size; a caller array
        /// longer than this makes CopyTo throw ArgumentException.
        /// </summary>
        public const int STATIC_BUFFER_SIZE = 1024;

        public const int MAX_DEVICE_COPIES = 1024;

        /// <summary>
        /// Set by RenderDeviceInit and used as the upper bound of its device scan.
        /// </summary>
        public static uint RenderDevCount = 0;

        public static uint CaptureDevCount = 0;

        /// <summary>
        /// Shared selection read by GetDeviceInfo for every Render property; it keeps a default
        /// DEVICEINFO if no device matches.
        /// </summary>
        public static CJackDeviceInfo JackDevRender = new CJackDeviceInfo();

        public static CJackDeviceInfo JackDevCapture = new CJackDeviceInfo();

        /// <summary>
        /// The library must be initialised before the device list is built, so the order of these
        /// two calls matters.
        /// </summary>
        public static void Init()
        {
            DllWrapper.ConfLibInit().ResultHandle();
            DeviceInit();
        }

        /// <summary>
        /// Can be rerun to rescan; m_devInfo is replaced only when a match is found, so an earlier
        /// selection survives a scan that finds none.
        /// </summary>
        public static void DeviceInit()
        {
            DllWrapper.CreateDeviceList().ResultHandle();
            RenderDeviceInit();
            CaptureDeviceInit();
        }

        private static void CaptureDeviceInit()
        {
            DllWrapper.GetDeviceCount(DeviceType.Capture.GetHashCode(), ref SDKExtend.CaptureDevCount).ResultHandle();
            foreach (int capturePos in Enumerable.Range(0, (int)SDKExtend.CaptureDevCount))
            {
                DEVICEINFO capDevInfo = new DEVICEINFO();
                DllWrapper.GetDeviceById(DeviceType.Capture.GetHashCode(), capturePos, ref capDevInfo).ResultHandle();
                // Takes the first capture device whose JackType equals 2, without checking
                // DeviceState, and stops scanning.
                if (capDevInfo.JackType == 2)
                {
                    JackDevCapture.m_devInfo = capDevInfo;
                    break;
                }
            }
        }

        private static void RenderDeviceInit()
        {
            DllWrapper.GetDeviceCount(DeviceType.Render.GetHashCode(), ref SDKExtend.RenderDevCount).ResultHandle();
            foreach (int renderPos in Enumerable.Range(0, (int)SDKExtend.RenderDevCount))
            {
                DEVICEINFO renDevInfo = new DEVICEINFO();
                DllWrapper.GetDeviceById(DeviceType.Render.GetHashCode(), renderPos, ref renDevInfo).ResultHandle();
                // Only the first device that is both Active and has a jack type accepted by
                // CheckRenderDevice is kept; later matches are ignored.
                if ((renDevInfo.DeviceState == (ulong)DEVICESTATE.Active) && CheckRenderDevice(renDevInfo.JackType))
                {
                    JackDevRender.m_devInfo = renDevInfo;
                    break;
                }
            }
        }

        private static bool CheckRenderDevice(int jackType)
        {
            // ParseEnum falls back to default(JACKTYPE) on failure, and any number outside the
            // four listed cases returns false.
            switch (jackType.ParseEnum<JACKTYPE>())
            {
                case JACKTYPE.JackSpeaker:
                case JACKTYPE.JackSPDIF:
                case JACKTYPE.JackHeadphone:
                case JACKTYPE.JackSpeakerQuarter:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Expects a comma-separated list with at least seven fields and reads fields 0, 4 and 6;
        /// for example "1,0,0,0,3,0,5" gives 1, 3 and 5. A null string, a missing field or a
        /// non-numeric entry is rethrown as one generic exception.
        /// </summary>
        public static void GlobalDeviceInfoInit(CJackDeviceInfo deviceInfo, string support)
        {
            try
            {
                var infoList = support.Split(',');
                deviceInfo.m_dwCMediaDSP0 = Convert.ToInt32(infoList[0]);
                deviceInfo.m_dwThirdPartyDSP0 = Convert.ToInt32(infoList[4]);
                deviceInfo.m_dwExtraStreamFunc = Convert.ToInt32(infoList[6]);
            }
            catch (Exception)
            {
                throw new Exception("support string error");
            }
        }

        /// <summary>
        /// Any DeviceType other than Render or Capture throws.
        /// </summary>
        private static DEVICEINFO GetDeviceInfo(this DeviceType type)
        {
            switch (type)
            {
                case DeviceType.Render: return JackDevRender.m_devInfo;
                case DeviceType.Capture: return JackDevCapture.m_devInfo;
            }
            throw new Exception("Unknow DeviceType");
        }

        public static void RegisterCallbackFunction(LPCNotifyRoutine lPCNotify)
        {
            DllWrapper.RegisterCallbackFunction(lPCNotify, new IntPtr()).ResultHandle();
        }

        /// <summary>
        /// Reads with the property's own ExtraValue as driver input, then reformats the result
        /// according to the declared value type.
        /// </summary>
        public static byte[] GetPropertyValue(this Property property)
        {
            property.ValueHanle();
            return GetPropertyValue(property.DeviceType.GetDeviceInfo(), property.PropertyInfo.PropertyName, property.Value, property.ExtraValue).ConvertToValueBytes(property.PropertyInfo.Value.ValueType);
        }

        /// <summary>
        /// Same as above, but the caller's extra buffer replaces property.ExtraValue as the input.
        /// </summary>
        public static byte[] GetPropertyValue(this Property property, byte[] setExtraValue)
        {
            property.ValueHanle();
            return GetPropertyValue(property.DeviceType.GetDeviceInfo(), property.PropertyInfo.PropertyName, property.Value, setExtraValue).ConvertToValueBytes(property.PropertyInfo.Value.ValueType);
        }

        internal static byte[] GetPropertyValue(DEVICEINFO devInfo, string propertyName, byte[] getValueBuffer = null, byte[] getExtraValueBuffer = null)
        {
            // In read mode the value buffer starts zeroed for the driver to fill, and the extra
            // buffer carries the query input.
            IntPtr tempValueBuffer = CreateVoidPtr();
            IntPtr tempExtraValueBuffer = getExtraValueBuffer == null ? CreateVoidPtr() : CreateVoidPtr(getExtraValueBuffer);
            // Copies all 1024 bytes, so the trailing zeros that terminate the text come back with
            // it.
            return PropertyControl(devInfo, propertyName, tempValueBuffer, tempExtraValueBuffer, 0);
        }

        internal static byte[] GetPropertyValue<T>(DEVICEINFO devInfo, string propertyName, T t) where T : struct
        {
            IntPtr tempValueBuffer = CreateVoidPtr();
            // Marshals the struct into fresh unmanaged memory to serve as the extra input.
            IntPtr tempExtraValueBuffer = t.ConvertToIntPtr();
            return PropertyControl(devInfo, propertyName, tempValueBuffer, tempExtraValueBuffer, 0);
        }

        public static void SetPropertyValue(DEVICEINFO devInfo, string propertyName, byte[] getValueBuffer, byte[] getExtraValueBuffer)
        {
            IntPtr tempValueBuffer = CreateVoidPtr(getValueBuffer);
            // A write with no extra value passes IntPtr.Zero, whereas a read passes a zeroed
            // buffer.
            IntPtr tempExtraValueBuffer = getExtraValueBuffer == null ? IntPtr.Zero : CreateVoidPtr(getExtraValueBuffer);
            PropertyControl(devInfo, propertyName, tempValueBuffer, tempExtraValueBuffer, 1);
        }

        public static void SetPropertyValue<T>(DEVICEINFO devInfo, string propertyName, byte[] getValueBuffer, T t) where T : struct
        {
            IntPtr tempValueBuffer = CreateVoidPtr(getValueBuffer);
            IntPtr tempExtraValueBuffer = t.ConvertToIntPtr();
            PropertyControl(devInfo, propertyName, tempValueBuffer, tempExtraValueBuffer, 1);
        }

        /// <summary>
        /// Reads (rOrW 0) or writes (1) the property through the driver and frees both buffers; a read
        /// answers the value buffer's bytes.
        /// </summary>
        private static byte[] PropertyControl(DEVICEINFO devInfo, string propertyName, IntPtr valueBuffer, IntPtr extraValueBuffer, byte rOrW)
        {
            try
            {
                DllWrapper.PropertyControl(devInfo, propertyName, ref valueBuffer, ref extraValueBuffer, rOrW).ResultHandle();
                return rOrW == 0 ? GetBytesFromIntPtr(valueBuffer) : null;
            }
            finally
            {
                Marshal.FreeHGlobal(valueBuffer);
                Marshal.FreeHGlobal(extraValueBuffer);
            }
        }

        public static void SetPropertValue(this Property property, byte[] value)
        {
            // Fills ExtraValue through ValueHanle only when PropertyInfo declares an extra value
            // and none has been set yet.
            if (property.PropertyInfo.ExtraValue != null && property.ExtraValue == null)
                property.ValueHanle();
            SetPropertyValue(property.DeviceType.GetDeviceInfo(), property.PropertyInfo.PropertyName, value, property.ExtraValue);
        }

        public static void SetPropertValue(this Property property, byte[] value, byte[] extraValue)
        {
            // The same lazy fill runs even though the explicit extraValue is what gets sent.
            if (property.PropertyInfo.ExtraValue != null && property.ExtraValue == null)
                property.ValueHanle();
            SetPropertyValue(property.DeviceType.GetDeviceInfo(), property.PropertyInfo.PropertyName, value, extraValue);
        }

        /// <summary>
        /// Matches on the type's short name. For example, a buffer holding UTF-16 "42\0" with Int32
        /// becomes BitConverter bytes of 42, which are {42,0,0,0} on little-endian. Any parse
        /// failure returns the raw buffer unchanged.
        /// </summary>
        private static byte[] ConvertToValueBytes(this byte[] propertyValue, Type type)
        {
            try
            {
                switch (type.Name)
                {
                    case "Int32": return BitConverter.GetBytes(propertyValue.ConvertBytesToInt());
                    case "UInt32": return BitConverter.GetBytes(propertyValue.ConvertBytesToUint());
                    case "Single": return BitConverter.GetBytes(propertyValue.ConvertBytesToFloat());
                    default: return propertyValue;
                }
            }
            catch (Exception) { return propertyValue; }
        }

        internal static string ConvertToString(this byte[] propertyValue)
        {
            // Decodes the whole buffer as UTF-16 LE and keeps the text before the first null;
            // without one, IndexOf gives -1 and Substring throws.
            var str = Encoding.Unicode.GetString(propertyValue);
            return str.Substring(0, str.IndexOf('\0'));
        }

        internal static int ConvertBytesToInt(this byte[] propertyValue)
        {
            return Convert.ToInt32(propertyValue.ConvertToString());
        }

        internal static int ConvertBytesToUint(this byte[] propertyValue)
        {
            // Parses as a signed Int64 and keeps the low 32 bits, so the UInt32 case produces the
            // four bytes of the unsigned value.
            return unchecked((int)Convert.ToInt64(propertyValue.ConvertToString()));
        }

        internal static float ConvertBytesToFloat(this byte[] propertyValue)
        {
            // Convert.ToSingle uses the current culture, so the decimal separator it accepts
            // depends on the machine's settings.
            return Convert.ToSingle(propertyValue.ConvertToString());
        }

        /// <summary>
        /// Returns new unmanaged memory owned by the caller.
        /// </summary>
        internal static IntPtr ConvertToIntPtr<T>(this T t) where T : struct
        {
            IntPtr pointer = Marshal.AllocHGlobal(Marshal.SizeOf(t));
            Marshal.StructureToPtr(t, pointer, false);
            return pointer;
        }

        /// <summary>
        /// Zero-pads the value to STATIC_BUFFER_SIZE so the driver always receives a full buffer.
        /// </summary>
        static private IntPtr CreateVoidPtr(byte[] value)
        {
            var buffer = new byte[STATIC_BUFFER_SIZE];
            value.CopyTo(buffer, 0);
            IntPtr tempValueBuffer = Marshal.AllocHGlobal(STATIC_BUFFER_SIZE);
            Marshal.Copy(buffer, 0, tempValueBuffer, STATIC_BUFFER_SIZE);
            return tempValueBuffer;
        }

        static private byte[] GetBytesFromIntPtr(IntPtr intPtr)
        {
            var buffer = new byte[STATIC_BUFFER_SIZE];
            Marshal.Copy(intPtr, buffer, 0, STATIC_BUFFER_SIZE);
            return buffer;
        }

        static private IntPtr CreateVoidPtr()
        {
            IntPtr tempValueBuffer = Marshal.AllocHGlobal(STATIC_BUFFER_SIZE);
            byte[] buffer = new byte[STATIC_BUFFER_SIZE];
            Marshal.Copy(buffer, 0, tempValueBuffer, STATIC_BUFFER_SIZE);
            return tempValueBuffer;
        }

        /// <summary>
        /// Needs at least SizeOf(T) bytes and ignores any extra bytes; the temporary buffer is
        /// freed in finally even if PtrToStructure throws.
        /// </summary>
        public static T BytesToStructure<T>(this byte[] bytes)
        {
            int length = Marshal.SizeOf(typeof(T));
            if (bytes.Length < length)
                throw new Exception("Invalid parameter");
            IntPtr buffer = Marshal.AllocHGlobal(length);
            try
            {
                Marshal.Copy(bytes, 0, buffer, length);
                return (T)Marshal.PtrToStructure(buffer, typeof(T));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// Serialises a structure into a new array whose length is its marshalled size.
        /// </summary>
        public static byte[] getBytes<T>(this T t)
        {
            int size = Marshal.SizeOf(t);
            byte[] bytes = new byte[size];
            IntPtr ptr = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(t, ptr, false);
            Marshal.Copy(ptr, bytes, 0, size);
            Marshal.FreeHGlobal(ptr);
            return bytes;
        }

        /// <summary>
        /// Zero means success, and -1, 1 and 2 map to ErrorCode names. Any other code becomes
        /// "unkown errorcode: N", for example 5 gives "unkown errorcode: 5".
        /// </summary>
        public static void ResultHandle(this int resultCode)
        {
            switch (resultCode)
            {
                case 0: break;
                case -1: throw new Exception(ErrorCode.ACL_ERROR_NOT_SUPPORT.GetEnumName());
                case 1: throw new Exception(ErrorCode.ACL_ERROR_GENERAL.GetEnumName());
                case 2: throw new Exception(ErrorCode.ACL_ERROR_DEVICE_NOT_FOUND.GetEnumName());
                default: throw new Exception(ErrorCode.unkown.GetEnumName() + " errorcode: " + resultCode);
            }
        }
    }
}
