/*
 * While the app is started and game sync is on, polls every three seconds for a game mode that
 * matches the foreground process. Any non-null result is pushed to every SignalR client under
 * "GameSync".
 */
using GToolBase.Option.Common.Equment;
using GToolBase.Option.Common;
using GToolBase.Option.Equment;
using Microsoft.AspNetCore.SignalR;
using System;
using System.Threading;
using Zenas.ClassLib;

namespace G_Menu.Hubs
{
    public partial class GMenuHub
    {
        /// <summary>
        /// 每3秒按前台软件切换显示器的游戏模式(游戏同步), 切换后通知客户端
        /// </summary>
        public void TimerGameSync()
        {
            // The loop never returns, so this method needs a thread of its own.
            while (true)
            {
                try
                {
                    if (SystemOper.IsStart && DisPlayBase.GameSyncStart())
                    {
                        JsonResult result = DisPlayBase.TimerGameSync(SystemBase.GetForegroundProcess());
                        if (result != null)
                        {
                            result.RequestId = nameof(TimerGameSync);
                            // The send is not awaited, so a fault in the asynchronous send never
                            // reaches the catch below.
                            StartClient.All.SendAsync("GameSync", result.JsonSerialize());
                        }
                    }
                }
                catch (Exception e)
                {
                    ConsoleExtend.WriteLine(e.ToString());
                }
                // The sleep also runs after an exception, so a failing poll repeats every three
                // seconds.
                Thread.Sleep(3000);
            }
        }
    }
}
