/*
 * Covers the page with a dimmed backdrop and shows a title above a running progress bar while
 * work is in progress; the section view model puts it into the load-indicator host and takes it
 * away again.
 */
namespace JalsaLix.Views.Items;

public partial class LoadIndicator
{

    public LoadIndicator(string title)
    {
        InitializeComponent();
        TitleLabel.Content = title;
    }
}
