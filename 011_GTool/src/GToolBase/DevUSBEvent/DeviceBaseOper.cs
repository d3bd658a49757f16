/*
 * Turns a name into Device_E, keeping Parse's result only if it is ZZ_CDeviceSync or its ToString
 * equals the input exactly; any other result becomes LANRALIN_CDeviceAG273QS4R4.
 */
using Zenas.ClassLib;

namespace GtoolBase.DevUSBEvent
{
    public static class DeviceBaseOper
    {
        public static Device_E GetDevice(this string device) 
        {
            Device_E d = device.Parse<Device_E>();
            if(d == Device_E.ZZ_CDeviceSync || d.ToString() == device)
            {

            }
            else
            {
                d = Device_E.LANRALIN_CDeviceAG273QS4R4;
            }
            return d;
        }

    }
}
