/*
 * Stand-in for the vendor HID helper LED_Control.USB_LED_Control that AGH600Controller
 * (014_VelneRex) uses to open the headset and send it mode, side-tone and light settings.
 * Only the members the controller calls. No HID I/O: it acts as one attached headset with the
 * controller's VID/PID (0x195D / 0xA005), keeps what is sent to it, and receives no input
 * reports (ReadReport stays null, so AGH600Controller.UpdateInfo answers null).
 */
using System;
using System.Drawing;

namespace LED_Control
{
    public class USB_LED_Control
    {
        private const ushort AttachedVid = 0x195D;
        private const ushort AttachedPid = 0xA005;

        private bool opened;
        private int mode;
        private bool appConnected;
        private int sideTone;
        private int lightMode;

        /// <summary>
        /// Raised when the opened headset is plugged in again; nothing plugs in here.
        /// </summary>
        public event Action Inserted;

        /// <summary>
        /// Set when a new input report has arrived in ReadReport.
        /// </summary>
        public bool IsRead { get; set; }

        public byte[] ReadReport { get; private set; }

        /// <summary>
        /// Device brightness 0~100.
        /// </summary>
        public int Bright { get; set; }

        /// <summary>
        /// Device speed 0~100, higher is faster.
        /// </summary>
        public int Speed { get; set; }

        /// <summary>
        /// The colour mode last sent with ControlMode.
        /// </summary>
        public int ColorMode { get; private set; }

        public Color ColorStatic { get; set; }
        public Color ColorBreathing1 { get; set; }
        public Color ColorBreathing2 { get; set; }
        public Color ColorRadar1 { get; set; }
        public Color ColorRadar2 { get; set; }
        public Color ColorFlash1 { get; set; }
        public Color ColorFlash2 { get; set; }
        public Color ColorSpiralRainBow1 { get; set; }
        public Color ColorSpiralRainBow2 { get; set; }

        public bool OpenDevice(ushort vid, ushort pid)
        {
            opened = vid == AttachedVid && pid == AttachedPid;
            return opened;
        }

        public void ModeSet(int mode)
        {
            if (opened) this.mode = mode;
        }

        public void AppConnectSend(bool connect)
        {
            if (opened) appConnected = connect;
        }

        public void SideToneSet(int level)
        {
            if (opened) sideTone = level;
        }

        /// <summary>
        /// Light mode (Headset_EFFECT value), colour mode, brightness and speed (0~100) and the
        /// mode's two colours; Color.Empty leaves that colour as it was.
        /// </summary>
        public void ControlMode(int lightMode, int colorMode, int bright, int speed, Color color1, Color color2)
        {
            if (!opened) return;
            this.lightMode = lightMode;
            ColorMode = colorMode;
            Bright = bright;
            Speed = speed;
            if (color1.IsEmpty && color2.IsEmpty) return;
            switch (lightMode)
            {
                case 1:
                case 5:
                    ColorStatic = color1;
                    break;
                case 2:
                    ColorBreathing1 = color1;
                    ColorBreathing2 = color2;
                    break;
                case 3:
                    ColorFlash1 = color1;
                    ColorFlash2 = color2;
                    break;
                case 4:
                    ColorRadar1 = color1;
                    ColorRadar2 = color2;
                    break;
                case 6:
                    ColorSpiralRainBow1 = color1;
                    ColorSpiralRainBow2 = color2;
                    break;
            }
        }

        /// <summary>
        /// One frame of synchronised lighting: effect, RGB mode, brightness and speed levels, colour.
        /// </summary>
        public void HeadphoneMosArt(int effect, int rgbMode, int brightness, int speed, Color color, int tick)
        {
            if (!opened) return;
            lightMode = effect;
            ColorMode = rgbMode;
            ColorStatic = color;
        }
    }
}
