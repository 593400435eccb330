/*
 * Dropdown option for a sound, holding an image, a label, a numbered prefix and a frequency
 * description taken from the sound.
 */
using System.Windows.Media;
using JalsaLix.Models.Configurator.Config;

namespace JalsaLix.Models.View
{
    /// <summary>
    /// When generating a list of select element options from libraries, this SoundSelectItem is basically the same
    /// as SelectItem but has more attributes to print/display.
    /// </summary>
    public class SoundSelectItem
    {
        /// <summary>
        /// The &quot;ID&quot; of the sound as a string.
        /// </summary>
        public string Prefix { get; }

        /// <summary>
        /// The image (Could be &quot;null&quot; with the same effect at the front end when printing a source element.)
        /// </summary>
        public ImageSource? Image { get; }

        /// <summary>
        /// The description of the sound (frequency pattern)
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// The sound's name as a string. (The translated version is being derived and given through this &quot;label&quot; argument.
        /// </summary>
        public string Label { get; }

        public SoundSelectItem(ImageSource? image, string label, Sound? sound)
        {
            Image = image;
            Label = label;

            // The prefix is the sound's one-based position in the default list plus a colon: index
            // 0 gives "1:", index 4 gives "5:". A null sound gives an empty prefix and an empty
            // description.
            Prefix = sound == null ? "" : (Sound.GetIndexFromDefault(sound) + 1).ToString() + ":";
            Description = sound == null ? "" : sound.FrequencyDescription;
        }

    }
}
