/*
 * Builds FILLING_LEVEL configurations: a demo with one blue stage per device segment, and
 * configurations from the filling-level wizard state, where stages either share one colour or step
 * from Color1 towards Color2. Template 1 fills a wizard state in code and runs it through the same
 * wizard path.
 */
using System;
using JalsaLix.Models.View;
using JalsaLix.Properties;

namespace JalsaLix.Models.Configurator.Config.Generators
{
    public class FillingLevel : AbstractGenerator, WizardGeneratorInterface
    {
        public override ModeEnum GetModeEnum()
        {
            return ModeEnum.FILLING_LEVEL;
        }

        public override Config GenerateDemo()
        {
            return GenerateDemo(Device.GetAll()[Device.GetIndex(Device.DefaultVariant)]);
        }

        public Config GenerateDemo(Device device)
        {
            Config config = new Config(ModeEnum.FILLING_LEVEL, device);

            // Add some Stages
            for (int i = 0; i < device.SegmentCount; i++)
            {
                Stage stage = new Stage(config.GetNextFreePinCombination());
                stage.GetColor().SetFrom(Color.GetDefaultBlue());
                config.GetStages().Add(stage);
            }

            return config;
        }

        /// <summary>
        /// initialState must be a WizardFillingLevelPopupState, or the cast throws; the device
        /// comes from that state.
        /// </summary>
        public Config GenerateFromWizard(WizardPopupStateInterface initialState)
        {
            WizardFillingLevelPopupState state = (WizardFillingLevelPopupState)initialState;
            return GenerateFromWizard(initialState, state.Device);
        }

        /// <summary>
        /// The config uses state.Device, but the stage count is capped by the device argument's
        /// SegmentCount. With n equal to 0, no stages are added.
        /// </summary>
        public Config GenerateFromWizard(WizardPopupStateInterface initialState, Device device)
        {
            WizardFillingLevelPopupState state = (WizardFillingLevelPopupState)initialState;
            Config config = new Config(GetModeEnum(), state.Device);
            config.SegmentAllocationEnum = state.SegmentAllocationEnum;

            int n = Math.Min(state.AmountOfStages, device.SegmentCount);
            for (int i = 0; i < n; i++)
            {
                Stage stage = new Stage(config.GetNextFreePinCombination());
                // Every stage starts at Color1. ColorMode 1 then overrides this with a linear
                // blend, and any other mode keeps one solid colour.
                stage.GetColor().Set(state.Color1.GetRed(), state.Color1.GetGreen(), state.Color1.GetBlue());

                if (state.ColorMode == WizardFillingLevelPopupState.COLOR_MODE_GRADIENT)
                {
                    // we will go from color1 to color2 -> mix both colors
                    stage.GetColor().Set(
                        state.Color1.GetRed() + (int)((0d + state.Color2.GetRed() - state.Color1.GetRed()) / n * i),
                        state.Color1.GetGreen() + (int)((0d + state.Color2.GetGreen() - state.Color1.GetGreen()) / n * i),
                        state.Color1.GetBlue() + (int)((0d + state.Color2.GetBlue() - state.Color1.GetBlue()) / n * i)
                        );
                }

                config.GetStages().Add(stage);
            }

            return config;
        }

        /// <summary>
        /// Green-to-red gradient across all segments of the device, with segment allocation
        /// TOP_DISABLED.
        /// </summary>
        public Config GenerateTemplate1(Device device)
        {
            WizardFillingLevelPopupState state = new WizardFillingLevelPopupState();
            state.Device = device;
            state.Color1 = Color.GetDefaultGreen();
            state.Color2 = Color.GetDefaultRed();
            state.ColorMode = WizardFillingLevelPopupState.COLOR_MODE_GRADIENT;
            state.AmountOfStages = device.SegmentCount;
            state.SegmentAllocationEnum = SegmentAllocationEnum.TOP_DISABLED;

            Config config = GenerateFromWizard(state);
            config.Name = Resources.TemplateFillingLevel1_Name;
            return config;
        }

        public override string GetDescription()
        {
            return Resources.Modes_FillingLevel_Text;
        }
    }
}
