/*
 * Produces fixed signal-tower configurations: a demo and three named templates for a given device.
 * Each stage is created on the config's next free pin combination and added to the config before
 * the next one is requested. The signal-tower device generator later gives each of these stages
 * its own fixed range of segments.
 */
namespace JalsaLix.Models.Configurator.Config.Generators
{
    public class SignalTower : AbstractGenerator
    {
        public override ModeEnum GetModeEnum()
        {
            return ModeEnum.SIGNAL_TOWER;
        }

        /// <summary>
        /// Uses the device at the default variant's index in the device list.
        /// </summary>
        public override Config GenerateDemo()
        {
            return GenerateDemo(Device.GetAll()[Device.GetIndex(Device.DefaultVariant)]);
        }

        /// <summary>
        /// Builds the same green, yellow-orange and red stages as GenerateTemplate1, but without a
        /// name.
        /// </summary>
        public Config GenerateDemo(Device device)
        {
            var config = new Config(ModeEnum.SIGNAL_TOWER, device);

            var stage = new Stage(config.GetNextFreePinCombination());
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
        /// 1. Green
        /// 2. Orange
        /// 3. Red
        /// </summary>
        public Config GenerateTemplate1(Device device)
        {
            var config = new Config(ModeEnum.SIGNAL_TOWER, device)
            {
                Name = Properties.Resources.TemplateSignalTower1_Name
            };

            var stage = new Stage(config.GetNextFreePinCombination());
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
        /// 1. Blau
        /// 2. Weiß
        /// 3. Grün
        /// 4. Orange
        /// 5. Rot
        /// </summary>
        public Config GenerateTemplate2(Device device)
        {
            // Has five stages. On a device with fewer segments, the signal-tower generator skips
            // any stage whose floor-rounded segment range is empty.
            var config = new Config(ModeEnum.SIGNAL_TOWER, device)
            {
                Name = Properties.Resources.TemplateSignalTower2_Name
            };

            var stage = new Stage(config.GetNextFreePinCombination());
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

        /// <summary>
        /// 1. Blau
        /// 2. Weiß
        /// 3. Grün
        /// 4. Orange
        /// 5. Rot
        /// 6. Weiß ohne Lichteffekt mit Sound: "default-7" "LOW" "ENDLESS"
        /// </summary>
        public Config GenerateTemplate3(Device device)
        {
            // Has the same first five stages as GenerateTemplate2, plus a sound-only stage.
            var config = new Config(ModeEnum.SIGNAL_TOWER, device)
            {
                Name = Properties.Resources.TemplateSignalTower3_Name
            };

            var stage = new Stage(config.GetNextFreePinCombination());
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

            // This stage has its light effect off and a sound set. The signal-tower generator
            // leaves such a stage out of the segment split, so it only adds its sound when its pin
            // combination is active. The device conversion would draw it in default white anyway.
            stage = new Stage(config.GetNextFreePinCombination());
            stage.GetColor().SetFrom(Color.GetDefaultWhite());
            stage.LightEffectEnum = Models.Device.Config.LightEffectEnum.OFF;
            // Stores the ident of the default sound found for that key, together with low loudness
            // and endless length.
            stage.SoundIdent = Sound.GetDefaultFromIdent(Sound.IDENT_DEFAULT7).Ident;
            stage.SoundLoudnessEnum = SoundLoudnessEnum.LOW;
            stage.SoundLengthEnum = SoundLengthEnum.ENDLESS;
            config.GetStages().Add(stage);

            return config;
        }

        public override string GetDescription()
        {
            return Properties.Resources.Modes_SignalTower_Text;
        }
    }
}
