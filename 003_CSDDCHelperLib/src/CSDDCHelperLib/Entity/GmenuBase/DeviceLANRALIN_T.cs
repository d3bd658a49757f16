/*
 * Holds a per-instance copy of device settings taken from the shared
 * DDCHelAPIOper.DeviceLANRALIN_T. The parameterless constructor reads the shared data only when
 * DDCHelAPIOper.G_bSupportDDCCICommand is true. Otherwise, the property initialisers leave a fresh
 * default object in each settings group. The bool constructor never reads the shared data.
 */
using GMenuBase.Entity;
using Zenas.ClassLib;
using System;
using CSDDCHelperAPILib;

namespace CSDDCHelperLib.Entity.GmenuBase
{
    [Serializable]
    public class DeviceLANRALIN_T
    {
        /// <summary>
        /// The flag is ignored: each group keeps its default new object and stMonitorEDIDInfo_T
        /// stays unassigned.
        /// </summary>
        public DeviceLANRALIN_T(bool isCreate)
        {              
        }
        public DeviceLANRALIN_T()
        {

            if (DDCHelAPIOper.G_bSupportDDCCICommand)
            {
                if(DDCHelAPIOper.DeviceLANRALIN_T == null)
                {
                    // Loading runs only while the shared instance is still null, so later
                    // constructions reuse what is already loaded; the reads below dereference it
                    // without a further check.
                    DDCHelAPIOper.DataLoad();
                }
               
                // The EDID info is assigned as it stands, unlike the six settings groups below,
                // which each pass through ToCloning.
                this.stMonitorEDIDInfo_T = DDCHelAPIOper.DeviceLANRALIN_T.stMonitorEDIDInfo_T;
                this.DisPlayInfo = DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.ToCloning<DisPlayInfo>();

                this.ECOModeInfo = DDCHelAPIOper.DeviceLANRALIN_T.ECOModeInfo.ToCloning<ECOModeInfo>();
                this.GameModeInfo = DDCHelAPIOper.DeviceLANRALIN_T.GameModeInfo.ToCloning<GameModeInfo>();
                this.GameSyncData = DDCHelAPIOper.DeviceLANRALIN_T.GameSyncData.ToCloning<GameSyncData>();
                this.HotKeyInfo = DDCHelAPIOper.DeviceLANRALIN_T.HotKeyInfo.ToCloning<HotKeyInfo>();
                this.LightFXInfo = DDCHelAPIOper.DeviceLANRALIN_T.LightFXInfo.ToCloning<LightFXInfo>();
                this.VGAInfo = DDCHelAPIOper.DeviceLANRALIN_T.VGAInfo.ToCloning<VGAInfo>();
            }
        }
        public stMonitorEDIDInfo_T stMonitorEDIDInfo_T { get; set; }
        public DisPlayInfo DisPlayInfo { get; set; } = new DisPlayInfo();
        public ECOModeInfo ECOModeInfo { get; set; } = new ECOModeInfo();
        public GameModeInfo GameModeInfo { get; set; } = new GameModeInfo();
        public GameSyncData GameSyncData { get; set; } = new GameSyncData();
        /// <summary>
        /// 快捷键模块用户设定值
        /// </summary>
        public HotKeyInfo HotKeyInfo { get; set; } = new HotKeyInfo();
        public LightFXInfo LightFXInfo { get; set; } = new LightFXInfo();
        public VGAInfo VGAInfo { get; set; } = new VGAInfo();
    }
}
