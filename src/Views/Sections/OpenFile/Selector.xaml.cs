/*
 * A wrapping panel that holds the recent-file previews; its child count lets the open-file section
 * stop at six.
 */
using System.Windows.Controls;

namespace JalsaLix.Views.Sections.OpenFile;

public partial class Selector
{
    public Selector()
    {
        InitializeComponent();
    }

    public void Append(ContentControl contentControl)
    {
        Panel.Children.Add(contentControl);
    }

    public int GetChildrenCount()
    {
        return Panel.Children.Count;
    }
}
