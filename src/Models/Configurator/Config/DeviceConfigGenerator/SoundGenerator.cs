/*
 * Turns a configurator sound, custom or default, with a chosen loudness and length into the
 * device's sound settings. Custom sounds pass through almost unchanged. For default sounds, the
 * repeat count is derived from the length, a zero Frequency3 is replaced by 10, and a permanent
 * tone that repeats becomes alternating.
 */
using System;

namespace JalsaLix.Models.Configurator.Config.DeviceConfigGenerator
{
    public class SoundGenerator
    {
        private Sound sound;
        private SoundLoudnessEnum loudness;
        private SoundLengthEnum length;

        public SoundGenerator(Sound sound, SoundLoudnessEnum loudness, SoundLengthEnum length)
        {
            this.length = length;
            this.loudness = loudness;
            this.sound = sound;
        }

        /// <summary>
        /// A custom sound takes precedence over the default found by ident; the caller must ensure
        /// that one of them exists.
        /// </summary>
        public static SoundGenerator GetFrom(SoundParentInterface soundParent)
        {
            return new SoundGenerator(
                soundParent.CustomSound == null ? Sound.GetDefaultFromIdent(soundParent.SoundIdent) : soundParent.CustomSound,
                soundParent.SoundLoudnessEnum,
                soundParent.SoundLengthEnum
            );
        }

        public Models.Device.Config.Sound Generate()
        {
            return new Models.Device.Config.Sound(
                GetToneModeEnum(),
                GetVolume(),
                sound.Frequency1,
                GetFrequency2(),
                GetFrequency3(),
                GetRepeatCount(),
                GetAfterRepeatPause(),
                sound.CyclePause,
                sound.HoldTime
            )
            {
                DefaultIdent = sound.Ident,
                LengthEnum = length,
                LoudnessEnum = loudness
            };
        }

        public Models.Device.Config.ToneModeEnum GetToneModeEnum()
        {
            // A permanent default sound that repeats alternates between Frequency1 and Frequency1
            // + 1, such as 2000 and 2001; GetFrequency2 returns the matching value in the same
            // case.
            if (sound.IsDefaultSound() && length != SoundLengthEnum.ENDLESS && sound.ToneModeEnum == Models.Device.Config.ToneModeEnum.PERMANENT)
            {
                return Models.Device.Config.ToneModeEnum.ALTERNATE;
            }
            return sound.ToneModeEnum;
        }

        private int GetFrequency2()
        {
            if (sound.IsDefaultSound() && length != SoundLengthEnum.ENDLESS && sound.ToneModeEnum == Models.Device.Config.ToneModeEnum.PERMANENT)
            {
                return sound.Frequency1 + 1;
            }
            return sound.Frequency2;
        }

        private int GetFrequency3()
        {
            if (sound.IsDefaultSound() && length != SoundLengthEnum.ENDLESS && sound.Frequency3 == 0)
            {
                return 10;
            }
            return sound.Frequency3;
        }

        private int GetAfterRepeatPause()
        {
            // Default sounds never pause after repeats.
            if (sound.IsDefaultSound())
            {
                return 0;
            }
            return sound.AfterRepeatPause;
        }

        private int GetRepeatCount()
        {
            if (!sound.IsDefaultSound())
            {
                return sound.RepeatCount;
            }
            if (length == SoundLengthEnum.ENDLESS)
            {
                return 0;
            }
            // For default sounds, the repeat count is the length in seconds divided by 10 /
            // Frequency3. With Frequency3 of 20 and 30 seconds, that is 30 / 0.5 = 60. A zero
            // Frequency3 counts as 10, so the count equals the seconds. A single repeat gives 0.
            var internalStart = 10;
            var frequency3 = sound.Frequency3 == 0 ? internalStart : sound.Frequency3;
            var differenceFromInternToUser = (double)internalStart / frequency3;
            return (int)(SoundLength.GetSeconds(length) / differenceFromInternToUser);
        }

        private Models.Device.Config.VolumeEnum GetVolume()
        {
            // A Frequency1 or Frequency2 of 3000 or more selects the 0 variants of medium and
            // high. The check uses the stored Frequency2, not the value from GetFrequency2.
            var isHighFrequency = sound.Frequency1 >= 3000 || sound.Frequency2 >= 3000;

            switch (loudness)
            {
                case SoundLoudnessEnum.LOW:
                    return Models.Device.Config.VolumeEnum.LOW;

                case SoundLoudnessEnum.MEDIUM:
                    if (isHighFrequency)
                    {
                        return Models.Device.Config.VolumeEnum.MEDIUM0;
                    }
                    return Models.Device.Config.VolumeEnum.MEDIUM1;

                case SoundLoudnessEnum.HIGH:
                    if (isHighFrequency)
                    {
                        return Models.Device.Config.VolumeEnum.HIGH0;
                    }
                    return Models.Device.Config.VolumeEnum.HIGH1;

                case SoundLoudnessEnum.VERY_HIGH:
                    return Models.Device.Config.VolumeEnum.VERY_HIGH;
            }
            // Reached only for a loudness value that is not handled above.
            throw new Exception("Missing implementation");
        }
    }
}
