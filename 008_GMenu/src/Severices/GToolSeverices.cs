/*
 * Hosted service whose constructor starts SystemOper in Web mode when dependency injection creates
 * it at host start. Its ExecuteAsync only idles until shutdown.
 */
using GToolBase.Entity;
using GToolBase.Option.Common;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System.Threading;
using System.Threading.Tasks;
using Zenas.ClassLib;

namespace G_Menu.Severices
{
    public class GToolSeverices : BackgroundService
    {
        private readonly ILogger<GToolSeverices> _logger;

        /// <param name="logger"></param>
        public GToolSeverices(ILogger<GToolSeverices> logger)

        {
            _logger = logger;
            try
            {
                _logger?.LogDebug("Start");
                // Runs inside the constructor, so the start happens before ExecuteAsync.
                SystemOper.Start(EqumentSatrt.Web);
            }
            catch (System.Exception ex)
            {
                // Failures are logged to both sinks but not rethrown, so the host still starts
                // without the tool side.
                _logger?.LogError(ex.ToString());
                ConsoleExtend.WriteLine(ex.ToString());
            }
        }

        /// <param name="stoppingToken"></param>
        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            while (!stoppingToken.IsCancellationRequested)
            {
                // The delay is not given the token, so stopping can lag by up to a second.
                await Task.Delay(1000);
            }
        }
    }
}
