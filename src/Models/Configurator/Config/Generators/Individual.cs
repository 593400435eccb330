/*
 * Builds individual-mode configurations, in which every state holds its own list of stages. On the
 * wizard path, a temporary sub-configuration is built for each chosen mode on a device cut down to
 * that mode's share of segments. Its device config generator produces a state for every pin
 * combination, and only the distinct states are kept. Every primary state is then combined with
 * every secondary state to form the states of the new config. The prediction methods run the same
 * path to find how many stages fit before the combined states exceed 64.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalsaLix.Models.View;

namespace JalsaLix.Models.Configurator.Config.Generators
{
    public class Individual : AbstractGenerator, WizardGeneratorInterface
    {
        public override Config GenerateDemo()
        {
            return GenerateDemo(Device.GetAll()[Device.GetIndex(Device.DefaultVariant)]);
        }

        /// <summary>
        /// Creates one state on the next free pin combination and fills it with one blue stage per
        /// segment, so a 5-segment device gets 5 stages that have no pin combinations of their own.
        /// </summary>
        public Config GenerateDemo(Device device)
        {
            var config = new Config(ModeEnum.INDIVIDUAL, device);

            var state = new State(config, config.GetNextFreePinCombination());
            config.GetStates().Add(state);

            for(int i = 0; i < device.SegmentCount; i++)
            {
                var stage = new Stage(null);
                stage.GetColor().SetFrom(Color.GetDefaultBlue());
                state.GetStages().Add(stage);
            }

            return config;
        }

        public override ModeEnum GetModeEnum()
        {
            return ModeEnum.INDIVIDUAL;
        }

        public override string GetDescription()
        {
            return Properties.Resources.Modes_Individual_Text;
        }

        public Config GenerateFromWizard(WizardPopupStateInterface initialPopupState)
        {
            var state = (WizardIndividualPopupState) initialPopupState;

            // No wizard, which is also the mode before any choice, gives the demo for the wizard's
            // device.
            if(state.Mode == WizardIndividualModeEnum.UNDEFINED)
            {
                return GenerateDemo(state.Device);
            }

            var config = new Config(ModeEnum.INDIVIDUAL, state.Device);

            var primaryModeUniqueStates = GetUniqueStatesFrom(state.Device, state.primaryModeState, state.GetPrimaryAmountOfSegments());
            var secondaryModeUniqueStates = new List<State>();
            if (state.Mode == WizardIndividualModeEnum.TWO_MODES)
            {
                secondaryModeUniqueStates = GetUniqueStatesFrom(state.Device, state.secondaryModeState, state.GetSecondaryAmountOfSegments());
            }
            foreach (var primaryState in primaryModeUniqueStates)
            {
                // With no secondary mode the loop starts at -1, so the body runs once with a null
                // secondary state. Otherwise it runs once per secondary state: 3 primary and 2
                // secondary states give 6 states, each holding the primary stages followed by the
                // secondary stages.
                for(int i = secondaryModeUniqueStates.Count == 0 ? -1 : 0; i < secondaryModeUniqueStates.Count; i++)
                {
                    // Names are numbered by the state count before adding, but each state is
                    // inserted at index 0, so the final list is in reverse creation order.
                    var newState = new State(config, config.GetNextFreePinCombination())
                    {
                        Name = Properties.Resources.State_DefaultName + " " + (config.GetStates().Count + 1)
                    };

                    newState.GetStages().AddRange(primaryState.GetStages().ToArray());
                    var secondaryState = secondaryModeUniqueStates.Count == 0 ? null : secondaryModeUniqueStates[i];
                    if (secondaryState != null)
                    {
                        newState.GetStages().AddRange(secondaryState.GetStages().ToArray());
                    }
                    config.GetStates().Insert(0, newState);
                }
            }

            return config;
        }

        private List<State> GetUniqueStatesFrom(Device device, WizardIndividualModeState modeState, int amountOfSegments)
        {
            var generator = this.GenerateSubwizardConfig(modeState, device, amountOfSegments).GetDeviceConfigGenerator();
            generator.IgnoreEmptyStates = true;
            generator.ShowAllStates = true;

            return GetUniqueStates(generator);
        }

        private List<State> GetUniqueStates(DeviceConfigGenerator.ConfigGenerator generator)
        {
            var states = new List<State>();
            var usedStateStrings = new List<string>();
            foreach (var pinCombination in PinCombination.GetAll())
            {
                var state = generator.CreateStateFromPinCombination(pinCombination, false);

                // Remove pin combination from used state string
                // We only want to compare state by state and devices and nor by combinations
                var temporaryOldPinCombination = state.PinCombination;
                state.PinCombination = new PinCombination(false, false, false, false, false, false);
                var usedStateString = state.Stringify();
                // The combination is put back so the kept state still carries the pin combination
                // that produced it.
                state.PinCombination = temporaryOldPinCombination;

                // Only the first state with a given stage content is kept; a later state is also
                // dropped when an earlier string merely contains its string.
                if (usedStateStrings.FirstOrDefault(text => text.Contains(usedStateString)) == null)
                {
                    usedStateStrings.Add(usedStateString);
                    states.Add(state);
                }
            }
            return states;
        }

        /// <summary>
        /// Filling level is delegated to FillingLevel after the shrunk device is set on the
        /// wizard's own filling-level popup state. Other modes get one stage per step, each on a
        /// fresh pin combination.
        /// </summary>
        private Config GenerateSubwizardConfig(WizardIndividualModeState state, Device device, int amountOfSegments)
        {
            var newDevice = new Device(device.Variant, "", "", amountOfSegments, device.HasSound);
            if (state.ModeEnum == ModeEnum.FILLING_LEVEL)
            {
                state.fillingLevelPopupState.Device = newDevice;
                var fillingLevelGenerator = new FillingLevel();
                return fillingLevelGenerator.GenerateFromWizard(state.fillingLevelPopupState, newDevice);
            }

            var colors = state.subwizardModeState.GetColors();

            var config = new Config(state.ModeEnum, newDevice);
            // Colours are read from the end of the list: 4 colours and 3 stages give stage 0
            // colour 3, stage 1 colour 2 and stage 2 colour 1. The list must hold at least as many
            // colours as stages are built.
            for (int i = 0; i < Math.Min(state.subwizardModeState.AmountOfStages, amountOfSegments); i++)
            {
                var stage = new Stage(config.GetNextFreePinCombination());
                stage.GetColor().SetFrom(colors[colors.Count - 1 - i]);
                config.GetStages().Add(stage);
            }
            return config;
        }

        /// <summary>
        /// Both predictions share one routine with the roles swapped; the other mode stays fixed at
        /// its current segment amount.
        /// </summary>
        public int PredictPrimaryMaximumAmountOfStages(WizardIndividualPopupState popupState)
        {
            return PredictMaximumAmountOfStages(
                popupState.Device,
                popupState.Mode,
                popupState.GetSecondaryAmountOfSegments(),
                popupState.secondaryModeState,
                popupState.primaryModeState
            );
        }

        public int PredictSecondaryMaximumAmountOfStages(WizardIndividualPopupState popupState)
        {
            return PredictMaximumAmountOfStages(
                popupState.Device,
                popupState.Mode,
                popupState.GetPrimaryAmountOfSegments(),
                popupState.primaryModeState,
                popupState.secondaryModeState
            );
        }

        private int PredictMaximumAmountOfStages(Device device, WizardIndividualModeEnum mode, int existingModeAmountOfSegments, WizardIndividualModeState existingModeState, WizardIndividualModeState modeStateToAnalyse)
        {
            var config = new Config(modeStateToAnalyse.ModeEnum, device);
            var maximumStages = config.GetMaximumStages(Config.STAGE_LIMIT);

            if (mode == WizardIndividualModeEnum.ONE_MODE)
            {
                return maximumStages;
            }

            // With two modes the bound drops by one and is capped by the segments the other mode
            // leaves: 8 segments with 3 taken and a bound of 6 give min(5, 5) = 5.
            maximumStages = Math.Min(maximumStages - 1, device.SegmentCount - existingModeAmountOfSegments);

            var invariantStates = this.GetUniqueStatesFrom(device, existingModeState, existingModeAmountOfSegments);
            // Trial counts run upward from 1 up to the bound. Once the fixed mode's distinct
            // states times the trial's distinct states exceed 64, the previous count is returned:
            // 4 × 17 = 68 at i = 3 returns 2. If no trial exceeds 64, the bound is returned.
            for (int i = 1; i <= maximumStages; i++)
            {
                // The mode state is duplicated so the trial amounts leave the wizard's state
                // unchanged; both sub-states get the amount because either may be used.
                var modeState = modeStateToAnalyse.Duplicate();
                modeState.subwizardModeState.AmountOfStages = i;
                modeState.fillingLevelPopupState.AmountOfStages = i;

                var variantStates = this.GetUniqueStatesFrom(device, modeState, i);
                if (invariantStates.Count * variantStates.Count > 64)
                {
                    return i - 1;
                }
            }
            return maximumStages;
        }
    }
}
