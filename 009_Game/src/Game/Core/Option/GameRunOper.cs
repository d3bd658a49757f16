/*
 * Base game handler that maps named game events to timed light sequences on connected equipment.
 * An event name selects a LightInfo from LightData. Its plans run one after another, while the
 * details inside a plan run in parallel: each writes a light, waits its stop time and may then
 * blank the light. Every run gets a new guid stored in GuidResult, and fnSyncLight writes only
 * while the run's guid still matches. A new event, a reconnect restore or switching off therefore
 * stops writes from older runs. Subclasses supply the default lights and the event list through
 * virtual members.
 */
using Game.Core.Entity;
using GtoolBase.DevUSBEvent;
using GToolBase.Entity;
using GToolBase.Option;
using GToolBase.Option.Common;
using GToolBase.Option.Equment;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Evrenor.ClassLib;

namespace Game.Core.Option
{
    public class GameRunOper : IGame
    {
        public bool GameSwitch;
        public List<LightInfo> LightData { get; set; } = new List<LightInfo>();
        public string EventName = "level_1";
        /// <summary>
        /// Token of the newest run; fnSyncLight drops writes carrying any other guid.
        /// </summary>
        public string GuidResult;
        public Type LOG_TAG = MethodBase.GetCurrentMethod().DeclaringType;

        public GameRunOper()
        {
            // LightData is always empty here, so it is filled from DefaultLights. That call is
            // virtual, so a subclass override runs before the subclass's own constructor body.
            if (LightData.Count == 0)
            {
                LightData = DefaultLights();
            }
            // Subscribes only when EventOper reports a zero count for the unplug event.
            if (EventOper.PullOutPlugEventCount == 0)
                EventOper.PullOutPlugEvent += PullOutPlug;
        }
        public List<LightInfo> GetLightData()
        {
            return LightData;
        }

        public void SetLightData(List<LightInfo> lights)
        {
            LightData = lights;
        }

        public virtual List<LightInfo> DefaultLights()
        {
            return new List<LightInfo>();
        }

        public virtual LightInfo DefaultLight(bool bInit = false)
        {
            return new LightInfo();
        }


        public JsonResult LightDataRefush(List<LightInfo> lightData)
        {
            LightData = lightData;
            return new JsonResult();
        }

        public virtual JsonResult GetEventList()
        {
            return new JsonResult();
        }
        /// <summary>
        /// -1 means not loaded yet. The first read takes the brightness from the sync device's
        /// profile and caches it.
        /// </summary>
        private int _Brightness = -1;
        public int Brightness
        {
            get
            {
                if (_Brightness == -1)
                {
                    var syncfile = (SyncDevFile)EquimentBase.GetEqument(Device_E.ZZ_CDeviceSync).ProfileData();
                    _Brightness = syncfile.Brightness;
                }
                return _Brightness;
            }
            set => _Brightness = value;
        }

        public JsonResult GetBrightness()
        {
            return new JsonResult() { Tag = Brightness };
        }

        /// <summary>
        /// Stores the value and shares it with AduitOper. Rebuilds LightData from the defaults,
        /// dropping any list set by LightDataRefush. Then tells each other connected device the new
        /// level in background tasks without waiting for them.
        /// </summary>
        public JsonResult SetBrightness(int iValue)
        {
            Brightness = iValue;
            AduitOper.brightness = Brightness;
            LightData = DefaultLights();
            foreach (var item in typeof(Device_E).GetDatas())
            {
                var device = item.Name.Parse<Device_E>();
                if (device != Device_E.ZZ_CDeviceSync)
                {
                    if (EquimentBase.ConnectionState(device))
                        Task.Run(() => EquimentBase.EqumentDic[device].BrightnessChanged(Brightness));
                }
            }
            return GetBrightness();
        }

        public JsonResult GameStatus()
        {
            return new JsonResult() { Tag = GameSwitch };
        }

        /// <summary>
        /// Turning on disables the system tick and replays the default lights through
        /// PullOutPlugTest. Turning off issues a new guid to both this handler and AduitOper, which
        /// stops pending writes and the audio loops. It then sleeps one second and cancels all
        /// devices.
        /// </summary>
        public JsonResult GameSwitchSet(bool gameSwitch)
        {
            GameSwitch = gameSwitch;
            SystemOper.SysTickStatus = true;
            if (GameSwitch)
            {
                SystemOper.SysTickStatus = false;
                PullOutPlugTest(true);
            }
            else
            {
                GuidResult = Guid.NewGuid().ToString();
                AduitOper.GuidResult = GuidResult;
                Thread.Sleep(1000);
                CancelAll();
            }
            return GameStatus();
        }


        /// <summary>
        /// Only isStart true does anything: it logs, stores a new guid and runs the event in the
        /// background, so the caller does not wait for the sequence.
        /// </summary>
        public void GameRun(string eventName, bool isStart = false)
        {
            if (isStart)
            {
                ConsoleExtend.WriteLine(string.Format("{0}:触发事件:{1}", DateTime.Now.ToString("HH:mm:ss"), eventName), true);
                var guid = Guid.NewGuid().ToString();
                this.GuidResult = guid;
                Task.Run(() => GameRun(eventName, guid));
            }
        }

        public void GameRun(string eventName, string guid)
        {
            // Unknown event names fall back to DefaultLight(). After the event's lights finish,
            // DefaultLight() runs with lightclose false, so its lights stay on.
            var lightInfo = this.LightData.Find(x => x.EventName == eventName) ?? DefaultLight();
            LightRun(lightInfo, guid);
            LightRun(DefaultLight(), guid, false);
        }
        /// <summary>
        /// Plans run in order. All details of one plan start together, and Task.WaitAll blocks
        /// until each finishes before the next plan starts. A plan with a single detail never
        /// blanks. Example: plans [A, B] then [C] with lightclose true. A and B light, wait their
        /// own stop times and blank. Then C lights and stays on.
        /// </summary>
        public void LightRun(LightInfo lightData, string guid, bool lightclose = true)
        {
            List<Task> tasks = new List<Task>();
            foreach (var lightPlan in lightData.LightPlanList)
            {
                tasks = new List<Task>();
                var planClose = lightclose;
                if (lightPlan.LightDetailList.Count == 1)
                    planClose = false;
                foreach (var light in lightPlan.LightDetailList)
                {
                    // light and planClose are per-iteration locals, so each task captures its own
                    // values.
                    tasks.Add(Task.Run(() => this.GameRun(light, guid, planClose)));
                }
                Task.WaitAll(tasks.ToArray());
            }
        }
        /// <summary>
        /// Disconnected devices are skipped. Sleep blocks this pool thread for StopTime. The
        /// blanking write reuses the same guid, so it is dropped if a newer run started meanwhile.
        /// </summary>
        public void GameRun(LightDetailInfo light, string guid, bool lightclose = true)
        {
            if (EquimentBase.ConnectionState(light.Device))
            {
                fnSyncLight(light.Device, light.GameLight, guid);
                Thread.Sleep(light.StopTime);
                if (lightclose)
                {
                    var gameLight = GetLightFile();
                    // The blanking frame is the sync profile set to Static with a single colour
                    // whose components are all zero.
                    gameLight.ColorList = new List<GToolBase.Entity.ColorInfo>() { new GToolBase.Entity.ColorInfo(0, 0, 0, 0) };
                    fnSyncLight(light.Device, gameLight, guid);
                }
            }
        }
        /// <summary>
        /// One static lock shared by all handlers, so writes from every game's runs happen one at a
        /// time.
        /// </summary>
        public static object obj = new object();
        /// <summary>
        /// The guid is checked inside the lock, so a write from a superseded run is skipped even if
        /// it was waiting on the lock when the new guid was set. Brightness is forced onto the
        /// passed file, changing it in place. The monitor device takes the colour-parameter path
        /// with SysTick off; other devices use their own fnSyncLight. The log reads the first
        /// colour, so ColorList needs at least one entry.
        /// </summary>
        public virtual void fnSyncLight(Device_E device, SyncDevFile light, string guid)
        {
            lock (obj)
            {
                if (guid == GuidResult)
                {
                    if (light.Brightness != Brightness)
                        light.Brightness = Brightness;
                    if (device == Device_E.A3_CDeviceMNTENE6K7750)
                    {
                        light.SysTick = false;
                        EquimentBase.EqumentDic[device].ParameterToDevLightColor(light);
                    }
                    else
                    {
                        EquimentBase.EqumentDic[device].fnSyncLight(light);
                    }
                    ConsoleExtend.WriteLine(string.Format("{0}:{1}写入灯效:{2}({3});R:{4};G:{5};B:{6};亮度:{7}", DateTime.Now.ToString("HH:mm:ss"), device.ToString()
                        , light.Effect, light.EffectName, light.ColorList[0].R, light.ColorList[0].G, light.ColorList[0].B, light.Brightness), true);
                }
            }
        }

        public virtual void GameStart()
        {

        }

        /// <summary>
        /// Fetches the sync device's profile and runs DataChecked on it. It then overrides
        /// brightness, LedEffect and the effect code with Static values. GameRun uses the result as
        /// the base for its blanking write.
        /// </summary>
        public GToolBase.Entity.SyncDevFile GetLightFile()
        {
            var lightFile = (SyncDevFile)EquimentBase.GetEqument(Device_E.ZZ_CDeviceSync).ProfileData();
            lightFile.DataChecked();
            lightFile.Brightness = Brightness;
            lightFile.LedEffect = LedEffect.Profile;
            lightFile.Effect = SYNC_EFFECT.Static.GetHashCode();


            return lightFile;
        }

        /// <summary>
        /// Runs when the unplug event fires. Only while the game switch is on does it restart the
        /// default lights under a new guid.
        /// </summary>
        public virtual void PullOutPlug()
        {
            if (GameSwitch)
            {
                ConsoleExtend.WriteLine("游戏恢复灯效！", true);
                PullOutPlugTest(true);
            }
        }

        /// <summary>
        /// A new guid stops older runs' writes. DefaultLight(bInit) then runs on the calling thread
        /// without blanking.
        /// </summary>
        public virtual void PullOutPlugTest(bool bInit = false)
        {
            var guid = Guid.NewGuid().ToString();
            GuidResult = guid;
            var lightInfo = DefaultLight(bInit);
            LightRun(lightInfo, guid, false);

        }

        /// <summary>
        /// Queues Cancel for each connected device without waiting. If EquimentBase.Device is the
        /// sync device, it also sends that device the tick count.
        /// </summary>
        public void CancelAll()
        {
            foreach (var item in typeof(Device_E).GetDatas())
            {
                var device = item.Name.Parse<Device_E>();
                if (EquimentBase.ConnectionState(device))
                    Task.Run(() => EquimentBase.EqumentDic[device].Cancel());
            }
            if (EquimentBase.Device == Device_E.ZZ_CDeviceSync)
                EquimentBase.EqumentDic[Device_E.ZZ_CDeviceSync].SysTickCountToDevice();
        }

        /// <summary>
        /// Returns after a one-second sleep; the queued cancels may still be running then.
        /// </summary>
        public JsonResult EqumentCancel()
        {
            CancelAll();
            Thread.Sleep(1000);
            return new JsonResult();
        }

    }
}
