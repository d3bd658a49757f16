/*
 * Drives several vendor-library mice through the host's hub and checks that values set there are
 * answered back: DPI, light effect and speed, hot keys, polling rate, the button list and the
 * latest firmware. The DPI tests go through SetDPIAndReadBack, which starts the hub and switches
 * device by DeviceChange. The other tests choose the device with the fixture's Select. The GM210
 * DPI test also asks the vendor DLL directly, so the stored gear is checked on the mouse and not
 * only in the hub's answer.
 */
using System.Linq;
using System.Threading.Tasks;
using GToolBase.Entity;
using IxleRel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace G_Menu.Tests
{
    /// <summary>
    /// The vendor-library mice (BeiYing GM510 family, MelviBex GM210) chosen and set through the host's hub;
    /// the polling rate also on the JALBERIO mice.
    /// </summary>
    [Collection("Host")]
    public class VendorFamilyTests
    {
        private readonly HostFixture host;

        public VendorFamilyTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>
        /// Sends Start and then DeviceChange, whose answer must name the device in Device. It then
        /// sets the DPI slot dpiType to value and returns the DPIList entry with that DPITypeName.
        /// Single throws unless exactly one entry matches.
        /// </summary>
        private async Task<JToken> SetDPIAndReadBack(string device, string dpiType, int value)
        {
            await host.Call("/GtoolHub", "Start", "receive");
            JObject changed = await host.Call("/GtoolHub", "DeviceChange", "DeviceChange", device);
            Assert.Equal(device, (string)changed["Device"]);

            await host.Call("/GtoolHub", "DPIChange", "Sensitive", dpiType, value.ToString());

            JObject result = await host.Call("/GtoolHub", "GetSensitiveData", "Sensitive");
            Assert.Equal(0, (int)result["err_code"]);
            return result["Tag"]["DPIList"].Single(d => (string)d["DPITypeName"] == dpiType);
        }

        [Fact]
        public async Task ABeiYingMouseKeepsTheDPISetThroughTheHub()
        {
            JToken dpi = await SetDPIAndReadBack("HEADSET_RUGER", "DPI3", 2050);

            Assert.Equal(2050, (int)dpi["DpiValue"]);
            // isChecked shows that the changed slot is also the selected one.
            Assert.True((bool)dpi["isChecked"]);
        }

        [Fact]
        public async Task ABeiYingMouseKeepsTheLightEffectSetThroughTheHub()
        {
            await host.Call("/GtoolHub", "Start", "receive");
            await host.Call("/GtoolHub", "DeviceChange", "DeviceChange", "HEADSET_COLT");

            await host.Call("/GtoolHub", "EffectChanged", "Light", "1", "HEADSET_COLT");
            // EffectSpeedChanged answers with the light data, so its Tag shows both the effect
            // from the previous call and the new speed.
            JObject result = await host.Call("/GtoolHub", "EffectSpeedChanged", "Light", "2", "HEADSET_COLT");

            Assert.Equal(1, (int)result["Tag"]["Effect"]);
            Assert.Equal(2, (int)result["Tag"]["Speed"]);
        }

        [Theory]
        [InlineData("HEADSET_RUGER", 4, new[] { 224, 226 })] // a BeiYing mouse
        [InlineData("SPEAKER_CHESPIN", 25, new[] { 224 })] // the GM210
        public async Task AVendorMouseReadsBackTheKeyAndEachModifierOfAHotKeyOnce(string device, int key, int[] modifiers)
        {
            await host.Select(d => (string)d["DeviceName"] == device);

            // Builds the hot-key JSON from the arguments: key 4 with modifiers 224 and 226 gives
            // {"WinKey":4,"HotKeyList":[224,226]}.
            await host.Call("/GtoolHub", "HotKeyOK", "key", "2", "k", $"{{\"WinKey\":{key},\"HotKeyList\":[{string.Join(",", modifiers)}]}}");
            JObject hotKey = await host.Call("/GtoolHub", "GetHotKeyList", "HotKey", "2");

            Assert.Equal(key, (int)hotKey["Tag"]["WinKey"]);
            // Compared as ordered sequences, so each modifier must come back exactly once and in
            // the order sent.
            Assert.Equal(modifiers, hotKey["Tag"]["HotKeyList"].Values<int>());
        }

        [Theory]
        [InlineData("SPEAKER_CHESPIN")]
        [InlineData("MOUSE_AZ2")]
        [InlineData("AZ7")]
        public async Task AMouseKeepsThePollingRateSetByItsNameThroughTheHub(string device)
        {
            await host.Select(d => (string)d["DeviceName"] == device);

            // Setting Polling125 first makes the second call a real change to Polling500, whatever
            // rate the mouse had before.
            await host.Call("/GtoolHub", "PollingTypeChange", "Sensitive", "Polling125");
            JObject result = await host.Call("/GtoolHub", "PollingTypeChange", "Sensitive", "Polling500");

            Assert.Equal((int)PollingType.Polling500, (int)result["Tag"]["PollingType"]);
        }

        [Fact]
        public async Task ABeiYingMouseListsItsButtons()
        {
            await host.Select(d => (string)d["DeviceName"] == "HEADSET_COLT");
            JObject result = await host.Call("/GtoolHub", "GetKeyList", "key");

            Assert.NotEmpty(result["Tag"]["ButtonList"]);
        }

        [Fact]
        public async Task TheGM210MouseKeepsTheDPISetThroughTheHubAndTheMCUHasItsGear()
        {
            JToken dpi = await SetDPIAndReadBack("SPEAKER_CHESPIN", "DPI4", 1850);

            Assert.Equal(1850, (int)dpi["DpiValue"]);
            Assert.True((bool)dpi["isChecked"]);
            // The gear is read straight from the mouse through the vendor DLL, not from the hub,
            // after DPI4 was set through the hub.
            Assert.True(Utils.ResultHandle(DllWrapper.Device_Get_Current_CPI_Gear(out uint gear)));
            Assert.Equal(4u, gear);
        }

        [Theory]
        [InlineData("HEADSET_RUGER", "109")] // the GM510
        [InlineData("HEADSET_MAGNIL", "113")] // the GH300
        public async Task ADeviceAnswersItsLatestFirmwareUnderItsHostKey(string device, string maxFW)
        {
            await host.Select(d => (string)d["DeviceName"] == device);
            JObject result = await host.Call("/GtoolHub", "GetFirmware", "GetFirmware", device);

            // The firmware answer nests the latest version as a string under Usb, Hardware and
            // MaxFW.
            Assert.Equal(maxFW, (string)result["Tag"]["Usb"]["Hardware"]["MaxFW"]);
        }
    }
}
