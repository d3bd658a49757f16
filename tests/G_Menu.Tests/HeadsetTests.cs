/*
 * Talks to the headset sound card directly through ObmeFenHelper, without the host, and checks the
 * property names sent to it.
 */
using System.Linq;
using ObmeFen;
using ObmeFen.PropertiesData;
using Xunit;

namespace G_Menu.Tests
{
    public class HeadsetTests
    {
        [Fact]
        public void TheHeadsetSoundCardIsFoundAndAVolumeAndMuteSetReadBack()
        {
            // The SDK is set up first, then the device, before any property is used.
            Assert.True(ObmeFenHelper.SDKInit());
            Assert.True(ObmeFenHelper.DeviceInit());
            Assert.Contains("VirtualBass", ObmeFenHelper.GetRenderSupportFeature(true).Select(e => e.ToString()));

            var scalar = ObmeFenHelper.GetRenderProperty(VolumeControlProperty.VolumeScalar);
            scalar.WriteProperty(0.25f, VolumeChannel.Left, true);
            scalar.WriteProperty(0.75f, VolumeChannel.Right, true);
            // Each channel is read back on its own and compared to 3 decimal places.
            Assert.Equal(0.25f, scalar.ReadPropertyAndKeepProperty(VolumeChannel.Left).GetFloatValue(), 3);
            Assert.Equal(0.75f, scalar.ReadPropertyAndKeepProperty(VolumeChannel.Right).GetFloatValue(), 3);

            var mute = ObmeFenHelper.GetCaptureProperty(VolumeControlProperty.Mute);
            mute.WriteProperty(true, true);
            // The capture mute, written as true, reads back as the integer 1.
            Assert.Equal(1, mute.ReadPropertyAndKeepProperty().GetIntValue());
        }

        [Fact]
        public void TheNamesSentToTheSoundCardAreTheOriginalMemberNamesNotTheAliases()
        {
            // Each enum member maps to the name the sound card expects, which can differ from the
            // member's own spelling. For example, Volume_Scalar maps to VolumeScalarControl.
            Assert.Equal("VolumeScalarControl", VolumeControlProperty.Volume_Scalar.GetPropertyInfo().PropertyName);
            Assert.Equal("DevSampleRateControl", DeviceFormatProperty.DevSampleRate.GetPropertyInfo().PropertyName);
            Assert.Equal("DevBitDepthControl", DeviceFormatProperty.DevBitDepth.GetPropertyInfo().PropertyName);
            Assert.Equal("VirtualSurroundEffectControl", VirtualSurroundEffectProperty.VSurround_VirtualSurroundCtrl.GetPropertyInfo().PropertyName);
        }
    }
}
