/*
 * Exercises the host's profile hub methods end to end. Each test selects a device through the
 * shared HostFixture, calls hub methods and checks the JSON answers, whose payload sits under Tag.
 * xUnit runs the Host collection's tests one at a time against one fixture, so any selected device
 * or saved profile one test leaves behind is what the next test starts from. That is why each test
 * selects its own device first and some put back what they changed. The KMB test goes past the hub
 * and reads the keyboard's onboard memory directly to check what Apply and a slot change wrote.
 */
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using CToolClassLib.StructDeal;
using GtoolBase.DevUSBEvent;
using GToolBase.Entity;
using GToolBase.Option.KMB;
using Newtonsoft.Json.Linq;
using Xunit;

namespace G_Menu.Tests
{
    /// <summary>Profiles, apply/cancel, device modes, per-application profiles and settings packages.</summary>
    [Collection("Host")]
    public class ProfileJobTests
    {
        /// <summary>
        /// One fixture instance is shared by every class in the Host collection, so any state it
        /// holds is seen by each of their tests.
        /// </summary>
        private readonly HostFixture host;

        public ProfileJobTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>
        /// Turns the Tag array of the GetProlist answer into a string array that the tests search
        /// with Contains and DoesNotContain.
        /// </summary>
        private async Task<string[]> Profiles()
        {
            JObject list = await host.Call("/GtoolHub", "GetProlist", "GetProlist");
            return list["Tag"].Values<string>().ToArray();
        }

        [Fact]
        public async Task ProfilesAreAddedRenamedAndGivenToOnboardSlots()
        {
            await host.Select(d => (string)d["DeviceName"] == "HEADSET_RUGER");

            await host.Call("/GtoolHub", "ProfileAdd", "revice", "Work");
            Assert.Contains("Work", await Profiles());
            await host.Call("/GtoolHub", "ProfileRename", "revice", "Work", "Play");
            string[] renamed = await Profiles();
            Assert.Contains("Play", renamed);
            Assert.DoesNotContain("Work", renamed);
            // Renaming a profile to its own name is a separate case: the profile must still be
            // listed afterwards.
            await host.Call("/GtoolHub", "ProfileRename", "revice", "Play", "Play");
            Assert.Contains("Play", await Profiles());

            // the mouse has two onboard slots; giving the other slot a new profile leaves the current one as it is
            await host.Call("/GtoolHub", "ProfileUpdate", "revice", "1", "Spare");
            // The assertion checks the order, so GetProfileDicList has to list names by slot, with
            // slot 0 still Play and slot 1 now Spare.
            JObject slots = await host.Call("/GtoolHub", "GetProfileDicList", "GetProfileDicList");
            Assert.Equal(new[] { "Play", "Spare" }, slots["Tag"].Values<string>());
        }

        [Fact]
        public async Task CancelRevertsToTheAppliedSetting()
        {
            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2");

            // DPI3 is applied at 2400 and then changed to 3200 without applying. Cancel must drop
            // the pending 3200 and restore 2400, which is read from the DPIList entry at index
            // DPIType.DPI3.
            await host.Call("/GtoolHub", "DPIChange", "Sensitive", "DPI3", "2400");
            await host.Call("/GtoolHub", "Apply", "receive", "");
            await host.Call("/GtoolHub", "DPIChange", "Sensitive", "DPI3", "3200");
            await host.Call("/GtoolHub", "Cancel", "receive", "");
            JObject result = await host.Call("/GtoolHub", "GetSensitiveData", "Sensitive");

            Assert.Equal(2400, (int)result["Tag"]["DPIList"][(int)DPIType.DPI3]["DpiValue"]);
        }

        [Fact]
        public async Task TheChosenModeIsTheCurrentMode()
        {
            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2");

            // The mode list is read first. Mode 2 is then chosen and read back, and mode 0 is
            // restored before any assertion, so a failing check does not leave the mouse in mode 2
            // for later tests.
            JObject modes = await host.Call("/GtoolHub", "GetModelFile", "GetModelList");
            JObject changed = await host.Call("/GtoolHub", "ModelFileChange", "Model", "2");
            JObject current = await host.Call("/GtoolHub", "GetModelFile", "Model");
            await host.Call("/GtoolHub", "ModelFileChange", "Model", "0");

            Assert.Equal(3, modes["Tag"].Count());
            Assert.Equal(2, (int)changed["Tag"]);
            Assert.Equal(2, (int)current["Tag"]);
        }

        [Fact]
        public async Task AnApplicationKeepsItsProfileUntilRemoved()
        {
            await host.Select(d => (string)d["DeviceName"] == "KEYBOARD_GARNET");
            // The keyboard's current profile is bound to game.exe too, so the test can show later
            // that removing the mouse's binding leaves the keyboard's in place.
            string other = (string)(await host.Call("/GtoolHub", "GetProfile", "Profile"))["Tag"]["_ProfileName"];
            await host.Call("/GtoolHub", "SetSoftProfile", "SoftProfile", "game.exe", "KEYBOARD_GARNET", other, "1");
            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2");
            JObject slot = await host.Call("/GtoolHub", "GetProfile", "Profile");
            string profile = (string)slot["Tag"]["_ProfileName"];

            // The last argument comes back as Model 1 in the soft-profile list.
            await host.Call("/GtoolHub", "SetSoftProfile", "SoftProfile", "game.exe", "MOUSE_AZ2", profile, "1");
            JObject set = await host.Call("/GtoolHub", "GetSoftProfileList", "SoftProfile");
            await host.Call("/GtoolHub", "RemoveSoftProfile", "SoftProfile", "game.exe", "MOUSE_AZ2");
            JObject removed = await host.Call("/GtoolHub", "GetSoftProfileList", "SoftProfile");
            // GetSoftProfileList answers for the selected device: after removal the mouse's list
            // has no game.exe, while the keyboard, selected again, still lists its own entry.
            await host.Select(d => (string)d["DeviceName"] == "KEYBOARD_GARNET");
            JObject kept = await host.Call("/GtoolHub", "GetSoftProfileList", "SoftProfile");
            // The keyboard's entry is removed before the assertions run, so game.exe is left bound
            // to no device even if a check fails.
            await host.Call("/GtoolHub", "RemoveSoftProfile", "SoftProfile", "game.exe", "KEYBOARD_GARNET");

            Assert.Contains(set["Tag"]["file_list"], a => (string)a["SoftwareName"] == "game.exe" && (string)a["ProfileName"] == profile && (int)a["Model"] == 1);
            Assert.DoesNotContain(removed["Tag"]["file_list"], a => (string)a["SoftwareName"] == "game.exe");
            // the other device's association is kept through both saves
            Assert.Contains(kept["Tag"]["file_list"], a => (string)a["SoftwareName"] == "game.exe" && (string)a["ProfileName"] == other);
        }

        [Fact]
        public async Task TheDiscoverListHasTheConnectedDevicesAndAnAZ2ProfileIsPacked()
        {
            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2");
            string profile = (string)(await host.Call("/GtoolHub", "GetProfile", "Profile"))["Tag"]["_ProfileName"];
            JObject list = await host.Call("/GtoolHub", "GetDiscoverList", "DiscoverList");
            // Walks the discover list from equipment to FacturerList to DeviceList to find the
            // equipment and facturer entries that hold MOUSE_AZ2. First throws if none does.
            JToken equipment = list["Tag"].First(e => e["FacturerList"].Any(f => f["DeviceList"].Any(d => (string)d["DeviceName"] == "MOUSE_AZ2")));
            string facturer = (string)equipment["FacturerList"].First(f => f["DeviceList"].Any(d => (string)d["DeviceName"] == "MOUSE_AZ2"))["FacturerName"];
            // A package entry is one comma-joined string of equipment, facturer, device and
            // profile name, in that order.
            string entry = $"{equipment["EquipmentName"]},{facturer},MOUSE_AZ2,{profile}";

            // The entries go in as a JSON array string, and the package comes back as a string in
            // Tag, which DiscoverUnpack takes as it is.
            JObject package = await host.Call("/GtoolHub", "DiscoverPackage", "DiscoverPackage", new JArray(entry).ToString(), "mouse");
            JObject unpacked = await host.Call("/GtoolHub", "DiscoverUnpack", "DiscoverUnpack", (string)package["Tag"]);

            string[] listed = list["Tag"].SelectMany(e => e["FacturerList"]).SelectMany(f => f["DeviceList"]).Select(d => (string)d["DeviceName"]).ToArray();
            Assert.Contains("LANRALIN", listed);
            Assert.Contains("HEADSET_RUGER", listed);
            // The unpacked file is named after the profile with .AZ2 appended.
            Assert.Contains(unpacked["Tag"], d => (string)d["DeviceName"] == "MOUSE_AZ2" && (string)d["file_name"] == profile + ".AZ2");
        }

        [Fact]
        public async Task APackagedProfileUnpacksAndIsTakenIn()
        {
            await host.Select(d => (string)d["DeviceName"] == "KEYBOARD_GARNET");
            JObject slot = await host.Call("/GtoolHub", "GetProfile", "Profile");
            string profile = (string)slot["Tag"]["_ProfileName"];
            string entry = $"Keyboard,JALBERIO,KEYBOARD_GARNET,{profile}";
            // Guid format N gives 32 hex digits with no hyphens, so every run receives under names
            // that no earlier run used.
            string shared = "Shared" + System.Guid.NewGuid().ToString("N");

            JObject package = await host.Call("/GtoolHub", "DiscoverPackage", "DiscoverPackage", new JArray(entry).ToString(), "share");
            JObject unpacked = await host.Call("/GtoolHub", "DiscoverUnpack", "DiscoverUnpack", (string)package["Tag"]);
            JToken file = unpacked["Tag"].First(d => (string)d["DeviceName"] == "KEYBOARD_GARNET");
            // A receive entry is equipment, facturer, device, file name and the new profile name.
            // The trailing comma lets each entry append its own name.
            string taking = $"{file["EquipmentName"]},{file["FacturerName"]},KEYBOARD_GARNET,{file["file_name"]},";
            // Two entries for the same device are sent, named shared plus Copy and then shared.
            // Tag maps the device to the second name, and both profiles show up in the list.
            JObject taken = await host.Call("/GtoolHub", "DiscoverFile", "receive", new JArray(taking + shared + "Copy", taking + shared).ToString());

            Assert.Equal(shared, (string)taken["Tag"]["KEYBOARD_GARNET"]);
            Assert.Contains(shared, await Profiles());
            Assert.Contains(shared + "Copy", await Profiles());
        }

        [Fact]
        public async Task AnAppliedSettingAndASlotChangeAreInTheKMBKeyboardsOnboardMemory()
        {
            await host.Select(d => (string)d["DeviceName"] == "HEADSET_Groins");
            KMBOper keyboard = KMBOper.Equipment(Device_E.HEADSET_Groins);
            string profile = (string)(await host.Call("/GtoolHub", "GetProfile", "Profile"))["Tag"]["_ProfileName"];
            // other is the next onboard slot and wraps around: from the last slot, (last + 1) %
            // APP_PROFILE_NUM gives 0.
            int slot = keyboard.CurDevInFile, other = (slot + 1) % CDeviceKMBInfo.APP_PROFILE_NUM;

            // the KMB's light answer is sent with err_code 1 while the light is on
            await host.Send("/GtoolHub", "EffectSpeedChanged", "0", "HEADSET_Groins");
            // Apply commits speed 0 to the current slot. ProfileUpdate then gives the same profile
            // to the other slot, so both config blocks are expected to hold speed 0.
            await host.Call("/GtoolHub", "Apply", "receive", "");
            await host.Call("/GtoolHub", "ProfileUpdate", "revice", other.ToString(), profile);

            // each slot's config block is at (slot + 1) x 64 KiB
            foreach (int s in new[] { slot, other })
            {
                // The buffer is exactly the marshalled size of TMain_ParameterNvr, so
                // BytesToStruct can map it back field by field.
                byte[] nvr = new byte[Marshal.SizeOf<CDeviceKMBInfo.TMain_ParameterNvr>()];
                // The read has to succeed before the bytes are parsed, and the offset within each
                // slot block is EEPROM_CONFIG_DATA_SADDR.
                Assert.True(keyboard.ReadParameter((uint)s * CDeviceKMBInfo.EEPROM_BLOCK_SIZE + CDeviceKMBInfo.EEPROM_CONFIG_DATA_SADDR, nvr, nvr.Length));
                CDeviceKMBInfo.TEeprom_ConfigItem config = ((CDeviceKMBInfo.TMain_ParameterNvr)CStructDeal.BytesToStruct(nvr, typeof(CDeviceKMBInfo.TMain_ParameterNvr))).set.config;
                // Checks the speed of the mode picked by the config's current effect, so it tests
                // whichever effect is active rather than a fixed one.
                Assert.Equal(0, config.mode[config.effect].get_speed());
            }
        }
    }
}
