/*
 * Drives a sound-reactive effect on one monitor device and tracks changes of the default audio
 * output. Audit reads the peak level of the default render endpoint, turns it into an effect speed
 * and pushes the frame to the equipment. It then re-queues itself on the thread pool while its
 * guid still equals the shared GuidResult. AuditChecked polls once a second for a new default
 * device in the same way, so writing a new GuidResult ends both loops at their next pass. The
 * endpoint, its name, the enumerator, the brightness and the last speed are shared statics.
 */
using CoreAudioApi;
using GtoolBase.DevUSBEvent;
using GToolBase.Entity;
using GToolBase.Option.Common.Profile;
using GToolBase.Option.Equment;
using System;
using System.Threading;
using System.Threading.Tasks;
using Evrenor.ClassLib;

namespace Game.Core.Option
{
    public class AduitOper
    {
        /// <summary>
        /// Cached default render endpoint: set lazily by Audit, refetched after an error, and
        /// replaced by AuditChecked.
        /// </summary>
        private static MMDevice MMDevice;

        private static MMDeviceEnumerator _devEnum;
        /// <summary>
        /// Creates the enumerator on first use. A failure is logged and returns null without
        /// caching, so each later read retries creation and callers return early on null.
        /// </summary>
        private static MMDeviceEnumerator devEnum
        {
            get
            {
                if (_devEnum == null)
                {
                    try
                    {
                        _devEnum = new MMDeviceEnumerator();
                    }
                    catch (Exception exc)
                    {
                        ConsoleExtend.WriteLine(exc, true);
                        return null;
                    }
                }
                return _devEnum;
            }
            set => _devEnum = value;
        }

        /// <summary>
        /// Name of the cached endpoint; AuditChecked compares it with the current default to detect
        /// a device change.
        /// </summary>
        private static string FriendlyName;
        /// <summary>
        /// Run token: Audit and AuditChecked keep re-queuing only while their own guid equals it.
        /// GameRunOper.GameSwitchSet overwrites it when the game is switched off.
        /// </summary>
        public static string GuidResult;
        /// <summary>
        /// Brightness applied to every frame Audit sends; GameRunOper.SetBrightness sets it.
        /// </summary>
        public static int brightness;

        public static void Audit(Device_E device, SyncDevFile light, IEqument equment, string guid)
        {
            if (devEnum == null)
                return;
            // Only the monitor device with the wave effect reacts to sound; any other input
            // returns at once without looping.
            if (device == Device_E.A3_CDeviceMNTENE6K7750 && light.EffectName.Parse<Gtool.Entity.LightEffect.MNTLightEffect>() == Gtool.Entity.LightEffect.MNTLightEffect.瞬_波浪)
            {
                try
                {
                    if (MMDevice == null)
                    {
                        MMDevice = devEnum.GetDefaultAudioEndpoint(EDataFlow.eRender, ERole.eMultimedia);
                        FriendlyName = MMDevice.FriendlyName;
                    }
                    // Example: a peak of 0.5 gives 50, and 50 / 33 gives speed 1 under integer
                    // division. Peaks from 0 to 1 give speeds from 0 to 3.
                    var peakPercent = (MMDevice.AudioMeterInformation.MasterPeakValue * 100f).ToInt32();
                    light.Brightness = brightness;
                    light.Speed = peakPercent / 33;
                    light.SysTick = false;
                    // Logs only when the speed differs from the last one seen, so an unchanged
                    // speed is not logged again.
                    if (Speed != light.Speed)
                    {
                        Speed = light.Speed;
                        ConsoleExtend.WriteLine("灯效速度:" + light.Speed, false);
                    }
                    if (guid == GuidResult)
                    {
                        equment.ParameterToDevLightColor(light);
                        // Re-queues with no delay, so the next frame starts as soon as this task
                        // ends.
                        Task.Run(() => Audit(device, light, equment, guid));
                    }
                }
                catch (Exception exc)
                {
                    ConsoleExtend.WriteLine(exc.ToString(), false);
                    // After any error the default endpoint is read again. If that also fails,
                    // clearing the cache makes the next pass fetch it inside the try block.
                    try
                    {
                        MMDevice = devEnum.GetDefaultAudioEndpoint(EDataFlow.eRender, ERole.eMultimedia);
                        FriendlyName = MMDevice.FriendlyName;
                    }
                    catch (Exception ex)
                    {
                        ConsoleExtend.WriteLine(ex.ToString(), false);
                        MMDevice = null;
                    }
                    if (guid == GuidResult)
                        Task.Run(() => Audit(device, light, equment, guid));
                }

            }

        }
        public static int Speed;

        /// <summary>
        /// Every second, compares the current default output's name with the cached one. On a
        /// difference it swaps in the new endpoint and a fresh enumerator. It stops once GuidResult
        /// no longer matches.
        /// </summary>
        public static void AuditChecked(string guid)
        {
            if (devEnum == null)
                return;
            if (guid == GuidResult)
            {
                var defaultDevice = devEnum.GetDefaultAudioEndpoint(EDataFlow.eRender, ERole.eMultimedia);
                if (defaultDevice.FriendlyName != FriendlyName)
                {
                    devEnum = new MMDeviceEnumerator();
                    MMDevice = defaultDevice;
                    FriendlyName = defaultDevice.FriendlyName;
                    ConsoleExtend.WriteLine("输出设备变为:" + FriendlyName, false);
                }
                Thread.Sleep(1000);
                // The sleep blocks the pool thread before the next pass is queued as a new task.
                Task.Run(() => AuditChecked(guid));
            }
        }
    }

}
