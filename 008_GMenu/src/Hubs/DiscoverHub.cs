/*
 * SignalR hub calls for the discover feature: reading its default archive path, listing its files,
 * zipping the FilePathConfig.DiscoverBase folder, unpacking an archive back into that folder, and
 * applying a selection through SystemBase.DiscoverFile. Every method follows the same path. It
 * takes SystemHub.LogWriteLock for writing, gets a JsonResult from SystemBase, stamps RequestId,
 * sends the serialized result through StartClient.All, and records the call and its result with
 * SystemHub.InterFunRun. Errors go to ThrowError, and the lock is always released in finally.
 * Because the lock is shared, these calls run one at a time with any other code that takes the
 * same lock.
 */
using CDirectoryDealLib;
using GtoolBase.DevUSBEvent;
using GTool.Core;
using GToolBase.Entity;
using GToolBase.Entity.Profile;
using GToolBase.Option.Common;
using GToolBase.Option.Common.Equment;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.IO.Compression;
using System.Threading.Tasks;
using Zenas.ClassLib;
using Zenas.ClassLib.Others;
using Zenas.ClassLib.Win32API;
namespace G_Menu.Hubs
{
    public class DiscoverHub : ProfileHub
    {
        public DiscoverHub(ILogger<DiscoverHub> logger) : base(logger)
        {
        }

        public async Task GetDisCoverPath()
        {
            try
            {
                // Held across the await below, so the lock stays taken until the send and the
                // InterFunRun record finish.
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("GetDisCoverPath Lock");
                JsonResult code = SystemBase.DisCoverPath();
                code.RequestId = "GetDisCoverPath";
                await StartClient.All.SendAsync("GetDisCoverPath", code.JsonSerialize());
                SystemHub.InterFunRun("压缩包默认路径", "GetDisCoverPath()", new List<KeyValue>() { },
                    new List<KeyValue> { new KeyValue("GetDisCoverPath", code) });
                return;
            }
            catch (System.Exception ex)
            {
                ThrowError(ex, "GetDisCoverPath", "GetDisCoverPath");
            }
            finally
            {
                // Runs on success, on the early return and after ThrowError, so an exception never
                // leaves the lock held.
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("GetDisCoverPath UnLock");
            }
        }
        public async Task GetDiscoverList()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("GetDiscoverList Lock");
                JsonResult code = SystemBase.GetDiscoverList();
                code.RequestId = "GetDiscoverList";
                // The client event is "DiscoverList", not the method name, so client listeners
                // must subscribe to that name.
                await StartClient.All.SendAsync("DiscoverList", code.JsonSerialize());
                SystemHub.InterFunRun("获取设备文件列表", "GetDiscoverList()", new List<KeyValue>() { },
                    new List<KeyValue> { new KeyValue("DiscoverList", code) });
                return;
            }
            catch (System.Exception ex)
            {
                // The first argument repeats the event name used on success, so a failure is
                // reported under the same name the client already listens for.
                ThrowError(ex, "DiscoverList", "GetDiscoverList");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("GetDiscoverList UnLock");
            }
        }

        public async Task DiscoverPackage(string discoverlist, string file_name)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("DiscoverPackage Lock");
                JsonResult code = SystemBase.DiscoverPackage(discoverlist, file_name);
                // SystemBase.DiscoverPackage returns the target archive path in Tag. A null Tag
                // throws here, and the catch reports it.
                var file = code.Tag.ToString();
                // ZipFile.CreateFromDirectory throws if the destination file already exists, so
                // any earlier archive at this path is removed first.
                CDirDeal.DeleteFile(file);
                // The archive holds whatever DiscoverBase contains once SystemBase.DiscoverPackage
                // has returned. discoverlist only reaches that call.
                ZipFile.CreateFromDirectory(FilePathConfig.DiscoverBase, file);
                code.RequestId = "DiscoverPackage";
                await StartClient.All.SendAsync("DiscoverPackage", code.JsonSerialize());
                SystemHub.InterFunRun("压缩", "DiscoverPackage(string discoverlist, string file_name)", new List<KeyValue>() { new KeyValue("discoverlist", discoverlist), new KeyValue("file_name", file_name) },
                    new List<KeyValue> { new KeyValue("DiscoverPackaget", code) });
                return;
            }
            catch (System.Exception ex)
            {
                ThrowError(ex, "DiscoverPackage", "DiscoverPackage", $"discoverlist:{discoverlist},file_name:{file_name}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("DiscoverPackage UnLock");
            }
        }

        public async Task DiscoverUnpack(string file_name)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("DiscoverUnpack Lock");
                // Trimming the trailing separator makes the suffix extend the folder name instead
                // of naming a child of it. For example, "D:\data\Discover\" becomes
                // "D:\data\Discover_unpack", a sibling folder.
                string unpackDir = FilePathConfig.DiscoverBase.TrimEnd('\\', '/') + "_unpack";
                // ExtractToDirectory throws when a file it would write already exists, so
                // leftovers from an earlier unpack are cleared first.
                if (System.IO.Directory.Exists(unpackDir)) System.IO.Directory.Delete(unpackDir, true);
                // Extracting to the sibling folder first means a bad or missing archive throws
                // before DiscoverBase is touched.
                ZipFile.ExtractToDirectory(file_name, unpackDir);
                CDirDeal.DelFolder(FilePathConfig.DiscoverBase);
                // Directory.Move throws if the destination exists, so this step depends on
                // DelFolder having removed DiscoverBase itself.
                System.IO.Directory.Move(unpackDir, FilePathConfig.DiscoverBase);
                // Called only after the new files are in place under DiscoverBase.
                JsonResult code = SystemBase.DiscoverUnpack();
                code.RequestId = "DiscoverUnpack";
                await StartClient.All.SendAsync("DiscoverUnpack", code.JsonSerialize());
                SystemHub.InterFunRun("解压", "DiscoverUnpack(string file_name)", new List<KeyValue>() { new KeyValue("file_name", file_name) },
                    new List<KeyValue> { new KeyValue("DiscoverUnpack", code) });
                return;
            }
            catch (System.Exception ex)
            {
                ThrowError(ex, "DiscoverUnpack", "DiscoverUnpack", $"file_name:{file_name}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("DiscoverUnpack UnLock");
            }
        }

        public async Task DiscoverFile(string discoverlist)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("DiscoverFile Lock");
                JsonResult code = SystemBase.DiscoverFile(discoverlist);
                // The direct cast throws InvalidCastException if Tag holds another type, and that
                // exception goes to the catch. A null Tag casts to null without throwing.
                Dictionary<Device_E, string> dic = (Dictionary<Device_E, string>)code.Tag;
                code.RequestId = "DiscoverFile";
                // The result goes out under the generic "receive" event, and failures below use
                // the same name.
                await StartClient.All.SendAsync("receive", code.JsonSerialize());
                SystemHub.InterFunRun("覆盖", "DiscoverFile(string discoverlist)", new List<KeyValue>() { new KeyValue("discoverlist", discoverlist) },
                    new List<KeyValue> { new KeyValue("receive", code) });
                return;
            }
            catch (System.Exception ex)
            {
                ThrowError(ex, "receive", "DiscoverFile", $"discoverlist:{discoverlist}");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine("DiscoverFile UnLock");
            }
        }
    }
}
