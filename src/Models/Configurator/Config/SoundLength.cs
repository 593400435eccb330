/*
 * Maps the buzzer duration choices to localized labels and to seconds, and supplies them as
 * index-aligned lists for a picker. ENDLESS has a label but no seconds value, so GetSeconds must
 * not be called for it.
 */
using System;
using System.Collections.Generic;
using JalsaLix.Properties;

namespace JalsaLix.Models.Configurator.Config
{
    public class SoundLength
    {
        /// <summary>
        /// Returns the localized label for every duration, ENDLESS included; any other value
        /// throws.
        /// </summary>
        public static string GetString(SoundLengthEnum lengthEnum)
        {
            switch (lengthEnum)
            {
                case SoundLengthEnum.ENDLESS:
                    return Resources.SoundLength_endless;
                case SoundLengthEnum.SEC_2:
                    return Resources.SoundLength_2seconds;
                case SoundLengthEnum.SEC_5:
                    return Resources.SoundLength_5seconds;
                case SoundLengthEnum.SEC_10:
                    return Resources.SoundLength_10seconds;
                case SoundLengthEnum.SEC_20:
                    return Resources.SoundLength_20seconds;
                case SoundLengthEnum.SEC_30:
                    return Resources.SoundLength_30seconds;
                case SoundLengthEnum.SEC_60:
                    return Resources.SoundLength_60seconds;

                default:
                    throw new Exception("Missing implementation");
            }
        }

        /// <summary>
        /// Only timed durations have a seconds value. ENDLESS falls to the default branch and
        /// throws, so callers must handle it first.
        /// </summary>
        public static int GetSeconds(SoundLengthEnum lengthEnum)
        {
            switch (lengthEnum)
            {
                case SoundLengthEnum.SEC_2:
                    return 2;
                case SoundLengthEnum.SEC_5:
                    return 5;
                case SoundLengthEnum.SEC_10:
                    return 10;
                case SoundLengthEnum.SEC_20:
                    return 20;
                case SoundLengthEnum.SEC_30:
                    return 30;
                case SoundLengthEnum.SEC_60:
                    return 60;

                default:
                    throw new Exception("Missing implementation");
            }
        }

        /// <summary>
        /// Picker order runs from shortest to longest, with ENDLESS last; GetStrings follows this
        /// order, so a selected index maps straight back to the enum.
        /// </summary>
        public static List<SoundLengthEnum> GetIds()
        {
            return new List<SoundLengthEnum>
            {
                SoundLengthEnum.SEC_2,
                SoundLengthEnum.SEC_5,
                SoundLengthEnum.SEC_10,
                SoundLengthEnum.SEC_20,
                SoundLengthEnum.SEC_30,
                SoundLengthEnum.SEC_60,
                SoundLengthEnum.ENDLESS,
            };
        }

        /// <summary>
        /// Builds one label per entry of GetIds in the same order, so an index in one list means
        /// the same choice in the other.
        /// </summary>
        public static List<string> GetStrings()
        {
            List<SoundLengthEnum> ids = GetIds();
            List<string> list = new List<string> { };
            for (int i = 0; i < ids.Count; i++)
            {
                list.Add(GetString(ids[i]));
            }

            return list;
        }
    }
}
