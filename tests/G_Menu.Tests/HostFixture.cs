using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json.Linq;
using Xunit;

namespace G_Menu.Tests
{
    internal static class TestSettings
    {
        /// <summary>Settings and profiles go to a folder of this test run (FileConfig.ConfigPath follows XDG_CONFIG_HOME).</summary>
        [ModuleInitializer]
        internal static void UseTemporaryConfigFolder()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory("gmenu-tests").FullName);
        }
    }

    /// <summary>The program's host, started once in process; hub calls go through a SignalR client.</summary>
    public sealed class HostFixture : IDisposable
    {
        private readonly WebApplicationFactory<Program> factory = new WebApplicationFactory<Program>();

        /// <summary>Calls a hub method and returns the first answer on the given client event that names the method.</summary>
        public async Task<JObject> Call(string hub, string method, string answer, params object[] args)
        {
            HubConnection connection = Connect(hub);
            TaskCompletionSource<JObject> answered = new TaskCompletionSource<JObject>(TaskCreationOptions.RunContinuationsAsynchronously);
            connection.On<string>(answer, json =>
            {
                JObject result = JObject.Parse(json);
                if ((string)result["RequestId"] == method && (int)result["err_code"] != 1)
                {
                    answered.TrySetResult(result);
                }
            });
            await connection.StartAsync();
            try
            {
                await connection.InvokeCoreAsync(method, args);
                return await answered.Task.WaitAsync(TimeSpan.FromSeconds(60));
            }
            finally
            {
                await connection.DisposeAsync();
            }
        }

        /// <summary>Calls a hub method whose answer does not name it, and returns when the method has run.</summary>
        public async Task Send(string hub, string method, params object[] args)
        {
            HubConnection connection = Connect(hub);
            await connection.StartAsync();
            try
            {
                await connection.InvokeCoreAsync(method, args);
            }
            finally
            {
                await connection.DisposeAsync();
            }
        }

        /// <summary>Runs cause (a device's own report) and returns the next answer that the host sends on the given client event.</summary>
        public async Task<JObject> Receive(string hub, string answer, Action cause)
        {
            HubConnection connection = Connect(hub);
            TaskCompletionSource<JObject> answered = new TaskCompletionSource<JObject>(TaskCreationOptions.RunContinuationsAsynchronously);
            connection.On<string>(answer, json => answered.TrySetResult(JObject.Parse(json)));
            await connection.StartAsync();
            try
            {
                cause();
                return await answered.Task.WaitAsync(TimeSpan.FromSeconds(60));
            }
            finally
            {
                await connection.DisposeAsync();
            }
        }

        private HubConnection Connect(string hub)
        {
            return new HubConnectionBuilder()
                .WithUrl(new Uri(factory.Server.BaseAddress, hub), options =>
                {
                    options.HttpMessageHandlerFactory = _ => factory.Server.CreateHandler();
                    options.Transports = HttpTransportType.LongPolling;
                })
                .Build();
        }

        /// <summary>Selects the first connected device that matches and answers its connection info; the host
        /// detects the devices in the background after it starts, so the list is asked again until the device is in it.</summary>
        public async Task<JToken> Select(Func<JToken, bool> match)
        {
            JToken device = null;
            for (int i = 0; device == null && i < 60; i++)
            {
                device = (await Call("/GtoolHub", "Start", "receive"))["Tag"].FirstOrDefault(match);
                if (device == null)
                {
                    await Task.Delay(500);
                }
            }
            Assert.NotNull(device);
            await Call("/GtoolHub", "DeviceChange", "DeviceChange", (string)device["DeviceName"]);
            return device;
        }

        public void Dispose()
        {
            factory.Dispose();
        }
    }

    [CollectionDefinition("Host")]
    public class HostCollection : ICollectionFixture<HostFixture>
    {
    }
}
