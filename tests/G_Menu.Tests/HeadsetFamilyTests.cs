/*
 * Each test selects a headset by model or device name and changes volume, mute, bass, side tone or
 * the default device through /GtoolHub calls. It then checks the values read back from the host,
 * from the sound card's own properties, or from the Windows audio endpoints.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using NAudio.CoreAudioApi;
using Newtonsoft.Json.Linq;
using ObmeFen;
using ObmeFen.PropertiesData;
using Xunit;

namespace G_Menu.Tests
{
    /// <summary>The headsets reached through the host's HeadSetHub methods on the selected device.</summary>
    [Collection("Host")]
    public class HeadsetFamilyTests
    {
        private readonly HostFixture host;

        public HeadsetFamilyTests(HostFixture host)
        {
            this.host = host;
        }

        [Fact]
        public async Task TheGH300VolumesMuteAndVirtualBassSetAreReadBack()
        {
            await host.Select(d => (string)d["HardwareInformation"]["Model"] == "GH300");

            await host.Call("/GtoolHub", "VolumeScalarChanged", "GetRenderData", "37", "Left");
            await host.Call("/GtoolHub", "MuteChanged", "GetRenderData", "1");
            await host.Call("/GtoolHub", "VirtualBassChanged", "GetRenderData", "1");
            await host.Call("/GtoolHub", "VirtualBassLevelChanged", "GetRenderData", "7");
            await host.Call("/GtoolHub", "VirtualBassCutOffFrequencyChanged", "GetRenderData", "300");
            JToken render = (await host.Call("/GtoolHub", "GetRenderData", "GetRenderData"))["Tag"];
            // The capture scalar is a percentage of the 0 to 30 dB range, so 15 dB reads back as
            // 50.
            await host.Call("/GtoolHub", "MonitorVolumeChanged", "GetCaptureData", "15", "Left"); // capture: 0..30 dB
            JToken capture = (await host.Call("/GtoolHub", "GetCaptureData", "GetCaptureData"))["Tag"];

            Assert.Equal(37, (int)render["LeftVolumeScalar"]);
            Assert.Equal(50, (int)capture["LeftVolumeScalar"]);
            Assert.True((bool)render["Mute"]);
            Assert.True((bool)render["VirtualBass"]);
            // on the headset itself
            Assert.Equal(7, ObmeFenHelper.GetRenderProperty(VirtualBassProperty.Level).ReadPropertyAndKeepProperty().GetIntValue());
            Assert.Equal(300, ObmeFenHelper.GetRenderProperty(VirtualBassProperty.frequency).ReadPropertyAndKeepProperty().GetIntValue());
        }

        [Fact]
        public async Task TheOpenAGH600KeepsTheVolumeSet()
        {
            // Select returns the chosen device's entry, so its model can be checked as well.
            JToken device = await host.Select(d => (string)d["DeviceName"] == "HEADSET_DAVIDA");
            Assert.Equal("AGH600", (string)device["HardwareInformation"]["Model"]);

            // These volumes are in dB. Master sets both channels to -12.5, then the later Right
            // call changes only the right channel to -20.
            await host.Call("/GtoolHub", "VolumeChanged", "GetRenderData", "-12.5", "Master");
            await host.Call("/GtoolHub", "VolumeChanged", "GetRenderData", "-20", "Right");
            JToken render = (await host.Call("/GtoolHub", "GetRenderData", "GetRenderData"))["Tag"];

            Assert.Equal(-12.5f, (float)render["LeftVolume"]);
            Assert.Equal(-20f, (float)render["RightVolume"]);
        }

        [Fact]
        public async Task TheAGH600SetsItsGameAndChatVolumesSideToneAndDefaultDevice()
        {
            await host.Select(d => (string)d["DeviceName"] == "HEADSET_TEAMC");

            // The game volume is passed as a number, not as text. It sets all eight game channels
            // to 40.
            await host.Call("/GtoolHub", "GamingVolumeScalarChanged", "GamingVolumeScalarChanged", 40, "Master");
            // On this headset VolumeScalarChanged drives the chat pair: its right channel becomes
            // 30 and its left stays at 100.
            await host.Call("/GtoolHub", "VolumeScalarChanged", "GetRenderData", "30", "Right");
            await host.Call("/GtoolHub", "SetSideTone", "SetSideTone", "2");
            JToken render = (await host.Call("/GtoolHub", "GetRenderData", "GetRenderData"))["Tag"];
            // Uses NAudio to read the name Windows shows for the default playback endpoint of the
            // Console role.
            Func<string> defaultDevice = () => new MMDeviceEnumerator().GetDefaultAudioEndpoint(DataFlow.Render, Role.Console).FriendlyName;
            await host.Call("/GtoolHub", "SetDefaultSoundDevice", "SetDefaultSoundDevice", "AGH600 Chat");
            string chat = defaultDevice();
            // The switch back to the gaming endpoint is checked too, and it leaves Gaming as the
            // machine's default when the test ends.
            await host.Call("/GtoolHub", "SetDefaultSoundDevice", "SetDefaultSoundDevice", "AGH600 Gaming");

            Assert.Equal(Enumerable.Repeat(40, 8), render["GameChannelVolumeScalar"].Select(v => (int)v));
            Assert.Equal(new[] { 100, 30 }, render["ChatChannelVolumeScalar"].Select(v => (int)v));
            Assert.Equal(2, (int)render["SideTone"]);
            Assert.Equal("Headset Earphone (AGH600 Chat)", chat); // the machine's default playback device
            Assert.Equal("Speakers (AGH600 Gaming)", defaultDevice());
        }
    }
}
