/*
 * SignalR hub that reports failures to every connected client and holds a shared write lock.
 * ThrowError prints the exception to the console, wraps it in a JsonResult with error code 9
 * tagged by the current device, function name and parameters, and broadcasts the serialized result
 * under the caller-supplied client method name. StartClient lazily caches the hub's Clients for
 * each instance, while one static HubWriteLock is shared by all hub instances.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using Zenas.ClassLib;
using Zenas.ClassLib.Others;
using GToolBase.Option.Equment;

namespace G_Menu.Hubs
{
    public class SystemHub : Hub
    {
        #region 请求客户端请求
        public IHubClients<IClientProxy> _StartClient;
        /// <summary>
        /// 请求客户端
        /// </summary>
        public IHubClients<IClientProxy> StartClient
        {
            get
            {
                // The first access stores the Clients reference; later reads return that stored
                // reference.
                if(_StartClient==null)
                {
                    _StartClient = this.Clients;
                }
                return _StartClient;
            }
        }
        #endregion
        /// <summary>
        /// 日志记录
        /// </summary>
        public ILogger<SystemHub> _Logger;
   

        /// <summary>
        /// This resolves to SystemHub when the type is initialized.
        /// </summary>
        public static Type LOG_TAG = MethodBase.GetCurrentMethod().DeclaringType;

        public static bool interFunflg = true;

        public static readonly HubWriteLock LogWriteLock = new HubWriteLock();
        public string HubName;
        #region 传输方法集
        public SystemHub(ILogger<SystemHub> logger)
        {
            _Logger = logger;
        
        }
        public void ThrowError(Exception ex, string handel, string fun, string parm = "")
        {
            ConsoleExtend.WriteLine(ex.ToString(), true);

            JsonResult result = new JsonResult(GToolBase.Option.Equment.EquimentBase.Device.ToString());
            result.err_code = 9;
            result.err_msg = $"设备{GToolBase.Option.Equment.EquimentBase.Device.ToString()}->函数{fun}->参数:{parm}:{ex.ToString()}";
            result.RequestId = fun;
            // The send is not awaited, so ThrowError returns before delivery completes.
            StartClient.All.SendAsync(handel, ConvertExtender.JsonSerialize(result));

        }
        #endregion

        #region 执行调用其他函数

        public static void InterFunRun(string title, string fun, List<KeyValue> parmList,List<KeyValue> agreement)
        {
         
        }
        public static void InterFunRun(InterFunInfo info)
        {
     
        }
        #endregion
    }

    /// <summary>
    /// 集线器方法之间的写锁; 不绑定线程, 在 await 之后可由另一个线程释放
    /// </summary>
    public class HubWriteLock
    {
        /// <summary>
        /// An initial and maximum count of 1 admits a single holder, and a Release without a
        /// matching Wait throws SemaphoreFullException.
        /// </summary>
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// This blocks the calling thread until the single slot is free.
        /// </summary>
        public void EnterWriteLock() => semaphore.Wait();

        public void ExitWriteLock() => semaphore.Release();
    }
}
