/*
 * One light stage: a colour, a brightness, an effect, the pins it drives, how many segments it
 * spans, and its sound settings. Copies are made by a round trip through JSON, so every data
 * member, including a custom Sound's serialized fields, is copied into new objects.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using JalsaLix.Models.Utilities;
using JalsaLix.Models.Device.Config;

namespace JalsaLix.Models.Configurator.Config
{
    [DataContract]
    public class Stage : ConfigItemInterface, SoundParentInterface
    {
        /// <summary>
        /// Starts as the default yellow-orange. GetColor hands out this same object, and callers
        /// such as the generators change it in place through Set or SetFrom.
        /// </summary>
        [DataMember] private Color color = Color.GetDefaultYellowOrange();
        /// <summary>
        /// Full brightness by default; SetBrightness stores any value without clamping.
        /// </summary>
        [DataMember] private double brightness = 100;

        public Stage(PinCombination pinCombination)
        {
            this.PinCombination = pinCombination;
        }

        [field: DataMember] public PinCombination PinCombination { get; set; }
        /// <summary>
        /// Number of segments this stage covers; State.CountStagesSegments adds these up.
        /// </summary>
        [field: DataMember] public int Span { get; set; } = 1;
        [field: DataMember] public string SoundIdent { get; set; }
        [field: DataMember] public SoundLoudnessEnum SoundLoudnessEnum { get; set; }
        [field: DataMember] public SoundLengthEnum SoundLengthEnum { get; set; }
        [field: DataMember] public Sound CustomSound { get; set; }
        [field: DataMember] public LightEffectEnum LightEffectEnum { get; set; } = LightEffectEnum.CONTINUOUS;

        public Color GetColor()
        {
            return color;
        }

        public double GetBrightness()
        {
            return brightness;
        }

        public void SetBrightness(double brightness)
        {
            this.brightness = brightness;
        }

        /// <summary>
        /// Serializes and parses back, so the copy shares no references with the original. A custom
        /// sound in the copy keeps only its data members, without picture, URI or description.
        /// </summary>
        public Stage Duplicate()
        {
            Stage copy = Parse(Stringify());
            if (copy == this)
            {
                throw new System.Exception("Not able to duplicate");
            }

            return copy;
        }

        public string Stringify()
        {
            return JSON.Stringify(new DataContractJsonSerializer(typeof(Stage)), this);
        }

        public static Stage Parse(string json)
        {
            return (Stage)JSON.Parse(new DataContractJsonSerializer(typeof(Stage)), json);
        }
    }
}
