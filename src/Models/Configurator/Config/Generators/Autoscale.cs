/*
 * Builds AUTOSCALE configurations: a three-stage demo and five named templates with one to five
 * stages. Every stage takes the next free pin combination from the config, gets a preset colour
 * and is appended, so list order sets the order of the colours.
 */
using JalsaLix.Properties;

namespace JalsaLix.Models.Configurator.Config.Generators
{
    public class Autoscale : AbstractGenerator
    {
        public override ModeEnum GetModeEnum()
        {
            return ModeEnum.AUTOSCALE;
        }

        public override Config GenerateDemo()
        {
            // With no device given, uses the entry of the default variant from the device list.
            return GenerateDemo(Device.GetAll()[Device.GetIndex(Device.DefaultVariant)]);
        }

        public Config GenerateDemo(Device device)
        {
            // The demo has the same green, yellow-orange and red stages as template 3, but it is
            // not named.
            Config config = new Config(ModeEnum.AUTOSCALE, device);

            // Add some Stages
            Stage stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultGreen());
            config.GetStages().Add(stage);

            stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultYellowOrange());
            config.GetStages().Add(stage);

            stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultRed());
            config.GetStages().Add(stage);

            return config;
        }

        /// <summary>
        /// Single red stage.
        /// </summary>
        public Config GenerateTemplate1(Device device)
        {
            Config config = new Config(ModeEnum.AUTOSCALE, device);
            config.Name = Resources.TemplateAutoscale1_Name;

            // Add some Stages
            Stage stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultRed());
            config.GetStages().Add(stage);

            return config;
        }

        /// <summary>
        /// Two stages: yellow-orange, then red.
        /// </summary>
        public Config GenerateTemplate2(Device device)
        {
            Config config = new Config(ModeEnum.AUTOSCALE, device);
            config.Name = Resources.TemplateAutoscale2_Name;

            // Add some Stages
            Stage stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultYellowOrange());
            config.GetStages().Add(stage);

            stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultRed());
            config.GetStages().Add(stage);

            return config;
        }

        /// <summary>
        /// Three stages: green, yellow-orange, red.
        /// </summary>
        public Config GenerateTemplate3(Device device)
        {
            Config config = new Config(ModeEnum.AUTOSCALE, device);
            config.Name = Resources.TemplateAutoscale3_Name;

            // Add some Stages
            Stage stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultGreen());
            config.GetStages().Add(stage);

            stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultYellowOrange());
            config.GetStages().Add(stage);

            stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultRed());
            config.GetStages().Add(stage);

            return config;
        }

        /// <summary>
        /// Template 3 with white in front: white, green, yellow-orange, red.
        /// </summary>
        public Config GenerateTemplate4(Device device)
        {
            Config config = new Config(ModeEnum.AUTOSCALE, device);
            config.Name = Resources.TemplateAutoscale4_Name;

            // Add some Stages
            Stage stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultWhite());
            config.GetStages().Add(stage);

            stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultGreen());
            config.GetStages().Add(stage);

            stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultYellowOrange());
            config.GetStages().Add(stage);

            stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultRed());
            config.GetStages().Add(stage);

            return config;
        }

        /// <summary>
        /// Template 4 with blue in front, which is the longest sequence: blue, white, green,
        /// yellow-orange, red.
        /// </summary>
        public Config GenerateTemplate5(Device device)
        {
            Config config = new Config(ModeEnum.AUTOSCALE, device);
            config.Name = Resources.TemplateAutoscale5_Name;

            // Add some Stages
            Stage stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultBlue());
            config.GetStages().Add(stage);

            stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultWhite());
            config.GetStages().Add(stage);

            stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultGreen());
            config.GetStages().Add(stage);

            stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultYellowOrange());
            config.GetStages().Add(stage);

            stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultRed());
            config.GetStages().Add(stage);

            return config;
        }

        public override string GetDescription()
        {
            return Resources.Modes_Autoscale_Text;
        }
    }
}
