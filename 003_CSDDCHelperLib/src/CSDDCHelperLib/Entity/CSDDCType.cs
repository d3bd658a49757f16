using System.ComponentModel;

namespace CSDDCHelperLib.Entity
{
    public enum CSDDCType
    {
        /// <summary>
        /// AOC显示器
        /// </summary>
        [Description("AOC显示器")]
        LANRALIN,
        /// <summary>
        /// ENV显示器
        /// </summary>
        [Description("ENV显示器")]
        ENV,
        /// <summary>
        /// PHL显示器
        /// </summary>
        [Description("PHL显示器")]
        PRIDETIX,
        iMonitoring,
        GamingOSD,
        iManager,
    }
}
