/*
 * Wraps a COM simple-volume interface so callers read and write the master level and the mute
 * state as plain properties. Each interface call returns an HRESULT, and
 * Marshal.ThrowExceptionForHR turns a failing one into a thrown exception, so callers never see
 * raw error codes.
 */
namespace CoreAudioApi
{
    using CoreAudioApi.Interfaces;
    using System;
    using System.Runtime.InteropServices;

    public class SimpleAudioVolume
    {
        private ISimpleAudioVolume _SimpleAudioVolume;

        internal SimpleAudioVolume(ISimpleAudioVolume realSimpleVolume)
        {
            this._SimpleAudioVolume = realSimpleVolume;
        }

        public float MasterVolume
        {
            get
            {
                float num;
                Marshal.ThrowExceptionForHR(this._SimpleAudioVolume.GetMasterVolume(out num));
                return num;
            }
            set
            {
                // Guid.Empty goes in as the event-context argument, passed by ref because the
                // interface signature takes it that way.
                Guid empty = Guid.Empty;
                Marshal.ThrowExceptionForHR(this._SimpleAudioVolume.SetMasterVolume(value, ref empty));
            }
        }

        public bool Mute
        {
            get
            {
                bool flag;
                Marshal.ThrowExceptionForHR(this._SimpleAudioVolume.GetMute(out flag));
                return flag;
            }
            set
            {
                Guid empty = Guid.Empty;
                Marshal.ThrowExceptionForHR(this._SimpleAudioVolume.SetMute(value, ref empty));
            }
        }
    }
}
