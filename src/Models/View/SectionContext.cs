/*
 * Holds the title label and the content control of the section area, both fixed at construction,
 * and hands them out through two getters. Callers change the label text or swap the content
 * control's Content to show another section; this class never modifies either element itself.
 */
using System.Windows.Controls;

namespace JalsaLix.Models.View
{
    /// <summary>
    /// A section seems to have a title and a content control that can be modified - to display different things as the user
    /// clicks around in the UI.
    /// </summary>
    public class SectionContext
    {
        /// <summary>
        /// The header/title element
        /// </summary>
        private Label _title;

        /// <summary>
        /// The content displayed (a ContentControl which is replaced on demand)
        /// </summary>
        private ContentControl _contentControl;

        /// <summary>
        /// Constructor with the title label and the content control of the section.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="contentControl"></param>
        public SectionContext(Label title, ContentControl contentControl)
        {
            // Both references are stored as given, with no null check, and the getters return
            // these same instances.
            _contentControl = contentControl;
            _title = title;
        }
        
        /// <summary>
        /// Get the label (or &quot;Title text block&quot;)
        /// </summary>
        /// <returns></returns>
        public Label GetTitle()
        {
            return _title;
        }

        /// <summary>
        /// Get the content control (or &quot;Current section element&quot;)
        /// </summary>
        /// <returns></returns>
        public ContentControl GetContentControl()
        {
            return _contentControl;
        }
    }
}
