/*
 * Exercises the host's hub methods end to end through the shared HostFixture: each test calls a
 * method on /GtoolHub, /GMenuHub or /GameHub and checks the err_code and Tag of the JSON answer.
 * Tests that need a particular device first wait for it with Select, which also makes it the
 * chosen device. All tests of the "Host" collection share one host, so state set here, such as
 * macros or the always-top flag, stays for later tests. The devices.txt test puts the file back in
 * a finally block so that other tests still see every device.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace G_Menu.Tests
{
    [Collection("Host")]
    public class HostTests
    {
        /// <summary>
        /// xUnit creates the fixture once for the collection and passes it in, so tests use it but
        /// never dispose it.
        /// </summary>
        private readonly HostFixture host;

        public HostTests(HostFixture host)
        {
            this.host = host;
        }

        [Fact]
        public async Task StartAnswersWithTheConnectedDevices()
        {
            // Waiting for this device first means the Start answer below already holds the devices
            // found in the background, not a list still being built.
            await host.Select(d => (string)d["DeviceName"] == "SPEAKER_CHESPIN");
            JObject result = await host.Call("/GtoolHub", "Start", "receive");

            // Start answers with err_code 2 here, unlike the 0 of most methods; Call accepts it
            // because it only skips answers whose err_code is 1.
            Assert.Equal(2, (int)result["err_code"]);
            Assert.Contains(result["Tag"], d => (string)d["DeviceName"] == "LANRALIN" && (bool)d["ConnectState"]);
            Assert.Contains(result["Tag"], d => (string)d["DeviceName"] == "SPEAKER_CHESPIN");
            // names with no device class of their own are not the sync device's
            Assert.DoesNotContain(result["Tag"], d => ((string)d["DeviceName"]).StartsWith("JALBERIO_") || (string)d["DeviceName"] == "Hub2");
        }

        [Fact]
        public async Task GetFirmwareAnswersTheRowOfAConnectedDevice()
        {
            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2");
            JObject result = await host.Call("/GtoolHub", "GetFirmware", "GetFirmware", "MOUSE_AZ2");

            Assert.Equal(0, (int)result["err_code"]);
            Assert.Equal(new[] { 0x3938, 0x1161 }, new[] { (int)result["Tag"]["Usb"]["VID"], (int)result["Tag"]["Usb"]["PID"] });
            Assert.Equal("AGM700", (string)result["Tag"]["Usb"]["Hardware"]["Model"]);
        }

        [Fact]
        public async Task CheckSoftwareFindsAProgramOfTheUninstallListByItsName()
        {
            // Expects this program in the uninstall list of the machine running the tests; the
            // second call shows that a name not found answers false rather than an error.
            JObject installed = await host.Call("/GtoolHub", "CheckSoftware", "CheckSoftware", "7-Zip");
            JObject missing = await host.Call("/GtoolHub", "CheckSoftware", "CheckSoftware", "NoSuchProgram");

            Assert.True((bool)installed["Tag"]);
            Assert.False((bool)missing["Tag"]);
        }

        [Fact]
        public async Task ADeviceWhoseLineIsTakenOutOfDevicesTxtIsNotListedUntilItIsPutBack()
        {
            await host.Select(d => (string)d["DeviceName"] == "HEADSET_Groins");
            string file = Path.Combine(AppContext.BaseDirectory, "devices.txt");
            string[] lines = File.ReadAllLines(file);
            // the file is replaced whole, so that no enumeration reads it half written
            Action<string[]> write = content => { File.WriteAllLines(file + ".new", content); File.Move(file + ".new", file, true); };
            JObject unplugged;
            try
            {
                // Both prefixes are removed at once, and the assertions below expect both headset
                // entries to drop out of detection while these lines are missing.
                write(lines.Where(l => !l.StartsWith("3938 1160") && !l.StartsWith("2582 006D")).ToArray()); // a keyboard, a BeiYing mouse (no read thread)
                unplugged = await host.Call("/GtoolHub", "GtoolDetection", "GtoolDetection");
            }
            finally
            {
                // Restored in finally so that a failing detection call still leaves devices.txt
                // whole for the other tests on the same host.
                write(lines);
            }
            // Detection runs again after the restore, so this answer shows the devices come back
            // without restarting the host.
            JObject plugged = await host.Call("/GtoolHub", "GtoolDetection", "GtoolDetection");

            Assert.DoesNotContain(unplugged["Tag"], d => (string)d["DeviceName"] == "HEADSET_Groins" || (string)d["DeviceName"] == "HEADSET_RUGER");
            Assert.Contains(plugged["Tag"], d => (string)d["DeviceName"] == "HEADSET_Groins");
            Assert.Contains(plugged["Tag"], d => (string)d["DeviceName"] == "HEADSET_RUGER");
        }

        [Fact]
        public async Task GMenuDetectionAnswers()
        {
            JObject result = await host.Call("/GMenuHub", "GMenuDetection", "GMenuDetection");

            Assert.Equal(0, (int)result["err_code"]);
        }

        [Fact]
        public async Task TheMacAddressIsThatOfAnEthernetAdapter()
        {
            JObject result = await host.Call("/GtoolHub", "GetMacAddress", "GetMacAddress");

            bool ethernet = NetworkInterface.GetAllNetworkInterfaces().Any(n => n.NetworkInterfaceType == NetworkInterfaceType.Ethernet);
            // The expectation follows the machine: an empty Tag is right when no Ethernet adapter
            // exists, and a non-empty one is required when one does.
            Assert.Equal(ethernet, ((string)result["Tag"]).Length > 0);
        }

        [Fact]
        public async Task GetGameListListsTheGames()
        {
            JObject result = await host.Call("/GameHub", "GetGameList", "GetGameList");

            Assert.Contains(result["Tag"], game => (string)game["Name"] == "LOL");
        }

        [Fact]
        public async Task AnAddedMacroIsInTheMacroList()
        {
            // Facturer is given as the number 1, the same number the list below is searched by.
            await host.Call("/GtoolHub", "MacroAdd", "Macro", "{\"Facturer\":1,\"macro_name\":\"Combo\",\"macros_list\":[]}");
            await host.Call("/GtoolHub", "MacroAdd", "Macro", "{\"Facturer\":1,\"macro_name\":\"Burst\",\"macros_list\":[]}");
            // Renaming Burst onto the existing name Combo gives err_code 9; Call still returns
            // this answer because only err_code 1 is skipped.
            JObject renamed = await host.Call("/GtoolHub", "MacroRename", "Macro", "1", "Burst", "Combo");

            JObject result = await host.Call("/GtoolHub", "GetMacroList", "Macro");

            JToken jalberio = result["Tag"].First(r => (int)r["Facturer"] == 1);
            Assert.Contains("Combo", jalberio["MacroList"].Values<string>());
            Assert.Equal(9, (int)renamed["err_code"]); // a rename onto another macro's name leaves both
            Assert.Contains("Burst", jalberio["MacroList"].Values<string>());
        }

        [Fact]
        public async Task AlwaysTopIsKeptInTheGlobalData()
        {
            // SetAlwaysTop answers on the GetGlobalData event while naming itself as RequestId,
            // which is what Call matches.
            await host.Call("/GtoolHub", "SetAlwaysTop", "GetGlobalData", "1");

            JObject result = await host.Call("/GtoolHub", "GetGlobalData", "GetGlobalData");

            Assert.Equal(1, (int)result["Tag"]["AlwaysTop"]);
        }

        [Fact]
        public async Task ABadArgumentAnswersWithTheErrorCode()
        {
            // Text that is not a number gives err_code 9 in the answer rather than an error on the
            // client.
            JObject result = await host.Call("/GtoolHub", "SetAlwaysTop", "GetGlobalData", "not a number");

            Assert.Equal(9, (int)result["err_code"]);
        }
    }
}
