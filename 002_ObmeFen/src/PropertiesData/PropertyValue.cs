/*
 * Holds the declared value type of a property together with either an inclusive-looking Min/Max
 * pair or an enum Range, and checks candidate values against it.
 */
using ObmeFen.PropertiesData.EqControl;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObmeFen.PropertiesData
{
    public class PropertyValue
    {
        public PropertyValue(Type valueType, int min, int max)
        {
            ValueType = valueType;
            Min = min;
            Max = max;
        }

        public PropertyValue(Type valueType, IEnumerable<Enum> range)
        {
            ValueType = valueType;
            Range = range;
        }

        public IEnumerable<Enum> Range { get; internal set; }

        public Type ValueType { get; }

        public int Max { get; internal set; }

        public int Min { get; internal set; }

        /// <summary>
        /// Bounds are exclusive: with Min 0 and Max 10, 1 to 9 pass while 0 and 10 fail. With Range
        /// set, each member is unboxed to int, which works only for int-backed enums.
        /// </summary>
        public bool Contains(int value)
        {
            if (Range == null)
                return value < this.Max && value > this.Min;
            return Range.Cast<int>().Contains(value);
        }

        /// <summary>
        /// Always uses Min and Max and ignores Range.
        /// </summary>
        public bool Contains(float value)
        {
            return value < this.Max && value > this.Min;
        }
    }
}
