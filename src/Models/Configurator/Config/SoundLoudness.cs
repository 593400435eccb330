/*
 * Maps the four volume steps to localized labels and to percentages, and lists them in
 * index-aligned order for a picker.
 */
using System;
using System.Collections.Generic;
using JalsaLix.Properties;

namespace JalsaLix.Models.Configurator.Config
{
    public class SoundLoudness
    {
        /// <summary>
        /// Unlike GetPercentage, an unknown value returns null rather than throwing, so GetStrings
        /// could then contain a null label.
        /// </summary>
        public static string GetString(SoundLoudnessEnum loudnessEnum)
        {
            switch (loudnessEnum)
            {
                case SoundLoudnessEnum.LOW:
                    return Resources.SoundLoudness_Low;
                case SoundLoudnessEnum.MEDIUM:
                    return Resources.SoundLoudness_Medium;
                case SoundLoudnessEnum.HIGH:
                    return Resources.SoundLoudness_High;
                case SoundLoudnessEnum.VERY_HIGH:
                    return Resources.SoundLoudness_VeryHigh;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Ordered quietest to loudest; GetStrings relies on this order.
        /// </summary>
        public static List<SoundLoudnessEnum> GetIds()
        {
            return new List<SoundLoudnessEnum>
            {
                SoundLoudnessEnum.LOW,
                SoundLoudnessEnum.MEDIUM,
                SoundLoudnessEnum.HIGH,
                SoundLoudnessEnum.VERY_HIGH,
            };
        }

        public static List<string> GetStrings()
        {
            List<SoundLoudnessEnum> ids = GetIds();
            List<string> list = new List<string> { };
            for (int i = 0; i < ids.Count; i++)
            {
                list.Add(GetString(ids[i]));
            }

            return list;
        }

        /// <summary>
        /// Evenly spaced quarters: LOW 25, MEDIUM 50, HIGH 75, VERY_HIGH 100. Any other value
        /// throws.
        /// </summary>
        public static double GetPercentage(SoundLoudnessEnum loudnessEnum)
        {
            switch (loudnessEnum)
            {
                case SoundLoudnessEnum.LOW:
                    return 25;
                case SoundLoudnessEnum.MEDIUM:
                    return 50;
                case SoundLoudnessEnum.HIGH:
                    return 75;
                case SoundLoudnessEnum.VERY_HIGH:
                    return 100;

                default:
                    throw new Exception("Missing implementation");
            }
        }
    }
}
