/*
 * Web host configuration. It registers Razor Pages, SignalR, CORS and three background services,
 * then builds the pipeline that serves pages and the three hubs. ConfigureServices runs
 * GMenuIni.StartIni synchronously before any hosted service is created, and hosted services start
 * in the order they are registered. Configure also installs a first-chance exception hook that
 * logs this assembly's exceptions.
 */
using GtoolBase.DevUSBEvent;
using GTool.Core;
using GToolBase.Entity;
using GToolBase.Entity.Profile;
using GToolBase.Option.Common;
using GToolBase.Option.Common.Equment;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System;
using System.IO.Pipes;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace G_Menu
{
    public class Startup
    {
        public static readonly Type LOG_TAG = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType;

        /// <param name="configuration"></param>
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }

        /// <param name="services"></param>
        public void ConfigureServices(IServiceCollection services)
        {

            services.AddRazorPages();
            services.AddSignalR();
            // Configure CORS for SignalR integration
            #region Configure CORS 
            services.AddCors(options =>
            {
                options.AddDefaultPolicy(builder =>
                {
                    // Adds a default policy. The UseCors call in Configure supplies its own policy
                    // for the middleware.
                    builder.WithOrigins("https://*:10000/").AllowCredentials();
                });
            });
            #endregion
            #region Configure Init
            // Runs during service registration, before the host starts. The processes it kills are
            // gone before the GMenu, GTool and Game services, registered next in that order, are
            // constructed and started.
            Severices.GMenuIni.StartIni();
            #endregion

            // Configure GMenu Server
            services.AddHostedService<Severices.GMenuSeverices>();
            // Configure GTool Server
            services.AddHostedService<Severices.GToolSeverices>();
            // Configure Game Server
            services.AddHostedService<Severices.GameSeverices>();

        }

        /// <param name="app"></param>
        /// <param name="env"></param>
        /// <param name="logger"></param>
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env, ILogger<Startup> logger)
        {

            // Fires when an exception is thrown, even if it is later caught. Exceptions swallowed
            // by the hubs' and services' catch blocks still reach this log.
            AppDomain.CurrentDomain.FirstChanceException += (sender, eventArgs) =>
            {
                // Only exceptions whose Source is "G_Menu" are logged, which leaves out exceptions
                // raised inside other assemblies.
                if ("G_Menu".Equals(eventArgs.Exception.Source))
                    logger.LogError(eventArgs.Exception.ToString());
            };
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            else
            {
                app.UseExceptionHandler("/Error");
                app.UseHsts();
            }
            // The CORS middleware sits between UseRouting and UseEndpoints so it applies to the
            // routed hub and page endpoints.
            app.UseHttpsRedirection();
            app.UseStaticFiles();
            app.UseRouting();
            // Use Cross Domain HUB Server
            app.UseCors(option =>
            {
                // Allow Cross Domain
                option.WithOrigins("app://.").AllowAnyMethod().AllowAnyHeader().AllowCredentials();
                option.WithOrigins("http://localhost:10000").AllowAnyMethod().AllowAnyHeader().AllowCredentials();
            });
            app.UseAuthorization();
            app.UseEndpoints(endpoints =>
            {
                endpoints.MapRazorPages();
                // The hub paths here are the URLs that clients connect to, and each hub gets its
                // own route.
                endpoints.MapHub<Hubs.GMenuHub>("/GMenuHub");
                endpoints.MapHub<Hubs.GtoolHub>("/GtoolHub");
                endpoints.MapHub<Hubs.GameHub>("/GameHub");
            });
        }
    }

}
