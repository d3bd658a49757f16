/*
 * Drives one headset through a single shared controller instance. Lighting settings flow through
 * the USB LED control wrapper, and audio settings flow through Core Audio endpoints located by
 * their friendly names. Init must succeed before anything else is used: it seeds the default
 * colours, opens the USB device, hooks Start to device insertion, and locates the game and chat
 * endpoints. Light levels are sent to the device as raw values and read back from its cached
 * state. Switching the default sound device runs an external command-line helper.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Linq;
using VelneRex.Data;
using NAudio.CoreAudioApi;
using LED_Control;
using GToolBase.Entity;

namespace VelneRex
{
    public class AGH600Controller {
        private static AGH600Controller _instance;
        USB_LED_Control _Device = null;

        public const ushort VID = 0x195D;
        public const ushort PID = 0xA005;

        /// <summary>
        /// Lazily creates the instance on first read; every caller then shares the same USB wrapper
        /// and audio endpoints.
        /// </summary>
        public static AGH600Controller Instance {
            get {
                if (_instance == null) {
                    _instance = new AGH600Controller();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Both stay null until AudioInit finds a matching active endpoint; the setters return
        /// early while they are null.
        /// </summary>
        private MMDevice audioDeviceGame;
        private MMDevice audioDeviceChat;

        private MMDeviceEnumerator DeviceGetEnumerator = new MMDeviceEnumerator();

        private const string DeviceName = "AGH600";
        private const string GameDevice = "Gaming";
        private const string ChatDevice = "Chat";

        /// <summary>
        /// Resolved once from the working directory at type initialization, so the helper is looked
        /// for relative to wherever the process was started.
        /// </summary>
        private static string AppPath = Directory.GetCurrentDirectory();
        private static string NircmdPath = Path.Combine(AppPath, "ext/Nircmd.exe");

        public AGH600Controller() {
            _Device = new USB_LED_Control();
        }

        /// <summary>
        /// Runs on every device insertion once Init has subscribed it; clearing IsRead makes
        /// UpdateInfo ignore any report left from before.
        /// </summary>
        public void Start() {
            _Device.ModeSet((int)ControllerMode.App);
            _Device.AppConnectSend(true);
            _Device.IsRead = false;
        }

        public void ChangeControlModeSet(ControllerMode mode) {
            _Device.ModeSet((int)mode);
        }

        /// <summary>
        /// Colours, brightness and speed are assigned before OpenDevice so the wrapper already
        /// holds defaults when the device connects; any exception is reported as false.
        /// </summary>
        public bool Init() {

            try {
                _Device.ColorStatic = Color.Red;
                _Device.ColorBreathing1 = Color.Green;
                _Device.ColorBreathing2 = Color.Blue;
                _Device.ColorRadar1 = Color.Yellow;
                _Device.ColorRadar2 = Color.Magenta;
                _Device.ColorFlash1 = Color.DarkGreen;
                _Device.ColorFlash2 = Color.Brown;
                _Device.ColorSpiralRainBow1 = Color.GreenYellow;
                _Device.ColorSpiralRainBow2 = Color.BlueViolet;

                _Device.Bright = 50;
                _Device.Speed = 50;

                if (!_Device.OpenDevice(VID, PID)) {
                    return false;
                }

                // Subscribed only after a successful open, so a failed Init leaves no insertion
                // handler behind.
                _Device.Inserted += Start;

                AudioInit();

                return true;
            } catch (Exception) {
                return false;
            }

        }

        /// <summary>
        /// Returns null unless a fresh report is flagged, then clears the flag so each report is
        /// formatted once; bytes {0x0A, 0xFF} become "0a ff " with a trailing space.
        /// </summary>
        public string UpdateInfo() {

            if (_Device.ReadReport == null || _Device.IsRead == false)
                return null;

            _Device.IsRead = false;
            int i = 0;
            string str = "";
            while (i < _Device.ReadReport.Length) {
                str = str + _Device.ReadReport[i++].ToString("x2") + " ";
            }

            return str;
        }

        public void SetLightEffect(HeadsetLight lightInfo) {
            var color1 = Color.Empty;
            var color2 = Color.Empty;

            // In RGB mode both colours stay Color.Empty; otherwise both take the first entry, so
            // Colors must hold at least one colour.
            if (!lightInfo.RGB) {
                color1 = lightInfo.Colors[0];
                color2 = lightInfo.Colors[0];
            }

            _Device.ControlMode(
                lightInfo.LightMode,
                CalculateColorMode(lightInfo),
                GetBright(lightInfo.Brightness),
                GetSpeed(lightInfo.Speed),
                color1, color2
            );
        }

        /// <summary>
        /// Modes 1 and 5 give 0 (single colour) or 1 (RGB); mode 4 adds Direct, so with Direct 1 it
        /// gives 4 for single colour and 2 for RGB; mode 6 always gives 0; any other mode gives 2
        /// or 1.
        /// </summary>
        private int CalculateColorMode(HeadsetLight lightInfo) {

            switch (lightInfo.LightMode) {
                case (int)Headset_EFFECT.Static:
                case (int)Headset_EFFECT.Warning:
                    if (!lightInfo.RGB) {
                        return 0;
                    }

                    return 1;
                case (int)Headset_EFFECT.Radar:
                    if (!lightInfo.RGB) {
                        return lightInfo.Direct + 3;
                    }

                    return lightInfo.Direct + 1;

                case (int)Headset_EFFECT.SpiralRainBow:
                    return 0;
            }

            if (!lightInfo.RGB) {
                return 2;
            }

            return 1;
        }

        /// <summary>
        /// Maps a UI level to a device value; GetBrightLevel reverses it, so level 2 becomes 60 and
        /// reads back as 2, and a level above 3 is treated as 100.
        /// </summary>
        private int GetBright(int brightness) {
            switch (brightness) {
                case 0:
                    return 0;
                case 1:
                    return 30;
                case 2:
                    return 60;
                case 3:
                    return 100;
                default:
                    return 100;
            }
        }

        /// <summary>
        /// Higher device values mean faster: level 0 sends 100 and level 2 sends 0; GetSpeedLevel
        /// maps 100, 50 and 0 back to 0, 1 and 2.
        /// </summary>
        private int GetSpeed(int speed) {
            switch (speed) {
                case 0:
                    return 100;
                case 1:
                    return 50;
                case 2:
                    return 0;
                default:
                    return 100;
            }
        }

        /// <summary>
        /// 获取点亮亮度
        /// </summary>
        /// <returns>
        /// 0:关闭
        /// 1:低
        /// 2:中
        /// 3:高
        /// </returns>
        private int GetBrightLevel() {
            // A null device makes the comparison false, so the method then falls through to 0.
            if (_Device?.Bright >= 100)
                return 3;
            if (_Device?.Bright >= 60)
                return 2;
            if (_Device?.Bright >= 30)
                return 1;
            return 0;
        }

        /// <summary>
        /// 获取速度等级
        /// </summary>
        /// <returns>
        /// 0:快
        /// 1:中
        /// 2:慢
        /// </returns>
        private int GetSpeedLevel() {
            if (_Device?.Speed >= 100)
                return 0;
            if (_Device?.Speed >= 50)
                return 1;
            return 2;
        }

        /// <summary>
        /// Reads the wrapper's cached colour mode and treats only value 1 as RGB: 2 is RGB only in
        /// mode 4 with direction 1 and a single colour in modes 2 and 3, and 3 is a single colour.
        /// </summary>
        private bool GetRGBMode() {
            var mode = _Device.ColorMode;
            if (mode == 1) {
                return true;
            }
            return false;
        }

        private int GetDirection() {
            if (_Device.ColorMode == 4)
                return 1;
            return 0;
        }

        /// <summary>
        /// Rebuilds only the level, RGB and direction fields from cached device state; LightMode
        /// and Colors keep their defaults.
        /// </summary>
        public HeadsetLight GetHeadsetLight() {
            var light = new HeadsetLight() {
                Brightness = GetBrightLevel(),
                Speed = GetSpeedLevel(),
                RGB = GetRGBMode(),
                Direct = GetDirection()
            };
            return light;
        }

        /// <summary>
        /// Each value goes to the SetGameVolume or SetChatVolume overload that matches its type.
        /// </summary>
        public void SetAudio(AudioInfo audioInfo) {
            SetSideTone(audioInfo.SideTone);
            SetGameVolume(audioInfo.GameChannelVolumeScalar);
            SetChatVolume(audioInfo.ChatChannelVolumeScalar);
        }

        /// <summary>
        /// Fills up to eight slots with percentages truncated toward zero, so 0.456 becomes 45;
        /// unused slots stay 0, and a failed read returns what has been filled so far.
        /// </summary>
        public int[] GetGameChannelVolume() {
            int[] value = new int[8];
            if (audioDeviceGame == null) {
                return value;
            }

            for (int i = 0; i < audioDeviceGame.AudioEndpointVolume.Channels.Count; i++) {
                try {
                    value[i] = (int)(audioDeviceGame.AudioEndpointVolume.Channels[i].VolumeLevelScalar * 100);
                } catch (Exception) {
                    return value;
                }
            }

            return value;

        }

        /// <summary>
        /// Same as the game read but with two slots.
        /// </summary>
        public int[] GetChatChannelVolume() {
            int[] value = new int[2];
            if (audioDeviceChat == null) {
                return value;
            }

            for (int i = 0; i < audioDeviceChat.AudioEndpointVolume.Channels.Count; i++) {
                try {
                    value[i] = (int)(audioDeviceChat.AudioEndpointVolume.Channels[i].VolumeLevelScalar * 100);
                } catch (Exception) {
                    return value;
                }
            }

            return value;
        }

        public void SetSideTone(int level) {
            _Device?.SideToneSet(level);
        }

        /// <summary>
        /// Queries the default render endpoint for the console role and strips the parenthesised
        /// suffix from its name.
        /// </summary>
        public string GetDefaultSoundDevice() {
            var device = DeviceGetEnumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Console);

            return HandleSoundDeviceName(device.FriendlyName);
        }

        /// <summary>
        /// Turns any failure, such as a channel index out of range, into false.
        /// </summary>
        public bool TrySetGameVolume(int value, int channel = -1) {
            try {
                SetGameVolume(value, channel);
                return true;
            } catch (Exception) {
                return false;
            }
        }

        public bool TrySetChatVolume(int value, int channel = -1) {
            try {
                SetChatVolume(value, channel);
                return true;
            } catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Channel -1 sets the master level; any other value sets that channel, so 75 is applied as
        /// 0.75.
        /// </summary>
        public void SetGameVolume(int value, int channel = -1) {
            if (audioDeviceGame == null) {
                return;
            }

            if (channel == -1) {
                audioDeviceGame.AudioEndpointVolume.MasterVolumeLevelScalar = value / 100f;
            } else {
                audioDeviceGame.AudioEndpointVolume.Channels[channel].VolumeLevelScalar = value / 100f;
            }

        }

        public void SetChatVolume(int value, int channel = -1) {
            if (audioDeviceChat == null) {
                return;
            }

            if (channel == -1) {
                audioDeviceChat.AudioEndpointVolume.MasterVolumeLevelScalar = value / 100f;
            } else {
                audioDeviceChat.AudioEndpointVolume.Channels[channel].VolumeLevelScalar = value / 100f;
            }

        }

        /// <summary>
        /// Removes quotes so the name stays one quoted argument; a null name yields an empty pair
        /// of quotes.
        /// </summary>
        public void SetDefaultSoundDevice(string soundName) {
            string args = $"setdefaultsounddevice \"{ soundName?.Replace("\"", string.Empty)}\"";
            RunNircmd(args);
        }

        /// <summary>
        /// 枚举获取需要的音频设备AudioDevice。注意: 程序获取不到才主动获取。
        /// AudioDevice可以直接设置音量
        /// </summary>
        private void AudioInit() {
            // Only active playback endpoints are scanned; a name must contain "AGH600" plus
            // "Gaming" or "Chat", and if several match, the last one wins.
            var devs = DeviceGetEnumerator.EnumerateAudioEndPoints(DataFlow.Render, DeviceState.Active);

            foreach (var dev in devs) {

                if (dev.FriendlyName.Contains(DeviceName)) {
                    if (dev.FriendlyName.Contains(GameDevice)) {
                        audioDeviceGame = dev;
                    } else if (dev.FriendlyName.Contains(ChatDevice)) {
                        audioDeviceChat = dev;
                    }
                }
            }
        }

        /// <summary>
        /// 转换名称
        /// 处理一加满血战机80% (SteelSeries AGH600 Gam
        /// </summary>
        /// <param name="soundDeviceName"></param>
        /// <returns></returns>
        private string HandleSoundDeviceName(string soundDeviceName) {
            try {
                return soundDeviceName.Split('(')[0].Trim();
            } catch (Exception) {
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes one percentage per channel and stops at whichever is shorter, the array or the
        /// channel list; a null array writes nothing.
        /// </summary>
        private void SetGameVolume(int[] value) {
            if (audioDeviceGame == null) {
                return;
            }

            for (int i = 0; i < value?.Length && i < audioDeviceGame.AudioEndpointVolume.Channels.Count; i++) {
                audioDeviceGame.AudioEndpointVolume.Channels[i].VolumeLevelScalar = value[i] / 100f;
            }
        }

        private void SetChatVolume(int[] value) {
            if (audioDeviceChat == null) {
                return;
            }

            for (int i = 0; i < value?.Length && i < audioDeviceChat.AudioEndpointVolume.Channels.Count; i++) {
                audioDeviceChat.AudioEndpointVolume.Channels[i].VolumeLevelScalar = value[i] / 100f;
            }
        }

        /// <summary>
        /// Blocks until the helper exits; a start failure is only logged to the console.
        /// </summary>
        private void RunNircmd(string args) {

            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.CreateNoWindow = false;
            startInfo.UseShellExecute = false;
            startInfo.FileName = NircmdPath;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.Arguments = args;

            try {
                using (Process exeProcess = Process.Start(startInfo)) {
                    exeProcess.WaitForExit();
                }
            } catch {
                Console.WriteLine("run Cmd Error");
            }
        }

        public void LightSync(SyncDevFile lighInfo) {
            // Only the first colour is used, and First throws if the list is empty.
            ColorInfo myColor = lighInfo.ColorList.First();

            // Only an explicit true gives RGB mode 1; the alpha channel is dropped, and the
            // current tick count is passed as the final argument.
            _Device.HeadphoneMosArt(lighInfo.Effect, lighInfo.RgbMode == true ? 1 : 0, lighInfo.Brightness, lighInfo.Speed, Color.FromArgb(myColor.R, myColor.G, myColor.B), Environment.TickCount);

        }
    }
}
