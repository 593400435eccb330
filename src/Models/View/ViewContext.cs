/*
 * Groups the three UI hosts a section needs: the popup control, the load indicator control and the
 * section title and content. Every property is set once in the constructor and read-only
 * afterwards, so one instance can be passed to all sections.
 */
using System.Windows.Controls;

namespace JalsaLix.Models.View
{
    /// <summary>
    /// UI item management: Store the content controls that can be manipulated.
    /// There are three different content controls for popups, the load indicator and the actual main context, each with a section and title (section).
    /// </summary>
    public class ViewContext
    {
        /// <summary>
        /// (Any) Popup
        /// </summary>
        public ContentControl PopupContentControl { get; }

        /// <summary>
        /// Section title and manipulatable content as WPF references
        /// </summary>
        public SectionContext SectionContext { get; }

        /// <summary>
        /// Section item of the load indicator
        /// </summary>
        public ContentControl LoadIndicatorContentControl { get; }

        public ViewContext(ContentControl popupContentControl, ContentControl loadIndicatorContentControl, SectionContext sectionContext)
        {
            LoadIndicatorContentControl = loadIndicatorContentControl;
            this.SectionContext = sectionContext;
            PopupContentControl = popupContentControl;
        }
    }
}
