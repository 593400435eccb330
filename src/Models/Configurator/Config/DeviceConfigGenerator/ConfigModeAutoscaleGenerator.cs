/*
 * Builds one state per pin combination by sharing all device segments among the active stages that
 * have a light effect. Active stages are drawn one after another from the start with no gaps.
 * Leftover segments become one unlit stage at the end. Every active stage, drawn or not, can
 * supply the state's sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalsaLix.Models.Configurator.Config.DeviceConfigGenerator
{
    public class ConfigModeAutoscaleGenerator : ConfigGenerator
    {
        public ConfigModeAutoscaleGenerator(Config config) : base(config)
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
                    if (stage.LightEffectEnum != Models.Device.Config.LightEffectEnum.OFF)
                    {
                        animatedStages.Add(stage);
                    }
                }
            }

            // When no active stage is animated, all config stages take part in the split, and the
            // activity check below then skips the inactive ones.
            if (animatedStages.Count == 0)
            {
                animatedStages = this.config.GetStages();
            }

            var amountOfStages = Math.Max(1, animatedStages.Count);
            var averageSizePerSegment = (int)Math.Floor((double)config.GetDevice().SegmentCount / amountOfStages);
            var rest = config.GetDevice().SegmentCount - averageSizePerSegment * amountOfStages;

            var increaseEndIndex = 0;
            var increaseStartIndex = 0;
            // The rest of the division goes one segment each to the last stages. Example: 5
            // segments over 3 stages give average 1 and rest 2. Stages from index 1 get 2, and the
            // last stage gets 1 + 2 - 1 × (3 - 2) = 2, for a total of 5. With fewer segments than
            // stages the average is 0 and the last stage takes all of them: 2 segments over 3
            // stages give spans 0, 0, 2.
            if (averageSizePerSegment > 0 && (double)rest / averageSizePerSegment > 0)
            {
                increaseEndIndex = 1;
                increaseStartIndex = amountOfStages - rest;
            }
            var endStageIncreaseBy = averageSizePerSegment + rest - increaseEndIndex * (amountOfStages - (increaseStartIndex + 1));

            var state = new State(config, pinCombination);
            for (int i = 0; i < animatedStages.Count; i++)
            {
                var animatedStage = animatedStages[i];
                var blockBasedAverageSizePerSegment = averageSizePerSegment;
                if (i >= increaseStartIndex)
                {
                    blockBasedAverageSizePerSegment = averageSizePerSegment + increaseEndIndex;
                }
                if (i == animatedStages.Count - 1)
                {
                    blockBasedAverageSizePerSegment = endStageIncreaseBy;
                }
                // Stages with zero span or an inactive pin combination are not drawn; their
                // segments go to the trailing empty stage.
                if (blockBasedAverageSizePerSegment != 0 && pinCombination.IsActive(animatedStage.PinCombination.GetActiveNumber()))
                {
                    containsAnyPinCombination = true;
                    var stage = animatedStage.Duplicate();
                    state.GetStages().Add(stage);
                    stage.Span = blockBasedAverageSizePerSegment;
                }
            }

            var amountOfEmptySegments = config.GetDevice().SegmentCount - state.CountStagesSegments();
            if (amountOfEmptySegments > 0)
            {
                var stage = GetEmptyStage();
                stage.Span = amountOfEmptySegments;

                state.GetStages().Add(stage);
            }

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
