/*
 * Provides the base class for headset-style USB HID devices. It is a generic subclass of
 * DTSDevice<T> whose constructor passes its USB identification and file-access settings on to the
 * base. Each virtual operation returns a new JsonResult without touching the device, so a derived
 * class gets device behaviour only for the methods it overrides. The one method with a real body,
 * GetHIDD_ATTRIBUTES, reads the vendor and product IDs from the inherited hIDD_ATTRIBUTES field
 * and returns them wrapped in a HiddAttributesInfo.
 */
using USBHIDControl;
using Zenas.ClassLib;

namespace GTool.Core.Option.Common.Dev
{
    public class HeadSetDevice<T> : DTSDevice<T>
    {
        /// <summary>
        /// Holds no state of its own and passes every argument unchanged to DTSDevice&lt;T&gt;.
        /// When the last two arguments are omitted, the file is opened for exclusive read/write
        /// with overlapped I/O and the finish-check state is Close. A caller that needs shared
        /// access or the Open state, as several UsbOper.GetUsbData rows list, has to pass those
        /// values explicitly.
        /// </summary>
        public HeadSetDevice(GtoolBase.DevUSBEvent.Device_E device, ushort iVID, ushort iPID, ushort iUSB_USAGE_PAGE, ushort iUSB_USAGE,
         bool bASyncReadTmp,
            WindowsUSBAPI.CreateDeviceFileMode_E createDevice = WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED,
            WindowsUSBAPI.DeviceFileFinishCheckFState_E checkFState_E = WindowsUSBAPI.DeviceFileFinishCheckFState_E.Close)
            : base(device, iVID, iPID, iUSB_USAGE_PAGE, iUSB_USAGE, bASyncReadTmp,createDevice, checkFState_E)
        {

        }
        /// <summary>
        /// Like every virtual method below except GetHIDD_ATTRIBUTES, the base body only returns a
        /// new JsonResult, so the caller gets whatever that constructor sets and the device is not
        /// touched.
        /// </summary>
        public virtual JsonResult CheckDeviceAccessible()
        {
            return new JsonResult();
        }
        public virtual JsonResult GetRenderData()
        {
            return new JsonResult();
        }
        public virtual JsonResult GetSupportFeatures()
        {
            return new JsonResult();
        }
        /// <summary>
        /// The channel defaults to "Master". VolumeChanged takes a float level and
        /// VolumeScalarChanged an int, and the base ignores both.
        /// </summary>
        public virtual JsonResult VolumeChanged(float iValue,string channel= "Master")
        {
            return new JsonResult();
        }
        public virtual JsonResult VolumeScalarChanged(int iValue, string channel = "Master")
        {
            return new JsonResult();
        }
        public virtual JsonResult MuteChanged(bool featureState)
        {
            return new JsonResult();
        }
        public virtual JsonResult VirtualBassChanged(bool featureState)
        {
            return new JsonResult();
        }
        public virtual JsonResult VirtualBassModeChanged(string virtualBassMode)
        {
            return new JsonResult();
        }
        public virtual JsonResult VirtualBassLevelChanged(uint virtualBassLevel)
        {
            return new JsonResult();
        }
        public virtual JsonResult VirtualBassCutOffFrequencyChanged(uint virtualBassCutOffFrequency)
        {
            return new JsonResult();
        }
        public virtual JsonResult VoiceClarityChanged(bool featureState)
        {
            return new JsonResult();
        }
        public virtual JsonResult VoiceClarityLevelChanged(uint voiceClarityLevel)
        {
            return new JsonResult();
        }
        public virtual JsonResult VoiceClarityNoiseSuppressionLevelChanged(uint noiseSuppressionLevel)
        {
            return new JsonResult();
        }
        public virtual JsonResult VirtualSurroundChanged(bool featureState)
        {
            return new JsonResult();
        }
        public virtual JsonResult VirtualSurroundModeChanged(string virtualSurroundMode)
        {
            return new JsonResult();
        }
        public virtual JsonResult VirtualSurroundRoomChanged(string virtualSurroundRoom)
        {
            return new JsonResult();
        }
        public virtual JsonResult RenderSampleRateChanged(string sampleRate)
        {
            return new JsonResult();
        }
        public virtual JsonResult RenderBitDepthChanged(string bitDepth)
        {
            return new JsonResult();
        }
        public virtual JsonResult PlayTestAudio(string channel)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetRenderVolumeLock(bool isVolumeLock)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetSideTone(int level)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetDefaultSoundDevice(string soundName)
        {
            return new JsonResult();
        }
        public virtual JsonResult GamingVolumeScalarChanged(int iValue, string channel = "Master")
        {
            return new JsonResult();
        }
        public virtual JsonResult GetCaptureData()
        {
            return new JsonResult();
        }
        /// <summary>
        /// Unlike the render volume methods, the monitor variants have no default channel, so every
        /// caller must name one.
        /// </summary>
        public virtual JsonResult MonitorVolumeChanged(float iValue, string channel)
        {
            return new JsonResult();
        }
        public virtual JsonResult MonitorVolumeScalarChanged(int iValue, string channel)
        {
            return new JsonResult();
        }
        public virtual JsonResult CaptureMuteChanged(bool featureState)
        {
            return new JsonResult();
        }
        public virtual JsonResult MagicVoiceChanged(bool featureState)
        {
            return new JsonResult();
        }
        public virtual JsonResult MagicVoiceSelectionChanged(string magicVoiceMode)
        {
            return new JsonResult();
        }
        public virtual JsonResult NoiseReductionChanged(bool featureState)
        {
            return new JsonResult();
        }
        public virtual JsonResult NoiseReductionLevelChanged(uint noiseReductionLevel)
        {
            return new JsonResult();
        }
        public virtual JsonResult CaptureBitDepthChanged(string bitDepth)
        {
            return new JsonResult();
        }
        public virtual JsonResult CaptureSampleRateChanged(string sampleRate)
        {
            return new JsonResult();
        }
        public virtual JsonResult SetCaptureVolumeLock(bool isVolumeLock)
        {
            return new JsonResult();
        }
        /// <summary>
        /// Builds a HiddAttributesInfo from the inherited hIDD_ATTRIBUTES, so the IDs are only
        /// meaningful once the base device has filled that field. FileName, IsDectected and
        /// VersionNumber are left at their defaults of null, false and null.
        /// </summary>
        public virtual JsonResult GetHIDD_ATTRIBUTES()
        {
            Entity.HiddAttributesInfo info = new Entity.HiddAttributesInfo();
            info.VendorID = this.hIDD_ATTRIBUTES.VendorID;
            info.ProductID = this.hIDD_ATTRIBUTES.ProductID;
            // The info object travels in the result's Tag, so callers cast Tag back to
            // HiddAttributesInfo to read the IDs.
            return new JsonResult() { Tag = info };
        }

    }
}
