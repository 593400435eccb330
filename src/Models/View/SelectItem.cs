/*
 * Describes one dropdown option with a label, an enabled flag, and display values derived from
 * them once in the constructor. All properties are read-only, so changing the enabled state needs
 * a new instance.
 */
using System.Windows.Media;

namespace JalsaLix.Models.View
{
    /// <summary>
    /// In a select element (dropdown) almost always a list of strings should be displayed (a list of strings as the options).
    /// But in special cases: A list of &quot;SelectItem&quot;- instances can be provided when a select element receives this type.
    /// The select item allows to specify strings with additional properties (such as &quot;disabled&quot; which means readonly status and
    /// visually different: The opacity is reduced to 50%).
    /// </summary>
    public class SelectItem
    {
        /// <summary>
        /// The visual representation (the string)
        /// </summary>
        public string Label { get; }

        /// <summary>
        /// Enabled or Disabled (readonly attribute in select dropdown is NOT being used for a reason)
        /// </summary>
        public bool Enabled { get; }

        /// <summary>
        /// Visual rendering opacity, derived from the &quot;Enabled&quot; attribute. (1 = 100%, 0.5 = 50%)
        /// </summary>
        public double Opacity { get; }

        /// <summary>
        /// The text color, taken from the application resource &quot;DefaultColor&quot;
        /// </summary>
        public Brush TextColor { get; }

        /// <summary>
        /// Enabled/Disabled respectively readonly is set with the second argument and needs to be specified when
        /// a SelectItem is being supplied as the select element list argument.
        /// </summary>
        /// <param name="label"></param>
        /// <param name="enabled"></param>
        public SelectItem(string label, bool enabled=true)
        {
            Label = label;
            Enabled = enabled;
            // Enabled gives opacity 1 and disabled gives 0.5; no other values occur.
            Opacity =  Enabled ? 1 : 0.5;

            // FindResource searches the application resources and throws when "DefaultColor" is
            // not found, so this constructor needs that resource to exist.
            TextColor = (Brush)App.Current.FindResource("DefaultColor");
        }

    }
}
