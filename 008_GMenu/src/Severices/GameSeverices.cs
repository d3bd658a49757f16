/*
 * Hosted service whose constructor calls GameOper.GameStart when dependency injection creates it
 * at host start. ExecuteAsync then idles until shutdown.
 */
using CToolClassLib.Sys;
using Game.Core.Option;
using ILoggerLib;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System.Threading;
using System.Threading.Tasks;
using Zenas.ClassLib;

namespace G_Menu.Severices
{
    public class GameSeverices : BackgroundService
    {
        private readonly ILogger<GToolSeverices> _logger;

        /// <param name="logger"></param>
        public GameSeverices(ILogger<GToolSeverices> logger)

        {
            _logger = logger;
            try
            {
                // Runs during construction, so game start-up finishes before the host moves on to
                // the next registered service.
                GameOper.GameStart();
            }
            catch (System.Exception ex)
            {
                // Errors are logged and swallowed, so a failed game start does not stop the host.
                _logger?.LogError(ex.ToString());
                ConsoleExtend.WriteLine(ex.ToString());
            }
        }

        /// <param name="stoppingToken"></param>
        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            while (!stoppingToken.IsCancellationRequested)
            {
                // The delay ignores the token, so shutdown can take up to one extra second.
                await Task.Delay(1000);
            }
        }
    }
}
