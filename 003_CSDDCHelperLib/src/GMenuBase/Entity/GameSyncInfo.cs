/*
 * Describes one application entry for game sync: a process name, an optional display name, an
 * on/off flag and a mode string.
 */
using System;

namespace GMenuBase.Entity
{
    [Serializable]
    public class GameSyncInfo
    {
        public GameSyncInfo()
        {

        }

        /// <summary>
        /// The second argument is stored in AppName, because sApplicationName is read-only and
        /// computed from the other two name properties.
        /// </summary>
        public GameSyncInfo(bool bOpenTmp, string sApplicationNameTmp, string proccessName, string sApplicationUseModeTmp)
        {
            bOpen = bOpenTmp;
            AppName = sApplicationNameTmp;
            ProccessName = proccessName;
            sApplicationUseMode = sApplicationUseModeTmp;
        }

        public bool bOpen { get; set; }
        public string sApplicationName 
        {
            get 
            {
                // Adds the app name in parentheses only when it is non-empty. For example,
                // "game.exe" with "Game" gives "game.exe (Game)", and with null or "" gives just
                // "game.exe".
                return ProccessName + (!String.IsNullOrEmpty(AppName) ? $" ({AppName})" : "");
            } 
        }
        public string AppName { get; set; }
        public string ProccessName { get; set; }
        public string sApplicationUseMode { get; set; }
    }
}
