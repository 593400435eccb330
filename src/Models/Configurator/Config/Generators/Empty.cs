/*
 * Generator for a blank start: one AUTOSCALE stage set to black, with no description.
 */
namespace JalsaLix.Models.Configurator.Config.Generators
{
    public class Empty : AbstractGenerator
    {
        /// <summary>
        /// Reports AUTOSCALE, so GetTitle shows the AUTOSCALE label for this generator as well.
        /// </summary>
        public override ModeEnum GetModeEnum()
        {
            return ModeEnum.AUTOSCALE;
        }

        public override Config GenerateDemo()
        {
            return GenerateDemo(Device.GetAll()[Device.GetIndex(Device.DefaultVariant)]);
        }

        public Config GenerateDemo(Device device)
        {
            Config config = new Config(ModeEnum.AUTOSCALE, device);

            Stage stage = new Stage(config.GetNextFreePinCombination());
            // All channels 0, replacing the stage's default yellow-orange.
            stage.GetColor().Set(0, 0, 0);
            config.GetStages().Add(stage);

            return config;
        }

        public override string GetDescription()
        {
            return "";
        }
    }
}
