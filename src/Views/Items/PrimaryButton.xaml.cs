/*
 * Wraps a single inner button and exposes only its text, its background and its click
 * subscription, so callers never reach the inner button directly.
 */
namespace JalsaLix.Views.Items;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

/// <summary>
/// Interaction logic for PrimaryButton.xaml
/// </summary>
public partial class PrimaryButton : UserControl
{
    public PrimaryButton()
    {
        this.InitializeComponent();
    }

    public void SetContent(string content)
    {
        this.BorderedButton.Content = content;
    }

    public void SetBackground(Brush brush)
    {
        this.BorderedButton.Background = brush;
    }

    /// <summary>
    /// Handlers accumulate; each call adds another one to the inner button's Click.
    /// </summary>
    public void OnClick(RoutedEventHandler handler)
    {
        this.BorderedButton.Click += handler;
    }
}
