/*
 * Stand-in for the NAudio.CoreAudioApi classes (Windows Core Audio, a COM server) through which
 * AGH600Controller (014_VelneRex) finds the headset's playback endpoints by their friendly names and
 * sets their volumes. Only the members the controller calls. The machine's playback endpoints are the
 * plugged AGH600 headset's two, a game one (8 channels, the default device) and a chat one (2 channels,
 * the default for communications); they are shared by every enumerator and keep the volumes set on them.
 * The default device is the one that the NirCmd stand-in (ext/Nircmd.exe, stubs/NAudio/Nircmd.exe) last made
 * the default: the last line of ext/defaultsounddevice.txt beside the program that an endpoint's name holds.
 * As on Windows, the master volume is the loudest channel, and setting it scales the channels to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NAudio.CoreAudioApi
{
    public enum DataFlow
    {
        Render,
        Capture,
        All
    }

    public enum Role
    {
        Console,
        Multimedia,
        Communications
    }

    [Flags]
    public enum DeviceState
    {
        Active = 1,
        Disabled = 2,
        NotPresent = 4,
        Unplugged = 8,
        All = 15
    }

    public class MMDeviceEnumerator
    {
        private static readonly MMDevice[] Endpoints =
        {
            new MMDevice("Speakers (AGH600 Gaming)", 8),
            new MMDevice("Headset Earphone (AGH600 Chat)", 2)
        };

        private static readonly string DefaultFile = Path.Combine(AppContext.BaseDirectory, "ext", "defaultsounddevice.txt");

        /// <summary>
        /// 默认设备: 通讯角色为聊天端点, 其余为最后设为默认的端点(未设时为游戏端点); 没有录音端点
        /// </summary>
        public MMDevice GetDefaultAudioEndpoint(DataFlow dataFlow, Role role)
        {
            if (dataFlow == DataFlow.Capture)
            {
                throw new InvalidOperationException("Element not found");
            }
            if (role == Role.Communications)
            {
                return Endpoints[1];
            }
            string[] asked = File.Exists(DefaultFile) ? File.ReadAllLines(DefaultFile) : new string[0];
            return asked.Reverse()
                .Select(name => Endpoints.FirstOrDefault(endpoint => endpoint.FriendlyName.Contains(name, StringComparison.OrdinalIgnoreCase)))
                .FirstOrDefault(endpoint => endpoint != null) ?? Endpoints[0];
        }

        public MMDeviceCollection EnumerateAudioEndPoints(DataFlow dataFlow, DeviceState dwStateMask)
        {
            bool wanted = dataFlow != DataFlow.Capture && (dwStateMask & DeviceState.Active) != 0;
            return new MMDeviceCollection(wanted ? Endpoints.ToList() : new List<MMDevice>());
        }
    }

    public class MMDeviceCollection : IEnumerable<MMDevice>
    {
        private readonly List<MMDevice> devices;

        internal MMDeviceCollection(List<MMDevice> devices)
        {
            this.devices = devices;
        }

        public IEnumerator<MMDevice> GetEnumerator()
        {
            return devices.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class MMDevice
    {
        internal MMDevice(string friendlyName, int channels)
        {
            FriendlyName = friendlyName;
            AudioEndpointVolume = new AudioEndpointVolume(channels);
        }

        public string FriendlyName { get; }

        public AudioEndpointVolume AudioEndpointVolume { get; }
    }

    public class AudioEndpointVolume
    {
        internal AudioEndpointVolume(int channels)
        {
            Channels = new AudioEndpointVolumeChannels(channels);
        }

        public AudioEndpointVolumeChannels Channels { get; }

        /// <summary>
        /// 主音量 0~1: 读为最大的声道音量; 设置时各声道按比例缩放(全为 0 时都设为该值)
        /// </summary>
        public float MasterVolumeLevelScalar
        {
            get { return Channels.Levels.Max(); }
            set
            {
                AudioEndpointVolumeChannel.Check(value);
                float master = MasterVolumeLevelScalar;
                for (int i = 0; i < Channels.Count; i++)
                {
                    Channels.Levels[i] = master > 0 ? Channels.Levels[i] * value / master : value;
                }
            }
        }
    }

    public class AudioEndpointVolumeChannels
    {
        internal readonly float[] Levels;

        internal AudioEndpointVolumeChannels(int count)
        {
            Levels = Enumerable.Repeat(1f, count).ToArray();
        }

        public int Count
        {
            get { return Levels.Length; }
        }

        public AudioEndpointVolumeChannel this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                {
                    throw new ArgumentOutOfRangeException(nameof(index));
                }
                return new AudioEndpointVolumeChannel(Levels, index);
            }
        }
    }

    public class AudioEndpointVolumeChannel
    {
        private readonly float[] levels;
        private readonly int index;

        internal AudioEndpointVolumeChannel(float[] levels, int index)
        {
            this.levels = levels;
            this.index = index;
        }

        /// <summary>
        /// 声道音量 0~1, 范围外的值被拒绝(Windows 答 E_INVALIDARG)
        /// </summary>
        public float VolumeLevelScalar
        {
            get { return levels[index]; }
            set
            {
                Check(value);
                levels[index] = value;
            }
        }

        internal static void Check(float value)
        {
            if (value < 0 || value > 1)
            {
                throw new ArgumentException("Value does not fall within the expected range.");
            }
        }
    }
}
