/*
 * Builds filling-level states. For a pin combination, the state shows every stage below the
 * matching one plus that stage, and leaves the rest unlit. Segments are split evenly.
 * SegmentAllocationEnum decides where the rest of the division goes: to the lowest stages, to the
 * highest stages, or to an unlit block at the start.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalsaLix.Models.Configurator.Config.DeviceConfigGenerator
{
    public class ConfigModeFillingLevelGenerator : ConfigGenerator
    {
        public ConfigModeFillingLevelGenerator(Config config) : base(config)
        {

        }

        /// <summary>
        /// Returns the last state of a filling level configuration.
        /// </summary>
        protected override PinCombination GetNonAnimatedPinCombination()
        {
            // The still state shows the last stage, that is the full level; the config needs at
            // least one stage.
            return config.GetStages()[config.GetStages().Count - 1].PinCombination;
        }

        public override State CreateStateFromPinCombination(PinCombination pinCombination, bool ignoreEmptyStates = false)
        {
            var containsAnyPinCombination = false;

            var state = new State(config, pinCombination);
            var initialState = new State(config.Duplicate(), pinCombination);
            for (int i = 0; i < config.GetStages().Count; i++)
            {
                var stage = config.GetStages()[i];

                var averageSizePerSegment = (int)Math.Floor((double)config.GetDevice().SegmentCount / config.GetStages().Count);
                var rest = config.GetDevice().SegmentCount - averageSizePerSegment * config.GetStages().Count;

                var increaseStartIndex = 0;
                var increaseEndIndex = 0;

                // Example: 8 segments over 3 stages give average 2 and rest 2. BOTTOM_FILL gives
                // spans 3, 3, 2 and TOP_FILL gives 2, 3, 3. BOTTOM_DISABLED puts an unlit block of
                // 2 first and gives 2, 2, 2. Any other allocation leaves the 2 to the trailing
                // unlit stage.
                if (config.SegmentAllocationEnum == SegmentAllocationEnum.BOTTOM_FILL)
                {
                    increaseStartIndex = 0;
                    increaseEndIndex = rest;
                }
                if (config.SegmentAllocationEnum == SegmentAllocationEnum.TOP_FILL)
                {
                    increaseStartIndex = config.GetStages().Count - rest;
                    increaseEndIndex = config.GetStages().Count;
                }
                var startDisabledRest = config.SegmentAllocationEnum == SegmentAllocationEnum.BOTTOM_DISABLED ? rest : 0;

                if (i == 0)
                {
                    // The leading unlit stage is always added; its span is 0 unless the rest is
                    // disabled at the bottom.
                    var disabledStartStage = GetEmptyStage();
                    initialState.GetStages().Add(disabledStartStage);
                    disabledStartStage.Span = startDisabledRest;
                }

                var blockBasedAverageSizePerSegment = averageSizePerSegment;
                if (i >= increaseStartIndex && i < increaseEndIndex)
                {
                    blockBasedAverageSizePerSegment++;
                }

                // Only an exactly equal pin combination matches. On the first match, the stages
                // collected so far are copied in front of it, so the lower stages show along with
                // it.
                if (pinCombination.Compare(stage.PinCombination))
                {
                    if (state.GetStages().Count == 0)
                    {
                        state.GetStages().AddRange(initialState.GetStages());
                    }
                    containsAnyPinCombination = true;
                    var newStage = stage.Duplicate();
                    state.GetStages().Add(newStage);
                    newStage.Span = blockBasedAverageSizePerSegment;

                    if (stage.SoundIdent != null)
                    {
                        state.SetSoundFrom(stage);
                    }
                }
                else
                {
                    // Non-matching stages collect in initialState and are used only if a later
                    // stage matches.
                    var newStage = stage.Duplicate();
                    initialState.GetStages().Add(newStage);
                    newStage.Span = blockBasedAverageSizePerSegment;
                }
            }

            var amountOfEmptySegments = config.GetDevice().SegmentCount - state.CountStagesSegments();
            if (amountOfEmptySegments > 0)
            {
                var stage = GetEmptyStage();
                stage.Span = amountOfEmptySegments;

                state.GetStages().Add(stage);
            }

            if (ignoreEmptyStates && !containsAnyPinCombination)
            {
                return null;
            }

            return state;
        }
    }
}
