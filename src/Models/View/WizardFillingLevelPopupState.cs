/*
 * Holds the filling-level wizard settings (a device, stage count, segment allocation and two
 * colours) and turns them into a colour list. In the default mode the list is only the base
 * colour; in gradient mode each stage gets a colour stepped from Color1 toward Color2, and the
 * list is then reversed.
 */
using System.Collections.Generic;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.ViewModels.Sections;

namespace JalsaLix.Models.View
{

    /// <summary>
    /// Specific state of a pop-up configurator: State of the filling level configuration
    /// </summary>
    public class WizardFillingLevelPopupState : WizardPopupStateInterface
    {
        /// <summary>
        /// Integer values for ColorMode; GetColors treats 0 as the default mode and any other value
        /// as gradient.
        /// </summary>
        public const int COLOR_MODE_DEFAULT = 0;
        public const int COLOR_MODE_GRADIENT = 1;

        /// <summary>
        /// Only used with &quot;COLOR_MODE_GRADIENT&quot;
        /// </summary>
        public Color Color2 { get; set; }

        /// <summary>
        /// Base color
        /// </summary>
        public Color Color1 { get; set; }

        /// <summary>
        /// Segment allocation enum property
        /// </summary>
        public SegmentAllocationEnum SegmentAllocationEnum { get; set; }

        /// <summary>
        /// Amount of stages
        /// </summary>
        public int AmountOfStages { get; set; }

        /// <summary>
        /// Selected device
        /// </summary>
        public Models.Configurator.Config.Device Device { get; set; }

        /// <summary>
        /// Color mode (keep it as an int)
        /// </summary>
        public int ColorMode { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public WizardFillingLevelPopupState()
        {
            DeviceSelector selector = new DeviceSelector(DeviceVariantEnum.FIFTEEN_SEGMENTS_WITH_SIREN);
            this.Device = selector.GetSelected();

            // Default: Need to specify that here since the Device class is unspecified.
            AmountOfStages = this.Device.SegmentCount;
            SegmentAllocationEnum = SegmentAllocationEnum.TOP_FILL;
            Color1 = new Color(0, 255, 0);
            Color2 = new Color(255, 0, 0);
            ColorMode = COLOR_MODE_DEFAULT;
        }

        public WizardFillingLevelPopupState Duplicate()
        {
            // MemberwiseClone leaves the Device reference shared between copies; only the two
            // colours are duplicated.
            WizardFillingLevelPopupState instance = (WizardFillingLevelPopupState)MemberwiseClone();

            instance.Color1 = Color1.Duplicate();
            instance.Color2 = Color2.Duplicate();

            return instance;
        }

        /// <summary>
        /// Build a color pattern out of a list of stages
        /// </summary>
        /// <returns></returns>
        public List<Color> GetColors()
        {
            List<Color> colors = new List<Color>();
            if (ColorMode == COLOR_MODE_DEFAULT)
            {
                // Default mode: One color on the actual number of stages on the pattern
                colors.Add(Color1);
                // The returned list holds the Color1 object itself, not a copy.
                return colors;
            }

            /*
             * Gradient: Slize the space (thats the characteristic here, therefore /AmountOfStages)
             * and linear inter/extrapolate with the discrete differences intensityColor1PerAmountOfStages++ until intensity is getting close to color 2.
             */

            for (int i = 0; i < AmountOfStages; i++)
            {
                // Example with Color1 (0,255,0), Color2 (255,0,0) and 3 stages: the step is 85 per
                // channel, giving (0,255,0), (85,170,0) and (170,85,0). Color2 itself is never
                // reached because i stops at AmountOfStages - 1, and the int cast truncates each
                // step toward zero. With zero stages the loop does not run and the list is empty.
                colors.Add(
                    new Color(
                        Color1.GetRed() + (int)((0.0 + (this.Color2.GetRed() - this.Color1.GetRed())) / AmountOfStages * i),
                        Color1.GetGreen() + (int)((0.0 + (this.Color2.GetGreen() - this.Color1.GetGreen())) / AmountOfStages * i),
                        Color1.GetBlue() + (int)((0.0 + (this.Color2.GetBlue() - this.Color1.GetBlue())) / AmountOfStages * i)
                    )
                );
            }

            // Then reverse the order.
            colors.Reverse();
            // After reversal the example reads (170,85,0), (85,170,0), (0,255,0), so Color1 ends
            // up last.
            return colors;
        }


    }

}
