/*
 * Defines the game events the lighting logic can react to, plus the record that carries one
 * event's raw details. Most enum members carry a LogicDescription label. LoLEventOper.GetEvent
 * reads a LOLEventDetail and swaps its raw type for a more specific member, or for DefaultLight,
 * before lights are chosen.
 */
using System.Collections.Generic;
using Evrenor.ClassLib;

namespace Game.Core.Entity.LOL
{
    /// <summary>
    /// Members take integer values from their position, so inserting one shifts every later value
    /// and anything keyed on those integers.
    /// </summary>
    public enum LOLEvent
    {
        [LogicDescription("玩家击杀玩家")]
        ChampionKill,
        [LogicDescription("连续击杀")]
        Multikill,
        [LogicDescription("获得普通任务成就前，击杀防御塔")]
        TurretKilled,
        [LogicDescription("本局游戏首次小龙里程碑(6,7,8号龙)")]
        FirstBrick,
        [LogicDescription("对面本局游戏首次小龙里程碑(6,7,8号龙)")]
        EnemyFirstBrick,
        /// <summary>
        /// Has no description; GetEvent returns it when the turret's killer or an assister is on
        /// the other side from the active player.
        /// </summary>
        EnemyTurretKilled,
        [LogicDescription("摧毁一个兵营")]
        InhibitorKilled,
        [LogicDescription("获得一个全体出击击杀成就")]
        Ace,
        [LogicDescription("获得一个海岛之主成就")]
        DragonKill,
        [LogicDescription("获得一个虚空对手成就")]
        BaronKill,
        [LogicDescription("玩家退出游戏 / 睡着/订阅模式")]
        Afk,
        [LogicDescription("游戏结束")]
        GameEnd,
        [LogicDescription("游戏开始(15分钟内)")]
        GameStart,
        [LogicDescription("游戏开始")]
        GameStart1,
        [LogicDescription("蓝色方获胜")]
        BuleVictory,
        [LogicDescription("蓝色方失败")]
        BuleDefeat,
        [LogicDescription("红色方失败")]
        RedDefeat,
        [LogicDescription("首次击杀")]
        FirstBlood,
        [LogicDescription("多杀")]
        DoubleKill,
        [LogicDescription("三杀")]
        TripleKill,
        [LogicDescription("四杀")]
        Quadrakill,
        [LogicDescription("水元素")]
        WaterKill,
        [LogicDescription("风元素")]
        AirKill,
        [LogicDescription("地元素")]
        EarthKill,
        [LogicDescription("火元素")]
        FireKill,
        [LogicDescription("巨龙")]
        ElderKill,
        [LogicDescription("击杀摧毁塔内友军")]
        TowerCleanKill,
        [LogicDescription("击杀摧毁敌方全部塔")]
        TowerPerfectKill,

        [LogicDescription("备用1")]
        Spare1,
        [LogicDescription("备用2")]
        Spare2,
        [LogicDescription("备用3")]
        Spare3,
        [LogicDescription("备用4")]
        Spare4,
        [LogicDescription("备用5")]
        Spare5,
        /// <summary>
        /// Neither this member nor the next carries a description, and GetEvent never produces
        /// them.
        /// </summary>
        MultiKil_Quadrakill,
        MultiKil_Double,

        /// <summary>
        /// GetEvent falls back to this member when an event does not concern the active player or
        /// their team.
        /// </summary>
        [LogicDescription("默认灯光")]
        DefaultLight
    }
    /// <summary>
    /// Raw details of one event; GetEvent reads the type, the names, the streak, the dragon kind,
    /// the assister list and the result string.
    /// </summary>
    public class LOLEventDetail
    {
        public LOLEvent LOLEvent;
        public string KillerName;
        public string VictimName;
        public string DragonType;
        public string Acer;
        public int KillStreak;
        public string StealerName;
        public string Recipient;
        /// <summary>
        /// For FirstBrick and TurretKilled events, GetEvent calls Contains on this list. A null
        /// list throws for any player checked before the killer is found.
        /// </summary>
        public List<string> Assisters;
        /// <summary>
        /// GetEvent compares this to "Win" for GameEnd; any other value, including null, is treated
        /// as a loss.
        /// </summary>
        public string Result;
    }
}
