/*
 * Describes one driver property: its id, the name sent to PropertyControl, the value and
 * extra-value descriptors, its kind, whether it is supported, and whether it is a control
 * property.
 */
using System;

namespace ObmeFen.PropertiesData
{
    public class PropertyInfo
    {
        public PropertyInfo(Enum propertyId, string propertyName, PropertyValue value, PropertyValue extraValue, PropertyType propertyType, PropertySupport propertySupport, bool isControlProperty = false)
        {
            PropertyId = propertyId;
            PropertyName = propertyName;
            Value = value;
            ExtraValue = extraValue;
            this.PropertyType = propertyType;
            this.PropertySupport = propertySupport;
            IsControlProperty = isControlProperty;
        }

        public Enum PropertyId { get; }

        public string PropertyName { get; }

        public PropertyValue Value { get; }

        public PropertyValue ExtraValue { get; }

        public PropertyType PropertyType { get; }

        /// <summary>
        /// The only member that can change after construction, and only from inside the assembly.
        /// </summary>
        public PropertySupport PropertySupport { get; internal set; }

        public bool IsControlProperty { get; }
    }
}
