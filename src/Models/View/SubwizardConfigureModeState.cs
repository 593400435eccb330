/*
 * Keeps one colour per stage for the configure sub-wizard, where the stage count can change after
 * construction. The colour list only grows: reading the colours pads it with copies of the default
 * colour up to the current count, and a lower count hides the extra colours without deleting them,
 * so raising the count again brings them back.
 */
using System.Collections.Generic;
using JalsaLix.Models.Configurator.Config;

namespace JalsaLix.Models.View
{
    /// <summary>
    /// In the device selector, when the user is navigating, there are two special sections in which the user can choose
    /// the signaling pattern location or the colours pattern (set the configuration)
    /// </summary>
    public class SubwizardConfigureModeState : WizardPopupStateInterface
    {
        /// <summary>
        /// Color list, always of type Color
        /// </summary>
        private List<Color> colors = new();

        /// <summary>
        /// Default, used to fill up the colors when more stages are requested than colors exist.
        /// </summary>
        private Color defaultColor;

        /// <summary>
        /// Contructor (amount of stages and the default color)
        /// </summary>
        /// <param name="amountOfStages"></param>
        /// <param name="defaultColor"></param>
        public SubwizardConfigureModeState(int amountOfStages, Color defaultColor)
        {
            this.defaultColor = defaultColor;
            this.AmountOfStages = amountOfStages;
        }

        /// <summary>
        /// Amount of stages
        /// </summary>
        public int AmountOfStages { set; get; }

        /// <summary>
        /// Update colors
        /// </summary>
        private void UpdateColors()
        {
            // Starts at the current list length, so existing colours are kept and nothing is added
            // when the list is already long enough.
            for (int i = colors.Count; i < AmountOfStages; i++)
            {
                // A fresh copy per stage, so editing one stage's colour leaves the default and the
                // other stages unchanged.
                colors.Add(defaultColor.Duplicate());
            }
        }

        /// <summary>
        /// Returns the colors (and calls the method to update the colors, if needed)
        /// Then, a copy of the colors from 0 to AmountOfStages - 1 is returned.
        /// </summary>
        /// <returns></returns>
        public List<Color> GetColors()
        {
            UpdateColors();
            // Example: three stored colours and AmountOfStages 2 return the first two. GetRange
            // gives a new list, but its Color objects are the stored ones.
            return colors.GetRange(0, AmountOfStages);
        }

        public SubwizardConfigureModeState Duplicate()
        {
            // MemberwiseClone copies AmountOfStages and the defaultColor reference; only the
            // colour list is replaced with copies below.
            SubwizardConfigureModeState instance = (SubwizardConfigureModeState)MemberwiseClone();
            List<Color> duplicatedColors = new List<Color>();
            foreach (Color color in colors)
            {
                duplicatedColors.Add(color.Duplicate());
            }
            instance.colors = duplicatedColors;
            return instance;
        }

    }
}
