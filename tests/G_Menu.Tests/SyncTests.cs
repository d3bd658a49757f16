/*
 * Covers the ZZ_CDeviceSync pseudo-device through the shared host. The tests check that an applied
 * light effect survives CancelAll, and that choosing a real device after the sync device brings
 * back that device's applied profile. They also check that sync light changes reach a mouse, a
 * keyboard and a third device. The third test reads colours from the device objects themselves
 * rather than through the hub, so it sees what the sync layer actually pushed to each one.
 */
using System.Linq;
using System.Threading.Tasks;
using DraraNo.GTool.Dev;
using GtoolBase.DevUSBEvent;
using GToolBase.Entity;
using GToolBase.Option.Common.Profile;
using BeiYingUSBLib.Data.Entities;
using GToolBase.Option.BeiYing;
using GToolBase.Option.MNT;
using GToolBase.Option.Mouse;
using Newtonsoft.Json.Linq;
using Xunit;

namespace G_Menu.Tests
{
    /// <summary>The light-sync pseudo-device, its CancelAll and the first selection after start.</summary>
    [Collection("Host")]
    public class SyncTests
    {
        private readonly HostFixture host;

        public SyncTests(HostFixture host)
        {
            this.host = host;
        }

        [Fact]
        public async Task TheSyncDeviceIsListedAndItsAppliedEffectIsReadBackAndRestoredByCancelAll()
        {
            await host.Select(d => (string)d["DeviceName"] == "ZZ_CDeviceSync");

            // Effect 2 is applied, then effect 1 is set but not applied, so CancelAll must leave
            // effect 2.
            await host.Call("/GtoolHub", "EffectChanged", "Light", "2", "");
            await host.Call("/GtoolHub", "Apply", "receive", "");
            JObject applied = await host.Call("/GtoolHub", "LightData", "Light");
            await host.Call("/GtoolHub", "EffectChanged", "Light", "1", "");
            await host.Send("/GtoolHub", "CancelAll");
            JObject restored = await host.Call("/GtoolHub", "LightData", "Light");

            Assert.Equal(2, (int)applied["Tag"]["Effect"]);
            Assert.Equal(2, (int)restored["Tag"]["Effect"]);
        }

        [Fact]
        public async Task ChoosingADeviceWhileTheSyncDeviceIsActivePushesItsProfile()
        {
            await host.Select(d => (string)d["DeviceName"] == "MOUSE_AZ2");
            await host.Call("/GtoolHub", "DPIChange", "Sensitive", "DPI2", "1600");
            await host.Call("/GtoolHub", "Apply", "receive", "");
            await host.Call("/GtoolHub", "DPIChange", "Sensitive", "DPI2", "2000");

            // as after start: the sync device is the active device when a device is chosen
            await host.Call("/GtoolHub", "DeviceChange", "DeviceChange", "ZZ_CDeviceSync");
            await host.Call("/GtoolHub", "DeviceChange", "DeviceChange", "MOUSE_AZ2");
            JObject result = await host.Call("/GtoolHub", "GetSensitiveData", "Sensitive");

            Assert.Equal(1600, (int)result["Tag"]["DPIList"][(int)DPIType.DPI2]["DpiValue"]);
        }

        [Fact]
        public async Task TheSyncLightReachesEachKindAndCancelAllGivesEachItsSavedLight()
        {
            IEqument[] devices = { MouseAZ2Oper.Equipment, KMDOper.Equipment(Device_E.KEYBOARD_GARNET), ENE6K7750Oper.Equipment };
            // Flattens the first colour of each device into R, G, B values in the order of
            // devices, giving nine numbers for three devices.
            int[] Colours() => devices.Select(d => ((LightBaseInfo)d.GetLightData().Tag).ColorList[0]).SelectMany(c => new[] { c.R, c.G, c.B }).ToArray();
            await host.Select(d => (string)d["DeviceName"] == "ZZ_CDeviceSync");
            // CancelAll runs first, so saved holds each device's stored light before any sync
            // change.
            await host.Send("/GtoolHub", "CancelAll");
            int[] saved = Colours();

            JObject light = await host.Call("/GtoolHub", "TrackBarColorChange", "Light", "[{\"R\":11,\"G\":22,\"B\":33}]", "");
            int[] synced = Colours();
            await host.Call("/GtoolHub", "EffectChanged", "Light", ((int)SYNC_EFFECT.LIGHT_EFFECT_Blink).ToString(), "");
            // Read after the effect change and before CancelAll, so this is the effect the sync
            // layer sent to that device, in the device's own effect numbering.
            int blink = ((LightBaseInfo)GMBYOper.Equipment(Device_E.HEADSET_RUGER).GetLightData().Tag).Effect;
            await host.Send("/GtoolHub", "CancelAll");

            Assert.Contains(light["Tag"]["EquipmentList"], e => (string)e["Name"] == "Keyboard");
            Assert.Equal(new[] { 11, 22, 33, 11, 22, 33, 11, 22, 33 }, synced);
            Assert.Equal(saved, Colours());
            Assert.Equal((int)Mouse_EFFECT.BLINK, blink); // the BeiYing mouse's own blink
        }
    }
}
