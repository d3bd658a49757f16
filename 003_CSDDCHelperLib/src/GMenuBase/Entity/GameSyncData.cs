/*
 * Holds the game-sync on/off attribute, which starts at false, and the per-application list, which
 * starts as an empty GameSyncInfo array of length zero rather than null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GMenuBase.Entity
{
    /// <summary>
    /// 游戏模式快速切换。
    /// </summary>
    [Serializable]
    public class GameSyncData
    {
        public CSDDCHelperLib.Entity.AttributeInfo GameSyncChgMode { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("GameSyncChgMode", false);
        public CSDDCHelperLib.Entity.AttributeInfo GameSyncList { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("GameSyncList", new List<GameSyncInfo>().ToArray());
    }
}
