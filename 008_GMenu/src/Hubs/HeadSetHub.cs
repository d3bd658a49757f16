/*
 * Forwards headset playback and microphone commands from connected clients to HeadSetBase and
 * pushes each result back out. Each async method follows one sequence. It takes
 * SystemHub.LogWriteLock for writing and times the HeadSetBase call. It then stamps the result's
 * RequestId with the method name, serializes the result to JSON and broadcasts it through
 * StartClient.All. Last, it records inputs and output with SystemHub.InterFunRun. All the methods
 * share that one lock, so their device calls run one at a time, and each releases it in finally.
 * Exceptions are caught per method and passed to the inherited ThrowError with a signature string.
 */
using GToolBase;
using GToolBase.Option.Equment;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Evrenor.ClassLib;
using Evrenor.ClassLib.Others;

namespace G_Menu.Hubs
{
    /// <summary>
    /// Declares no fields of its own. The lock, the device API and the broadcast target are all
    /// reached through SystemHub, HeadSetBase and StartClient, so any number of instances of this
    /// class work against the same shared objects.
    /// </summary>
    public class HeadSetHub : DiscoverHub
    {
        /// <summary>
        /// Only hands the typed logger to DiscoverHub. This class adds no setup of its own, so
        /// nothing else needs to be ready before an instance is built.
        /// </summary>
        public HeadSetHub(ILogger<HeadSetHub> logger) : base(logger)
        {
        }

        #region 执行常规命令

        /// <summary>
        /// Asks HeadSetBase whether the named device can be reached and broadcasts the answer under
        /// the "CheckDeviceAccessible" event. The device string goes to HeadSetBase unchanged.
        /// Unlike most methods here, it is not added to the InterFunRun input list, which stays
        /// empty.
        /// </summary>
        public async Task CheckDeviceAccessible(string device)
        {
            try
            {
                // Every method in this class takes this same write lock before calling
                // HeadSetBase, so a command that arrives during this call is held until the
                // finally block below releases the lock.
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("CheckDeviceAccessible Lock");
                // The start time is read after the lock is held, so waiting time is left out of
                // the logged duration. The duration covers only the HeadSetBase call and the
                // RequestId assignment. For example, a start and an end 245 ms apart print "245ms"
                // in the second console line.
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行CheckDeviceAccessible");
                // Whatever HeadSetBase returns must have a settable RequestId. A null result would
                // make the next line throw a NullReferenceException, which is then handled by the
                // catch block like any device failure.
                var result = HeadSetBase.CheckDeviceAccessible(device);
                // RequestId is set before serializing, so the name appears both inside the JSON
                // payload and in the InterFunRun record. Clients that get several kinds of result
                // on one event name tell them apart by this field.
                result.RequestId = "CheckDeviceAccessible";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetCaptureData花费{ts.TotalMilliseconds}ms.");
                // The payload goes to every connection reachable through StartClient.All, not only
                // to the caller. The send is awaited before logging, so if SendAsync throws,
                // InterFunRun below is skipped and control moves straight to the catch block.
                await StartClient.All.SendAsync("CheckDeviceAccessible", ConvertExtender.JsonSerialize(result));
                // InterFunRun receives a label, a signature text, an input list and an output list
                // of KeyValue pairs. The label and signature strings passed here mention a noise
                // reduction level parameter, so records from this method carry that text rather
                // than the device name.
                SystemHub.InterFunRun("噪声降低等级", "CheckDeviceAccessible(noiseReductionLevel)", new List<KeyValue>() { }, new List<KeyValue>() {
                    new KeyValue("CheckDeviceAccessible",result),
                });
            }
            catch (Exception err)
            {
                // The exception is not rethrown by this method. It is passed to the inherited
                // ThrowError along with "revice" and a signature string, and the finally block
                // then releases the lock. Whether the client hears of the failure depends on
                // ThrowError.
                ThrowError(err, "revice", "public async Task CheckDeviceAccessible()", "");
            }
            finally
            {
                // Runs after success and after every caught failure, pairing with the
                // EnterWriteLock above. Without it, the lock would stay held, and every later
                // command method in this class would wait on it.
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"CheckDeviceAccessible UnLock");
            }
        }

        /// <summary>
        /// Reads the current playback-side state from HeadSetBase with no input and broadcasts it
        /// under "GetRenderData". Most render-side setters below reuse this event name. A listener
        /// on "GetRenderData" therefore gets both plain reads and setter results, and tells them
        /// apart by RequestId.
        /// </summary>
        public async Task GetRenderData()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("GetRenderData Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行GetRenderData");
                // The call takes no arguments, so the only things that vary between calls are the
                // device state HeadSetBase reports and how long it takes, which the console line
                // below prints in milliseconds.
                var result = HeadSetBase.GetRenderData();
                result.RequestId = "GetRenderData";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetRenderData", ConvertExtender.JsonSerialize(result));
                // Both KeyValue lists are built fresh on every call. The input list stays empty
                // because this read takes no parameters, and the output key matches the event name
                // used in the broadcast above.
                SystemHub.InterFunRun(" 获取耳机音效数据", "GetRenderData()", new List<KeyValue>() { }, new List<KeyValue>() {
                    new KeyValue("GetRenderData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task GetRenderData()", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"GetRenderData UnLock");
            }
        }

        /// <summary>
        /// Fetches the supported feature list from HeadSetBase. It broadcasts that list on the
        /// "GetRenderData" event rather than an event of its own, and the InterFunRun output key is
        /// also "GetRenderData". RequestId "GetSupportFeatures" is the only marker that lets a
        /// client pick this payload out of the render-data stream.
        /// </summary>
        public async Task GetSupportFeatures()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("GetSupportFeatures Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行GetSupportFeatures");
                var result = HeadSetBase.GetSupportFeatures();
                result.RequestId = "GetSupportFeatures";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                // The timing line prints the GetRenderData label here and in most methods below.
                // The "Lock" and "UnLock" lines around it carry the real method name, so those are
                // what identify the call in console output.
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetRenderData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("  获取支持的 extra feature", "GetSupportFeatures()", new List<KeyValue>() { }, new List<KeyValue>() {
                    new KeyValue("GetRenderData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task GetSupportFeatures()", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"GetSupportFeatures UnLock");
            }
        }

        /// <summary>
        /// Turns featureState into a bool by comparing its integer value with 1. "1" passes true,
        /// while "0" or "2" pass false. InterFunRun records the original string rather than the
        /// bool. The signature text given to ThrowError describes a bool parameter, although the
        /// hub receives a string.
        /// </summary>
        public async Task MuteChanged(string featureState)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("MuteChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行MuteChanged");
                // The comparison with 1 is exact, so any nonzero value other than 1 still counts
                // as off. Clients must send exactly 1 to switch the feature on.
                var result = HeadSetBase.MuteChanged(featureState.ToInt32() == 1);
                result.RequestId = "MuteChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetRenderData", ConvertExtender.JsonSerialize(result));
                // The label text here matches the one GetSupportFeatures passes, apart from
                // leading spaces. Records from the two methods share a description and differ only
                // in the signature string and inputs.
                SystemHub.InterFunRun(" 获取支持的 extra feature", "MuteChanged(featureState)", new List<KeyValue>() {
                    new KeyValue("featureState",featureState),
                }, new List<KeyValue>() {
                    new KeyValue("GetRenderData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task MuteChanged(bool featureState)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"MuteChanged UnLock");
            }
        }

        /// <summary>
        /// Uses the same rule that only 1 means true, then forwards to
        /// HeadSetBase.VirtualBassChanged. The returned object goes out on "GetRenderData", so the
        /// render-data listener receives it with RequestId "VirtualBassChanged".
        /// </summary>
        public async Task VirtualBassChanged(string featureState)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("VirtualBassChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行VirtualBassChanged");
                var result = HeadSetBase.VirtualBassChanged(featureState.ToInt32() == 1);
                result.RequestId = "VirtualBassChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetRenderData", ConvertExtender.JsonSerialize(result));
                // The raw featureState string is logged as input, so a record shows exactly what
                // the client sent. For example, it shows "1" rather than the derived true.
                SystemHub.InterFunRun(" 耳机低音功能", "VirtualBassChanged(featureState)", new List<KeyValue>() {
                    new KeyValue("featureState",featureState),
                }, new List<KeyValue>() {
                    new KeyValue("GetRenderData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task VirtualBassChanged(bool featureState)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"VirtualBassChanged UnLock");
            }
        }

        /// <summary>
        /// Toggles voice clarity using the same rule that only 1 means true. "1" passes true to
        /// HeadSetBase.VoiceClarityChanged, and anything else passes false. The result is broadcast
        /// on the shared "GetRenderData" event.
        /// </summary>
        public async Task VoiceClarityChanged(string featureState)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("VoiceClarityChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行VoiceClarityChanged");
                var result = HeadSetBase.VoiceClarityChanged(featureState.ToInt32() == 1);
                result.RequestId = "VoiceClarityChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetRenderData", ConvertExtender.JsonSerialize(result));
                // The label is the method name with a leading space rather than a descriptive
                // phrase. Searches over InterFunRun records must include that space to match
                // exactly.
                SystemHub.InterFunRun(" VoiceClarityChanged", "VoiceClarityChanged(featureState)", new List<KeyValue>() {
                    new KeyValue("featureState",featureState),
                }, new List<KeyValue>() {
                    new KeyValue("GetRenderData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task VoiceClarityChanged(bool featureState)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"VoiceClarityChanged UnLock");
            }
        }

        /// <summary>
        /// Switches virtual surround on or off, again treating only an integer value of 1 as true.
        /// The result is broadcast on "GetRenderData", tagged with RequestId
        /// "VirtualSurroundChanged".
        /// </summary>
        public async Task VirtualSurroundChanged(string featureState)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("VirtualSurroundChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行VirtualSurroundChanged");
                var result = HeadSetBase.VirtualSurroundChanged(featureState.ToInt32() == 1);
                result.RequestId = "VirtualSurroundChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetRenderData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun(" 环绕音", "VirtualSurroundChanged(featureState)", new List<KeyValue>() {
                    new KeyValue("featureState",featureState),
                }, new List<KeyValue>() {
                    new KeyValue("GetRenderData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task VirtualSurroundChanged(bool featureState)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"VirtualSurroundChanged UnLock");
            }
        }

        /// <summary>
        /// Converts iValue with ToFloat and passes channel through as a string with no check here.
        /// VolumeScalarChanged below converts the same kind of argument with ToInt32 instead. Both
        /// raw strings, not the converted number, are written to the InterFunRun inputs.
        /// </summary>
        public async Task VolumeChanged(string iValue, string channel)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("VolumeChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行VolumeChanged");
                // The channel text is whatever the client sent. Which channel names are accepted
                // is decided inside HeadSetBase.VolumeChanged, not in this method.
                var result = HeadSetBase.VolumeChanged(iValue.ToFloat(), channel);
                result.RequestId = "VolumeChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetRenderData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("音量", "VolumeChanged(iValue,string)", new List<KeyValue>() {
                    new KeyValue("iValue",iValue),
                    new KeyValue("channel",channel),
                }, new List<KeyValue>() {
                    new KeyValue("GetRenderData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task VolumeChanged(string iValue", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"VolumeChanged UnLock");
            }
        }

        /// <summary>
        /// Same flow as VolumeChanged, but iValue goes through ToInt32 and reaches
        /// HeadSetBase.VolumeScalarChanged as an int. The result is still broadcast on
        /// "GetRenderData".
        /// </summary>
        public async Task VolumeScalarChanged(string iValue, string channel)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("VolumeScalarChanged Lock");
                DateTime beforDT = DateTime.Now;
                // The format string "HH: mm:ss" contains a literal space, so this line prints a
                // time such as "09: 05:30". Several methods below use the same spaced format,
                // while others print "09:05:30".
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH: mm:ss")}:开始执行VolumeScalarChanged");
                var result = HeadSetBase.VolumeScalarChanged(iValue.ToInt32(), channel);
                result.RequestId = "VolumeScalarChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH: mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetRenderData", ConvertExtender.JsonSerialize(result));
                // The signature text passed here has no spaces between types and parameter names.
                // Log readers will find it exactly as written, which differs from the style used
                // in other methods.
                SystemHub.InterFunRun("改变耳机音量", "VolumeScalarChanged(stringiValue, stringchannel)", new List<KeyValue>() {
                    new KeyValue("iValue",iValue),
                    new KeyValue("channel",channel),
                }, new List<KeyValue>() {
                    new KeyValue("GetRenderData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task VolumeScalarChanged(stringiValue,stringchannel)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"VolumeScalarChanged UnLock");
            }
        }

        /// <summary>
        /// Forwards the mode string to HeadSetBase without parsing it. Which mode names are valid,
        /// and what happens on an unknown one, is left entirely to
        /// HeadSetBase.VirtualBassModeChanged.
        /// </summary>
        public async Task VirtualBassModeChanged(string virtualBassMode)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("VirtualBassModeChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行VirtualBassModeChanged");
                var result = HeadSetBase.VirtualBassModeChanged(virtualBassMode);
                result.RequestId = "VirtualBassModeChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetRenderData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun(" 改变耳机 低音模式", "VirtualBassModeChanged(virtualBassMode)", new List<KeyValue>() {
                    new KeyValue("virtualBassMode",virtualBassMode),
                }, new List<KeyValue>() {
                    new KeyValue("GetRenderData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task VirtualBassModeChanged(string virtualBassMode)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"VirtualBassModeChanged UnLock");
            }
        }

        /// <summary>
        /// Converts the level with ToUInt16, so only 0 through 65535 can reach
        /// HeadSetBase.VirtualBassLevelChanged. For example, "3" becomes 3. The ThrowError
        /// signature text names the parameter as uint.
        /// </summary>
        public async Task VirtualBassLevelChanged(string virtualBassLevel)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("VirtualBassLevelChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行VirtualBassLevelChanged");
                var result = HeadSetBase.VirtualBassLevelChanged(virtualBassLevel.ToUInt16());
                result.RequestId = "VirtualBassLevelChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetRenderData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun(" 改变耳机 低音等级", "VirtualBassLevelChanged(virtualBassLevel)", new List<KeyValue>() {
                    new KeyValue("virtualBassLevel",virtualBassLevel),
                }, new List<KeyValue>() {
                    new KeyValue("GetRenderData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task VirtualBassLevelChanged(uint virtualBassLevel)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"VirtualBassLevelChanged UnLock");
            }
        }

        /// <summary>
        /// Converts the cutoff frequency with ToUInt16 before calling HeadSetBase. For example,
        /// "120" becomes 120. Because the type is ushort, any frequency above 65535 cannot be
        /// expressed through this method.
        /// </summary>
        public async Task VirtualBassCutOffFrequencyChanged(string virtualBassCutOffFrequency)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("VirtualBassCutOffFrequencyChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行VirtualBassCutOffFrequencyChanged");
                // The converted number is used only for the device call. The input list below logs
                // the client's original string.
                var result = HeadSetBase.VirtualBassCutOffFrequencyChanged(virtualBassCutOffFrequency.ToUInt16());
                result.RequestId = "VirtualBassCutOffFrequencyChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetRenderData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun(" 改变耳机 低音截止频率", "VirtualBassCutOffFrequencyChanged(virtualBassCutOffFrequency)", new List<KeyValue>() {
                    new KeyValue("virtualBassCutOffFrequency",virtualBassCutOffFrequency),
                }, new List<KeyValue>() {
                    new KeyValue("GetRenderData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task VirtualBassCutOffFrequencyChanged(uint virtualBassCutOffFrequency)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"VirtualBassCutOffFrequencyChanged UnLock");
            }
        }

        /// <summary>
        /// Converts the clarity level with ToUInt16 and forwards it to
        /// HeadSetBase.VoiceClarityLevelChanged. The result goes out on "GetRenderData" with
        /// RequestId "VoiceClarityLevelChanged".
        /// </summary>
        public async Task VoiceClarityLevelChanged(string voiceClarityLevel)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("VoiceClarityLevelChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行VoiceClarityLevelChanged");
                var result = HeadSetBase.VoiceClarityLevelChanged(voiceClarityLevel.ToUInt16());
                result.RequestId = "VoiceClarityLevelChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetRenderData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun(" 声音清晰度", "VoiceClarityLevelChanged(voiceClarityLevel)", new List<KeyValue>() {
                    new KeyValue("voiceClarityLevel",voiceClarityLevel),
                }, new List<KeyValue>() {
                    new KeyValue("GetRenderData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task VoiceClarityLevelChanged(uint voiceClarityLevel)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"VoiceClarityLevelChanged UnLock");
            }
        }

        /// <summary>
        /// Converts the suppression level with ToUInt16 and calls
        /// HeadSetBase.VoiceClarityNoiseSuppressionLevelChanged. The signature strings given to
        /// InterFunRun and ThrowError name the parameter voiceClarityLevel, even though the input
        /// KeyValue key is noiseSuppressionLevel.
        /// </summary>
        public async Task VoiceClarityNoiseSuppressionLevelChanged(string noiseSuppressionLevel)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("VoiceClarityNoiseSuppressionLevelChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行VoiceClarityNoiseSuppressionLevelChanged");
                var result = HeadSetBase.VoiceClarityNoiseSuppressionLevelChanged(noiseSuppressionLevel.ToUInt16());
                result.RequestId = "VoiceClarityNoiseSuppressionLevelChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetRenderData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("噪声抑制度", "VoiceClarityNoiseSuppressionLevelChanged(voiceClarityLevel)", new List<KeyValue>() {
                    new KeyValue("noiseSuppressionLevel",noiseSuppressionLevel),
                }, new List<KeyValue>() {
                    new KeyValue("GetRenderData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task VoiceClarityNoiseSuppressionLevelChanged(uint voiceClarityLevel)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                // This release line prints "VoiceClarityLevelChanged UnLock", while the acquire
                // line above printed this method's own name. A console trace therefore shows
                // mismatched names around this call.
                ConsoleExtend.WriteLine($"VoiceClarityLevelChanged UnLock");
            }
        }

        /// <summary>
        /// Forwards the surround mode string to HeadSetBase unchanged. Mode validation happens
        /// there. The result is broadcast on "GetRenderData".
        /// </summary>
        public async Task VirtualSurroundModeChanged(string virtualSurroundMode)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("VirtualSurroundModeChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行VirtualSurroundModeChanged");
                var result = HeadSetBase.VirtualSurroundModeChanged(virtualSurroundMode);
                result.RequestId = "VirtualSurroundModeChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetRenderData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun(" 环绕音模式", "VirtualSurroundModeChanged(virtualSurroundMode)", new List<KeyValue>() {
                    new KeyValue("virtualSurroundMode",virtualSurroundMode),
                }, new List<KeyValue>() {
                    new KeyValue("GetRenderData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task VirtualSurroundModeChanged(string virtualSurroundMode)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"VirtualSurroundModeChanged UnLock");
            }
        }

        /// <summary>
        /// Forwards the room string to HeadSetBase.VirtualSurroundRoomChanged without parsing. The
        /// raw string is both the device argument and the logged input, so the two always match.
        /// </summary>
        public async Task VirtualSurroundRoomChanged(string virtualSurroundRoom)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("VirtualSurroundRoomChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行VirtualSurroundRoomChanged");
                var result = HeadSetBase.VirtualSurroundRoomChanged(virtualSurroundRoom);
                result.RequestId = "VirtualSurroundRoomChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetRenderData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun(" 环绕音空间模式", "VirtualSurroundRoomChanged(virtualSurroundRoom)", new List<KeyValue>() {
                    new KeyValue("virtualSurroundRoom",virtualSurroundRoom),
                }, new List<KeyValue>() {
                    new KeyValue("GetRenderData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task VirtualSurroundRoomChanged(string virtualSurroundRoom)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"VirtualSurroundRoomChanged UnLock");
            }
        }

        /// <summary>
        /// Passes the sample rate to HeadSetBase as the client's string, with no numeric conversion
        /// here. Whether "48000" or any other form is accepted depends on RenderSampleRateChanged.
        /// </summary>
        public async Task RenderSampleRateChanged(string sampleRate)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("RenderSampleRateChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行RenderSampleRateChanged");
                var result = HeadSetBase.RenderSampleRateChanged(sampleRate);
                result.RequestId = "RenderSampleRateChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetRenderData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun(" 耳机采样频率", "RenderSampleRateChanged(sampleRate)", new List<KeyValue>() {
                    new KeyValue("sampleRate",sampleRate),
                }, new List<KeyValue>() {
                    new KeyValue("GetRenderData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task RenderSampleRateChanged(string sampleRate)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"RenderSampleRateChanged UnLock");
            }
        }

        /// <summary>
        /// Passes the bit depth through as a string, like RenderSampleRateChanged. The
        /// playback-side result is broadcast on "GetRenderData" with RequestId
        /// "RenderBitDepthChanged".
        /// </summary>
        public async Task RenderBitDepthChanged(string bitDepth)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("RenderBitDepthChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行RenderBitDepthChanged");
                var result = HeadSetBase.RenderBitDepthChanged(bitDepth);
                result.RequestId = "RenderBitDepthChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetRenderData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun(" 耳机比特位深", "RenderBitDepthChanged(bitDepth)", new List<KeyValue>() {
                    new KeyValue("bitDepth",bitDepth),
                }, new List<KeyValue>() {
                    new KeyValue("GetRenderData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task RenderBitDepthChanged(string bitDepth)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"RenderBitDepthChanged UnLock");
            }
        }

        /// <summary>
        /// Asks HeadSetBase to play test audio on the given channel. Unlike the render setters
        /// above, it broadcasts on its own "PlayTestAudio" event. From here through
        /// GamingVolumeScalarChanged, each method uses its own name as both the event and the
        /// output key.
        /// </summary>
        public async Task PlayTestAudio(string channel)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("PlayTestAudio Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH: mm:ss")}:开始执行PlayTestAudio");
                var result = HeadSetBase.PlayTestAudio(channel);
                result.RequestId = "PlayTestAudio";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH: mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                // Because this event name is distinct, listeners on "GetRenderData" do not receive
                // the test-audio result.
                await StartClient.All.SendAsync("PlayTestAudio", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("PlayTestAudio", "PlayTestAudio(string channel)", new List<KeyValue>() {
                    new KeyValue("channel",channel),
                }, new List<KeyValue>() {
                    new KeyValue("PlayTestAudio",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task PlayTestAudio(string channel)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"PlayTestAudio UnLock");
            }
        }

        /// <summary>
        /// Treats an integer value of 1 as true and forwards it to
        /// HeadSetBase.SetCaptureVolumeLock. For example, "1" passes true and "0" passes false. The
        /// result is broadcast on the "SetCaptureVolumeLock" event.
        /// </summary>
        public async Task SetCaptureVolumeLock(string isVolumeLock)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("SetCaptureVolumeLock Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH: mm:ss")}:开始执行SetCaptureVolumeLock");
                var result = HeadSetBase.SetCaptureVolumeLock(isVolumeLock.ToInt32() == 1);
                result.RequestId = "SetCaptureVolumeLock";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH: mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("SetCaptureVolumeLock", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("SetCaptureVolumeLock", "SetCaptureVolumeLock(string isVolumeLock)", new List<KeyValue>() {
                    new KeyValue("isVolumeLock",isVolumeLock),
                }, new List<KeyValue>() {
                    new KeyValue("SetCaptureVolumeLock",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task SetCaptureVolumeLock(string isVolumeLock)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"SetCaptureVolumeLock UnLock");
            }
        }

        /// <summary>
        /// The playback-side twin of SetCaptureVolumeLock, using the same rule that only 1 means
        /// true. It calls HeadSetBase.SetRenderVolumeLock and broadcasts on "SetRenderVolumeLock".
        /// </summary>
        public async Task SetRenderVolumeLock(string isVolumeLock)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("SetRenderVolumeLock Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH: mm:ss")}:开始执行SetRenderVolumeLock");
                var result = HeadSetBase.SetRenderVolumeLock(isVolumeLock.ToInt32() == 1);
                result.RequestId = "SetRenderVolumeLock";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH: mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("SetRenderVolumeLock", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("SetRenderVolumeLock", "SetRenderVolumeLock(string isVolumeLock)", new List<KeyValue>() {
                    new KeyValue("isVolumeLock",isVolumeLock),
                }, new List<KeyValue>() {
                    new KeyValue("SetRenderVolumeLock",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task SetRenderVolumeLock(string isVolumeLock)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"SetRenderVolumeLock UnLock");
            }
        }

        /// <summary>
        /// Converts level with ToInt32 and passes it straight to HeadSetBase.SetSideTone. No range
        /// is enforced here, so negative or very large values reach the device API as given.
        /// </summary>
        public async Task SetSideTone(string level)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("SetSideTone Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH: mm:ss")}:开始执行SetSideTone");
                var result = HeadSetBase.SetSideTone(level.ToInt32());
                result.RequestId = "SetSideTone";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH: mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("SetSideTone", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("SetSideTone", "SetSideTone(string level)", new List<KeyValue>() {
                    new KeyValue("level",level),
                }, new List<KeyValue>() {
                    new KeyValue("SetSideTone",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task SetSideTone(string level)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"SetSideTone UnLock");
            }
        }

        /// <summary>
        /// Forwards the device name string to HeadSetBase.SetDefaultSoundDevice unchanged and
        /// broadcasts the result on "SetDefaultSoundDevice". Matching the name to an actual device
        /// is done inside HeadSetBase.
        /// </summary>
        public async Task SetDefaultSoundDevice(string soundName)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("SetDefaultSoundDevice Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH: mm:ss")}:开始执行SetDefaultSoundDevice");
                var result = HeadSetBase.SetDefaultSoundDevice(soundName);
                result.RequestId = "SetDefaultSoundDevice";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH: mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("SetDefaultSoundDevice", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("SetDefaultSoundDevice", "SetDefaultSoundDevice(string soundName)", new List<KeyValue>() {
                    new KeyValue("soundName",soundName),
                }, new List<KeyValue>() {
                    new KeyValue("SetDefaultSoundDevice",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task SetDefaultSoundDevice(string soundName)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"SetDefaultSoundDevice UnLock");
            }
        }

        /// <summary>
        /// Unlike the other volume methods, iValue arrives as an int bound by the hub framework, so
        /// no string conversion happens here. The int itself is stored in the input KeyValue, and
        /// the result goes out on "GamingVolumeScalarChanged".
        /// </summary>
        public async Task GamingVolumeScalarChanged(int iValue, string channel)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("GamingVolumeScalarChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH: mm:ss")}:开始执行GamingVolumeScalarChanged");
                var result = HeadSetBase.GamingVolumeScalarChanged(iValue, channel);
                result.RequestId = "GamingVolumeScalarChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH: mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GamingVolumeScalarChanged", ConvertExtender.JsonSerialize(result));
                // The logged iValue is the typed int rather than a client string, so its record
                // format differs from the other volume methods.
                SystemHub.InterFunRun("GamingVolumeScalarChanged", "GamingVolumeScalarChanged(int iValue, string channel)", new List<KeyValue>() {
                    new KeyValue("iValue",iValue),
                    new KeyValue("channel",channel),
                }, new List<KeyValue>() {
                    new KeyValue("GamingVolumeScalarChanged",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task GamingVolumeScalarChanged(int iValue, string channel)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"GamingVolumeScalarChanged UnLock");
            }
        }

        #endregion 执行常规命令

        #region 执行监听设备

        #region 获取数据

        /// <summary>
        /// Reads the microphone-side state from HeadSetBase with no input and broadcasts it under
        /// "GetCaptureData". Every capture setter below reuses this event name, so RequestId is
        /// what separates reads from setter results.
        /// </summary>
        public async Task GetCaptureData()
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("GetCaptureData Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行GetCaptureData");
                var result = HeadSetBase.GetCaptureData();
                result.RequestId = "GetCaptureData";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetCaptureData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetCaptureData", ConvertExtender.JsonSerialize(result));
                // The label string is the same one GetRenderData passes. Records from the two
                // reads differ only in their signature text and output key.
                SystemHub.InterFunRun(" 获取耳机音效数据", "GetCaptureData()", new List<KeyValue>() { }, new List<KeyValue>() {
                    new KeyValue("GetCaptureData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task GetCaptureData()", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"GetCaptureData UnLock");
            }
        }

        /// <summary>
        /// Treats an integer value of 1 as true and passes it to HeadSetBase.CaptureMuteChanged.
        /// For example, "1" passes true and "5" passes false. The result is broadcast on
        /// "GetCaptureData".
        /// </summary>
        public async Task CaptureMuteChanged(string isMute)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("CaptureMuteChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行CaptureMuteChanged");
                var result = HeadSetBase.CaptureMuteChanged(isMute.ToInt32() == 1);
                result.RequestId = "CaptureMuteChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetCaptureData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetCaptureData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun(" 麦克风静音功能", "CaptureMuteChanged(isMute)", new List<KeyValue>() {
                    new KeyValue("isMute",isMute),
                }, new List<KeyValue>() {
                    new KeyValue("GetCaptureData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task CaptureMuteChanged(bool isMute)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"CaptureMuteChanged UnLock");
            }
        }

        /// <summary>
        /// Switches the voice changer on or off using the same rule that only 1 means true. The
        /// result goes out on the capture-side "GetCaptureData" event with RequestId
        /// "MagicVoiceChanged".
        /// </summary>
        public async Task MagicVoiceChanged(string featureState)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("MagicVoiceChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行MagicVoiceChanged");
                var result = HeadSetBase.MagicVoiceChanged(featureState.ToInt32() == 1);
                result.RequestId = "MagicVoiceChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetCaptureData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetCaptureData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun(" 变声器", "MagicVoiceChanged(featureState)", new List<KeyValue>() {
                    new KeyValue("featureState",featureState),
                }, new List<KeyValue>() {
                    new KeyValue("GetCaptureData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task MagicVoiceChanged(bool featureState)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"MagicVoiceChanged UnLock");
            }
        }

        /// <summary>
        /// Converts iValue with ToFloat and passes channel as given to
        /// HeadSetBase.MonitorVolumeChanged. The capture-side result goes out on "GetCaptureData",
        /// and both raw strings are logged.
        /// </summary>
        public async Task MonitorVolumeChanged(string iValue, string channel)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("MonitorVolumeChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行MonitorVolumeChanged");
                var result = HeadSetBase.MonitorVolumeChanged(iValue.ToFloat(), channel);
                result.RequestId = "MonitorVolumeChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetCaptureData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetCaptureData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun(" 改变麦克风音量", "MonitorVolumeChanged(iValue,string)", new List<KeyValue>() {
                    new KeyValue("iValue",iValue),
                    new KeyValue("channel",channel),
                }, new List<KeyValue>() {
                    new KeyValue("GetCaptureData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task MonitorVolumeChanged(string iValue, string channel)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"MonitorVolumeChanged UnLock");
            }
        }

        /// <summary>
        /// Same as MonitorVolumeChanged except that iValue goes through ToInt32. The result is
        /// broadcast on "GetCaptureData", although its timing line prints the GetRenderData label.
        /// </summary>
        public async Task MonitorVolumeScalarChanged(string iValue, string channel)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("MonitorVolumeScalarChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH: mm:ss")}:开始执行MonitorVolumeScalarChanged");
                var result = HeadSetBase.MonitorVolumeScalarChanged(iValue.ToInt32(), channel);
                result.RequestId = "MonitorVolumeScalarChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH: mm:ss")}:GetRenderData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetCaptureData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("改变麦克风音量", "MonitorVolumeScalarChanged(string iValue, string channel)", new List<KeyValue>() {
                    new KeyValue("iValue",iValue),
                    new KeyValue("channel",channel),
                }, new List<KeyValue>() {
                    new KeyValue("GetCaptureData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task MonitorVolumeScalarChanged(string iValue,string channel)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"MonitorVolumeScalarChanged UnLock");
            }
        }

        #endregion 获取数据

        #region 执行功能

        /// <summary>
        /// Forwards the capture bit depth as a string to HeadSetBase.CaptureBitDepthChanged. The
        /// result is broadcast on "GetCaptureData".
        /// </summary>
        public async Task CaptureBitDepthChanged(string bitDepth)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("CaptureBitDepthChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行CaptureBitDepthChanged");
                var result = HeadSetBase.CaptureBitDepthChanged(bitDepth);
                result.RequestId = "CaptureBitDepthChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetCaptureData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetCaptureData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun(" 麦克风采样频率", "CaptureBitDepthChanged(bitDepth)", new List<KeyValue>() {
                    new KeyValue("bitDepth",bitDepth),
                }, new List<KeyValue>() {
                    new KeyValue("GetCaptureData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task CaptureBitDepthChanged(string bitDepth)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"CaptureBitDepthChanged UnLock");
            }
        }

        /// <summary>
        /// Forwards the capture sample rate string unchanged. Like the render-side version, it does
        /// no numeric parsing here, and the result goes to "GetCaptureData".
        /// </summary>
        public async Task CaptureSampleRateChanged(string sampleRate)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("CaptureSampleRateChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行CaptureSampleRateChanged");
                var result = HeadSetBase.CaptureSampleRateChanged(sampleRate);
                result.RequestId = "CaptureSampleRateChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetCaptureData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetCaptureData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun(" 麦克风比特位深", "CaptureSampleRateChanged(sampleRate)", new List<KeyValue>() {
                    new KeyValue("sampleRate",sampleRate),
                }, new List<KeyValue>() {
                    new KeyValue("GetCaptureData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task CaptureSampleRateChanged(string sampleRate)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"CaptureSampleRateChanged UnLock");
            }
        }

        /// <summary>
        /// Passes the voice changer mode string to HeadSetBase.MagicVoiceSelectionChanged without
        /// validation. The result is broadcast on "GetCaptureData".
        /// </summary>
        public async Task MagicVoiceSelectionChanged(string magicVoiceMode)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("MagicVoiceSelectionChanged Lock");
                DateTime beforDT = DateTime.Now;
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行MagicVoiceSelectionChanged");
                var result = HeadSetBase.MagicVoiceSelectionChanged(magicVoiceMode);
                result.RequestId = "MagicVoiceSelectionChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetCaptureData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetCaptureData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun(" 变声器模式", "MagicVoiceSelectionChanged(magicVoiceMode)", new List<KeyValue>() {
                    new KeyValue("magicVoiceMode",magicVoiceMode),
                }, new List<KeyValue>() {
                    new KeyValue("GetCaptureData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task MagicVoiceSelectionChanged(string magicVoiceMode)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"MagicVoiceSelectionChanged UnLock");
            }
        }

        /// <summary>
        /// Treats an integer value of 1 as true and forwards it to
        /// HeadSetBase.NoiseReductionChanged. The result goes out on "GetCaptureData" with
        /// RequestId "NoiseReductionChanged".
        /// </summary>
        public async Task NoiseReductionChanged(string featureState)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("NoiseReductionChanged Lock");
                DateTime beforDT = DateTime.Now;
                // This start line prints MagicVoiceSelectionChanged, not this method's name. In a
                // console trace, this call is recognised by its "NoiseReductionChanged Lock" line
                // instead.
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行MagicVoiceSelectionChanged");
                var result = HeadSetBase.NoiseReductionChanged(featureState.ToInt32() == 1);
                result.RequestId = "NoiseReductionChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetCaptureData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetCaptureData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("噪声降低", "NoiseReductionChanged(featureState)", new List<KeyValue>() {
                    new KeyValue("featureState",featureState),
                }, new List<KeyValue>() {
                    new KeyValue("GetCaptureData",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task NoiseReductionChanged(string featureState)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"NoiseReductionChanged UnLock");
            }
        }

        /// <summary>
        /// Converts the level with ToUInt16 and forwards it to
        /// HeadSetBase.NoiseReductionLevelChanged. Both the input key and the output key given to
        /// InterFunRun are "NoiseReductionLevelChanged", instead of the parameter name and event
        /// name that other methods use.
        /// </summary>
        public async Task NoiseReductionLevelChanged(string noiseReductionLevel)
        {
            try
            {
                SystemHub.LogWriteLock.EnterWriteLock();
                ConsoleExtend.WriteLine("NoiseReductionLevelChanged Lock");
                DateTime beforDT = DateTime.Now;
                // As in NoiseReductionChanged, the start line prints MagicVoiceSelectionChanged.
                // The Lock and UnLock lines are what mark this method in console output.
                ConsoleExtend.WriteLine($"{beforDT.ToString("HH:mm:ss")}:开始执行MagicVoiceSelectionChanged");
                var result = HeadSetBase.NoiseReductionLevelChanged(noiseReductionLevel.ToUInt16());
                result.RequestId = "NoiseReductionLevelChanged";
                DateTime afterDT = DateTime.Now;
                TimeSpan ts = afterDT.Subtract(beforDT);
                ConsoleExtend.WriteLine($"{afterDT.ToString("HH:mm:ss")}:GetCaptureData花费{ts.TotalMilliseconds}ms.");
                await StartClient.All.SendAsync("GetCaptureData", ConvertExtender.JsonSerialize(result));
                SystemHub.InterFunRun("噪声降低等级", "NoiseReductionLevelChanged(noiseReductionLevel)", new List<KeyValue>() {
                    new KeyValue("NoiseReductionLevelChanged",noiseReductionLevel),
                }, new List<KeyValue>() {
                    new KeyValue("NoiseReductionLevelChanged",result),
                });
            }
            catch (Exception err)
            {
                ThrowError(err, "revice", "public async Task NoiseReductionLevelChanged(string noiseReductionLevel)", "");
            }
            finally
            {
                SystemHub.LogWriteLock.ExitWriteLock();
                ConsoleExtend.WriteLine($"NoiseReductionLevelChanged UnLock");
            }
        }

        #endregion 执行功能

        #endregion 执行监听设备
    }
}
