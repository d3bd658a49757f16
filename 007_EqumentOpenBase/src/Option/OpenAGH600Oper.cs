/*
 * Exposes the headset's playback, microphone and lighting settings through one shared instance.
 * Most audio setters follow one pattern: they call ParameterNvrToDeviceTemp, then return
 * GetRenderData or GetCaptureData. Those wrap DeviceData.RenderInfo or CaptureInfo in a
 * JsonResult. VolumeChanged is the only setter here that writes into DeviceData first. Light
 * setters answer with GetLightData, and the IEqument members at the end forward straight to the
 * base class.
 */
using System.Collections.Generic;


using ILoggerLib.CSTool;

using Zenas.ClassLib.Event;
using ILoggerLib;


using Zenas.ClassLib;
using static USBHIDControl.WindowsUSBAPI;

using GtoolBase.GTool.Dev;
using System.Resources;
using GToolBase.Option.Common.Profile;
using GtoolBase;
using System.Runtime.CompilerServices;
using Gtool.Entity.Headset.GH300;
using GToolBase.Entity;
using GToolBase.Entity.Common.Profile;
using GTool.Core;

namespace EqumentOpenBase.Option
{
    public class OpenAGH600Oper : CDeviceOpenAGH600,IEqument,IHedSet,IDTS,IDisPlay
    {

        /// <summary>
        /// Backing store for the shared instance; it stays null until Equipment is first read.
        /// </summary>
        private static OpenAGH600Oper _Equipment { get; set; }

        /// <summary>
        /// Creates the instance on first read and returns that same one afterward. Every caller
        /// therefore shares one DeviceData and one instance lock.
        /// </summary>
        public static OpenAGH600Oper Equipment
        {
            get
            {
                if (_Equipment == null)
                {
                    _Equipment = new OpenAGH600Oper();
                }

                return _Equipment;


            }

        }



       
        /// <summary>
        /// Only a channel of exactly "Left" or "Right" sets a single side. The match is
        /// case-sensitive, so any other text, including the default "Master" or "left", takes the
        /// default branch.
        /// </summary>
        public override JsonResult VolumeChanged(float iValue, string channel = "Master")
        {
            switch (channel)
            {
                case "Left":
                    DeviceData.RenderInfo.LeftVolume = (iValue);
                    break;
                case "Right":
                    DeviceData.RenderInfo.RightVolume = (iValue);
                    break;
                default:
                    // Shifts both sides by the gap between the request and the louder side, which
                    // keeps the balance. With Left 40, Right 60 and iValue 80, realValue is 20,
                    // giving Left 60 and Right 80. No range limit applies: Left 40, Right 60 and
                    // iValue 10 give realValue -50, so Left -10 and Right 10.
                    float realValue = iValue - System.Math.Max(DeviceData.RenderInfo.LeftVolume, DeviceData.RenderInfo.RightVolume);
                    DeviceData.RenderInfo.LeftVolume += realValue;
                    DeviceData.RenderInfo.RightVolume += realValue;
                    break;
            }
            this.ParameterNvrToDeviceTemp();
            // GetRenderData wraps the same RenderInfo that was just changed, so the caller sees
            // the new Left and Right values.
            return GetRenderData();
        }
        
        /// <summary>
        /// Unlike VolumeChanged, this does not write value into DeviceData, so the result shows
        /// RenderInfo as it already stands. SetLeftVolume and SetRightVolume behave the same way.
        /// </summary>
        public JsonResult SetMasterVolume(float value)
        {
           
            this.ParameterNvrToDeviceTemp();
            return GetRenderData();
        }

        public JsonResult SetLeftVolume(float value)
        {
         
            this.ParameterNvrToDeviceTemp();
            return GetRenderData();
        }

        public JsonResult SetRightVolume(float value)
        {
         
            this.ParameterNvrToDeviceTemp();
            return GetRenderData();
        }





        /// <summary>
        /// Neither iValue nor channel reaches DeviceData here. Only ParameterNvrToDeviceTemp runs
        /// before the render data is returned, as in the scalar setters that follow.
        /// </summary>
        public override JsonResult VolumeScalarChanged(int iValue, string channel)
        {
            
            this.ParameterNvrToDeviceTemp();
            return GetRenderData();
        }



        public JsonResult SetMasterVolumeScalar(int value)
        {
            
        
            this.ParameterNvrToDeviceTemp();
            return GetRenderData();
        }

        public JsonResult SetLeftVolumeScalar(int value)
        {
           
            this.ParameterNvrToDeviceTemp();
            return GetRenderData();
        }

        public JsonResult SetRightVolumeScalar(int value)
        {
           
          
            this.ParameterNvrToDeviceTemp();
            return GetRenderData();
        }



        /// <summary>
        /// Answers with GetCaptureData rather than GetRenderData, so callers receive CaptureInfo.
        /// </summary>
        public override JsonResult MonitorVolumeChanged(float iValue, string channel)
        {


            


            


            this.ParameterNvrToDeviceTemp();
            return GetCaptureData();
        }

        public override JsonResult MonitorVolumeScalarChanged(int iValue, string channel)
        {
            
          
            this.ParameterNvrToDeviceTemp();
            return GetCaptureData();
        }

        /// <summary>
        /// The playback setters in this class end here, so they all answer with RenderInfo in Tag.
        /// </summary>
        public override JsonResult GetRenderData()
        {

            return new JsonResult() { Tag = DeviceData.RenderInfo };


        }

        /// <summary>
        /// Runs ParameterNvrToDeviceTemp, then returns a JsonResult with no Tag set.
        /// </summary>
        public override JsonResult GetSupportFeatures()
        {
            
            ParameterNvrToDeviceTemp();
            return new JsonResult() ;
        }


        public override JsonResult MuteChanged(bool featureState)
        {
          
           
            ParameterNvrToDeviceTemp();
            return GetRenderData();
        }

        #region VirtualBass

        public override JsonResult VirtualBassChanged(bool featureState)
        {
           
         
            ParameterNvrToDeviceTemp();
            return GetRenderData();
        }


        public override JsonResult VirtualBassModeChanged(string virtualBassMode)
        {

            
            ParameterNvrToDeviceTemp();
            return GetRenderData();
        }

        public override JsonResult VirtualBassLevelChanged(uint virtualBassLevel)
        {
            
            ParameterNvrToDeviceTemp();
            return GetRenderData();
        }
        public override JsonResult VirtualBassCutOffFrequencyChanged(uint virtualBassCutOffFrequency)
        {

            ParameterNvrToDeviceTemp();
            return GetRenderData();
        }

        #endregion
        #region VoiceClarity
        public override JsonResult VoiceClarityChanged(bool featureState)
        {
           
            

           
            ParameterNvrToDeviceTemp();
            return GetRenderData();
        }


        public override JsonResult VoiceClarityLevelChanged(uint voiceClarityLevel)
        {
            
           
            ParameterNvrToDeviceTemp();

            return GetRenderData();
        }

        public override JsonResult VoiceClarityNoiseSuppressionLevelChanged(uint noiseSuppressionLevel)
        {
          

           
            ParameterNvrToDeviceTemp();
            return GetRenderData();
        }

        #endregion

        #region VirtualSurround
        public override JsonResult VirtualSurroundChanged(bool featureState)
        {
            ParameterNvrToDeviceTemp();
            return GetRenderData();
        }
        public override JsonResult VirtualSurroundModeChanged(string virtualSurroundMode)
        {
            ParameterNvrToDeviceTemp();
            return GetRenderData();
        }
        public override JsonResult VirtualSurroundRoomChanged(string virtualSurroundRoom)
        {
            ParameterNvrToDeviceTemp();
            return GetRenderData();
        }
        #endregion

        #region FormatConfig


        /// <summary>
        /// Sample rate and bit depth arrive as text and are not parsed here.
        /// </summary>
        public override JsonResult RenderSampleRateChanged(string sampleRate)
        {

            ParameterNvrToDeviceTemp();
            return GetRenderData();
        }

        public override JsonResult RenderBitDepthChanged(string bitDepth)
        {

            ParameterNvrToDeviceTemp();
            return GetRenderData();
        }

        #endregion

        #region PlayTestAudio

        /// <summary>
        /// Answers with a new JsonResult rather than render data.
        /// </summary>
        public override JsonResult PlayTestAudio(string channel)
        {
            

           
            ParameterNvrToDeviceTemp();

            return new JsonResult();
        }
        #endregion

        /// <summary>
        /// Runs ParameterNvrToDeviceTemp first, then lets the base class produce the result for the
        /// lock change.
        /// </summary>
        public override JsonResult SetRenderVolumeLock(bool isVolumeLock)
        {




      
            ParameterNvrToDeviceTemp();
            return base.SetRenderVolumeLock(isVolumeLock);
        }

        /// <summary>
        /// Same order as the render lock, applied to the capture side.
        /// </summary>
        public override JsonResult SetCaptureVolumeLock(bool isVolumeLock)
        {

           
            ParameterNvrToDeviceTemp();
            return base.SetCaptureVolumeLock(isVolumeLock);
        }
        #region Input


        /// <summary>
        /// The input-side setters below end here and answer with CaptureInfo in Tag.
        /// </summary>
        public override JsonResult GetCaptureData()
        {

            return new JsonResult() { Tag = DeviceData.CaptureInfo };
        }

        /// <summary>
        /// This overload is separate from the float override above. A call with an int argument
        /// binds here, while a float argument binds to the override.
        /// </summary>
        public JsonResult MonitorVolumeChanged(int iValue, string channel)
        {

            
            ParameterNvrToDeviceTemp();
            return GetCaptureData();
        }

        /// <summary>
        /// Answers with capture data, unlike MuteChanged above, which answers with render data.
        /// </summary>
        public override JsonResult CaptureMuteChanged(bool isMute)
        {
           

           
            ParameterNvrToDeviceTemp();
            return GetCaptureData();
        }

        public override JsonResult CaptureBitDepthChanged(string bitDepth)
        {

           
            ParameterNvrToDeviceTemp();
            return GetCaptureData();
        }
        public override JsonResult CaptureSampleRateChanged(string sampleRate)
        {

            
            ParameterNvrToDeviceTemp();
            return GetCaptureData();
        }

        public override JsonResult MagicVoiceChanged(bool featureState)
        {
              

           
            ParameterNvrToDeviceTemp();
            return GetCaptureData();
        }

        public override JsonResult MagicVoiceSelectionChanged(string magicVoiceMode)
        {


            ParameterNvrToDeviceTemp();
            return GetCaptureData();
        }

        public override JsonResult NoiseReductionChanged(bool featureState)
        {


            ParameterNvrToDeviceTemp();
            return GetCaptureData();
        }

        public override JsonResult NoiseReductionLevelChanged(uint noiseReductionLevel)
        {
           

            
            ParameterNvrToDeviceTemp();
            return GetCaptureData();
        }
        #endregion
        #region Led

        /// <summary>
        /// 獲取設備RGB數據
        /// </summary>
        /// <returns></returns>
        public override JsonResult GetLightData()
        {
            // Returns a newly built LightBaseInfo each time, not values held in DeviceData, so
            // every light setter below answers with that default object. Unlike the audio setters,
            // none of the light setters calls ParameterNvrToDeviceTemp.
            return new JsonResult() { Tag = new LightBaseInfo() };
        }
        public override JsonResult EffectChanged(int val)
        {
         
           
            return GetLightData();
        }

        public override JsonResult TrackBarColorChanged(List<ColorInfo> colors)
        {
            





            return GetLightData();
        }


        public override JsonResult LightSpeedChanged(int iValue)
        {
           



            return GetLightData();
        }

        public override JsonResult BrightnessChanged(int iValue)
        {


           

            return GetLightData();
        }

        /// <summary>
        /// Parse turns the text into a LedEffect value, but the answer is still the default light
        /// data from GetLightData.
        /// </summary>
        public override JsonResult LedChanged(string ledEffect)
        {
            var effec = ledEffect.Parse<LedEffect>();
            
            return GetLightData();
        }


#endregion

#region 設備自動生成
        /// <summary>
        /// These IEqument members are reachable only through an IEqument reference. Each calls the
        /// inherited member through base., so an override added later in this class would not be
        /// reached through the interface.
        /// </summary>
        GtoolBase.DevUSBEvent.Device_E IEqument.GetDevice()
        {
            return base.GetDevice();
        }

        object IEqument.ProfileData()
        {
            return base.ProfileData();
        }

        void IEqument.USBIni()
        {
            base.USBIni();
        }

        /// <summary>
        /// This parameterless ParameterToDevice is a different method from the override in
        /// CDeviceOpenAGH600, since that one requires deviceData.
        /// </summary>
        void IEqument.ParameterToDevice()
        {
            base.ParameterToDevice();
        }

        void IEqument.SethIDD_ATTRIBUTES_VersionNumber()
        {
            base.SethIDD_ATTRIBUTES_VersionNumber();
        }

        string IEqument.ProtileName()
        {
            return base.ProtileName();
        }

        int IEqument.GetCurDevInFile()
        {
            return base.GetCurDevInFile();
        }

        void IEqument.SoftProfileSave()
        {
             base.SoftProfileSave();
        }

        SoftProfileAssInfo IEqument.SoftProfileCancel()
        {
            return base.SoftProfileCancel();
        }

        JsonResult IEqument.GetProfileList()
        {
            return base.GetProfileList();
        }

        void IEqument.DiscoverFile(string file_name, string discover_name)
        {
            base.DiscoverFile(file_name, discover_name);
        }

        void IEqument.ProfileSave(bool reName)
        {
            base.ProfileSave(reName);
        }


        #endregion
    }
}
