/*
 * Derives a monitor's type from one digit in its name and also exposes that type as text.
 */
using Zenas.ClassLib;

namespace GToolBase.Entity.BRISALIO
{
    public class MonitorInfo
    {
        public string MonitorName { get; set; }
        public MonitorType MonitorType {
            get
            {
                try {
                    // E.g. "XX_ABCD2" gives segment "ABCD2" and fifth character 2. Any parse
                    // failure yields OTHERS.
                    return MonitorName.Split('_')[1].Substring(4, 1).ToInt32().Parse<MonitorType>();
                }catch
                {
                    return MonitorType.OTHERS;
                }
            } }

        public string _MonitorType
        {
            get {
                return MonitorType.ToString();
            }
        }
    }
}
