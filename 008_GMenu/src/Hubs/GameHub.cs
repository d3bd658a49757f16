/*
 * Exposes game-mode operations (game list, events, lighting, brightness, an on/off switch) as hub
 * methods. Each forwards to a static GameOper call and broadcasts the JSON-serialized result
 * through StartClient.All. Most methods use nameof for both the RequestId and the client method
 * name, so renaming a method also renames what clients receive. The exceptions are GameSwitchSet,
 * which replies on GameStatus; SetBrightness, which replies on GetBrightness; and EventTest, which
 * replies on "revice". GameChange, GameSwitchSet, LightDataRefush and EventTest also pass their
 * raw input text to ThrowError.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game.Core.Entity;
using Game.Core.Option;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using Evrenor.ClassLib;


namespace G_Menu.Hubs
{
    /// <summary>
    /// StartClient and ThrowError come through the SystemHub base chain.
    /// </summary>
    public class GameHub : SystemHub
    {
        public GameHub(ILogger<GameHub> logger) : base(logger)
        {
            // HubName is assigned after the base constructor has run, so the base constructor
            // cannot see this value.
            HubName = nameof(GameHub);
        }
        /*===========================遊戲模式==============================*/
        public async Task GameDispaly()
        {
            try
            {
                var result = GameOper.GameDispaly();
                result.RequestId = nameof(GameDispaly);
                await StartClient.All.SendAsync(nameof(GameDispaly), result.JsonSerialize());
            }
            catch (Exception ex)
            {
                ThrowError(ex, nameof(GameDispaly), nameof(GameDispaly));
            }

        }
        public async Task GetGameList()
        {
            try
            {
                // The result is broadcast to every client under the "GetGameList" method, not only
                // to the caller.
                var result = GameOper.GetGameList();
                result.RequestId = nameof(GetGameList);
                await StartClient.All.SendAsync(nameof(GetGameList), result.JsonSerialize());

            }
            catch (Exception ex)
            {
                ThrowError(ex, nameof(GetGameList), nameof(GetGameList));
            }
        }
        public async Task GetEventList()
        {
            try
            {
                var result = GameOper.GetEventList();
                result.RequestId = nameof(GetEventList);
                await StartClient.All.SendAsync(nameof(GetEventList), result.JsonSerialize());

            }
            catch (Exception ex)
            {
                ThrowError(ex, nameof(GetEventList), nameof(GetEventList));
            }
        }
        public async Task GameChange(string gameType)
        {
            try
            {
                // gameType arrives as text and is parsed to the GameType enum inside the try. Any
                // parse exception is reported together with the received text.
                var result = GameOper.GameChange(gameType.Parse<GameType>());
                result.RequestId = nameof(GameChange);
                await StartClient.All.SendAsync(nameof(GameChange), result.JsonSerialize());

            }
            catch (Exception ex)
            {
                ThrowError(ex, nameof(GameChange), nameof(GameChange), $"gameType:{gameType}");
            }
        }
        public async Task GameStatus()
        {
            try
            {
                var result = GameOper.GameStatus();
                result.RequestId = nameof(GameStatus);
                await StartClient.All.SendAsync(nameof(GameStatus), result.JsonSerialize());

            }
            catch (Exception ex)
            {
                ThrowError(ex, nameof(GameStatus), nameof(GameStatus));
            }
        }
        public async Task GameSwitchSet(string gameSwitch)
        {
            try
            {
                // Only the integer 1 turns the switch on. For example, "0", "2" or "-1" all pass
                // false.
                var result = GameOper.GameSwitchSet(gameSwitch.ToInt32() == 1);
                result.RequestId = nameof(GameSwitchSet);
                // The reply goes to the GameStatus client method, so a GameStatus handler also
                // sees switch changes.
                await StartClient.All.SendAsync(nameof(GameStatus), result.JsonSerialize());
            }
            catch (Exception ex)
            {
                ThrowError(ex, nameof(GameStatus), nameof(GameSwitchSet), $"gameSwitch:{gameSwitch}");
            }
        }
        public async Task GetDefaultLight()
        {
            try
            {
                var result = GameOper.GetDefaultLight();
                result.RequestId = nameof(GetDefaultLight);
                await StartClient.All.SendAsync(nameof(GetDefaultLight), result.JsonSerialize());

            }
            catch (Exception ex)
            {
                ThrowError(ex, nameof(GetDefaultLight), nameof(GetDefaultLight));
            }
        }
        public async Task LightDataRefush(string lightData)
        {
            try
            {
                // lightData is JSON for a list of LightInfo. Deserialization happens inside the
                // try, and the raw text is included in any error report.
                var result = GameOper.LightDataRefush(lightData.JsonDeserialize<List<LightInfo>>());
                result.RequestId = nameof(LightDataRefush);
                await StartClient.All.SendAsync(nameof(LightDataRefush), result.JsonSerialize());

            }
            catch (Exception ex)
            {
                ThrowError(ex, nameof(LightDataRefush), nameof(LightDataRefush), $"lightData:{lightData}");
            }
        }
        public async Task EventTest(string gameType, string gameEvent, string level)
        {
            try
            {
                // Switches to the given game type first, then runs the event. The results of both
                // calls are discarded.
                GameOper.GameChange(gameType.Parse<GameType>());
                GameOper.GameRun(gameEvent);
                // The acknowledgement is a fresh JsonResult carrying only its RequestId, sent to
                // "revice".
                await StartClient.All.SendAsync("revice", new JsonResult() { RequestId = nameof(EventTest) }.JsonSerialize());
            }
            catch (Exception ex)
            {
                ThrowError(ex, "revice", nameof(EventTest), $"gameType:{gameType},gameEvent:{gameEvent},level:{level}");
            }
        }
        public async Task GetBrightness()
        {
            try
            {
                // The read reply uses "GetBrightness", the same channel SetBrightness answers on.
                var result = GameOper.GetBrightness();
                result.RequestId = nameof(GetBrightness);
                await StartClient.All.SendAsync(nameof(GetBrightness), result.JsonSerialize());
            }
            catch (Exception ex)
            {
                ThrowError(ex, "revice", nameof(GetBrightness));
            }
        }
        public async Task SetBrightness(string iValue)
        {
            try
            {
                // iValue is converted to an integer inside the try. The reply goes on the
                // GetBrightness channel, so brightness reads and writes share one client handler.
                var result = GameOper.SetBrightness(iValue.ToInt32());
                result.RequestId = nameof(SetBrightness);
                await StartClient.All.SendAsync(nameof(GetBrightness), result.JsonSerialize());
            }
            catch (Exception ex)
            {
                ThrowError(ex, "revice", nameof(SetBrightness));
            }
        }
        public async Task EqumentCancel()
        {
            try
            {
                // The result is tagged and broadcast under "EqumentCancel", the method's own name.
                var result = GameOper.EqumentCancel();
                result.RequestId = nameof(EqumentCancel);
                await StartClient.All.SendAsync(nameof(EqumentCancel), result.JsonSerialize());
            }
            catch (Exception ex)
            {
                ThrowError(ex, "revice", nameof(EqumentCancel));
            }
        }
    }
}
