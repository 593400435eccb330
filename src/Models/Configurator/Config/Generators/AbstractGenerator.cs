/*
 * Base class for generators that build a demo configuration for one operating mode. The title is
 * derived from the mode each subclass reports, and GetRandomStage gives subclasses a single-pin
 * stage with a random colour that is kept from being too dark.
 */
using System;

namespace JalsaLix.Models.Configurator.Config.Generators
{
    public abstract class AbstractGenerator
    {
        public abstract Config GenerateDemo();

        public abstract ModeEnum GetModeEnum();

        public abstract string GetDescription();

        public string GetTitle()
        {
            return Mode.GetLabel(GetModeEnum());
        }

        public Stage GetRandomStage(int pinNumber)
        {
            Stage stage = new Stage(PinCombination.CreateFrom(pinNumber));

            // Each channel is a random value in [0, 255). If the brightest channel is below 125,
            // all three are scaled so that it reaches 125. For example, r 50, g 25, b 100 gives a
            // factor of 1.25 and the colour 62, 31, 125.
            Random random = new Random();
            double red = random.NextDouble() * 255;
            double blue = random.NextDouble() * 255;
            double green = random.NextDouble() * 255;

            double max = Math.Max(red, blue);
            max = Math.Max(max, green);
            double factor = 1;
            if (max < 125)
            {
                factor = 125 / max;
            }

            stage.GetColor().Set((int)(red * factor), (int)(green * factor), (int)(blue * factor));
            return stage;
        }
    }
}
