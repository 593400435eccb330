/*
 * Binds an optional menu item to an AbstractSection and forwards activation and restore calls to
 * both. Activate and Restore pass the shared ViewContext on to the section, and UpdateLayout swaps
 * the section for its stateful duplicate.
 */
using JalsaLix.Views;

namespace JalsaLix.Models.View
{
    /// <summary>
    /// The menu items on the left side of the window represent &quot;sections&quot;. Each section binds a menu item
    /// to the content displayed for it.
    /// </summary>
    public class Section
    {
        /// <summary>
        /// Menu item button (reusable code)
        /// </summary>
        private MenuItem? _menu;

        /// <summary>
        /// When the menu items have been defined/specified, they can be used with an AbstractSection accordingly.
        /// </summary>
        public AbstractSection? contentControl { get; private set; }

        /// <summary>
        /// Constructor with given menu item button and the abstract section
        /// </summary>
        /// <param name="menu"></param>
        /// <param name="contentControl"></param>
        public Section(MenuItem? menu, AbstractSection contentControl)
        {
            this.contentControl = contentControl;
            _menu = menu;
        }

        /// <summary>
        /// Activate in general in UI (menu item design changes)
        /// </summary>
        /// <param name="context"></param>
        public void Activate(ViewContext context)
        {
            // The menu item is optional, so a section without one still activates its content.
            _menu?.Activate();
            // Content is activated after the menu look changes; contentControl must be set here
            // even though its type allows null.
            contentControl.Activate(context);
        }

        /// <summary>
        /// Restore in general in UI. The method is used when the user switches between different sections.
        /// (= When changing the viewpoint.)
        /// </summary>
        /// <param name="context"></param>
        public void Restore(ViewContext context)
        {
            // Reverse order of Activate: content first, then the menu item.
            contentControl.Restore(context);
            _menu?.Restore();
        }

        /// <summary>
        /// When updating the layout while being active, update the internal section values
        /// </summary>
        public void UpdateLayout()
        {
            // Replaces the stored section with the object DuplicateStateful returns; later
            // Activate and Restore calls go to that new object.
            contentControl = contentControl.DuplicateStateful();
        }

    }
}
