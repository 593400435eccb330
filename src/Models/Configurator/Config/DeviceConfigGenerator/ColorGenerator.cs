/*
 * Converts a configurator colour and a brightness in percent into a device colour, optionally
 * scaled down when power limitation is active.
 */
using System.Linq;

namespace JalsaLix.Models.Configurator.Config.DeviceConfigGenerator
{
    /// <summary>
    /// Class that generate device colors from configurator colors by a brightness level
    /// </summary>
    public class ColorGenerator
    {
        private Color color;
        private double brightness;
        private bool isPowerLimitationActive;

        public ColorGenerator(Color color, double brightness, bool isPowerLimitationActive)
        {
            this.isPowerLimitationActive = isPowerLimitationActive;
            this.brightness = brightness;
            this.color = color;
        }

        /// <summary>
        /// Calculates needed values for RGB and returns device config Color class.
        /// </summary>
        public Models.Device.Config.Color Generate()
        {
            // Channels are scaled so they sum to 255 at brightness 100. Yellow (255, 255, 0) has
            // sum 510 and factor 0.5, giving (127, 127, 0), or (51, 51, 0) with the 0.4
            // power-limitation factor. Black keeps factor 1 and stays black, and brightness 0
            // always gives black.
            double channelSum = color.GetRed() + color.GetGreen() + color.GetBlue();
            var factor = channelSum == 0 ? 1 : 255.0 / channelSum;

            if (brightness == 0)
            {
                return new Models.Device.Config.Color(0, 0, 0);
            }

            factor = (factor / 100) * brightness;

            var powerLimitationFactor = isPowerLimitationActive ? 0.4 : 1;

            return new Models.Device.Config.Color(
                (int)(color.GetRed() * factor * powerLimitationFactor),
                (int)(color.GetGreen() * factor * powerLimitationFactor),
                (int)(color.GetBlue() * factor * powerLimitationFactor)
            );
        }
    }
}
