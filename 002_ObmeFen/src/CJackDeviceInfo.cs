/*
 * Holds a device's native info next to the feature bit masks that ObmeFenHelper tests with bitwise
 * checks to decide which properties exist.
 */
namespace ObmeFen
{
    /// <summary>
    /// 设备信息及其支持的功能标志
    /// </summary>
    internal class CJackDeviceInfo
    {
        public DEVICEINFO m_devInfo;
        public int m_dwCMediaDSP0;
        public int m_dwThirdPartyDSP0;
        public int m_dwExtraStreamFunc;
    }
}
