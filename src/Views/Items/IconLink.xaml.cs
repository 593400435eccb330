/*
 * Builds a control made of an icon and a text label, which are two separate buttons sharing one
 * click handler. The three factory methods each supply a localized label, an image looked up from
 * application resources and a handler. Two of them switch the shared Section instance to its
 * open-file or new-file section, and the third hands its string action to
 * FileDialog.GetOpenSignalDialog.
 */
namespace JalsaLix.Views.Items;

using JalsaLix.Models.Utilities;
using JalsaLix.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

/// <summary>
/// Interaction logic for IconLink.xaml
/// </summary>
public partial class IconLink : UserControl
{
    /// <summary>
    /// The same handler is attached to both buttons, so clicking the icon or the text has the same
    /// effect.
    /// </summary>
    public IconLink(string content, ImageSource imageSource, RoutedEventHandler onClickHandler)
    {
        this.InitializeComponent();
        this.Label.Content = content;
        this.Image.Source = imageSource;
        this.ImageButton.Click += onClickHandler;
        this.LabelButton.Click += onClickHandler;
    }

    public static IconLink CreateOpenExistingConfigurationIconLink()
    {
        // FindResource throws if the resource key is missing, so each factory fails at creation
        // rather than on click.
        return new IconLink(
            Properties.Resources.LinkLoadFromFile,
            (ImageSource)Application.Current.FindResource("IconOpenActive"),
            (object? sender, RoutedEventArgs args) => Section.GetInstance().Activate(Section.GetInstance().SectionOpenFile)
        );
    }

    public static IconLink CreateNewConfigurationIconLink()
    {
        return new IconLink(
            Properties.Resources.LinkNewConfiguration,
            (ImageSource)Application.Current.FindResource("IconNewActive"),
            (object? sender, RoutedEventArgs args) => Section.GetInstance().Activate(Section.GetInstance().SectionNewFile)
        );
    }

    public static IconLink CreateOpenFileIconLink(System.Action<string> action)
    {
        return new IconLink(
            Properties.Resources.LinkOpenFile,
            (ImageSource)Application.Current.FindResource("IconOpenFile"),
            (object? sender, RoutedEventArgs args) => FileDialog.GetOpenSignalDialog(action)
        );
    }
}
