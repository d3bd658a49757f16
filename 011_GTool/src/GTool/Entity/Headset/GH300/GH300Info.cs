/*
 * Describes a GH300 headset's settings as plain mutable objects. DeviceGH300_T creates one
 * lighting block and two audio blocks, named render and capture, each filled with defaults. Both
 * audio blocks inherit volume, mute, sample-rate and bit-depth fields from GH300AudioInfoBase, and
 * ValidateValues clamps volumes in place. Choice lists are ValueRange objects built by
 * ValueRangeHelper, either as option names or as a numeric min/max. The effect properties are
 * declared twice, internal in the base and public in a subclass, and the two declarations hold
 * separate values.
 */
using Gtool.Entity.Headset.GH300;
using GToolBase.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenas.ClassLib;

namespace Gtool.Entity.Headset.GH300
{
    /// <summary>
    /// G系列耳机设备
    /// </summary>
    public class DeviceGH300_T
    {
        public GH300LightInfo LightInfo { get; set; } = new GH300LightInfo();

        public GH300RenderInfo RenderInfo { get; set; } = new GH300RenderInfo();

        public GH300CaptureInfo CaptureInfo { get; set; } = new GH300CaptureInfo();
    }

    public class GH300AudioInfoBase
    {
        public float LeftVolume { get; set; }

        public float RightVolume { get; set; }

        public int LeftVolumeScalar { get; set; }

        public int RightVolumeScalar { get; set; }

        /// <summary>
        /// Clamps each scalar separately and in place, so -5 becomes 0, 130 becomes 100 and 50
        /// stays. The float volumes are not touched here, and GH300CaptureInfo does not override
        /// this, so a capture block's float volumes are never clamped.
        /// </summary>
        public virtual void ValidateValues()
        {
            if(LeftVolumeScalar < 0)
            {
                LeftVolumeScalar = 0;
            }
            if(RightVolumeScalar < 0)
            {
                RightVolumeScalar = 0;
            }
            if(LeftVolumeScalar > 100)
            {
                LeftVolumeScalar = 100;
            }
            if(RightVolumeScalar > 100)
            {
                RightVolumeScalar = 100;
            }
        }

        public bool Mute { get; set; }

        /// <summary>
        /// Min 0 to Max 100 matches the clamp in ValidateValues, but that clamp uses literal
        /// numbers, so changing this range does not change the clamp.
        /// </summary>
        public ValueRange VolumeRange { get; set; } = new ValueRange { Min = 0, Max = 100 };

        public bool VolumeLock { get; set; } = true;

        public string SampleRate { get; set; } = "SampleRate_441KHz";

        public string BitDepth { get; set; } = "BitDepth_16bits";

        #region 音效属性名
        // GH300Helper 以 nameof(GH300AudioInfoBase.X) 按属性名对应设备属性；取值在 GH300RenderInfo
        // （虚拟低音、语音增强）和 GH300CaptureInfo（魔声、降噪）中的同名成员上。这里声明为 internal，
        // 反射（GetProperties）和 JSON 只看到子类的成员。

        internal bool VirtualBass { get; set; }

        internal string VirtualBassMode { get; set; }

        internal ValueRange VirtualBassModeRange { get; set; }

        internal uint VirtualBassLevel { get; set; }

        internal ValueRange VirtualBassLevelRange { get; set; }

        internal uint VirtualBassCutOffFrequency { get; set; }

        internal ValueRange VirtualBassCutOffFrequencyRange { get; set; }

        internal bool VoiceClarity { get; set; }

        internal uint VoiceClarityLevel { get; set; }

        internal ValueRange VoiceClarityLevelRange { get; set; }

        internal uint VoiceClarityNoiseSuppressionLevel { get; set; }

        internal ValueRange VoiceClarityNoiseSuppressionLevelRange { get; set; }

        internal bool MagicVoice { get; set; }

        internal string MagicVoiceSelection { get; set; }

        internal bool NoiseReduction { get; set; }

        internal uint NoiseReductionLevel { get; set; }

        #endregion
    }

    /// <summary>
    /// Used in two shapes: an option list in Range with Min and Max left at 0, or a numeric Min/Max
    /// with Range left null, depending on how it was built.
    /// </summary>
    public class ValueRange
    {
        public int Max { get; set; }

        public int Min { get; set; }

        public List<string> Range { get; set; }
    }

    public class GH300RenderInfo : GH300AudioInfoBase
    {
        /// <summary>
        /// The getter builds a new ValueRange and list on every read, so edits made to the returned
        /// object are lost on the next read; the capture class's getters behave the same.
        /// </summary>
        public ValueRange SampleRateRange { get { return ValueRangeHelper.GenerateValueRange(new List<string> { "SampleRate_441KHz", "SampleRate_480KHz", "SampleRate_882KHz", "SampleRate_960KHz" }); } }

        /// <summary>
        /// Unlike the property above, this and the other public ...Range fields below have no
        /// initializer, so they stay null until assigned.
        /// </summary>
        public ValueRange BitDepthRange;

        /// <summary>
        /// This has the same name as the base's internal VirtualBass, so it hides it. A
        /// GH300RenderInfo reference reads this value, while code in this assembly holding a
        /// GH300AudioInfoBase reference reads the base's own, separate storage.
        /// </summary>
        public bool VirtualBass { get; set; }

        public ValueRange VirtualBassModeRange;

        public uint VirtualBassLevel { get; set; } = 5;

        public ValueRange VirtualBassLevelRange { get; set; }

        public string VirtualBassMode { get; set; } = "Mode_1";

        public uint VirtualBassCutOffFrequency { get; set; } = 200;

        public ValueRange VirtualBassCutOffFrequencyRange { get; set; }

        public bool VoiceClarity { get; set; }

        public uint VoiceClarityLevel { get; set; } = 3;

        public ValueRange VoiceClarityLevelRange { get; set; }

        public uint VoiceClarityNoiseSuppressionLevel { get; set; }

        public ValueRange VoiceClarityNoiseSuppressionLevelRange { get; set; }

        public bool VirtualSurround { get; set; }

        public string VirtualSurroundMode { get; set; } = "Music";

        public ValueRange VirtualSurroundModeRange;

        public string VirtualSurroundRoom { get; set; } = "Room_Small";

        public ValueRange VirtualSurroundRoomRange;

        /// <summary>
        /// Both channels start at a float volume of -20 and a scalar of 23, which lie inside the
        /// limits ValidateValues enforces.
        /// </summary>
        public GH300RenderInfo()
        {
            this.LeftVolume = this.RightVolume = -20;
            this.LeftVolumeScalar = this.RightVolumeScalar = 23;
        }

        /// <summary>
        /// Runs the base scalar clamp first, then clamps each float volume to -45..0, so a
        /// LeftVolume of -60 becomes -45, 3 becomes 0 and -20 stays. The float and scalar volumes
        /// are clamped independently, and nothing here keeps them consistent with each other.
        /// </summary>
        public override void ValidateValues()
        {
            base.ValidateValues();
            if (LeftVolume < -45)
            {
                LeftVolume = -45;
            }
            if(LeftVolume > 0)
            {
                LeftVolume = 0;
            }
            if (RightVolume < -45)
            {
                RightVolume = -45;
            }
            if(RightVolume > 0)
            {
                RightVolume = 0;
            }
        }
    }

    public class GH300CaptureInfo : GH300AudioInfoBase
    {
        public ValueRange SampleRateRange { get { return ValueRangeHelper.GenerateValueRange(new List<string> { "SampleRate_441KHz", "SampleRate_480KHz" }); } }

        public ValueRange BitDepthRange { get { return ValueRangeHelper.GenerateValueRange(new List<string> { "BitDepth_16bits" }); } }

        public bool MagicVoice { get; set; }

        public string MagicVoiceSelection { get; set; } = "Monster";

        public ValueRange MagicVoiceSelectionRange;

        public bool NoiseReduction { get; set; }

        public uint NoiseReductionLevel { get; set; } = 14;

        public ValueRange NoiseReductionLevelRange { get; set; } = ValueRangeHelper.GenerateValueRange(8, 20);

    }

    /// <summary>
    /// Mode has no initializer, so it starts at 0, which is LIGHT_EFFECT_FullLight. Color holds
    /// three bytes and defaults to {0xFF, 0x00, 0x00}.
    /// </summary>
    public class GH300LightInfo
    {
        public GH300_EFFECT Mode;

        public bool RGB;

        public int Speed = 1;

        public int Brightness = 2;

        public byte[] Color = new byte[3] { 0xFF, 0x0, 0x0 };
    }

    /// <summary>
    /// The enum overload uses Enum.GetNames, which returns every declared name, including aliases
    /// that share a value; for GH300_EFFECT that gives eight names, not four.
    /// </summary>
    public static class ValueRangeHelper
    {
        public static ValueRange GenerateValueRange<T>() where T : Enum
        {
            return new ValueRange
            {
                Range = Enum.GetNames(typeof(T)).ToList()
            };
        }

        /// <summary>
        /// Stores the caller's list itself rather than a copy, so later edits to that list show
        /// through this ValueRange.
        /// </summary>
        public static ValueRange GenerateValueRange(List<string> range)
        {
            return new ValueRange
            {
                Range = range
            };
        }

        public static ValueRange GenerateValueRange(int min, int max)
        {
            return new ValueRange { Min = min, Max = max };
        }

    }

}
