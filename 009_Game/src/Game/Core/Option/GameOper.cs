/*
 * Static front end that routes requests to the handler for the currently selected game type.
 * Handlers are created lazily and cached per GameType under a lock: LOL gets an LOLRunOper, every
 * other type a GameRunOper. Each game therefore keeps its own light data and switch state for the
 * life of the process. GameChange sets the selected type, and most other calls forward to Game,
 * which resolves that type on each access. GameDispaly reports whether two particular devices are
 * connected and the display's name contains a given model string.
 */
using Game.Core.Entity;
using Game.Core.Option.LOL;
using GtoolBase.DevUSBEvent;
using GToolBase.Option.Equment;
using System.Collections.Generic;
using Evrenor.ClassLib;

namespace Game.Core.Option
{
    public class GameOper
    {
        private static readonly object obj = new object();
        private static readonly Dictionary<GameType, IGame> _GameDic = new Dictionary<GameType, IGame>();
        /// <summary>
        /// The lock makes check-then-add atomic, so concurrent first calls for one type share a
        /// single handler.
        /// </summary>
        public static IGame GameDic(GameType gameType)
        {
            lock (obj)
            {
                if (!_GameDic.ContainsKey(gameType))
                {
                    if (gameType == GameType.LOL)
                        _GameDic.Add(gameType, new LOLRunOper());
                    else
                        _GameDic.Add(gameType, new GameRunOper());
                }
                return _GameDic[gameType];
            }

        }
        /// <summary>
        /// Resolved on every access, so a later GameChange redirects all subsequent calls.
        /// </summary>
        public static IGame Game => GameDic(GameType);

        /// <summary>
        /// Starts at UNLL, so calls made before any GameChange go to a GameRunOper created for that
        /// value.
        /// </summary>
        private static GameType GameType { get; set; } = GameType.UNLL;

        /// <summary>
        /// Creates a handler for each entry GetDatas returns for GameType, parsing the entry's name
        /// back to the enum, and calls its GameStart.
        /// </summary>
        public static void GameStart()
        {
            foreach (var item in typeof(GameType).GetDatas())
            {
                GameDic(item.Name.Parse<GameType>()).GameStart();
            }
        }
        public static JsonResult GetGameList()
        {
            return new JsonResult() { Tag = typeof(GameType).GetDatas() };
        }

        public static JsonResult GetEventList()
        {
            return Game.GetEventList();
        }

        public static JsonResult GameChange(GameType gameType)
        {
            GameType = gameType;
            return GameStatus();
        }
        public static JsonResult GameStatus()
        {
            return Game.GameStatus();
        }
        public static JsonResult GameSwitchSet(bool gameSwitch)
        {
            return Game.GameSwitchSet(gameSwitch);
        }

        public static JsonResult LightDataRefush(List<LightInfo> lightData)
        {
            return Game.LightDataRefush(lightData);
        }

        /// <summary>
        /// Passes isStart true, which makes the handler log the event and start a new light run.
        /// </summary>
        public static void GameRun(string eventName)
        {
            Game.GameRun(eventName, true);
        }
        public static JsonResult GetDefaultLight()
        {
            return new JsonResult() { Tag = Game.DefaultLights() };
        }
        public static JsonResult GetBrightness()
        {
            return Game.GetBrightness();
        }
        public static JsonResult SetBrightness(int ivalue)
        {
            return Game.SetBrightness(ivalue);
        }
        public static JsonResult EqumentCancel()
        {
            return Game.EqumentCancel();
        }

        public static void PullOutPlugTest()
        {
            Game.PullOutPlugTest();
        }

        public static JsonResult GameDispaly()
        {
            // Both devices must be connected. The LANRALIN equipment is cast to IDisPlay to read
            // the current display name.
            if (EquimentBase.ConnectionState(Device_E.A3_CDeviceMNTENE6K7750) && EquimentBase.ConnectionState(Device_E.LANRALIN))
            {
                var curDisplayName = (EquimentBase.EqumentDic[Device_E.LANRALIN] as GTool.Core.IDisPlay).GetCurDisplayName().Tag.ToString();
                if (curDisplayName.Contains("AG275QX"))
                {
                    return new JsonResult() { Tag = true };
                }
            }
            return new JsonResult() { Tag = false };
        }

    }

}
