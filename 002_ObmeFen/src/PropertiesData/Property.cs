/*
 * Pairs a PropertyInfo with its target device and carries the raw Value and ExtraValue buffers
 * that SDKExtend sends to the driver.
 */
namespace ObmeFen.PropertiesData
{
    public class Property
    {
        public DeviceType DeviceType { get; }

        public PropertyInfo PropertyInfo { get; }

        public byte[] Value { get; internal set; }

        public byte[] ExtraValue { get; internal set; }

        public Property(PropertyInfo propertyInfo, DeviceType deviceType)
        {
            this.PropertyInfo = propertyInfo;
            this.DeviceType = deviceType;
        }
    }
    
}
