using GtoolBase.DevUSBEvent;
using GToolBase.Entity;
using System.Collections.Generic;

namespace Game.Core.Entity
{
    /// <summary>
    /// 游戏类型
    /// </summary>
    public enum GameType
    {
        UNLL,
        LOL,
    }

    /// <summary>
    /// 一个游戏事件的灯效: 依次执行的灯效计划
    /// </summary>
    public class LightInfo
    {
        public string EventName { get; set; }

        public List<LightPlanInfo> LightPlanList { get; set; } = new List<LightPlanInfo>();
    }

    /// <summary>
    /// 同时执行的一组设备灯效
    /// </summary>
    public class LightPlanInfo
    {
        public List<LightDetailInfo> LightDetailList { get; set; } = new List<LightDetailInfo>();
    }

    /// <summary>
    /// 一个设备的灯效与持续时间(毫秒)
    /// </summary>
    public class LightDetailInfo
    {
        public Device_E Device { get; set; }

        public SyncDevFile GameLight { get; set; }

        public int StopTime { get; set; }
    }
}

namespace Game.Core.Entity.LOL
{
    /// <summary>
    /// 队伍: ORDER(蓝方) / CHAOS(红方)
    /// </summary>
    public enum TeamType
    {
        ORDER,
        CHAOS,
    }

    /// <summary>
    /// 对局中的玩家
    /// </summary>
    public class LOLPlayer
    {
        public string summonerName { get; set; }

        public TeamType TeamType { get; set; }
    }
}
