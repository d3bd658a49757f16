/*
 * Exposes mouse, keyboard and lighting configuration to SignalR clients, and pushes device-side
 * changes back to them. Most client-callable methods follow one sequence: take
 * SystemHub.LogWriteLock in write mode, convert their string arguments, call one SystemOper or
 * MacroOper operation, set RequestId, and broadcast the serialised JsonResult to StartClient.All
 * under a per-feature event name. They then pass their inputs and reply to SystemHub.InterFunRun
 * and release the lock in finally. OnConnectedAsync attaches static EventOper events to this
 * class's handlers and starts three static background threads: a foreground-program profile
 * switcher, a keyboard key-colour poller and SystemOper.LastConnection. GlobalHub.GetColor is the
 * shared switch between the lighting writers, which clear it while they work, and the key-colour
 * poller, which only sends while it is true.
 */
using GTool.Core.Option;
using GToolBase;
using GtoolBase.DevUSBEvent;
using GToolBase.Entity;
using GToolBase.Entity.Common.Profile;
using GToolBase.Option.Common.Equment;
using GToolBase.Option;
using GToolBase.Option.Common;
using GToolBase.Option.Equment;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenas.ClassLib;
using Zenas.ClassLib.Others;

namespace G_Menu.Hubs
{
    /// <summary>
    /// The Task-returning methods answer client calls and broadcast their replies to all clients.
    /// CurDPIChange, CurModelChange, CurProfileChange and CurLightEvent are attached to EventOper
    /// events in OnConnectedAsync, and the calibration handler is attached in Calibration.
    /// SoftProfile and ButtonColor are the bodies of two of the static threads. Event names such as
    /// "revice", "receive", "key", "Sensitive" and "Light" are shared between several methods, so a
    /// client listening on one name receives replies from all of them.
    /// </summary>
    public class GtoolHub : HeadSetHub
    {
        /// <summary>
        /// Static, so it is shared by every hub instance. OnConnectedAsync creates it when it is
        /// null, and this class never resets it, so later connections reuse the thread that is
        /// already running SoftProfile.
        /// </summary>
        public static Thread SoftProfileThread;
        /// <summary>
        /// Runs ButtonColor, the key-colour poll loop. It is kept in a static field and started by
        /// the same null check as the other two threads.
        /// </summary>
        public static Thread KeyBoardColorThread;
        /// <summary>
        /// Runs SystemOper.LastConnection and is started by the same null check in
        /// OnConnectedAsync.
        /// </summary>
        public static Thread LastConnectionThread;

        public GtoolHub(ILogger<GtoolHub> logger) : base(logger)
        {
            // Sets the inherited HubName member to "GtoolHub". The injected logger goes to
            // HeadSetHub and is later used through _Logger in the calibration handler.
            HubName = "GtoolHub";
        }
      
        /// <summary>
        /// Runs on every new connection. Event registration and thread start are each guarded, so
        /// only a connection that finds a subscriber count at zero or a thread field null does that
        /// work. Every connection still triggers the broadcast at the end, so each client sees a
        /// "revice" message whenever any client connects.
        /// </summary>
        public override Task OnConnectedAsync()
        {
            // Each device event is subscribed only while its count is zero, so repeated
            // connections do not stack duplicate handlers. The handler that stays attached is
            // bound to whichever hub instance made that first subscription, and later instances do
            // not replace it.
            if (EventOper.CurProfileChangeEventCount == 0)
            {
                EventOper.CurProfileChangeEvent += new EventOper.CurProfileChange(this.CurProfileChange);
            }
            if (EventOper.CurModelChangeEventCount == 0)
            {
                EventOper.CurModelChangeEvent += new EventOper.CurModelChange(this.CurModelChange);
            }
            if (EventOper.CurDPIChangeEventCount == 0)
            {
                EventOper.CurDPIChangeEvent += new EventOper.CurDPIChange(this.CurDPIChange);
            }
            // The light event uses the names CurLightChangeCount and CurLightEvent. The other
            // three events pair an ...EventCount property with an ...Event event, so take care
            // when adding or renaming one of them.
            if (EventOper.CurLightChangeCount == 0)
            {
                EventOper.CurLightEvent += new EventOper.CurLightChange(this.CurLightEvent);
            }
            // IsBackground is set on all three threads, so none of them keeps the process alive
            // when the foreground threads end. Each thread body loops forever and is never joined
            // or stopped here.
            if (SoftProfileThread == null)
            {
                SoftProfileThread = new Thread(new ThreadStart(this.SoftProfile));
                SoftProfileThread.IsBackground = true;
                SoftProfileThread.Start();
            }
            // The poll thread starts even while GlobalHub.GetColor is false. It idles in 100 ms
            // sleeps until GetButtonColor or LightData set the flag to true.
            if (KeyBoardColorThread == null)
            {
                KeyBoardColorThread = new Thread(new ThreadStart(this.ButtonColor));
                KeyBoardColorThread.IsBackground = true;
                KeyBoardColorThread.Start();
            }
            if (LastConnectionThread == null)
            {
                // LastConnection is a static SystemOper method, so this thread is not bound to a
                // hub instance the way SoftProfile and ButtonColor are.
                LastConnectionThread = new Thread(new ThreadStart(SystemOper.LastConnection));
                LastConnectionThread.IsBackground = true;
                LastConnectionThread.Start();
            }
      
            // Broadcasts to every connected client, not only the new one, with err_code 0 and both
            // Tag and RequestId set to "OnConnectedAsync". The task returned by SendAsync is
            // returned directly as the task for the connection step.
            return StartClient.All.SendAsync("revice", new JsonResult
            {
                err_code = 0,
                Tag = "OnConnectedAsync",
                err_msg = "建立新连接",
                RequestId = "OnConnectedAsync"
            });
         
        }

        /// <summary>
        /// 当切换DPI时间
        /// </summary>
        public void CurDPIChange(Device_E device, byte dpi)
        {
            // Handler for CurDPIChangeEvent. It takes the shared write lock first and then acts
            // only when the event's device equals the currently selected EquimentBase.Device. An
            // event from any other device is ignored, but the lock is still entered and released.
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("CurDPIChange Lock");
                if (EquimentBase.Device == device)
                {
                    // The reply carries err_code 1 and the new dpi byte in Tag, and the device
                    // name goes in through the JsonResult constructor. For example, a DPI change
                    // to value 3 on the selected device sends Tag 3 on the "dpi" event.
                    JsonResult Json = new JsonResult(EquimentBase.Device.ToString())
                    {
                        err_code = 1,
                        Tag = dpi,
                        err_msg = "Dpi切换"
                    };
                    Json.RequestId = "CurDPIChange";
                   
                    // Not awaited, because the method is void. The send is started and the method
                    // continues to InterFunRun and ProfileRefush while the send completes.
                    StartClient.All.SendAsync("dpi", ConvertExtender.JsonSerialize(Json));
                    SystemHub.InterFunRun("DPI切换", "CurDPIChange(Device_E device, byte dpi)",
                        new List<KeyValue>
                        {
                            new KeyValue("device", device),

                            new KeyValue("dpi", dpi)
                        },
                        new List<KeyValue>
                       {
                            new KeyValue("dpi", Json)
                       }
                        );
                    // ProfileRefush(true) runs after clients have been told about the DPI change
                    // and while the write lock is still held. The model and profile handlers below
                    // make the same call.
                    this.ProfileRefush(true);
                    
                }
            }
            catch (Exception e)
            {
                // The exception goes to ThrowError tagged with the "dpi" event name and the
                // arguments as text. The finally block still exits the lock afterwards.
                this.ThrowError(e, "dpi", "CurDPIChange", $"device:{device},dpi:{dpi}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("CurDPIChange UnLock");
            };
        }

        /// <summary>
        /// 当灵敏度切换
        /// </summary>
        public void CurModelChange(Device_E device, byte model)
        {
            // Handler for CurModelChangeEvent. It sends nothing itself and only calls
            // ProfileRefush(true) when the event is for the selected device.
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("CurModelChange Lock");
                if (EquimentBase.Device == device)
                {
                    this.ProfileRefush(true);
                    
                }
            }
            catch (Exception e)
            {
                // Errors here are reported on "revice", not on a model-specific event name.
                this.ThrowError(e, "revice", "CurModelChange");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("CurModelChange UnLock");
            };

        }

        /// <summary>
        /// 切换Profile时间
        /// </summary>
        public void CurProfileChange(Device_E device, byte profile)
        {
            // Same shape as CurModelChange: a profile switch on the selected device triggers
            // ProfileRefush(true), and a switch on any other device is ignored.
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("CurProfileChange Lock");
                if (EquimentBase.Device == device)
                {
                    this.ProfileRefush(true);
                }
            }
            catch (Exception e)
            {
                this.ThrowError(e, "revice", "CurProfileChange");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("CurProfileChange UnLock");
            };

        }

      

        /// <summary>
        /// 获取一级菜单
        /// </summary>
        public async Task GetKeyList()
        {
            // This is the pattern shared by the client calls below. Enter the write lock, call one
            // operation, and set RequestId to the method name so the client can tell replies on a
            // shared event apart. Then await the broadcast and pass an input list and an output
            // list to SystemHub.InterFunRun. The finally block exits the lock whether the call
            // succeeded or ThrowError handled an exception.
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("GetKeyList Lock");
                // SystemOper.GetBottonList supplies the key list. Its reply goes out on "key", the
                // same event used by LeftHandModeChange, KeyMacroSet, MacroSumbit and HotKeyOK.
                JsonResult result = SystemOper.GetBottonList();
                result.RequestId = "GetKeyList";
                await StartClient.All.SendAsync("key", ConvertExtender.JsonSerialize(result));
                // The input list is empty because this call takes no arguments. The output list
                // holds the reply under the event name it was sent on.
                SystemHub.InterFunRun("获取按键", "GetKeyList()", new List<KeyValue>(),
                    new List<KeyValue>
                    {
                        new KeyValue("key", result)
                    });
               
            }
            catch (Exception e)
            {
                this.ThrowError(e, "key", "GetKeyList");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("GetKeyList UnLock");
            };
        }
        /// <summary>
        /// 左右手模式切换
        /// </summary>
        public async Task LeftHandModeChange(string model)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("LeftHandModeChange Lock");
                // The model string is passed unchanged to SystemOper.LeftHandModeChange, and the
                // updated key data returns on "key".
                JsonResult result = SystemOper.LeftHandModeChange(model);
                result.RequestId = "LeftHandModeChange";
                await StartClient.All.SendAsync("key", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("左右手切换", "LeftHandModeChange(string model)",new List<KeyValue>
                {
                    new KeyValue("model", model) },
                    new List<KeyValue>
                    {
                        new KeyValue("key", result)
                    }); 
            }
            catch (Exception e)
            {
                this.ThrowError(e, "key", "LeftHandModeChange", $"model:{model}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("LeftHandModeChange UnLock");
            };
        }
        /// <summary>
        /// 获取SmartKeyTime
        /// </summary>
        public async Task GetSmartKeyTime()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("GetSmartKeyTime Lock");
                // The reply goes on an event named after the method, "GetSmartKeyTime", rather
                // than on the shared "key" event.
                JsonResult result = SystemOper.GetSmartKeyTime();
                result.RequestId = "GetSmartKeyTime";
                await StartClient.All.SendAsync("GetSmartKeyTime", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("获取SmartKeyTime", "GetSmartKeyTime()", new List<KeyValue>(),
                    new List<KeyValue>
                    {
                        new KeyValue("GetSmartKeyTime", result)
                    });
               
            }
            catch (Exception e)
            {
                this.ThrowError(e, "GetSmartKeyTime", "GetSmartKeyTime");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("GetSmartKeyTime UnLock");
            };
        }
        /// <summary>
        /// 设置按键
        /// </summary>
        public async Task KeyMacroSet(string key_id, string key_name, string child_menu, string smartKeyTime)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("KeyMacroSet Lock");
                // key_id and smartKeyTime arrive as strings and are converted with
                // ConvertExtender.ToInt32 before the call. key_name and child_menu pass through as
                // text.
                JsonResult result = SystemOper.KeyMacroSet(ConvertExtender.ToInt32(key_id), key_name, child_menu, ConvertExtender.ToInt32(smartKeyTime));
                result.RequestId = "KeyMacroSet";
                await StartClient.All.SendAsync("key", ConvertExtender.JsonSerialize(result));
                // The signature text and input list given to InterFunRun name key_id, child_menu
                // and smartKeyTime. key_name reaches SystemOper but is not recorded here or in the
                // ThrowError text.
                SystemHub.InterFunRun("设置按键", "KeyMacroSet(string key_id, string child_menu, string smartKeyTime)",
                    new List<KeyValue>
                    {
                        new KeyValue("key_id", key_id),

                        new KeyValue("child_menu", child_menu),

                        new KeyValue("smartKeyTime", smartKeyTime)
                    },
                    new List<KeyValue>
                    {
                        new KeyValue("key", result)
                    });
               
            }
            catch (Exception e)
            {
                this.ThrowError(e, "key", "KeyMacroSet", $"key_id:{key_id},child_menu:{child_menu},smartKeyTime:{smartKeyTime}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("KeyMacroSet UnLock");
            };
        }
       
       
        /// <summary>
        /// Binds a macro to a key. key_id and repeat_Count are converted to int, while repeat_Type
        /// stays a string for SystemOper.MacroSumbit to interpret. The reply goes on "key" with the
        /// other key-assignment results.
        /// </summary>
        public async Task MacroSumbit(string key_id, string key_name, string macro_name, string repeat_Type, string repeat_Count)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("MacroSumbit Lock");
                JsonResult result = SystemOper.MacroSumbit(ConvertExtender.ToInt32(key_id), key_name, macro_name, repeat_Type, ConvertExtender.ToInt32(repeat_Count));
                result.RequestId = "MacroSumbit";
                await StartClient.All.SendAsync("key", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("设置宏", "MacroSumbit(string key_id, string macro_name, string repeat_Type, string repeat_Count)",
                     new List<KeyValue>
                    {
                        new KeyValue("key_id", key_id),

                        new KeyValue("macro_name", macro_name),

                        new KeyValue("repeat_Type", repeat_Type),

                        new KeyValue("repeat_Count", repeat_Count)
                    },
                    new List<KeyValue>
                    {
                        new KeyValue("key", result)
                    }
                    );  
            }
            catch (Exception e)
            {
                this.ThrowError(e, "key", "MacroSumbit", $"key_id:{key_id},macro_name:{macro_name},repeat_Type:{repeat_Type},repeat_Count:{repeat_Count}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("MacroSumbit UnLock");
            };
        }
        public async Task GetMacroList()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("GetMacroList Lock");
                // The macro calls use MacroOper instead of SystemOper. List, add, update, rename,
                // delete and import all reply on "Macro", so a client can refresh its macro list
                // from any of them.
                JsonResult result = MacroOper.GetMacroList();
                result.RequestId = "GetMacroList";
                await StartClient.All.SendAsync("Macro", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("获取宏文件列表", "GetMacroList()", new List<KeyValue>(),
                    new List<KeyValue>
                    {
                        new KeyValue("Macro", result)
                    });
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Macro", "GetMacroList");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("GetMacroList UnLock");
            };
        }

        /// <summary>
        /// 获取Macro内容
        /// </summary>
        public async Task GetMacro(string facturer, string sFileName)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("GetMacro Lock");
                // Returns the content of one macro, addressed by facturer and file name, on its
                // own "MacroContent" event rather than on "Macro".
                JsonResult result = MacroOper.GetMacro(facturer, sFileName);
                result.RequestId = "GetMacro";
                await StartClient.All.SendAsync("MacroContent", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("宏文件内容", " GetMacro(string facturer, string sFileName)",
                  new List<KeyValue>
                    { new KeyValue("facturer", facturer),
                        new KeyValue("sFileName", sFileName)
                    },
                   new List<KeyValue>
                    {
                        new KeyValue("MacroContent", result)
                    }
                   );  
            }
            catch (Exception e)
            {
                this.ThrowError(e, "MacroContent", "GetMacro",$"facturer:{facturer},sFileName:{sFileName}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("GetMacro UnLock");
            };
        }


        /// <summary>
        /// 添加宏文件
        /// </summary>
        public async Task MacroAdd(string macro)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("MacroAdd Lock");
                // The whole macro arrives as one string and is handed to MacroOper.MacroAdd as it
                // is. The same string is recorded in the InterFunRun inputs and in the ThrowError
                // text.
                JsonResult result = MacroOper.MacroAdd(macro);
                result.RequestId = "MacroAdd";
                await StartClient.All.SendAsync("Macro", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("添加宏", "MacroAdd(string macro)",
                     new List<KeyValue>
                     {
                        new KeyValue("macro", macro)
                     },
                     new List<KeyValue>
                     {
                         new KeyValue("Macro", result)
                     });  
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Macro", "MacroAdd", $"macro:{macro}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("MacroAdd UnLock");
            };
        }



        /// <summary>
        /// 修改宏
        /// </summary>
        public async Task MacroUpdate(string macro)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("MacroUpdate Lock");
                // Mirrors MacroAdd, but calls MacroOper.MacroUpdate. Both take the full macro as a
                // single string and reply on "Macro".
                JsonResult result = MacroOper.MacroUpdate(macro);
                result.RequestId = "MacroUpdate";
                await StartClient.All.SendAsync("Macro", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("修改宏", "MacroUpdate(string macro)",
                new List<KeyValue>
                { 
                    new KeyValue("macro", macro)
                },
                new List<KeyValue>
                {
                    new KeyValue("Macro", result)
                });  
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Macro", "MacroUpdate", $"macro:{macro}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("MacroUpdate UnLock");
            };
        }
        /// <summary>
        /// 重命名宏
        /// </summary>
        public async Task MacroRename(string facturer, string old_name, string new_name)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("MacroRename Lock");
                // facturer, old_name and new_name pass straight to MacroOper.MacroRename without
                // conversion.
                JsonResult result = MacroOper.MacroRename(facturer, old_name, new_name);
                result.RequestId = "MacroRename";
                await StartClient.All.SendAsync("Macro", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("重命名宏", "MacroRename(string facturer, string old_name, string new_name)",
                  new List<KeyValue>
                  {
                    new KeyValue("facturer", facturer),

                    new KeyValue("old_name", old_name),

                    new KeyValue("new_name", new_name)
                  },
                  new List<KeyValue>
                  {
                        new KeyValue("Macro", result)
                  });  
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Macro", "MacroRename", $"facturer:{facturer},old_name:{old_name},new_name:{new_name}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("MacroRename UnLock");
            };
        }

        /// <summary>
        /// 删除宏文件
        /// </summary>
        public async Task MacroDel(string facturer, string sFileName)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("MacroDel Lock");
                // The file to delete is addressed the same way as in GetMacro, by facturer and
                // file name.
                JsonResult result = MacroOper.MacroDel(facturer, sFileName);
                result.RequestId = "MacroDel";
                await StartClient.All.SendAsync("Macro", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("删除宏", "MacroDel(string facturer, string sFileName)",
                    new List<KeyValue>
                   {
                    new KeyValue("facturer", facturer),

                    new KeyValue("sFileName", sFileName)
                   },
                   new List<KeyValue>
                   {
                      new KeyValue("Macro", result)
                   }   
                    );   
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Macro", "MacroDel", $"facturer:{facturer},sFileName:{sFileName}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("MacroDel UnLock");
            };
        }



        /// <summary>
        /// 导入宏
        /// </summary>
        public async Task MacroImport(string facturer, string file_name)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("MacroImport Lock");
                // facturer and file_name pass straight to MacroOper.MacroImport, and the result is
                // broadcast on "Macro" like the other macro list changes.
                JsonResult result = MacroOper.MacroImport(facturer, file_name);
                result.RequestId = "MacroImport";
                await StartClient.All.SendAsync("Macro", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("导入宏", "MacroImport(string facturer, string file_name)",
                    new List<KeyValue>
                    {
                         new KeyValue("facturer", facturer),

                         new KeyValue("file_name", file_name)
                    },
                    new List<KeyValue>
                    {
                          new KeyValue("Macro", result)
                    });  
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Macro", "MacroImport", $"facturer:{facturer},file_name:{file_name}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("MacroImport UnLock");
            };
        }

        /// <summary>
        /// 导出宏
        /// </summary>
        public async Task MacroExport(string facturer, string file_name, string export_name)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("MacroExport Lock");
                // Unlike the other macro calls, the export reply goes out on "receive", the event
                // SetGameMode also uses. A client that only listens on "Macro" does not see export
                // results.
                JsonResult result = MacroOper.MacroExport(facturer, file_name, export_name);
                result.RequestId = "MacroExport";
                await StartClient.All.SendAsync("receive", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("导出宏", "MacroExport(string facturer, string file_name, string export_name)",
                   new List<KeyValue>
                   {
                        new KeyValue("facturer", facturer),

                        new KeyValue("file_name", file_name),

                        new KeyValue("export_name", export_name)
                   },
                   new List<KeyValue>
                   {
                         new KeyValue("receive", result)
                   });  
            }
            catch (Exception e)
            {
                this.ThrowError(e, "receive", "MacroExport", $"facturer:{facturer},file_name:{file_name},export_name:{export_name}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("MacroExport UnLock");
            };
        }

        /// <summary>
        /// 获取已设置的快捷键
        /// </summary>
        public async Task GetHotKeyList(string key_id)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("GetHotKeyList Lock");
                // key_id is converted to int. The list comes back on "HotKey", while HotKeyOK,
                // which writes a shortcut, answers on "key".
                JsonResult result = SystemOper.GetHotKeyList(ConvertExtender.ToInt32(key_id));
                result.RequestId = "GetHotKeyList";
                await StartClient.All.SendAsync("HotKey", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("获取已设置的快捷键", "GetHotKeyList(string key_id)",
                  new List<KeyValue>
                  {
                      new KeyValue("key_id", key_id)
                  },
                  new List<KeyValue>
                  {
                      new KeyValue("HotKey", result)
                  });  
            }
            catch (Exception e)
            {
                this.ThrowError(e, "HotKey", "GetHotKeyList", $"key_id:{key_id}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("GetHotKeyList UnLock");
            };
        }
       

        /// <summary>
        /// 提交快捷键
        /// </summary>
        public async Task HotKeyOK(string key_id, string key_name, string hotKeys)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("HotKeyOK Lock");
                // Forwards to SystemOper.HotKeySumbit with the converted key_id, key_name and the
                // hotKeys string as received.
                JsonResult result = SystemOper.HotKeySumbit(ConvertExtender.ToInt32(key_id), key_name, hotKeys);
                result.RequestId = "HotKeyOK";
                await StartClient.All.SendAsync("key", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("提交快捷键", "HotKeyOK(string key_id, string hotKeys)",
                    new List<KeyValue>
                    {
                        new KeyValue("key_id", key_id),
                        new KeyValue("hotKeys", hotKeys)
                    },
                    new List<KeyValue>
                    {
                        new KeyValue("key", result)
                    });  
            }
            catch (Exception e)
            {
                this.ThrowError(e, "key", "HotKeyOK", $"key_id:{key_id},hotKeys:{hotKeys}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("HotKeyOK UnLock");
            };
        }

        /// <summary>
        /// 获取游戏模式
        /// </summary>
        public async Task GetGameMode()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("GetGameMode Lock");
                // Reads the game mode state and broadcasts it on "GameMode". SetGameMode answers
                // on "receive" instead.
                JsonResult result = SystemOper.GetGameMode();
                result.RequestId = "GetGameMode";
                await StartClient.All.SendAsync("GameMode", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("获取游戏模式", "GetGameMode()", new List<KeyValue>(),
                    new List<KeyValue>
                    {
                        new KeyValue("GameMode", result)
                    });
            }
            catch (Exception e)
            {
                this.ThrowError(e, "GameMode", "GetGameMode");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("GetGameMode UnLock");
            };
        }

        public async Task SetGameMode(string gameMode, string is_checked)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("SetGameMode Lock");
                // is_checked is a string flag, and only a value that converts to 1 enables the
                // mode. For example, "1" gives true, while "0" or "2" give false.
                JsonResult result = SystemOper.SetGameMode(gameMode, ConvertExtender.ToInt32(is_checked) == 1);
                result.RequestId = "SetGameMode";
                await StartClient.All.SendAsync("receive", ConvertExtender.JsonSerialize(result));
                // The input list passed to InterFunRun is empty here, so gameMode and is_checked
                // appear only in the signature text and, on failure, in the ThrowError text.
                SystemHub.InterFunRun("设置游戏模式", "SetGameMode(string gameMode, string is_checked)",
                     new List<KeyValue>
                     {
 
                     },
                     new List<KeyValue>
                     {
                          new KeyValue("receive", result)
                     }); ;  
            }
            catch (Exception e)
            {
                this.ThrowError(e, "receive", "SetGameMode", $"gameMode:{gameMode},is_checked:{is_checked}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("SetGameMode UnLock");
            };
        }

        /// <summary>
        /// 获取灵敏度数据
        /// </summary>
        public async Task GetSensitiveData()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("GetSensitiveData Lock");
                // Sensitivity reads and the rate, delay, speed, DPI, pointer and scroll writes
                // below all answer on "Sensitive", so a client can refresh one panel from any of
                // these replies.
                JsonResult result = SystemOper.GetSensitiveData();
                result.RequestId = "GetSensitiveData";
                await StartClient.All.SendAsync("Sensitive", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("获取灵敏度数据", "GetSensitiveData()", new List<KeyValue>(),
                    new List<KeyValue>
                    {
                        new KeyValue("Sensitive", result)
                    });
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Sensitive", "GetSensitiveData");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("GetSensitiveData UnLock");
            };
        }



        /// <summary>
        /// 延时改变
        /// </summary>
        public async Task DelayTimeChanged(string delayTime)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("DelayTimeChanged Lock");
                // delayTime is passed to SystemOper as a string, not converted like the speed
                // value. Its ThrowError call carries no argument text.
                JsonResult result = SystemOper.DelayTimeChanged(delayTime);
                result.RequestId = "DelayTimeChanged";
                await StartClient.All.SendAsync("Sensitive", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("设置延时", "DelayTimeChanged(string delayTime)",
                    new List<KeyValue>
                    {
                         new KeyValue("delayTime", delayTime)
                    },
                    new List<KeyValue>
                    {
                        new KeyValue("Sensitive", result)
                    });   
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Sensitive", "DelayTimeChanged");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("DelayTimeChanged UnLock");
            };
        }
        /// <summary>
        /// 速度改变
        /// </summary>
        public async Task SpeedChanged(string ivalue)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("SpeedChanged Lock");
                // Calls the single-argument SystemOper.SpeedChanged. EffectSpeedChanged further
                // down calls a two-argument form with a device list and answers on "Light"
                // instead.
                JsonResult result = SystemOper.SpeedChanged(ConvertExtender.ToInt32(ivalue));
                result.RequestId = "SpeedChanged";
                await StartClient.All.SendAsync("Sensitive", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("设置回复速度", "SpeedChanged(string ivalue)",
                    new List<KeyValue>
                    {
                         new KeyValue("ivalue", ivalue)
                    },
                    new List<KeyValue>
                    {
                        new KeyValue("Sensitive", result)
                    }); 
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Sensitive", "SpeedChanged", $"ivalue:{ivalue}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("SpeedChanged UnLock");
            };
        }



        /// <summary>
        /// 回报率改变
        /// </summary>
        public async Task RateChanged(string rate)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("RateChanged Lock");
                // The rate string is passed through unconverted, and the result is broadcast on
                // "Sensitive".
                JsonResult result = SystemOper.RateChanged(rate);
                result.RequestId = "RateChanged";
                await StartClient.All.SendAsync("Sensitive", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("设置回报率", "RateChanged(string rate)",
                    new List<KeyValue>
                    {
                         new KeyValue("rate", rate)
                    },
                    new List<KeyValue>
                    {
                        new KeyValue("Sensitive", result)
                    }); 
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Sensitive", "RateChanged", $"rate:{rate}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("RateChanged UnLock");
            };
        }

        /// <summary>
        /// DPI改变
        /// </summary>
        public async Task DPIChange(string dPIType, string ivalue)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("DPIChange Lock");
                // Times the SystemOper.DPIChange call with DateTime.Now and prints the elapsed
                // milliseconds. For example, a start at 10:00:00.200 and an end at 10:00:00.450
                // prints 250ms. Both timestamps are formatted to whole seconds, so the two console
                // lines can show the same HH:mm:ss.
                DateTime beforDT = System.DateTime.Now;
                ConsoleExtend.WriteLine(string.Format(beforDT.ToString("HH:mm:ss") + ":开始执行DPIChange"));

                // dPIType stays a string and only ivalue is converted to int. RequestId is set
                // before the end time is taken, so the measured span covers the device call and
                // that assignment.
                JsonResult result = SystemOper.DPIChange(dPIType, ConvertExtender.ToInt32(ivalue));
                result.RequestId = "DPIChange";
                DateTime afterDT = System.DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine(string.Format(afterDT.ToString("HH:mm:ss") + ": DPIChange花费{0}ms.", ts.TotalMilliseconds));
                await StartClient.All.SendAsync("Sensitive", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("DPI", "DPIChange(string dPIType, string ivalue)",
                    new List<KeyValue>
                    {
                         new KeyValue("dPIType", dPIType),

                         new KeyValue("ivalue", ivalue)
                    },
                    new List<KeyValue>
                    {
                        new KeyValue("Sensitive", result)
                    }); 
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Sensitive", "DPIChange", $"dPIType:{dPIType},ivalue{ivalue}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("DPIChange UnLock");
            };
        }
        /// <summary>
        /// DPI启用
        /// </summary>
        public async Task DPIEnabled(string dPIType, string is_enabled)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("DPIEnabled Lock");
                // Only an is_enabled that converts to 1 enables the given DPI level, and any other
                // value disables it.
                JsonResult result = SystemOper.DPIEnabled(dPIType, ConvertExtender.ToInt32(is_enabled) == 1);
                result.RequestId = "DPIEnabled";
                await StartClient.All.SendAsync("Sensitive", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("DPI是否可用", "DPIEnabled(string dPIType, string is_enabled)",
                    new List<KeyValue>
                    {
                         new KeyValue("dPIType", dPIType),

                         new KeyValue("is_enabled", is_enabled)
                    },
                    new List<KeyValue>
                    {
                        new KeyValue("Sensitive", result)
                    }); 
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Sensitive", "DPIEnabled", $"dPIType:{dPIType},is_enabled:{is_enabled}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("DPIEnabled UnLock");
            };
        }
        /// <summary>
        /// 反应速度
        /// </summary>
        public async Task PollingTypeChange(string pollingType)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("PollingTypeChange Lock");
                // pollingType is passed as a string, and SystemOper.PollingTypeChange interprets
                // it.
                JsonResult result = SystemOper.PollingTypeChange(pollingType);
                result.RequestId = "PollingTypeChange";
                await StartClient.All.SendAsync("Sensitive", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("反应速度", "PollingTypeChange(string pollingType)",
                    new List<KeyValue>
                    {
                         new KeyValue("pollingType", pollingType)
                    },
                    new List<KeyValue>
                    {
                        new KeyValue("Sensitive", result)
                    }); 
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Sensitive", "PollingTypeChange", $"pollingType:{pollingType}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("PollingTypeChange UnLock");
            };
        }
        /// <summary>
        /// 双击速度
        /// </summary>
        public async Task DoubleClickChange(string ivalue)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("DoubleClickChange Lock");
                // The double-click value is converted to int before being passed to
                // SystemOper.DoubleClickChange.
                JsonResult result = SystemOper.DoubleClickChange(ConvertExtender.ToInt32(ivalue));
                result.RequestId = "DoubleClickChange";
                await StartClient.All.SendAsync("Sensitive", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("双击速度", "DoubleClickChange(string ivalue)",
                    new List<KeyValue>
                    {
                         new KeyValue("ivalue", ivalue)
                    },
                    new List<KeyValue>
                    {
                        new KeyValue("Sensitive", result)
                    }); 
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Sensitive", "DoubleClickChange", $"ivalue:{ivalue}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("DoubleClickChange UnLock");
            };
        }

        /// <summary>
        /// 增强指针确定性
        /// </summary>
        public async Task PointEnhanceChange(string is_checked)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("PointEnhanceChange Lock");
                // is_checked follows the same rule as the other flags here: 1 means on, and
                // anything else means off.
                JsonResult result = SystemOper.PointEnhanceChange(ConvertExtender.ToInt32(is_checked) == 1);
                result.RequestId = "PointEnhanceChange";
                await StartClient.All.SendAsync("Sensitive", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("增强指针确定性", "PointEnhanceChange(string is_checked)",
                    new List<KeyValue>
                    {
                         new KeyValue("is_checked", is_checked)
                    },
                    new List<KeyValue>
                    {
                        new KeyValue("Sensitive", result)
                    }); 
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Sensitive", "PointEnhanceChange", $"is_checked:{is_checked}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("PointEnhanceChange UnLock");
            };
        }

        /// <summary>
        /// 指针速度
        /// </summary>
        public async Task PointSpeedChange(string ivalue)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("PointSpeedChange Lock");
                // The pointer speed is converted to int and the result is broadcast on
                // "Sensitive".
                JsonResult result = SystemOper.PointSpeedChange(ConvertExtender.ToInt32(ivalue));
                result.RequestId = "PointSpeedChange";
                await StartClient.All.SendAsync("Sensitive", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("指针移动速度", "PointSpeedChange(string ivalue)",
                    new List<KeyValue>
                    {
                         new KeyValue("ivalue", ivalue)
                    },
                    new List<KeyValue>
                    {
                        new KeyValue("Sensitive", result)
                    }); 
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Sensitive", "PointSpeedChange", $"ivalue:{ivalue}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("PointSpeedChange UnLock");
            };
        }

        /// <summary>
        /// 一次滚动一页
        /// </summary>
        public async Task ScrollOnePageChange(string is_checked)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                // The console lines for this method read "LogWriteLock Lock" and " LogWriteLock
                // UnLock" instead of the method name, so search for those when tracing it.
                ConsoleExtend.WriteLine("LogWriteLock Lock");
                JsonResult result = SystemOper.ScrollOnePageChange(ConvertExtender.ToInt32(is_checked) == 1);
                result.RequestId = "ScrollOnePageChange";
                await StartClient.All.SendAsync("Sensitive", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("一次滚动一页", "ScrollOnePageChange(string is_checked)",
                    new List<KeyValue>
                    {
                         new KeyValue("is_checked", is_checked)
                    },
                    new List<KeyValue>
                    {
                        new KeyValue("Sensitive", result)
                    });   
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Sensitive", "ScrollOnePageChange", $"is_checked:{is_checked}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine(" LogWriteLock UnLock");
            };
        }

        /// <summary>
        /// 滚轮速度
        /// </summary>
        public async Task ScrollSpeedChanged(string ivalue)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("ScrollSpeedChanged Lock");
                // The scroll speed is converted to int and the result is broadcast on "Sensitive".
                JsonResult result = SystemOper.ScrollSpeedChanged(ConvertExtender.ToInt32(ivalue));
                result.RequestId = "ScrollSpeedChanged";
                await StartClient.All.SendAsync("Sensitive", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("滚轮速度", "ScrollSpeedChanged(string ivalue)",
                  new List<KeyValue>
                  {
                      new KeyValue("ivalue", ivalue)
                  },
                  new List<KeyValue>
                  {
                      new KeyValue("Sensitive", result)
                  }); 
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Sensitive", "ScrollSpeedChanged", $"ivalue:{ivalue}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("ScrollSpeedChanged UnLock");
            };
        }

        /// <summary>
        /// 校验
        /// </summary>
        public async Task Calibration()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("Calibration Lock");
                // SystemOper.Calibration is called first, and the ECalibrationEvent handler is
                // attached afterwards, only when nothing is subscribed yet. The handler stays
                // attached across calls until CheckReset removes it, and it sends later
                // notifications on the same "Calibration" event as this first reply.
                JsonResult result = SystemOper.Calibration();
                result.RequestId = "Calibration";
                if (EventOper.ECalibrationEventCount == 0)
                {
                    EventOper.ECalibrationEvent += new EventOper.ECalibration(CDeviceAZ2Handle_ECalibrationEvent);
                }
                await StartClient.All.SendAsync("Calibration", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("校验", "Calibration()", new List<KeyValue>(),
                  new List<KeyValue>
                  {
                      new KeyValue("Calibration", result)
                  }); 
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Calibration", "Calibration");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("Calibration UnLock");
            };
        }
        /// <summary>
        /// Pushes each calibration notification for the selected device to clients. The event
        /// string goes into Tag, the serialised result goes to the debug log and the console, and
        /// the send is not awaited because the method is void. Notifications for other devices are
        /// dropped after the lock is taken.
        /// </summary>
        public void CDeviceAZ2Handle_ECalibrationEvent(Device_E device, string eCalibrationEventTmp)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("CDeviceAZ2Handle_ECalibrationEvent Lock");
                if (EquimentBase.Device == device)
                {
                    JsonResult result = new JsonResult(EquimentBase.Device.ToString())
                    {
                        Tag = eCalibrationEventTmp
                    };
                    result.RequestId = "CDeviceAZ2Handle_ECalibrationEvent";
                    _Logger.LogDebug("GtoolHub\\CDeviceAZ2Handle_ECalibrationEvent result:" + ConvertExtender.JsonSerialize(result));
                    StartClient.All.SendAsync("Calibration", ConvertExtender.JsonSerialize(result));
                    ConsoleExtend.WriteLine(ConvertExtender.JsonSerialize(result));
                    SystemHub.InterFunRun("校验", "CDeviceAZ2Handle_ECalibrationEvent(CDeviceAZ2Event.ECalibrationEvent eCalibrationEventTmp)",
                          new List<KeyValue>
                          {
                              new KeyValue("eCalibrationEventTmp", eCalibrationEventTmp)
                          },
                          new List<KeyValue>
                          {
                              new KeyValue("Calibration", result)
                          });
                }
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Calibration", "CDeviceAZ2Handle_ECalibrationEvent");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("CDeviceAZ2Handle_ECalibrationEvent UnLock");
            };
        }


        /// <summary>
        /// 恢复校验出厂设置
        /// </summary>
        public async Task CheckReset()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("CheckReset Lock");
                // The reset runs first. The calibration handler is detached afterwards, only when
                // the count shows a subscriber, using a delegate built from this instance's
                // CDeviceAZ2Handle_ECalibrationEvent.
                JsonResult result = SystemOper.CheckReset();
                result.RequestId = "CheckReset";
                _Logger.LogDebug("GtoolHub\\CheckReset result:" + ConvertExtender.JsonSerialize(result));
                if (EventOper.ECalibrationEventCount > 0)
                {
                    EventOper.ECalibrationEvent -= new EventOper.ECalibration(CDeviceAZ2Handle_ECalibrationEvent);
                }
                await StartClient.All.SendAsync("Calibration", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("恢复校验出厂设置", "CheckReset()",
                      new List<KeyValue>
                      { }, new List<KeyValue>
                      {
                          new KeyValue("Calibration", result)
                      }); 
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Calibration", "CheckReset");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("CheckReset UnLock");
            };
        }


        /// <summary>
        /// 获取灯效数据
        /// </summary>
        public async Task GetLightData()
        {
            // Takes no lock itself, because LightData enters and exits it. LightData's "Light"
            // send is started, not awaited, before this method awaits the "revice"
            // acknowledgement, so the two messages are not guaranteed to arrive in a fixed order.
            this.LightData();
           

            await StartClient.All.SendAsync("revice", ConvertExtender.JsonSerialize(new JsonResult(EquimentBase.Device.ToString())
            {
                err_msg = "GetLightData",
                RequestId = "GetLightData"
            }));
            return;
        }

        /// <summary>
        /// Handler for CurLightEvent. The device argument is not checked, so a light change from
        /// any device refreshes the lighting data.
        /// </summary>
        public void CurLightEvent(Device_E device)
        {
            this.LightData();
        }

        /// <summary>
        /// Used by GetLightData and CurLightEvent. It fetches lighting data under the write lock
        /// and may turn key-colour polling on, depending on the result code.
        /// </summary>
        public void LightData()
        {
            try
            {

                // GetColor is cleared before the lock is entered, so the key-colour poll thread
                // stops starting new reads while the light data is fetched.
                var oldGetColor = GlobalHub.GetColor;
                GlobalHub.GetColor = false;
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("GetLightData Lock");
                Zenas.ClassLib.JsonResult result = SystemOper.GetLightData();
                result.RequestId = "LightData";
                // err_code 1 from GetLightData turns key-colour polling on and is rewritten to 0
                // before sending, so clients see success. Any other code restores the flag to its
                // earlier value. For example, with GetColor false beforehand, a result of 1 leaves
                // it true and a result of 0 leaves it false.
                if (result.err_code == 1)
                {
                    GlobalHub.GetColor = true;
                    result.err_code = 0;
                }
                else
                {
                    GlobalHub.GetColor = oldGetColor;
                }
                
                // Not awaited, because LightData is void. It is the caller of CurLightEvent and
                // GetLightData that returns.
                StartClient.All.SendAsync("Light", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("获取灯效数据", "GetLightData()",
                   new List<KeyValue>
                   { },
                   new List<KeyValue>
                   {
                         new KeyValue("Light", result)
                   });   
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Light", "GetLightData");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("GetLightData UnLock");
            };
        }

     
       

        /// <summary>
        /// 设置同步灯效
        /// </summary>
        public async Task SyncAdd(string device)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                // The console lines here read "LightCancel", not "SyncAdd". The device string goes
                // straight to SystemOper.SyncAdd without GetDevice, unlike the other lighting
                // calls. Success replies on "Light", and failures are reported on "SyncAdd".
                ConsoleExtend.WriteLine("LightCancel Lock");
                JsonResult result = SystemOper.SyncAdd(device);
                result.RequestId = "SyncAdd";
                await StartClient.All.SendAsync("Light", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("添加同步灯效", "SyncAdd(string device)",
                    new List<KeyValue>
                    {
                        new KeyValue("device", device)
                    },
                    new List<KeyValue>
                    {
                         new KeyValue("Light", result)
                    });  
            }
            catch (Exception e)
            {
                this.ThrowError(e, "SyncAdd", "SyncAdd", $"device:{device}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("LightCancel UnLock");
            };
        }
        /// <summary>
        /// 灯效
        /// </summary>
        public async Task EffectChanged(string effect, string devices)
        {
            try
            {
                // The lighting writers follow one pattern: save GlobalHub.GetColor, clear it to
                // pause key-colour polling, write under the lock, and put the saved value back
                // after InterFunRun. The restore is the last step inside try, so if an earlier
                // step throws, the flag stays false until GetButtonColor or LightData sets it
                // again.
                var oldColor = GlobalHub.GetColor;
                GlobalHub.GetColor = false;
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("EffectChanged Lock");

                // Timed the same way as DPIChange. The console shows the elapsed milliseconds for
                // SystemOper.EffectChanged and RequestId assignment.
                DateTime beforDT = System.DateTime.Now;
                ConsoleExtend.WriteLine(string.Format(beforDT.ToString("HH:mm:ss") + ":开始执行EffectChanged"));

                // effect is converted to int, and the comma-free devices text is parsed by
                // GetDevice into the device selection SystemOper expects.
                JsonResult result = SystemOper.EffectChanged(ConvertExtender.ToInt32(effect), GetDevice(devices));
                result.RequestId = "EffectChanged";
                DateTime afterDT = System.DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine(string.Format(afterDT.ToString("HH:mm:ss") + ": EffectChanged花费{0}ms.", ts.TotalMilliseconds));
                await StartClient.All.SendAsync("Light", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("灯效", "EffectChanged(string effect, string devices)",
                   new List<KeyValue>
                   {
                         new KeyValue("effect", effect),

                         new KeyValue("devices", devices)
                   },
                   new List<KeyValue>
                   {
                         new KeyValue("Light", result)
                   }); 
                GlobalHub.GetColor = oldColor;
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Light", "EffectChanged", $"effect:{effect},devices:{devices}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("EffectChanged UnLock");
            };
        }
        /// <summary>
        /// 颜色
        /// </summary>
        public async Task TrackBarColorChange(string colorList, string devices)
        {
            try
            {
                var flg = GlobalHub.GetColor;
                GlobalHub.GetColor = false;
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("TrackBarColorChange Lock");
                // colorList is JSON text deserialised into a List<ColorInfo>. GetDevice then
                // parses devices, and both are handed to SystemOper.TrackBarColorChanged.
                List<ColorInfo> colors = ConvertExtender.JsonDeserialize<List<ColorInfo>>(colorList);
                JsonResult result = SystemOper.TrackBarColorChanged(colors, GetDevice(devices));
                result.RequestId = "TrackBarColorChange";
                await StartClient.All.SendAsync("Light", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("颜色", "TrackBarColorChange(string colorList, string devices)",
                   new List<KeyValue>
                   {
                        new KeyValue("colorList", colorList),

                        new KeyValue("devices", devices)
                   },
                   new List<KeyValue>
                   {   new KeyValue("Light", result)
                   });  
                GlobalHub.GetColor = flg;
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Light", "TrackBarColorChange", $"colorList:{colorList},devices:{devices}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("TrackBarColorChange UnLock");
            };
        }
        /// <summary>
        /// 速度
        /// </summary>
        public async Task EffectSpeedChanged(string ivalue, string devices)
        {
            try
            {
                var flg = GlobalHub.GetColor;
                GlobalHub.GetColor = false;
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("EffectSpeedChanged Lock");
                // Uses the two-argument SystemOper.SpeedChanged with a device selection. The hub's
                // own SpeedChanged method uses the single-argument form and answers on
                // "Sensitive".
                JsonResult result = SystemOper.SpeedChanged(ConvertExtender.ToInt32(ivalue), GetDevice(devices));
                result.RequestId = "EffectSpeedChanged";
                await StartClient.All.SendAsync("Light", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("速度", "EffectSpeedChanged(string ivalue, string devices)",
                    new List<KeyValue>
                    {
                         new KeyValue("ivalue", ivalue),

                         new KeyValue("devices", devices)
                    },
                    new List<KeyValue>
                    {
                        new KeyValue("Light", result)
                    });  
                GlobalHub.GetColor = flg;
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Light", "EffectSpeedChanged", $"ivalue:{ivalue},devices:{devices}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("EffectSpeedChanged UnLock");
            };
        }

        /// <summary>
        /// 亮度
        /// </summary>
        public async Task BrightnessChanged(string ivalue, string devices)
        {
            try
            {
                var flg = GlobalHub.GetColor;
                GlobalHub.GetColor = false;
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("BrightnessChanged Lock");
              
                // Brightness is converted to int and applied to the devices chosen by GetDevice,
                // with polling paused around the write.
                JsonResult result = SystemOper.BrightnessChanged(ConvertExtender.ToInt32(ivalue), GetDevice(devices));
                result.RequestId = "BrightnessChanged";
             
                await StartClient.All.SendAsync("Light", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("亮度", "BrightnessChanged(string ivalue, string devices)",
                   new List<KeyValue>
                   {
                        new KeyValue("ivalue", ivalue),

                        new KeyValue("devices", devices)
                   },
                   new List<KeyValue>
                   {
                        new KeyValue("Light", result)
                   }); 
                GlobalHub.GetColor = flg;
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Light", "BrightnessChanged", $"ivalue:{ivalue},devices:{devices}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("BrightnessChanged UnLock");
            };
        }
        /// <summary>
        /// 停止时间
        /// </summary>
        public async Task StopTimechanged(string ivalue)
        {
            try
            {
                var flg = GlobalHub.GetColor;
                GlobalHub.GetColor = false;
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("StopTimechanged Lock");
                // Only the converted ivalue is passed to SystemOper.StopTimeChanged, with no
                // device list, unlike effect, colour, speed and brightness.
                JsonResult result = SystemOper.StopTimeChanged(ConvertExtender.ToInt32(ivalue));
                result.RequestId = "StopTimechanged";
                await StartClient.All.SendAsync("Light", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("停止时间", "StopTimechanged(string ivalue)",
                    new List<KeyValue>
                    {
                         new KeyValue("ivalue", ivalue)
                    },
                    new List<KeyValue>
                    {
                        new KeyValue("Light", result)
                    });
                GlobalHub.GetColor = flg;
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Light", "StopTimechanged", $"ivalue:{ivalue}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("StopTimechanged UnLock");
            };
        }

        /// <summary>
        /// 方向
        /// </summary>
        public async Task LightWise(string wise)
        {
            try
            {
                var flg = GlobalHub.GetColor;
                GlobalHub.GetColor = false;
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("LightWise Lock");
                // A wise value that converts to 1 passes true to SystemOper.DirectionChanged, and
                // any other value passes false.
                JsonResult result = SystemOper.DirectionChanged(ConvertExtender.ToInt32(wise) == 1);
                result.RequestId = "LightWise";
                await StartClient.All.SendAsync("Light", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("方向", "LightWise(string wise)",
                    new List<KeyValue>
                    {
                         new KeyValue("wise", wise)
                    },
                    new List<KeyValue>
                    {
                         new KeyValue("Light", result)
                    }); 
                GlobalHub.GetColor = flg;
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Light", "LightWise", $"wise:{wise}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("LightWise UnLock");
            };
        }

        /// <summary>
        /// 主侧灯
        /// </summary>
        public async Task LightTypeChange(string lightType)
        {
            try
            {
                var flg = GlobalHub.GetColor;
                GlobalHub.GetColor = false;
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("LightTypeChange Lock");
                // lightType stays a string for SystemOper.LightTypeChanged. Polling is paused and
                // restored like the other lighting writers.
                JsonResult result = SystemOper.LightTypeChanged(lightType);
                result.RequestId = "LightTypeChange";
                await StartClient.All.SendAsync("Light", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("主侧灯", "LightTypeChange(string lightType)",
                     new List<KeyValue>
                     {
                          new KeyValue("lightType", lightType)
                     },
                     new List<KeyValue>
                     {
                         new KeyValue("Light", result)
                     }); 
                GlobalHub.GetColor = flg;
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Light", "LightTypeChange", $"lightType:{lightType}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("LightTypeChange UnLock");
            };
        }
        /// <summary>
        /// LED设定
        /// </summary>
        public async Task LightEffectChanged(string lightEffect, string devices)
        {
            try
            {
                var flg = GlobalHub.GetColor;
                GlobalHub.GetColor = false;
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("LightEffectChanged Lock");
                // The hub method LightEffectChanged forwards to SystemOper.LedChanged with the raw
                // lightEffect text and the GetDevice result.
                JsonResult result = SystemOper.LedChanged(lightEffect, GetDevice(devices));
                result.RequestId = "LightEffectChanged";
                await StartClient.All.SendAsync("Light", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("LED设定", "LightEffectChanged(string lightEffect, string devices)",
                   new List<KeyValue>
                   {
                        new KeyValue("lightEffect", lightEffect),

                        new KeyValue("devices", devices)
                   },
                   new List<KeyValue>
                   {
                        new KeyValue("Light", result)
                   }); 
                GlobalHub.GetColor = flg;
            }
            catch (Exception e)
            {
                this.ThrowError(e, "Light", "LightEffectChanged", $"lightEffect:{lightEffect},devices:{devices}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("LightEffectChanged UnLock");
            };
        }

        /// <summary>
        /// Although it only reads, it pauses key-colour polling the same way the lighting writers
        /// do. It answers on its own "GetDPIColor" event.
        /// </summary>
        public async Task GetDPIColor()
        {
            try
            {
                var flg = GlobalHub.GetColor;
                GlobalHub.GetColor = false;
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("GetDPIColor Lock");
                JsonResult result = SystemOper.GetDPIColor();
                result.RequestId = "GetDPIColor";
                await StartClient.All.SendAsync("GetDPIColor", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("获取DPI颜色", "GetDPIColor()",
                   new List<KeyValue>
                   { },
                   new List<KeyValue>
                   {
                         new KeyValue("GetDPIColor", result)
                   }); 
                GlobalHub.GetColor = flg;
            }
            catch (Exception e)
            {
                this.ThrowError(e, "GetDPIColor", "GetDPIColor");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("GetDPIColor UnLock");
            };
        }

        /// <summary>
        /// 开启键盘灯效获取
        /// </summary>
        public async Task GetButtonColor(string flg)
        {
            // Starts or stops the ButtonColor poll loop by setting GlobalHub.GetColor, and
            // acknowledges on "revice" with Tag 1 or 0. An InterFunInfo is built first with the
            // flg input. Its Agreement is then filled with a copy of the reply, without RequestId,
            // and it is handed to the single-argument InterFunRun.
            try
            {


                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("GetButtonColor Lock");
                var interFun = new InterFunInfo("开启键盘灯效获取", " GetButtonColor(string flg)",
                    new List<KeyValue>
                    { new KeyValue("flg", flg)
                    },
                    new List<KeyValue>());

                // Only a flg that converts to 1 starts polling, and "0" or any other value stops
                // it. While the flag is true, the poll thread sends key colours about every 100
                // ms, provided the selected device's text is "Keyboard".
                if (ConvertExtender.ToInt32(flg) == 1)
                {
                    GlobalHub.GetColor = true;
                    await StartClient.All.SendAsync("revice", ConvertExtender.JsonSerialize(new JsonResult(EquimentBase.Device.ToString())
                    {
                        Tag = 1,
                        err_msg = "GetButtonColor Start",
                        RequestId = "GetButtonColor"
                    }));
                    interFun.Agreement = new List<KeyValue>
                    {
                        new KeyValue("revice", new JsonResult(EquimentBase.Device.ToString())
                    {
                        Tag = 1,
                        err_msg = "GetButtonColor Start",
                    })
                    };
                }
                else
                {
                    GlobalHub.GetColor = false;
                    await StartClient.All.SendAsync("revice", ConvertExtender.JsonSerialize(new JsonResult(EquimentBase.Device.ToString())
                    {
                        Tag = 0,
                        err_msg = "GetButtonColor Stop",
                        RequestId = "GetButtonColor"
                    }));
                    interFun.Agreement = new List<KeyValue>
                    {
                        new KeyValue("revice", new JsonResult(EquimentBase.Device.ToString())
                    {
                        Tag = 0,
                        err_msg = "GetButtonColor Stop",
                    })
                    };
                }
                SystemHub.InterFunRun(interFun);
            }
            catch (Exception e)
            {
                this.ThrowError(e, "revice", "GetButtonColor");
                ConsoleExtend.WriteLine("GetButtonColor UnLock");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
            };
        }
        /// <summary>
        /// 按前台软件切换配置: 前台软件换了且关联了当前设备的配置文件时, 切换到该配置和模式并通知客户端
        /// </summary>
        public void SoftProfile()
        {
            // This thread body never returns. Once a second it reads the foreground process. When
            // SystemOper.IsStart is set and the process differs from the last one seen, it looks
            // up that program's profile associations for the selected device.
            string lastSoftware = string.Empty;
            while (true)
            {
                try
                {
                    string software = SystemBase.GetForegroundProcess();
                    if (SystemOper.IsStart && software != lastSoftware)
                    {
                        // lastSoftware is updated before the lookup. A program with no
                        // association, or one whose lookup throws, is not checked again until a
                        // different program has come to the front in between.
                        lastSoftware = software;
                        // SystemBase.SoftProfile returns JSON text that is deserialised to a list.
                        // The null-conditional makes a null list yield a null info, and Find takes
                        // the first entry whose Device matches EquimentBase.Device.
                        var info = SystemBase.SoftProfile(software).JsonDeserialize<List<SoftProfileAssInfo>>()?.Find(x => x.Device == EquimentBase.Device);
                        if (info != null)
                        {
                            // The model file is switched only if the profile switch returned
                            // err_code 0; otherwise clients receive the failed profile result. For
                            // example, a program tied to profile P and model M sends the
                            // ModelFileChange result when P loads, or the ProfileChange error when
                            // it does not.
                            JsonResult result = SystemOper.ProfileChange(info.ProfileName);
                            if (result.err_code == 0)
                            {
                                result = SystemOper.ModelFileChange(info.Model);
                            }
                            result.RequestId = nameof(SoftProfile);
                            // This loop calls SystemOper without entering SystemHub.LogWriteLock.
                            // The broadcast on "SoftProfile" is not awaited and is not passed to
                            // InterFunRun.
                            StartClient.All.SendAsync("SoftProfile", ConvertExtender.JsonSerialize(result));
                        }
                    }
                }
                catch (Exception e)
                {
                    // Exceptions are printed and the loop carries on after the one-second sleep,
                    // so a single failure does not end the thread.
                    ConsoleExtend.WriteLine(e.ToString());
                }
                Thread.Sleep(1000);
            }
        }
        /// <summary>
        /// This thread body never returns. Every 100 ms it checks three conditions and, when all
        /// hold, sends one key-colour snapshot. With polling on, that is at most about ten sends
        /// per second, and fewer when ButtonColorSend has to wait for the lock.
        /// </summary>
        public void ButtonColor()
        {
            while (true)
            {
                // GetText on the selected device must return exactly "Keyboard". Any other device
                // never polls, even with GetColor set.
                if (SystemOper.IsStart && GlobalHub.GetColor && EquimentBase.Device.GetText() == "Keyboard")
                {
                    this.ButtonColorSend();
                }
                Thread.Sleep(100);
            }
        }
        /// <summary>
        /// Reads all key colours under the write lock, so the read does not interleave with the
        /// lighting writers that hold it. The snapshot is broadcast on "GetButtonColor" without
        /// awaiting and without an InterFunRun record.
        /// </summary>
        public void ButtonColorSend()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("ButtonColorSend Lock");
                JsonResult result = SystemOper.GetKeyColors();
                result.RequestId = "ButtonColorSend";
                StartClient.All.SendAsync("GetButtonColor", ConvertExtender.JsonSerialize(result));
            }
            catch (Exception e)
            {
                this.ThrowError(e, "GetButtonColor", "ButtonColorSend");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("ButtonColorSend UnLock");
            };
        }
        /// <summary>
        /// 设置单个灯效
        /// </summary>
        public async Task SetKeyColors(string key_id, string key_name, string r, string g, string b)
        {
            try
            {
                // Sets one key's colour. key_id, r, g and b are each converted to int separately,
                // and key_name passes as text. Polling is paused around the write, and the call is
                // timed like DPIChange, so the console shows the milliseconds
                // SystemOper.SetKeyColors took.
                var old = GlobalHub.GetColor;
                GlobalHub.GetColor = false;
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("SetKeyColors Lock");
                DateTime beforDT = System.DateTime.Now;
                ConsoleExtend.WriteLine(string.Format( beforDT.ToString("HH:mm:ss")+":开始执行SetKeyColors"));
                JsonResult result = SystemOper.SetKeyColors(ConvertExtender.ToInt32(key_id), key_name, ConvertExtender.ToInt32(r), ConvertExtender.ToInt32(g), ConvertExtender.ToInt32(b));
                result.RequestId = "SetKeyColors";
                DateTime afterDT = System.DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine(string.Format(afterDT.ToString("HH:mm:ss") +": SetKeyColors花费{0}ms.",ts.TotalMilliseconds));
                // The reply goes on "revice" rather than "Light", so clients watching lighting
                // results must also listen there for per-key changes.
                await StartClient.All.SendAsync("revice", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("设置单个灯效", " SetKeyColors(string key_id, string r, string g, string b)",
                    new List<KeyValue>
                    {
                        new KeyValue("key_id",key_id),
                        new KeyValue("r",r),
                        new KeyValue("g",g),
                        new KeyValue("b",b)
                    },
                    new List<KeyValue>
                    {
                        new KeyValue("revice",result)
                    });
                // Puts back the GetColor value saved at the start, so a key-colour poll that was
                // running before this call resumes once the single-key write is done.
                GlobalHub.GetColor = old;
            }
            catch (Exception e)
            {
                this.ThrowError(e, "revice", "SetKeyColors", $"key_id:{key_id},r:{r},g:{g},b:{b}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("SetKeyColors UnLock");
            };
        }

    }
}
