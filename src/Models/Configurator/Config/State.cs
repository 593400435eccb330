/*
 * A named state of the light: its own sound settings and pins, an ordered list of stages, and a
 * preview image that is not serialized. Duplicating goes through JSON, then restores the preview
 * and picks a name that is still free in the given config.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using JalsaLix.Models.Utilities;
using JalsaLix.Properties;

namespace JalsaLix.Models.Configurator.Config
{
    [DataContract]
    public class State : ConfigItemInterface, StagesParentInterface, SoundParentInterface
    {
        /// <summary>
        /// Serialized in order; GetStages returns this live list, so callers add and remove stages
        /// on it directly.
        /// </summary>
        [DataMember] private List<Stage> stages = new List<Stage> { };

        [field: DataMember] public string Name { get; set; } = Resources.State_DefaultName;
        [field: DataMember] public int Span { get; set; } = 1;
        [field: DataMember] public string SoundIdent { get; set; }
        [field: DataMember] public SoundLoudnessEnum SoundLoudnessEnum { get; set; }
        [field: DataMember] public SoundLengthEnum SoundLengthEnum { get; set; }
        [field: DataMember] public PinCombination PinCombination { get; set; }
        [field: DataMember] public Sound CustomSound { get; set; }

        /// <summary>
        /// Not a data member, so a parsed State has none until Duplicate or other code assigns one.
        /// </summary>
        public PreviewImage PreviewImage { get; set; }

        public State(Config config, PinCombination pinCombination)
        {
            this.PreviewImage = new PreviewImage(config, this);
            this.PinCombination = pinCombination;
        }

        public List<Stage> GetStages()
        {
            return stages;
        }

        /// <summary>
        /// Sums each stage's Span; for example spans 1, 2 and 1 give 4, and an empty list gives 0.
        /// </summary>
        public int CountStagesSegments()
        {
            int segmentCount = 0;
            foreach (Stage stage in GetStages())
            {
                segmentCount += stage.Span;
            }

            return segmentCount;
        }

        /// <summary>
        /// The JSON round trip copies data members only, so the preview image is set afterwards: it
        /// is duplicated when present and otherwise built new from config.
        /// </summary>
        public State Duplicate(Config config)
        {
            State copy = Parse(Stringify());
            if (copy == this)
            {
                throw new System.Exception("Not able to duplicate");
            }

            if (this.PreviewImage != null)
            {
                copy.PreviewImage = this.PreviewImage.Duplicate(copy);
            }
            else
            {
                copy.PreviewImage = new PreviewImage(config, copy);
            }

            // Tries numbers 2, 3, and so on in the copy-name format until config has no state with
            // that name. The copy is not added to config here, so two calls before adding either
            // copy yield the same name.
            int copyNumber = 2;
            string newName;
            while (true)
            {
                newName = string.Format(Resources.State_NameOnCopy, this.Name, copyNumber);
                if (config.GetStateByName(newName) == null)
                {
                    // Not present
                    break;
                }

                copyNumber++;
            }

            copy.Name = newName;
            return copy;
        }

        public string Stringify()
        {
            return JSON.Stringify(new DataContractJsonSerializer(typeof(State)), this);
        }

        public static State Parse(string json)
        {
            return (State)JSON.Parse(new DataContractJsonSerializer(typeof(State)), json);
        }

        /// <summary>
        /// Copies all four sound settings from another stage or state; CustomSound is assigned by
        /// reference, so both holders then point at the same Sound object.
        /// </summary>
        public void SetSoundFrom(SoundParentInterface soundParent)
        {
            SoundIdent = soundParent.SoundIdent;
            SoundLoudnessEnum = soundParent.SoundLoudnessEnum;
            SoundLengthEnum = soundParent.SoundLengthEnum;
            CustomSound = soundParent.CustomSound;
        }

        public PinCombination GetPreviewPinCombination()
        {
            return this.PinCombination;
        }
    }
}
