/*
 * Entry point that frees TCP port 10000, then builds and runs the web host. It serves on that
 * port, uses Startup for configuration and sends logging through NLog.
 */
using ILoggerLib;
using System;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using NLog.Web;
using Zenas.ClassLib;
namespace G_Menu
{
    public class Program
    {
        private static readonly Type LOG_TAG = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType;

        public static void Main(string[] args)
        {
            try
            {

                // Clears the port first so the host can bind the same port given to UseUrls below.
                PortHelper.PortClose(10000, PortType.TCP);
                CreateHostBuilder(args).Build().Run();
            }
            catch (Exception ex)
            {
                // Failures in building or running the host go to the console, and to CILogger only
                // when a logger has been set.
                Console.WriteLine(ex.ToString());
                if (CILogger.Logger != null)
                {
                    CILogger.Logger.LogError(LOG_TAG, ex.ToString());
                }
            }
        }

        public static IHostBuilder CreateHostBuilder(string[] args) =>
            Host.CreateDefaultBuilder(args)
                .ConfigureWebHostDefaults(webBuilder =>
                {
                    webBuilder.UseUrls("http://*:10000/");
                    webBuilder.UseStartup<Startup>();
                }
                ).ConfigureLogging(logging =>
                {
                    // Removes the default providers and allows Trace level, so UseNLog's provider
                    // receives every message and filters them itself.
                    logging.ClearProviders();
                    logging.SetMinimumLevel(LogLevel.Trace);
                }).UseNLog();
    }
}
