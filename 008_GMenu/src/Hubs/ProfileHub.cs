/*
 * Exposes device, profile, mode, lighting, software-association and firmware operations to SignalR
 * clients, each as a hub method that forwards to SystemOper, SystemBase or DisPlayBase and
 * broadcasts the JsonResult as serialized JSON to every client through StartClient.All. Most
 * methods first enter the shared SystemHub.LogWriteLock write lock, so these operations run one at
 * a time across hub calls, and release it in finally. Each result is tagged with a RequestId, sent
 * under a named client event, and then recorded through SystemHub.InterFunRun with its inputs and
 * outputs. Exceptions go to ThrowError instead of propagating. After changing state, many methods
 * call ProfileRefush, which re-reads the profile list, current profile, mode list, mode file and
 * board file list and broadcasts all five. ProfileRefush does not take the lock itself, so callers
 * that already hold it can use it.
 */
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenas.ClassLib;
using Zenas.ClassLib.CTool;
using Zenas.ClassLib.Others;
using GToolBase.Option.Equment;
using Zenas.Others;
using GToolBase.Option.Common.Equment;
using GToolBase.Entity.Common.Dev;
using GToolBase.Entity.Profile;
using GToolBase.Option.Common;

namespace G_Menu.Hubs
{
    /// <summary>
    /// profile相关接口
    /// </summary>
    public class ProfileHub : DTSHub
    {
        #region *** 构造函数 ***

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="logger"></param>
        public ProfileHub(ILogger<DTSHub> logger)
            : base(logger)
        {

        }
        #endregion

        #region *** 设备相关 ***


        /// <summary>
        /// 切换设备 DeviceChange(string device)
        /// </summary>
        public async Task DeviceChange(string device)
        {
            // Every locked method here has the same shape: the work runs inside try, failures go
            // to ThrowError in catch, and finally releases the write lock, so an exception thrown
            // after the lock is taken still frees it for later calls.
            try
            {
                // The GetColor flag is cleared before the lock is entered, so it is set even while
                // this call waits for another hub call to release the lock; nothing in this method
                // sets it back.
                GlobalHub.GetColor = false;
                // SystemHub.LogWriteLock is shared by every locked method in this hub, so a second
                // caller blocks here until the current holder reaches its finally block.
                SystemHub.LogWriteLock.EnterWriteLock();
                // Console trace paired with the "UnLock" line in finally; reading the pairs in the
                // console output shows which call is holding the lock.
                ConsoleExtend.WriteLine($"DeviceChange Lock", true);
                // After SystemOper switches the device, the code below reads EquimentBase.Device
                // to name the device that is now selected, instead of echoing the argument back.
                var result = SystemOper.DeviceChange(device);
                // Refreshing with false pushes the five data events for the new device but no
                // "Refresh" message; these sends start before the DeviceChange broadcast below.
                ProfileRefush(false);
                // The reply's main value comes from EquimentBase.Device's string, while Tag
                // carries the raw argument; if a client asks for a device text that SystemOper
                // maps to a different device, both values reach the client.
                await StartClient.All.SendAsync("DeviceChange", ConvertExtender.JsonSerialize(new JsonResult(EquimentBase.Device.ToString()) { Tag = device, RequestId = "DeviceChange" }));
                // The recorded copy of the reply carries the device in Tag but no RequestId,
                // unlike the broadcast copy.
                SystemHub.InterFunRun("切换设备", $"DeviceChange(string device)", new List<KeyValue>
                {
                    new KeyValue(nameof(device),device),
                },
                new List<KeyValue> { new KeyValue("DeviceChange", new JsonResult(EquimentBase.Device.ToString()) { Tag = device }) });
            }
            catch (Exception e)
            {
                // ThrowError receives the client event name, the method name and a text of the
                // arguments, e.g. "device:<value>"; finally still runs afterwards and releases the
                // lock.
                ThrowError(e, "DeviceChange", "DeviceChange", $"device:{device}");
            }
            finally
            {
                // This must stay paired with the EnterWriteLock at the top of try; it runs on both
                // the success path and the exception path.
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"DeviceChange UnLock", true);
            }
        }

        /// <summary>
        /// 获取当前文件 GetProfile()
        /// </summary>
        public async Task GetProfile()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"GetProfile Lock", true);
                // The current profile, mode list and mode file are read in that order, and each is
                // tagged with nameof(GetProfile) so replies arriving under three different events
                // can be matched to this one request.
                var profile = SystemOper.GetProfile();
                profile.RequestId = nameof(GetProfile);
                var modelList = SystemOper.GetModelList();
                modelList.RequestId = nameof(GetProfile);
                var model = SystemOper.GetModelFile();
                model.RequestId = nameof(GetProfile);
                // Each send is awaited before the next, so dispatch order is Profile, then
                // GetModelList, then Model.
                await StartClient.All.SendAsync("Profile", ConvertExtender.JsonSerialize(profile));
                await StartClient.All.SendAsync("GetModelList", ConvertExtender.JsonSerialize(modelList));
                await StartClient.All.SendAsync("Model", ConvertExtender.JsonSerialize(model));
                SystemHub.InterFunRun("获取Profile", $"GetProfile()",
                                        new List<KeyValue>
                                        {
                                        },
                                        new List<KeyValue>
                                        {
                                                new KeyValue("Profile", profile),
                                                new KeyValue("GetModelList", modelList),
                                                new KeyValue("Model", model),
                                        });
            }
            catch (Exception e)
            {
                // A failure is reported under the "revice" event name, not under the "Profile"
                // event used on success, so a listening client must watch both.
                ThrowError(e, "revice", nameof(GetProfile), "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"GetProfile UnLock", true);
            }
        }

        /// <summary>
        /// 切换配置文件 ProfileChange(string profile)
        /// </summary>
        /// <param name="profile"></param>
        public async Task ProfileChange(string profile)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("ProfileChange Lock", true);
                // SystemOper.ProfileChange returns the new current profile; it goes into the
                // record below, and clients receive the new profile through ProfileRefush's
                // "Profile" event.
                var p = SystemOper.ProfileChange(profile);
                p.RequestId = nameof(ProfileChange);
                // The record is written before ProfileRefush runs, so it holds the change result
                // itself rather than the refreshed data.
                SystemHub.InterFunRun("当前文件变化", $"ProfileChange(string profile)",
                                       new List<KeyValue>
                                       {
                                               new KeyValue(nameof(profile),profile),
                                       },
                                       new List<KeyValue>
                                       {
                                               new KeyValue("Profile",p),
                                       });
                // Passing true makes clients receive the five data events plus "Refresh"; the
                // refresh runs while the write lock is still held, so no other profile operation
                // can slip in between the change and the refresh.
                ProfileRefush(true);
                // The closing "revice" message only names the method in err_msg and serves as a
                // completion notice after the refreshed data; this one sets no RequestId, unlike
                // the notices from ProfileAdd and the other file operations.
                await StartClient.All.SendAsync("revice", ConvertExtender.JsonSerialize(new JsonResult(EquimentBase.Device.ToString()) { err_msg = nameof(ProfileChange) }));
            }
            catch (Exception e)
            {
                ThrowError(e, "Profile", nameof(ProfileChange), $"profile:{profile}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"ProfileChange UnLock", true);
            }
        }

        /// <summary>
        /// 获取文件列表 GetProlist()
        /// </summary>
        public async Task GetProlist()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"GetProlist Lock", true);
                // This is a pure read, but it still takes the write lock, so it waits behind any
                // profile add, rename, import or delete in progress.
                var profilelist = SystemOper.GetProlist();
                profilelist.RequestId = nameof(GetProlist);
                // Success and failure share the "GetProlist" event name, because ThrowError below
                // is given the same name.
                await StartClient.All.SendAsync("GetProlist", ConvertExtender.JsonSerialize(profilelist));
                SystemHub.InterFunRun("获取文件列表", $"GetProlist()",
                                       new List<KeyValue>
                                       {
                                       },
                                       new List<KeyValue>
                                       {
                                               new KeyValue("GetProlist",profilelist),
                                       });
            }
            catch (Exception e)
            {
                ThrowError(e, "GetProlist", "GetProlist", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"GetProlist UnLock", true);
            }
        }

        /// <summary>
        /// 获取板载文件信息 GetProfileDicList()
        /// </summary>
        public async Task GetProfileDicList()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"GetProfileDicList Lock", true);
                // The board file info is read while the lock is held, so it cannot interleave with
                // a file change made by another hub call.
                var profileinfo = SystemOper.GetProfileDicList();
                profileinfo.RequestId = nameof(GetProfileDicList);
                await StartClient.All.SendAsync("GetProfileDicList", ConvertExtender.JsonSerialize(profileinfo));
                SystemHub.InterFunRun("获取板载文件列表", $"GetProfileDicList()",
                                       new List<KeyValue>
                                       {
                                       },
                                       new List<KeyValue>
                                       {
                                               new KeyValue("GetProfileDicList",profileinfo),
                                       });
            }
            catch (Exception e)
            {
                // Errors go out under "Profile", not under the "GetProfileDicList" event used for
                // success.
                ThrowError(e, "Profile", "GetProfileDicList", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"GetProfileDicList UnLock", true);
            }
        }

        /// <summary>
        /// 添加文件 ProfileAdd(string file_name)
        /// </summary>
        /// <param name="file_name"></param>
        public async Task ProfileAdd(string file_name)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("ProfileAdd Lock", true);
                // The tagged result p feeds neither the broadcast nor the record; clients see the
                // added file through the refreshed list that ProfileRefush sends next.
                var p = SystemOper.ProfileAdd(file_name);
                p.RequestId = nameof(ProfileAdd);
                // The InterFunInfo returned by ProfileRefush supplies the output list for the
                // record: after a successful refresh it holds the five data payloads plus
                // "Refresh" (because true is passed); if the refresh threw, it holds only the
                // preset err_code 9 entry.
                var fun = ProfileRefush(true);
                SystemHub.InterFunRun("添加板载文件", $"ProfileAdd(string file_name)",
                       new List<KeyValue>
                       {
                               new KeyValue(nameof(file_name),file_name),
                       },
                       fun.Agreement
                       );
                // The completion notice goes out after the refreshed data, with both err_msg and
                // RequestId set to the method name.
                await StartClient.All.SendAsync("revice", ConvertExtender.JsonSerialize(new JsonResult(EquimentBase.Device.ToString()) { err_msg = nameof(ProfileAdd), RequestId = nameof(ProfileAdd) }));
            }
            catch (Exception e)
            {
                ThrowError(e, "Profile", "ProfileAdd", $"file_name:{file_name}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"ProfileAdd UnLock", true);
            }
        }

        /// <summary>
        /// 修改文件 ProfileUpdate(string profile, string file_name)
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="file_name"></param>
        public async Task ProfileUpdate(string profile, string file_name)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"ProfileUpdate Lock", true);
                // The client sends the profile index as text; it is converted to Int32 before
                // SystemOper receives it, while file_name passes through unchanged.
                var p = SystemOper.ProfileUpdate(ConvertExtender.ToInt32(profile), file_name);
                p.RequestId = nameof(ProfileUpdate);
                // Passing false sends the data events without "Refresh", as ProfileRename does,
                // whereas ProfileAdd and ProfileImport pass true.
                var fun = ProfileRefush(false);
                SystemHub.InterFunRun("修改板载文件", $"ProfileUpdate(string profile, string file_name)",
                       new List<KeyValue>
                       {
                               new KeyValue(nameof(profile),profile),
                               new KeyValue(nameof(file_name),file_name),
                       },
                       fun.Agreement
                       );
                // Same completion pattern as ProfileAdd: the refreshed data comes first, then this
                // "revice" notice tagged with the method name.
                await StartClient.All.SendAsync("revice", ConvertExtender.JsonSerialize(new JsonResult(EquimentBase.Device.ToString()) { err_msg = nameof(ProfileUpdate), RequestId = nameof(ProfileUpdate) }));
            }
            catch (Exception e)
            {
                ThrowError(e, "Profile", "ProfileUpdate", $"profile:{profile},file_name:{file_name}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"ProfileUpdate UnLock", true);
            }
        }

        /// <summary>
        /// 重命名文件 ProfileRename(string old_name, string new_name)
        /// </summary>
        /// <param name="old_name"></param>
        /// <param name="new_name"></param>
        public async Task ProfileRename(string old_name, string new_name)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("ProfileRename Lock", true);
                var p = SystemOper.ProfileRename(old_name, new_name);
                p.RequestId = nameof(ProfileRename);
                // The refresh after a rename pushes the renamed entry through GetProlist and
                // GetProfileDicList; fun.Agreement then becomes the record's output list.
                var fun = ProfileRefush(false);
                SystemHub.InterFunRun("重命名文件", $"ProfileRename(string old_name, string new_name)",
                       new List<KeyValue>
                       {
                               new KeyValue(nameof(old_name),old_name),
                               new KeyValue(nameof(new_name),new_name),
                       },
                       fun.Agreement
                       );
                // The notice carries only the method name; the outcome of the rename itself
                // reaches clients through the refreshed data.
                await StartClient.All.SendAsync("revice", ConvertExtender.JsonSerialize(new JsonResult(EquimentBase.Device.ToString()) { err_msg = nameof(ProfileRename), RequestId = nameof(ProfileRename) }));
            }
            catch (Exception e)
            {
                ThrowError(e, "Profile", "ProfileRename", $"old_name:{old_name},new_name:{new_name}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"ProfileRename UnLock", true);
            }
        }

        /// <summary>
        /// 导入文件 ProfileImport(string file_name)
        /// </summary>
        /// <param name="file_name"></param>
        public async Task ProfileImport(string file_name)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"ProfileImport Lock", true);
                // The imported file name goes straight to SystemOper; p is tagged, but clients
                // learn the outcome from the refresh that follows.
                var p = SystemOper.ProfileImport(file_name);
                p.RequestId = nameof(ProfileImport);
                // Passing true asks clients to refresh their current view after the import, in
                // addition to the five data events.
                var fun = ProfileRefush(true);
                SystemHub.InterFunRun("导入文件", $" public async Task ProfileImport(string file_name)",
                       new List<KeyValue> { new KeyValue(nameof(file_name), file_name) },
                       fun.Agreement
                       );
                // The completion notice comes after the refresh, so a client reacting to it
                // already holds the updated list.
                await StartClient.All.SendAsync("revice", ConvertExtender.JsonSerialize(new JsonResult(EquimentBase.Device.ToString()) { err_msg = nameof(ProfileImport), RequestId = nameof(ProfileImport) }));
            }
            catch (Exception e)
            {
                ThrowError(e, "Profile", "ProfileImport", $"file_name:{file_name}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"ProfileImport UnLock", true);
            }
        }
        /// <summary>
        /// 获取配置的后缀名称 ProfileSuffix()
        /// </summary>
        public async Task ProfileSuffix()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"ProfileSuffix Lock", true);
                // The suffix is read while the write lock is held, like every other call in this
                // hub.
                var p = SystemOper.ProfileSuffix();
                p.RequestId = nameof(ProfileSuffix);
                // The reply is serialized once here for the console trace and again for the
                // broadcast below, so both contain the same text.
                ConsoleExtend.WriteLine($"ProfileSuffix返回数据" + ConvertExtender.JsonSerialize(p), true);
                // The suffix result is the only payload on this event; it is sent whole, not just
                // its err_msg.
                await StartClient.All.SendAsync("ProfileSuffix", ConvertExtender.JsonSerialize(p));
                SystemHub.InterFunRun("导出的Profile文件的后缀", $"ProfileSuffix()",
                                       new List<KeyValue>
                                       {
                                       },
                                       new List<KeyValue>
                                       {
                                               new KeyValue("ProfileSuffix",p),
                                       });
            }
            catch (Exception e)
            {
                ThrowError(e, nameof(ProfileSuffix), nameof(ProfileSuffix), "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"ProfileSuffix UnLock", true);
            }
        }

        /// <summary>
        /// 导出文件 ProfileExport(string file_name, string export_name)
        /// </summary>
        /// <param name="file_name"></param>
        /// <param name="export_name"></param>
        public async Task ProfileExport(string file_name, string export_name)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"ProfileExport Lock", true);
                // Export is not followed by ProfileRefush, and the record's output list is empty,
                // so clients only get the completion notice below.
                var p = SystemOper.ProfileExport(file_name, export_name);
                p.RequestId = nameof(ProfileExport);
                SystemHub.InterFunRun("导出文件", $"ProfileExport(string file_name, string export_name)",
                       new List<KeyValue> { new KeyValue(nameof(file_name), file_name), new KeyValue(nameof(export_name), export_name) },
                       new List<KeyValue>()
                       );
                // The notice names the method; the export result p itself is not part of the
                // broadcast.
                await StartClient.All.SendAsync("revice", ConvertExtender.JsonSerialize(new JsonResult(EquimentBase.Device.ToString()) { err_msg = nameof(ProfileExport), RequestId = nameof(ProfileExport) }));
            }
            catch (Exception e)
            {
                ThrowError(e, "Profile", "ProfileExport", $"file_name:{file_name},export_name:{export_name}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"ProfileExport UnLock", true);
            }
        }

        /// <summary>
        /// 删除文件 ProfileDel(string file_name)
        /// </summary>
        /// <param name="file_name"></param>
        public async Task ProfileDel(string file_name)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"ProfileDel Lock", true);
                // The delete result is broadcast under the "GetProlist" event, the same event that
                // carries file lists.
                var p = SystemOper.ProfileDel(file_name);
                p.RequestId = nameof(ProfileDel);
                // This send happens before any association cleanup, so clients see the delete
                // result even when the removal below later reports an error.
                await StartClient.All.SendAsync("GetProlist", ConvertExtender.JsonSerialize(p));
                // The InterFunInfo is built up front, instead of calling InterFunRun directly, so
                // a removal error can be appended to its outputs before it is recorded.
                var fun = new InterFunInfo("删除文件", $"ProfileDel(string file_name)",
                                        new List<KeyValue>
                                        {
                                                new KeyValue("file_name",file_name),
                                        },
                                        new List<KeyValue>
                                        {
                                                new KeyValue("GetProlist", p),
                                        }
                                        );
                // Associations are cleared only when the delete reported err_code 0; any other
                // code skips the cleanup and records only the delete result.
                if (p.err_code == 0)
                {
                    // Passing an empty softwareName with the current device and the deleted file
                    // name asks SystemBase to drop associations for that file; p is reassigned,
                    // but the KeyValue built earlier still refers to the delete result object.
                    p = SystemBase.RemoveSoftProfile(string.Empty, EquimentBase.Device.ToString(), file_name);
                    // Only a removal result with err_code above 0 is sent and recorded; e.g. a
                    // removal returning 0 leaves the client with just the earlier GetProlist
                    // message.
                    if (p.err_code > 0)
                    {
                        await StartClient.All.SendAsync("revice", ConvertExtender.JsonSerialize(p));
                        fun.Agreement.Add(new KeyValue("revice", p));
                    }
                }
                // This overload takes the prepared InterFunInfo, which now holds either one or two
                // output entries.
                SystemHub.InterFunRun(fun);
            }
            catch (Exception e)
            {
                ThrowError(e, "GetProlist", "ProfileDel", $"file_name:{file_name}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"ProfileDel UnLock", true);
            }
        }
        #endregion
        #region *** 模式相关 ***

        /// <summary>
        /// 获取模式相关信息 GetModelFile()
        /// </summary>
        public async Task GetModelFile()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"GetModelFile Lock", true);
                // The mode list and then the current mode file are read, both tagged with this
                // method's name; unlike GetProfile, no profile is sent.
                var list = SystemOper.GetModelList();
                list.RequestId = nameof(GetModelFile);
                var model = SystemOper.GetModelFile();
                model.RequestId = nameof(GetModelFile);
                // The list goes out before the current mode, so a client can fill its choices
                // before it marks the selected one.
                await StartClient.All.SendAsync("GetModelList", ConvertExtender.JsonSerialize(list));
                await StartClient.All.SendAsync("Model", ConvertExtender.JsonSerialize(model));
                SystemHub.InterFunRun("获取当前模式", $"GetModelFile()",
                                       new List<KeyValue>
                                       {
                                       },
                                       new List<KeyValue>
                                       {
                                               new KeyValue("GetModelList",list),
                                               new KeyValue("Model", model),
                                       });
            }
            catch (Exception e)
            {
                // Errors are reported under the "Model" event, the same name used for the current
                // mode on success.
                ThrowError(e, "Model", "GetModelFile", "");
                ConsoleExtend.WriteLine($"GetModelFile UnLock", true);
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"GetModelFile UnLock", true);
            }
        }

        /// <summary>
        /// 设置配置文件模式号 ModelFileChange(string model)
        /// </summary>
        /// <param name="model"></param>
        public async Task ModelFileChange(string model)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"ModelFileChange Lock", true);
                // The mode number arrives as text and is converted to Int32; the state is then
                // read back with GetModelFile, so the reply reflects what SystemOper holds after
                // the change.
                SystemOper.ModelFileChange(ConvertExtender.ToInt32(model));
                var modelfile = SystemOper.GetModelFile();
                modelfile.RequestId = nameof(ModelFileChange);
                // Model is sent here tagged ModelFileChange, and ProfileRefush sends Model again
                // tagged ProfileRefush, so clients receive the new mode twice.
                await StartClient.All.SendAsync("Model", ConvertExtender.JsonSerialize(modelfile));
                // The default argument is true, so a "Refresh" message follows the data events.
                ProfileRefush();
                SystemHub.InterFunRun("当前模式变化", $"ModelFileChange(string model)",
                                       new List<KeyValue>
                                       {
                                               new KeyValue(nameof(model),model),
                                       },
                                       new List<KeyValue>
                                       {
                                               new KeyValue("Model", modelfile)
                                              ,
                                       });
            }
            catch (Exception e)
            {
                ThrowError(e, "Model", "ModelFileChange", $"model:{model}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"ModelFileChange UnLock", true);
            }
        }

        #endregion

        #region *** 灯光相关 ***

        /// <summary>
        /// 取消 Cancel(string devices)
        /// 当前模式的数据还原
        /// </summary>
        /// <param name="devices">为空时默认全部</param>
        public async Task Cancel(string devices)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"Cancel Lock", true);
                // The devices text passes through GetDevice before it reaches SystemOper.Cancel.
                var v = SystemOper.Cancel(GetDevice(devices));
                // err_code is overwritten with 97 whatever Cancel returned; Apply writes 98 and
                // Reset writes 99, so these three replies share the "receive" event and differ in
                // this fixed code.
                v.err_code = 97;
                v.RequestId = nameof(Cancel);
                // The refresh runs before the reply, so clients get the restored data first and
                // the "receive" message last.
                ProfileRefush(true);
                //返回信息
                await StartClient.All.SendAsync("receive", ConvertExtender.JsonSerialize(v));
                // The record holds the reply with err_code already set to 97.
                SystemHub.InterFunRun("取消", $"Cancel(string devices)",
                                        new List<KeyValue> { new KeyValue(nameof(devices), devices) },
                                        new List<KeyValue> { new KeyValue("receive", v) });
            }
            catch (Exception e)
            {
                // Errors use the "receive" event, which is a different event name from the
                // "revice" used by the profile methods; clients listen for each separately.
                ThrowError(e, "receive", nameof(Cancel), $"devices:{devices}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"Cancel UnLock", true);
            }
        }

        /// <summary>
        /// 全部取消 CancelAll()
        /// 当前模式的数据还原
        /// </summary>
        public async Task CancelAll()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"CancelAll Lock", true);
                // CancelAll takes no argument and is not followed by a refresh.
                var v = SystemOper.CancelAll();
                v.RequestId = nameof(CancelAll);
                // If Tag holds a type other than List<ConnectStateInfo>, this cast throws
                // InvalidCastException and catch reports it before any message is sent; a null Tag
                // casts to null without error.
                var connectstateinfos = (List<ConnectStateInfo>)v.Tag;
                // Clients receive a fixed notice rather than v; v only goes into the record.
                await StartClient.All.SendAsync("CancelAll", ConvertExtender.JsonSerialize(new JsonResult(EquimentBase.Device.ToString()) { err_msg = "还原灯效！" }));
                SystemHub.InterFunRun("恢复灯效设置", $"CancelAll()",
                                        new List<KeyValue> { },
                                        new List<KeyValue> { new KeyValue("CancelAll", v) });
            }
            catch (Exception e)
            {
                ThrowError(e, nameof(CancelAll), nameof(CancelAll), "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"CancelAll UnLock", true);
            }
        }

        /// <summary>
        /// 取消指定设备灯效 LightCancel(string device)
        /// 当前模式的数据还原
        /// </summary>
        public async Task LightCancel(string device)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"LightCancel Lock", true);
                // The device text goes straight to SystemOper.LightCancel without passing through
                // GetDevice, unlike Cancel.
                var p = SystemOper.LightCancel(device);
                p.RequestId = nameof(LightCancel);
                // The event name is taken from nameof, so renaming the method would also rename
                // the client event.
                await StartClient.All.SendAsync(nameof(LightCancel), ConvertExtender.JsonSerialize(p));
                // The record holds a new message built by placing the device text between two
                // fixed strings, not the result p that was broadcast.
                SystemHub.InterFunRun("恢复指定设备灯效", $"LightCancel(string device)",
                       new List<KeyValue> { new KeyValue("device", device) },
                       new List<KeyValue> { new KeyValue(nameof(LightCancel), new JsonResult(EquimentBase.Device.ToString()) { err_msg = "还原" + device + "灯效！" }) }
                       );
            }
            catch (Exception e)
            {
                ThrowError(e, "LightCancel", "LightCancel", $"device:{device}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"LightCancel UnLock", true);
            }
        }

        /// <summary>
        /// 应用 Apply(string devices)
        /// </summary>
        /// <param name="devices">为空时默认全部</param>
        public async Task Apply(string devices)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"Apply Lock", true);
                // Apply, like Cancel, passes the devices text through GetDevice.
                var v = SystemOper.Apply(GetDevice(devices));
                v.RequestId = nameof(Apply);
                // A fixed err_code of 98 replaces Apply's own code; no ProfileRefush follows, so
                // clients get no refreshed data.
                v.err_code = 98;
                await StartClient.All.SendAsync("receive", ConvertExtender.JsonSerialize(v));
                SystemHub.InterFunRun("套用", $"Apply(string devices)",
                                        new List<KeyValue> { new KeyValue(nameof(devices), devices) },
                                        new List<KeyValue> { new KeyValue("receive", v) });
            }
            catch (Exception e)
            {
                ThrowError(e, "receive", nameof(Apply), $"devices:{devices}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"Apply UnLock", true);
            }
        }

        /// <summary>
        /// 复位 Reset(string devices)
        /// 当前模式的当前配置文件复原到出厂设置
        /// </summary>
        /// <param name="devices">为空时默认全部</param>
        public async Task Reset(string devices)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"Reset Lock", true);
                // Reset works on the devices chosen through GetDevice.
                var v = SystemOper.Reset(GetDevice(devices));
                v.RequestId = nameof(Reset);
                // A fixed err_code of 99 replaces Reset's own code.
                v.err_code = 99;
                // The refresh with true runs before the reply, as in Cancel.
                ProfileRefush(true);
                await StartClient.All.SendAsync("receive", ConvertExtender.JsonSerialize(v));
                SystemHub.InterFunRun("恢复出厂设置", $"Reset(string devices)",
                                        new List<KeyValue> { new KeyValue(nameof(devices), devices) },
                                        new List<KeyValue> { new KeyValue("receive", v) });
            }
            catch (Exception e)
            {
                ThrowError(e, "receive", nameof(Reset), $"devices:{devices}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"Reset UnLock", true);
            }

        }
        #endregion

        #region *** 关联相关 ***

        /// <summary>
        /// 获取已关联列表 GetSoftProfileList()
        /// </summary>
        public async Task GetSoftProfileList()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"GetSoftProfileList Lock", true);
                // The association list comes from SystemBase, not SystemOper, but it is still read
                // under the shared write lock.
                var v = SystemBase.GetSoftProfileList();
                v.RequestId = nameof(GetSoftProfileList);
                // The "SoftProfile" event also carries the replies of SetSoftProfile and
                // RemoveSoftProfile, so clients update the same view from all three.
                await StartClient.All.SendAsync("SoftProfile", ConvertExtender.JsonSerialize(v));
                SystemHub.InterFunRun("获取关联列表", $"GetSoftProfileList()",
                                        new List<KeyValue>
                                        {
                                        },
                                        new List<KeyValue> { new KeyValue("SoftProfile", v) });
            }
            catch (Exception e)
            {
                ThrowError(e, "SoftProfile", nameof(GetSoftProfileList), "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"GetSoftProfileList UnLock", true);
            }
        }

        /// <summary>
        /// 获取已开启的软件 GetProcess()
        /// </summary>
        public async Task GetProcess()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"GetProcess Lock", true);
                // The list of running software comes from SystemBase and is sent as is, tagged
                // only with RequestId.
                var v = SystemBase.GetProcess();
                v.RequestId = nameof(GetProcess);
                await StartClient.All.SendAsync("GetProcess", ConvertExtender.JsonSerialize(v));
                SystemHub.InterFunRun("获取打开的软件", $"GetProcess()",
                                        new List<KeyValue>
                                        {
                                        },
                                        new List<KeyValue> { new KeyValue("GetProcess", v) });
            }
            catch (Exception e)
            {
                ThrowError(e, nameof(GetProcess), nameof(GetProcess), "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"GetProcess UnLock", true);
            }
        }

        /// <summary>
        /// 增加或修改软配置文件 SetSoftProfile(String softwareName, String device, String profileName, String model)
        /// softwareName 软件名称
        /// device 设备名称
        /// profileName 配置文件名称
        /// model 模式名称
        /// </summary>
        public async Task SetSoftProfile(String softwareName, String device, String profileName, String model)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"SetSoftProfile Lock", true);
                // All four arguments are passed through as text; no mode or profile index
                // conversion happens here.
                var v = SystemBase.SetSoftProfile(softwareName, device, profileName, model);
                v.RequestId = nameof(SetSoftProfile);
                // The reply goes out under "SoftProfile", the same event as the association list.
                await StartClient.All.SendAsync("SoftProfile", ConvertExtender.JsonSerialize(v));
                SystemHub.InterFunRun("获取打开的软件", $"GetProcess()",
                                        new List<KeyValue>
                                        {
                                        },
                                        new List<KeyValue> { new KeyValue("GetProcess", v) });
            }
            catch (Exception e)
            {
                ThrowError(e, "SoftProfile", nameof(SetSoftProfile), $"softwareName:{softwareName},device:{device},profileName:{profileName},model{model}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"SetSoftProfile UnLock", true);
            }
        }

        /// <summary>
        /// 移除关联文件 RemoveSoftProfile(String softwareName, String device)
        /// softwareName 软件名称
        /// device 设备名称
        /// </summary>
        public async Task RemoveSoftProfile(string softwareName, string device)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"RemoveSoftProfile Lock", true);
                // The profile name comes from the current profile's Tag cast to ProfileDicInfo; a
                // Tag of another type throws InvalidCastException and a null Tag throws
                // NullReferenceException, both reported by catch before anything is sent.
                var v = SystemBase.RemoveSoftProfile(softwareName, device, ((ProfileDicInfo)SystemOper.GetProfile().Tag)._ProfileName);
                v.RequestId = nameof(RemoveSoftProfile);
                // The removal result replaces the client's association data under "SoftProfile".
                await StartClient.All.SendAsync("SoftProfile", ConvertExtender.JsonSerialize(v));
                SystemHub.InterFunRun("移除关联", $"RemoveSoftProfile(string softwareName, string device)",
                                        new List<KeyValue>
                                        {
                                                new KeyValue("softwareName", softwareName),
                                                new KeyValue("device",device),
                                        },
                                        new List<KeyValue> { new KeyValue("SoftProfile", v) });
            }
            catch (Exception e)
            {
                ThrowError(e, "SoftProfile", nameof(RemoveSoftProfile), $"softwareName:{softwareName},device:{device}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"RemoveSoftProfile UnLock", true);
            }
        }
        #endregion
        #region *** 刷新界面 ***

        /// <summary>
        /// 刷新主界面内容
        /// </summary>
        /// <param name="Refresh">是否在G-Menu界面刷新界面</param>
        /// <returns></returns>
        public Zenas.ClassLib.Others.InterFunInfo ProfileRefush(bool Refresh = true)
        {
            // The preset output is a single entry with err_code 9; if any read below throws, the
            // caller receives this preset in fun.Agreement and records it as its output.
            Zenas.ClassLib.Others.InterFunInfo fun = new Zenas.ClassLib.Others.InterFunInfo("刷新Profile", $"ProfileRefush(bool Refresh = true)",
                                 new List<KeyValue>
                                 {
                                            new KeyValue(nameof(Refresh), Refresh)
                                 },
                                 new List<KeyValue>
                                 {
                                         new KeyValue("revice",new JsonResult(EquimentBase.Device.ToString()) { err_code = 9, err_msg = "未选择设备" } ),
                                 });
            // ProfileRefush enters no lock itself; every locked caller already holds LogWriteLock,
            // while Rescan calls it without the lock.
            try
            {
                // All five reads finish before any send starts, so a throw in any read skips every
                // broadcast and leaves the preset output in place.
                var profilelist = SystemOper.GetProlist();
                profilelist.RequestId = "ProfileRefush";
                var profileinfo = SystemOper.GetProfileDicList();
                profileinfo.RequestId = "ProfileRefush";
                var profile = SystemOper.GetProfile();
                profile.RequestId = "ProfileRefush";
                var modelList = SystemOper.GetModelList();
                modelList.RequestId = "ProfileRefush";
                var model = SystemOper.GetModelFile();
                model.RequestId = "ProfileRefush";
                // The SendAsync calls are started without awaiting, so this synchronous method
                // returns once all sends are started and callers continue before delivery; their
                // own later sends can follow these.
                StartClient.All.SendAsync("GetProlist", ConvertExtender.JsonSerialize(profilelist));
                StartClient.All.SendAsync("Profile", ConvertExtender.JsonSerialize(profile));
                StartClient.All.SendAsync("GetModelList", ConvertExtender.JsonSerialize(modelList));
                StartClient.All.SendAsync("Model", ConvertExtender.JsonSerialize(model));
                StartClient.All.SendAsync("GetProfileDicList", ConvertExtender.JsonSerialize(profileinfo));
                // The preset entry is replaced only after all reads succeed and the sends have
                // started, so on success callers record the five payloads.
                fun.Agreement = new List<KeyValue>
                {
                    new KeyValue("GetProlist",profilelist),
                    new KeyValue("Profile", profile),
                    new KeyValue("GetModelList",modelList),
                    new KeyValue("Model", model),
                        new KeyValue("GetProfileDicList",profileinfo),
                };
                // With Refresh true a sixth message is sent and recorded, e.g. ProfileAdd and
                // Reset get six outputs while ProfileUpdate gets five.
                if (Refresh)
                {
                    StartClient.All.SendAsync("Refresh", ConvertExtender.JsonSerialize(new JsonResult(EquimentBase.Device.ToString()) { Tag = "Refresh the current interface", err_msg = "刷新当前界面", RequestId = "ProfileRefush" }));
                    fun.Agreement.Add(new KeyValue("Refresh", new JsonResult(EquimentBase.Device.ToString()) { Tag = "Refresh the current interface", err_msg = "刷新当前界面", RequestId = "ProfileRefush" }));
                }
            }
            catch (Exception e)
            {
                // The exception is reported but not rethrown, so the caller continues and still
                // sends its own completion notice.
                ThrowError(e, "receive", "ProfileRefush", "");
            }
            // The returned info is what ProfileAdd, ProfileUpdate, ProfileRename and ProfileImport
            // pass to InterFunRun as their outputs.
            return fun;
        }
        #endregion

        /// <summary>
        /// 重新扫描设备
        /// </summary>
        public async Task Rescan()
        {
            try
            {
                // Rescan takes no write lock, unlike the other methods here; equipment data is
                // cleared before the display layer rescans.
                SystemOper.EquipmentDataClear();
                // The scan result comes from DisPlayBase and is broadcast under "GMenuDetection".
                JsonResult v = DisPlayBase.Rescan();
                v.RequestId = nameof(Rescan);
                await StartClient.All.SendAsync("GMenuDetection", ConvertExtender.JsonSerialize(v));
                // The refresh uses the default true, so after the detection reply clients receive
                // new data for whatever device is selected after the rescan, plus "Refresh".
                ProfileRefush();
            }
            catch (Exception e)
            {
                // No finally block here, because no lock was taken.
                ThrowError(e, "GMenuDetection", "Rescan", "");
            }
        }
        /// <summary>
        /// 更新固件 UpdateFirmware(string filePath)
        /// </summary>
        /// <param name="filePath">固件位置</param>
        public async Task UpdateFirmware(string filePath)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine($"UpdateFirmware Lock", true);
                // The file path goes straight to SystemOper; the firmware result is returned as a
                // JsonResult like the other operations.
                var v = SystemOper.UpdateFirmware(filePath);
                v.RequestId = nameof(UpdateFirmware);
                // The firmware result goes out under the "SoftProfile" event, the same name used
                // by the association methods.
                await StartClient.All.SendAsync("SoftProfile", ConvertExtender.JsonSerialize(v));
                SystemHub.InterFunRun("获取关联列表", $"UpdateFirmware()",
                                        new List<KeyValue>
                                        {
                                               new KeyValue(nameof(filePath),filePath),
                                        },
                                        new List<KeyValue> { new KeyValue("SoftProfile", v) });
            }
            catch (Exception e)
            {
                // The error text passes an empty argument string, so the file path is not part of
                // the reported details.
                ThrowError(e, "SoftProfile", nameof(UpdateFirmware), "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"UpdateFirmware UnLock", true);
            }
        }

        /// <summary>
        /// Being static, this value is shared by every ProfileHub instance; SignalR creates a new
        /// hub instance for each call, so an instance field would not keep a value between calls.
        /// It starts as IntPtr.Zero.
        /// </summary>
        public static IntPtr IntPtrPreForegroundWindowSave = IntPtr.Zero;
    }
}
