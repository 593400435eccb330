/*
 * Builds a state for a pin combination by copying the stages of the first configurator state found
 * for it, and takes sounds from all states found. Nothing is split or scaled.
 */
using System.Linq;

namespace JalsaLix.Models.Configurator.Config.DeviceConfigGenerator
{
    public class ConfigModeIndividualGenerator : ConfigGenerator
    {
        public ConfigModeIndividualGenerator(Config config) : base(config)
        {

        }

        protected override PinCombination GetNonAnimatedPinCombination()
        {
            // Returns the generator's PinCombination; a null value makes
            // CreateStateFromPinCombination return null.
            return PinCombination;
        }

        public override State CreateStateFromPinCombination(PinCombination pinCombination, bool ignoreEmptyStates = false)
        {
            if (pinCombination == null)
            {
                return null;
            }

            var state = new State(config, pinCombination);
            var items = config.GetItemsFromPinCombination(pinCombination).Select(x => (State)x).ToList();

            // With no matching state, the result is null when empty states are ignored; otherwise
            // it is one unlit stage across the whole device.
            if (items.Count == 0)
            {
                if (ignoreEmptyStates)
                {
                    return null;
                }

                var stage = GetEmptyStage();
                stage.Span = config.GetDevice().SegmentCount;
                state.GetStages().Add(stage);
                return state;
            }
            foreach (var stage in items[0].GetStages())
            {
                state.GetStages().Add(stage.Duplicate());
            }

            foreach (var item in items)
            {
                if (item.SoundIdent != null)
                {
                    state.SetSoundFrom(item);
                }
            }

            return state;
        }
    }
}
