/*
 * Carries four 16-bit USB identifiers (vendor, product, usage page, usage) and an int nSensor. The
 * five-argument constructor fills all five in that order, and the parameterless one leaves each at
 * 0.
 */
namespace GTool.Core.Entity
{
    public class EquipmentInfo
    {
        public EquipmentInfo() { }

        public EquipmentInfo(ushort vid, ushort pid, ushort page , ushort uage, int sensor)
        {
            this.USB_VID = vid;
            this.USB_PID = pid;
            this.USB_USAGE_PAGE = page;
            this.USB_USAGE = uage;

            this.nSensor = sensor;
        }

        public ushort USB_VID { get; set; }

        public ushort USB_PID { get; set; }

        public ushort USB_USAGE_PAGE { get; set; }

        public ushort USB_USAGE { get; set; }

        public int nSensor { get; set; }
    }
}
