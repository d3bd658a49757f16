/*
 * Mirrors the Core Audio volume-notification structure: event context, mute flag, master level and
 * channel data.
 */
namespace CoreAudioApi.Interfaces
{
    using System;
    using System.Runtime.InteropServices;

    internal struct AUDIO_VOLUME_NOTIFICATION_DATA
    {
        public Guid guidEventContext;
        public bool bMuted;
        public float fMasterVolume;
        public uint nChannels;
        public float ChannelVolume;
    }
}
