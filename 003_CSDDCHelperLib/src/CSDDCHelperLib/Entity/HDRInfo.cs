/*
 * Records, per monitor name, whether HDR is supported and whether it is enabled.
 */
namespace CSDDCHelperLib.Entity
{
    public class HDRInfo
    {
        public string MonitorName { get; set; }
        public bool Supported { get; set; }
        public bool Enabled { get; set; }
    }
}
