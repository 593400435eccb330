/*
 * Builds signal-tower states, in which every stage keeps a fixed place on the device and only the
 * active ones light up. Stages with the light effect off but a sound set are left out of the split
 * and contribute only their sound. Inactive stages keep their place as unlit stages.
 */
using System;
using System.Collections.Generic;

namespace JalsaLix.Models.Configurator.Config.DeviceConfigGenerator
{
    public class ConfigModeSignalTowerGenerator : ConfigGenerator
    {
        public ConfigModeSignalTowerGenerator(Config config) : base(config)
        {

        }

        public override State CreateStateFromPinCombination(PinCombination pinCombination, bool ignoreEmptyStates = false)
        {
            var containsAnyPinCombination = false;

            var activeStages = new List<Stage>();
            var animatedStages = new List<Stage>();

            foreach (var stage in this.config.GetStages())
            {
                if (pinCombination.IsActive(stage.PinCombination.GetActiveNumber()))
                {
                    activeStages.Add(stage);
                }
                // A stage is included unless its effect is off and a sound is set.
                if (stage.LightEffectEnum != Models.Device.Config.LightEffectEnum.OFF || stage.LightEffectEnum == Models.Device.Config.LightEffectEnum.OFF && stage.SoundIdent == null)
                {
                    animatedStages.Add(stage);
                }
            }

            if (animatedStages.Count == 0)
            {
                animatedStages = this.config.GetStages();
            }

            var state = new State(config, pinCombination);
            for (int i = 0; i < animatedStages.Count; i++)
            {
                var animatedStage = animatedStages[i];
                // Each stage covers the floor-rounded range from i × average to (i + 1) × average.
                // Example: 5 segments over 3 stages give ranges 0–1, 1–3 and 3–5, so spans 1, 2,
                // 2. With 2 segments, the first stage's range 0–0 is empty and skipped, and the
                // other two stages get one segment each.
                var averageSizePerSegment = (double)config.GetDevice().SegmentCount / animatedStages.Count;
                var fromIndex = (int)Math.Floor(averageSizePerSegment * i);
                var toIndex = (int)Math.Floor(averageSizePerSegment * (i + 1));
                if (fromIndex == toIndex)
                {
                    continue;
                }

                if (!pinCombination.IsActive(animatedStage.PinCombination.GetActiveNumber()))
                {
                    var emptyStage = GetEmptyStage();
                    state.GetStages().Add(emptyStage);
                    emptyStage.Span = toIndex - fromIndex;
                    continue;
                }
                containsAnyPinCombination = true;
                var stage = animatedStage.Duplicate();
                state.GetStages().Add(stage);
                stage.Span = toIndex - fromIndex;
            }
            // Covers any segments that the rounded ranges leave at the end.
            var amountOfEmptySegments = config.GetDevice().SegmentCount - state.CountStagesSegments();
            if (amountOfEmptySegments > 0)
            {
                var stage = GetEmptyStage();
                stage.Span = amountOfEmptySegments;
                state.GetStages().Add(stage);
            }

            // Sound comes from every active stage, including sound-only stages that were not drawn
            // above.
            foreach (var stage in activeStages)
            {
                if (stage.SoundIdent != null)
                {
                    state.SetSoundFrom(stage);
                }
            }

            if (ignoreEmptyStates && !containsAnyPinCombination)
            {
                return null;
            }

            return state;
        }
    }
}
