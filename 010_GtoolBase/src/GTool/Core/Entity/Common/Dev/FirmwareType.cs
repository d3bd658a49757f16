/*
 * Lists the firmware and library kinds scanned for upgrades; as plain enum members they count up
 * from zero in declaration order.
 */
namespace GTool.Core.Entity.Common.Dev
{
    /// <summary>
    /// 扫描升级固件类型
    /// </summary>
    public enum FirmwareType
    {
        GToolBase,
        EqumentOpenBase,
        CSDDCHelperLib,
        DDCHelperLib,
        EneEc,
        USBENE6K7750Lib,
        BeiYingUSBLib,
        MSAccess_AGM600,
        MSAccess_GM300,
        MSAccess_GM510,
        MSAccess_GM530,
        KBAccess_GK530,
        IxleRel,
        MelvibexITMCU_x64,
        MelvibexITMCU_x86,
        ObmeFen,
        VelneRex
    }
}
