/*
 * Plays a test sound on one speaker channel, and starts or stops listening through the jack
 * device, all through the native SDK. PlayTestAudio maps a VolumeChannel to a relative wav path
 * and to the SDK channel mask. It resolves the path against the application base directory and
 * passes both, with the render device info, to DllWrapper.PlayTestSound. The listen calls use the
 * capture device info instead. Every native status code goes through SDKExtend.ResultHandle, and
 * SDKExtend.JackDevRender and JackDevCapture must already hold device info before any of these are
 * called.
 */
using System;
using System.IO;
using ObmeFen.PropertiesData;

namespace ObmeFen
{
    public static class AudioHandler
    {
        /// <summary>
        /// These paths are relative to the application base directory, where PlayTestAudio joins
        /// them, so the audio folder must sit beside the executable.
        /// </summary>
        private const string Center = @"audio\Center.wav";
        private const string LBackSurround = @"audio\L-BackSurround.wav";
        private const string LFront = @"audio\L-Front.wav";
        private const string LSurround = @"audio\L-Surround.wav";
        private const string RBackSurround = @"audio\R-BackSurround.wav";
        private const string RFront = @"audio\R-Front.wav";
        private const string RSurround = @"audio\R-Surround.wav";
        private const string Subwoofer = @"audio\Subwoofer.wav";

        /// <summary>
        /// Gets the audio file path.
        /// </summary>
        private static string GetAudioFilePath(VolumeChannel channel)
        {
            // Side channels use the Surround files and back channels use the BackSurround files;
            // any VolumeChannel value not listed here throws.
            switch (channel)
            {
                case VolumeChannel.FrontLeft:
                    return LFront;
                case VolumeChannel.FrontRight:
                    return RFront;
                case VolumeChannel.BackLeft:
                    return LBackSurround;
                case VolumeChannel.BackRight:
                    return RBackSurround;
                case VolumeChannel.Center:
                    return Center;
                case VolumeChannel.Subwoofer:
                    return Subwoofer;
                case VolumeChannel.SideLeft:
                    return LSurround;
                case VolumeChannel.SideRight:
                    return RSurround;
                default:
                    throw new Exception("error VolumeChannel");
            }
        }

        /// <summary>
        /// 获取描述文件中对应的Value
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        private static uint GetChannelIndex(VolumeChannel channel)
        {
            // Each value is a single-bit mask matching the channel positions listed on
            // DllWrapper.PlayTestSound; for example, SideLeft gives 0x200, which is bit 9. It must
            // stay in step with GetAudioFilePath so the file played and the speaker addressed
            // agree.
            switch (channel)
            {
                case VolumeChannel.FrontLeft:
                    return 0x01;
                case VolumeChannel.FrontRight:
                    return 0x02;
                case VolumeChannel.BackLeft:
                    return 0x10;
                case VolumeChannel.BackRight:
                    return 0x20;
                case VolumeChannel.Center:
                    return 0x04;
                case VolumeChannel.Subwoofer:
                    return 0x08;
                case VolumeChannel.SideLeft:
                    return 0x200;
                case VolumeChannel.SideRight:
                    return 0x400;
                default:
                    throw new Exception("error VolumeChannel");
            }
        }


        public static void PlayTestAudio(VolumeChannel channel)
        {
            // Example: with a base directory of C:\App and FrontLeft, the path becomes
            // C:\App\audio\L-Front.wav.
            var filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GetAudioFilePath(channel));
            // A missing file throws FileNotFoundException before any native call is made.
            if (File.Exists(filePath))
            {
                SDKExtend.ResultHandle(DllWrapper.PlayTestSound(filePath, GetChannelIndex(channel),
                    SDKExtend.JackDevRender.m_devInfo));
            }
            else
                throw new FileNotFoundException("not found audio file");
        }

        public static void ListenToTheDevice()
        {
            // Listening and stopping both target the capture device, not the render device that
            // test sounds use.
            SDKExtend.ResultHandle(DllWrapper.RunListen2Device(SDKExtend.JackDevCapture.m_devInfo));
        }

        public static void StopListenToTheDevice()
        {
            SDKExtend.ResultHandle(DllWrapper.StopListen2Device(SDKExtend.JackDevCapture.m_devInfo));
        }
    }
}
