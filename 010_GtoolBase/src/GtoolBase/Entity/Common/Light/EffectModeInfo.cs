/*
 * Extends an enum item with flags for which lighting controls an effect mode shows, such as the
 * colour bar, speed or direction, plus its colour count.
 */
using Zenas.ClassLib;

namespace GToolBase.Entity.Common.Light
{
    public class EffectModeInfo : EnumItem
    {
        public bool TrackBarColorDisPlay { get; set; }

        public bool MainLightDisPlay { get; set; }

        public bool SideLightDisPlay { get; set; }

        public bool SpeedDisPlay { get; set; }

        public bool BrightnessDisPlay { get; set; }

        public bool StopTimeDisPlay { get; set; }

        public bool StopCountDisPlay { get; set; }

        public bool DirectionDisPlay { get; set; }

        public int ColorNum { get; set; }

    }
}
