/*
 * Defines named integer values for monitor settings: picture format, input source, Smart Image
 * preset, power, color temperature, gamma, menu language and PIP/PBP layout. The enums are nested
 * in one class with no other members, so callers write CSmartControlBRISALIOExtCmd.Source_E and
 * similar. Several enums give one number two names or leave gaps, which matters when turning a raw
 * number back into a name.
 */
namespace CSDDCHelperLib.VCPCodeCmd
{
    public class CSmartControlBRISALIOExtCmd
    {
        /// <summary>
        /// The values are sparse (1, 2, 5, 33, 34), so numbers such as 3 or 4 cast to unnamed
        /// values.
        /// </summary>
        public enum PictureFormat_E
        {
            PictureFormat__1_1 = 1,
            PictureFormat__Wide = 2,
            PictureFormat__4_3 = 5,
            PictureFormat__Movie1 = 33,
            PictureFormat__Movie2 = 34
        }
        /// <summary>
        /// Normal_Nothing and PIPPBP__SOURCE_MULTIVIEW both equal 0, so ToString on 0 may give
        /// either name. Normal codes run 1–19 and PIP/PBP codes 33–50.
        /// </summary>
        public enum Source_E
        {
            Normal_Nothing = 0,
            Normal__VGA1 = 1,
            Normal__DSub = 2,
            Normal__DisplayPort1 = 15,
            Normal__DisplayPort2 = 16,
            Normal__DigitalHDMI1 = 17,
            Normal__DigitalHDMI2 = 18,
            Normal__DigitalHDMI3 = 19,
            PIPPBP__SOURCE_MULTIVIEW = 0,
            PIPPBP__DigitalHDMI1 = 33,
            PIPPBP__DigitalHDMI2 = 34,
            PIPPBP__DigitalHDMI3 = 35,
            PIPPBP__DigitalDVI1  = 36,
            PIPPBP__DisplayPort1 = 47,
            PIPPBP__DisplayPort2 = 48,
            PIPPBP__VGA1 = 49,
            PIPPBP__VGA2 = 50
        }
        /// <summary>
        /// MaskControl__SHOW is 65535 (0xFFFF, every bit of a 16-bit value set) and __HIDE is 0.
        /// The first member, 0x88 (136), equals neither.
        /// </summary>
        public enum MaskControl_E
        {
            MaskControl = 0x88,
            MaskControl__SHOW = 65535,
            MaskControl__HIDE = 0
        }
        /// <summary>
        /// On is 2 rather than 1, so a raw 1 casts to an unnamed value.
        /// </summary>
        public enum ResolutionNotifier_E
        {
            ResolutionNotifier__Off = 0,
            ResolutionNotifier__On = 2
        }

        /// <summary>
        /// The three Smart Image sets name some numbers differently: 1 is Office, FPS or Internet,
        /// and 5 is Game in E1 and E3 but Game1 in E2. Only 0, 11 and 14 appear in all three, with
        /// 0 named Off in E1 and E2 but Standard in E3.
        /// </summary>
        public enum SmartImage_E1//24G
        {
            SmartImage__Off = 0,
            SmartImage__Office = 1,
            SmartImage__Photo = 2,
            SmartImage__Movie = 3,
            SmartImage__Game = 5,
            SmartImage__Economy = 8,
            SmartImage__LowBlueMode = 11,
            SmartImage__EasyRead = 14,
            SmartImage__SmartUniformity = 31,
        }
        public enum SmartImage_E2 //27G
        {
            SmartImage__Off = 0,
            SmartImage__FPS = 1,
            SmartImage__Game2 = 4,
            SmartImage__Game1 = 5,
            SmartImage__Racing = 6,
            SmartImage__RTS = 7,
            SmartImage__LowBlueMode = 11,
            SmartImage__EasyRead = 14,
            SmartImage__SmartUniformity = 31,
        }
        public enum SmartImage_E3 //22E
        {
            SmartImage__Standard = 0,
            SmartImage__Internet = 1,
            SmartImage__Game = 5,
            SmartImage__LowBlueMode = 11,
            SmartImage__EasyRead = 14,
        }



        /// <summary>
        /// The two off states are 4 and 5; 2 and 3 have no member.
        /// </summary>
        public enum PowerMode_E
        {
            PowerMode__On = 1,
            PowerMode__OffWithRecovery = 4,
            PowerMode__Off = 5
        }
        /// <summary>
        /// Five consecutive levels 0–4, so a level can be stepped by ±1 and bounded by STEP0 and
        /// STEP4.
        /// </summary>
        public enum PowerLED_E
        {
            PowerLED__STEP0 = 0,
            PowerLED__STEP1 = 1,
            PowerLED__STEP2 = 2,
            PowerLED__STEP3 = 3,
            PowerLED__STEP4 = 4
        }
        /// <summary>
        /// The values skip 2, 3 and 9, so iterate with Enum.GetValues rather than a counted loop.
        /// </summary>
        public enum Color_E
        {
            Color__sRGB = 1,
            Color__5000K = 4,
            Color__6500K = 5,
            Color__7500K = 6,
            Color__8200K = 7,
            Color__9300K = 8,
            Color__11500K = 10,
            Color__User1 = 11
        }
        /// <summary>
        /// Each 0.2 of gamma adds 20, so gamma g gives (g − 1.8) × 100 + 80; for example, 2.2 gives
        /// 0.4 × 100 + 80 = 120.
        /// </summary>
        public enum Gamma_E
        {
            Gamma__1_8 = 80,
            Gamma__2_0 = 100,
            Gamma__2_2 = 120,
            Gamma__2_4 = 140,
            Gamma__2_6 = 160
        }
        /// <summary>
        /// Values 1–37 are consecutive but INDONESIAN jumps to 239, so a range check on 1–37 misses
        /// it.
        /// </summary>
        public enum Language_E
        {
            Language__TCHINESE = 1,
            Language__ENGLISH = 2,
            Language__FRENCH = 3,
            Language__GERMAN = 4,
            Language__ITALIAN = 5,
            Language__JAPANESE = 6,
            Language__KOREAN = 7,
            Language__PORTUGUESE = 8,
            Language__RUSSIAN = 9,
            Language__SPANISH = 10,
            Language__SWEDISH = 11,
            Language__TURKISH = 12,
            Language__SCHINESE = 13,
            Language__BRPORTUGUESE = 14,
            Language__ARABIC = 15,
            Language__BULGARIAN = 16,
            Language__CROATIAN = 17,
            Language__CZECH = 18,
            Language__DANISH = 19,
            Language__DUTCH = 20,
            Language__ESTONIAN = 21,
            Language__FINNISH = 22,
            Language__GREEK = 23,
            Language__HEBREW = 24,
            Language__HINDI = 25,
            Language__HUNGARIAN = 26,
            Language__LATVIAN = 27,
            Language__LITHUANIAN = 28,
            Language__NORWEGIAN = 29,
            Language__POLISH = 30,
            Language__ROMANIAN = 31,
            Language__SERBIAN = 32,
            Language__SLOVAK = 33,
            Language__SLOVENIAN = 34,
            Language__THAI = 35,
            Language__UKRAINIAN = 36,
            Language__VIETNAMESE = 37,
            Language__INDONESIAN = 239
        }
        /// <summary>
        /// Across the layout enums each mode is a single bit: PIP 256 (0x100), PBP_1 512 (0x200),
        /// PBP_2 1024 (0x400), PBP_3 2048 (0x800), with OFF 0.
        /// </summary>
        public enum PIPPBP03_E
        {
            PIPPBP__OFF = 0,
            PIPPBP__PBP_1 = 512,
            PIPPBP__PBP_2 = 1024
        }
        public enum PIPPBP04_E
        {
            PIPPBP__OFF = 0,
            PIPPBP__PBP_1 = 512,
            PIPPBP__PBP_2 = 1024,
            PIPPBP__PBP_3 = 2048
        }
        public enum PIPPBP40_E
        {
            PIPPBP__OFF = 0,
            PIPPBP__PIP = 256
        }
        public enum PIPPBP42_E
        {
            PIPPBP__OFF = 0,
            PIPPBP__PIP = 256,
            PIPPBP__PBP_1 = 512
        }
        public enum PIPPBP43_E
        {
            PIPPBP__OFF = 0,
            PIPPBP__PIP = 256,
            PIPPBP__PBP_1 = 512,
            PIPPBP__PBP_2 = 1024
        }
        public enum PIPPBP44_E
        {
            PIPPBP__OFF = 0,
            PIPPBP__PIP = 256,
            PIPPBP__PBP_1 = 512,
            PIPPBP__PBP_2 = 1024,
            PIPPBP__PBP_3 = 2048
        }
        /// <summary>
        /// Each number is the hex suffix of a layout enum: 0x02, 0x03, 0x04, 0x40, 0x42, 0x43, 0x44
        /// are 2, 3, 4, 64, 66, 67, 68. Types 0x40 and above include PIP; those below offer only
        /// PBP modes.
        /// </summary>
        public enum PIPPBPSupportType_E
        {
            PIPPBPSupportType__PIPPBP02 = 2,
            PIPPBPSupportType__PIPPBP03 = 3,
            PIPPBPSupportType__PIPPBP04 = 4,
            PIPPBPSupportType__PIPPBP40 = 64,
            PIPPBPSupportType__PIPPBP42 = 66,
            PIPPBPSupportType__PIPPBP43 = 67,
            PIPPBPSupportType__PIPPBP44 = 68
        }
        public enum PIPPBP02_E
        {
            PIPPBP__OFF = 0,
            PIPPBP__PBP_1 = 512
        }
        /// <summary>
        /// Corners are numbered 1–4 with no 0, so the default value of this type has no name.
        /// </summary>
        public enum PIPPBPLoaction_E
        {
            PIPPBPLoaction__UR = 1,
            PIPPBPLoaction__DR = 2,
            PIPPBPLoaction__UL = 3,
            PIPPBPLoaction__DL = 4
        }
        /// <summary>
        /// Values 0–3 rise with size, and OFF at 0 is the enum default.
        /// </summary>
        public enum PIPPBPSize_E
        {
            PIPPBPSize__OFF = 0,
            PIPPBPSize__SMALL = 1,
            PIPPBPSize__MEDIUM = 2,
            PIPPBPSize__LARGE = 3
        }
        /// <summary>
        /// Apart from PIPPBPInput at 0, each value equals the matching PIPPBP__ member of Source_E,
        /// for example HDMI1 33 and VGA2 50.
        /// </summary>
        public enum PIPPBPInputSource_E
        {
            PIPPBPInput = 0,
            PIPPBPInput__HDMI1 = 33,
            PIPPBPInput__HDMI2 = 34,
            PIPPBPInput__HDMI3 = 35,
            PIPPBPInput__DVI = 36,
            PIPPBPInput__DP1 = 47,
            PIPPBPInput__DP2 = 48,
            PIPPBPInput__VGA1 = 49,
            PIPPBPInput__VGA2 = 50
        }
    }
}
