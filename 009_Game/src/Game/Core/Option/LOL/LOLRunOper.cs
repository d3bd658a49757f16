using Game.Core.Entity;
using Game.Core.Entity.LOL;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using Evrenor.ClassLib;

namespace Game.Core.Option.LOL
{
    /// <summary>
    /// 英雄联盟: 每秒读取本机游戏客户端的对局数据, 新事件按玩家与队伍判定后执行对应灯效
    /// </summary>
    public class LOLRunOper : LoLEventOper
    {
        /// <summary>
        /// 游戏客户端的对局数据(客户端用自签名证书)
        /// </summary>
        public static string GameDataUrl = "https://127.0.0.1:2999/liveclientdata/allgamedata";

        private static readonly HttpClient Client = new HttpClient(new HttpClientHandler
        {
            ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) => true
        })
        { Timeout = TimeSpan.FromSeconds(2) };

        private Thread PollThread;

        /// <summary>
        /// 已处理的最后一个事件
        /// </summary>
        private int LastEventID = -1;

        /// <summary>
        /// 已读到当前对局
        /// </summary>
        private bool InGame;

        /// <summary>
        /// 默认灯效: 前端送来的灯效方案
        /// </summary>
        public override List<LightInfo> DefaultLights()
        {
            return LightData;
        }

        /// <summary>
        /// 方案中的默认灯效(非玩家事件也映射到它)
        /// </summary>
        public override LightInfo DefaultLight(bool bInit = false)
        {
            return LightData.Find(x => x.EventName == LOLEvent.DefaultLight.ToString()) ?? new LightInfo();
        }

        public override void GameStart()
        {
            if (PollThread == null)
            {
                PollThread = new Thread(Poll) { IsBackground = true };
                PollThread.Start();
            }
        }

        private void Poll()
        {
            while (true)
            {
                try
                {
                    foreach (LOLEvent lolEvent in ReadGameData(Client.GetStringAsync(GameDataUrl).Result))
                    {
                        if (GameSwitch)
                        {
                            GameRun(lolEvent.ToString(), true);
                        }
                    }
                }
                catch (Exception)
                {
                    //游戏未运行
                    LastEventID = -1;
                    InGame = false;
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// 读取一次对局数据, 返回新事件的灯效事件; 对局开始后第一次读到的事件只记下不执行
        /// </summary>
        public List<LOLEvent> ReadGameData(string json)
        {
            JObject data = JObject.Parse(json);
            string activePlayerName = (string)data["activePlayer"]?["summonerName"];
            List<LOLPlayer> players = new List<LOLPlayer>();
            foreach (JToken player in data["allPlayers"] ?? new JArray())
            {
                players.Add(new LOLPlayer() { summonerName = (string)player["summonerName"], TeamType = ((string)player["team"]).Parse<TeamType>() });
            }
            TeamType team = players.Find(x => x.summonerName == activePlayerName)?.TeamType ?? TeamType.ORDER;
            List<LOLEvent> result = new List<LOLEvent>();
            bool firstRead = !InGame;
            InGame = true;
            foreach (JToken item in data["events"]?["Events"] ?? new JArray())
            {
                int eventID = (int)item["EventID"];
                if (eventID <= LastEventID)
                {
                    continue;
                }
                LastEventID = eventID;
                if (firstRead || !Enum.TryParse((string)item["EventName"], out LOLEvent lolEvent))
                {
                    continue;
                }
                LOLEventDetail detail = item.ToObject<LOLEventDetail>();
                detail.LOLEvent = lolEvent;
                detail.Assisters = detail.Assisters ?? new List<string>();
                result.Add(GetEvent(detail, activePlayerName, team, players));
            }
            return result;
        }
    }
}
