/*
 * Checks the shared helper libraries with no host or device. It covers JsonResult's wire format,
 * the enum listing and parsing extensions and deep cloning. It also covers the text and XML config
 * stores, file replacement and shortcut resolution. Tests that touch disk work under the temp
 * directory with random names, so separate runs never meet each other's files.
 */
using System.Collections.Generic;
using System.IO;
using CDirectoryDealLib;
using CStorageLib.XMLConfig;
using GtoolBase.DevUSBEvent;
using GToolBase.Entity;
using Xunit;
using Zenas.ClassLib;

namespace G_Menu.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void JsonResultAnswersAsOneLineOfJsonWithItsWireNames()
        {
            string json = new JsonResult { err_code = 9, err_msg = "x", RequestId = "Start", Tag = new List<string> { "a" } }.JsonSerialize();

            // Device is written as null rather than left out, and the whole answer is one line
            // with no spaces.
            Assert.Equal("{\"Device\":null,\"err_code\":9,\"err_msg\":\"x\",\"RequestId\":\"Start\",\"Tag\":[\"a\"]}", json);
        }

        [Fact]
        public void GetDatasLeavesOutUnboundMembersAndTakesTheDescription()
        {
            List<EnumItem> items = typeof(RepeatType).GetDatas();

            Assert.DoesNotContain(items, i => i.Name == nameof(RepeatType.RepeatError));
            // Items carry the member's name, its description as Text and its numeric value, with
            // RepeatSingle at 0.
            Assert.Contains(items, i => i.Name == nameof(RepeatType.RepeatSingle) && i.Text == "默认" && i.Value == 0);
            Assert.Equal("Keyboard", Device_E.JALBERIO_CDeviceKMB.GetText());
        }

        [Fact]
        public void ParseGivesTheDefaultForANameThatIsNoMember()
        {
            Assert.Equal(Device_E.JALBERIO_CDeviceKMB, "JALBERIO_CDeviceKMB".Parse<Device_E>());
            // A name that is no member gives default(Device_E) instead of throwing, and text that
            // is not JSON likewise gives null.
            Assert.Equal(default(Device_E), "NoSuchDevice".Parse<Device_E>());
            Assert.Null("not json".JsonDeserialize<List<string>>());
        }

        [Fact]
        public void ClonedObjectsKeepTheRuntimeTypesOfTheirMembers()
        {
            JsonResult source = new JsonResult { Tag = new[] { new EnumItem { Name = "a" } } };

            // Tag holds an EnumItem[], and ToCloning must give back a new array of that same
            // runtime type with equal contents.
            JsonResult copy = source.ToCloning();

            EnumItem[] items = Assert.IsType<EnumItem[]>(copy.Tag);
            Assert.NotSame(source.Tag, copy.Tag);
            Assert.Equal("a", items[0].Name);
        }

        [Fact]
        public void SettingsSavedAsTextAreLoadedBack()
        {
            // The file sits in a random folder that does not exist yet, so a save answering
            // err_code 0 has to create that folder.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "settings.txt");
            List<EnumItem> saved = new List<EnumItem> { new EnumItem { Name = "n", Text = "t", Value = 3 } };

            Assert.Equal(0, CXMLConfigManage.SaveTXTConfig(saved, file).err_code);
            List<EnumItem> loaded = null;
            CXMLConfigManage.LoadTXTConfig(ref loaded, file);

            // Saved and loaded lists are compared through their JSON text, field by field.
            Assert.Equal(saved.JsonSerialize(), loaded.JsonSerialize());
        }

        [Fact]
        public void AnUpgradeEntryAddedToTheXMLIsFoundAndReadBack()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            // The file starts with only an empty Upgrade root for AddXMLNode to add to.
            File.WriteAllText(file, "<Upgrade />");
            CXMLUpgrade entry = new CXMLUpgrade { FileName = "G_Menu.dll", Version = "1.2", Size = "10", dateTime = "2026-12-19", updateFlag = false };

            CXMLProduce.AddXMLNode(file, entry);

            Assert.True(CXMLProduce.XMLNodeJudgeExist(file, entry));
            // SelectXML is looked up by FileName, and an updateFlag of false must survive the
            // round trip.
            Assert.False(((CXMLUpgrade)CXMLProduce.SelectXML(file)["G_Menu.dll"]).updateFlag);
        }

        [Fact]
        public void AReplacedFileHoldsTheSource()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string source = Path.Combine(dir, "new.txt"), destination = Path.Combine(dir, "old.txt");
            File.WriteAllText(source, "new");
            File.WriteAllText(destination, "old");

            Assert.True(CDirDeal.replaceFile(source, destination));
            Assert.Equal("new", File.ReadAllText(destination));
        }

        [Fact]
        public void AShortcutThatDoesNotExistHasAnEmptyTarget()
        {
            // A missing shortcut gives string.Empty rather than null or an exception.
            Assert.Equal(string.Empty, CFilePath.getShortCutTargetPath(Path.Combine(Path.GetTempPath(), "no-such-shortcut.lnk")));
        }
    }
}
