/*
 * Hosted service that does no work of its own. Its loop only waits in one-second steps until the
 * host signals shutdown.
 */
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System.Threading;
using System.Threading.Tasks;

namespace G_Menu.Severices
{
    /// <summary>
    ///     后台服务
    /// </summary>
    public class GMenuSeverices : BackgroundService
    {
        private readonly ILogger<GMenuSeverices> _logger;

        /// <param name="logger"></param>
        public GMenuSeverices(ILogger<GMenuSeverices> logger)
        {
            _logger = logger;
        }

        /// <param name="stoppingToken"></param>
        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            while (!stoppingToken.IsCancellationRequested)
            {
                // The delay is not given the token, so shutdown may wait up to one more second
                // before the loop sees the cancellation.
                await Task.Delay(1000);
            }
        }
    }
}
