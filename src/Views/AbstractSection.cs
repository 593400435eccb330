/*
 * Base of the six sections of the main window. Activate shows the section in the window's section
 * host and Restore takes it away again; a popup restores the current section while it is open and
 * activates it again on close. DuplicateStateful builds a fresh copy of the section, which a
 * language change puts in place of the old one.
 */
using System.Windows.Controls;
using JalsaLix.Models.View;

namespace JalsaLix.Views
{
    public abstract class AbstractSection : UserControl
    {
        public virtual void Activate(ViewContext context)
        {
            // A section that has a title sets it after this call.
            context.SectionContext.GetTitle().Content = null;
            context.SectionContext.GetContentControl().Content = this;
        }

        public virtual void Restore(ViewContext context)
        {
            context.SectionContext.GetContentControl().Content = null;
        }

        public abstract AbstractSection DuplicateStateful();
    }
}
