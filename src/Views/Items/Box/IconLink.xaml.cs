/*
 * Builds clickable links from a caption, an optional icon and a click handler. The static
 * factories pair a localized caption from the string resources with an icon looked up by key in
 * the application resources, and a missing key makes FindResource throw. Captions are read when a
 * factory runs, so existing links keep their text after a language change. SetEnabled dims a link
 * and blocks clicks on it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalsaLix.Properties;
using JalsaLix.ViewModels;

namespace JalsaLix.Views.Items.Box;

public partial class IconLink
{

    public IconLink(string content, ImageSource? imageSource, RoutedEventHandler onClickHandler)
    {
        InitializeComponent();
        Label.Content = content;
        Image.Source = imageSource;
        Button.Click += onClickHandler;
    }

    public void SetEnabled(bool enabled)
    {
        // https://stackoverflow.com/a/4778217
        Opacity = enabled ? 1 : 0.4;
        // With hit testing off, mouse clicks no longer reach the button, while the lowered opacity
        // shows the link as disabled.
        IsHitTestVisible = enabled;
    }

    public static IconLink CreateEditConfigurationIconLink(RoutedEventHandler onClickHandler)
    {
        return new IconLink(Properties.Resources.LinkEditConfiguration, (ImageSource) Application.Current.FindResource("IconConfigurationActive"), onClickHandler);
    }

    public static IconLink CreateOpenFileIconLink(RoutedEventHandler onClickHandler)
    {
        return new IconLink(Properties.Resources.LinkLoadFromFile, (ImageSource) Application.Current.FindResource("IconOpenActive"), onClickHandler);
    }

    public static IconLink CreateOpenManualIconLink(RoutedEventHandler onClickHandler)
    {
        return new IconLink(Properties.Resources.LinkOpenManual, (ImageSource) Application.Current.FindResource("IconPdf"), onClickHandler);
    }

    public static IconLink CreateEditIconLink(RoutedEventHandler onClickHandler)
    {
        return new IconLink(Properties.Resources.LinkEdit, (ImageSource) Application.Current.FindResource("IconConfigurationActive"), onClickHandler);
    }
    
    public static IconLink CreateUseTemplateIconLink(RoutedEventHandler onClickHandler)
    {
        return new IconLink(Properties.Resources.LinkUseTemplate, (ImageSource) Application.Current.FindResource("IconConfigurationActive"), onClickHandler);
    }

    public static IconLink CreateToDeviceIconLink(RoutedEventHandler onClickHandler)
    {
        return new IconLink(Properties.Resources.LinkToDevice, (ImageSource) Application.Current.FindResource("IconToDevice"), onClickHandler);
    }

    public static IconLink CreateNewConfigurationLink()
    {
        // The Section singleton is fetched at click time, not when the link is built, and the
        // click switches to the new-file section.
        return new IconLink(Properties.Resources.LinkNewConfiguration, (ImageSource) Application.Current.FindResource("IconNewActive"), (sender, args) => Section.GetInstance().Activate(Section.GetInstance().SectionNewFile));
    }

    public static IconLink CreateNewFromTemplateLink()
    {
        return new IconLink(Properties.Resources.LinkNewFromTemplate, (ImageSource) Application.Current.FindResource("IconBrowseActive"), (sender, args) => Section.GetInstance().Activate(Section.GetInstance().SectionTemplates));
    }

    /// <summary>
    /// Text-only links pass a null icon, which leaves the image empty.
    /// </summary>
    public static IconLink CreateTextOnly(string name, RoutedEventHandler onClickHandler)
    {
        return new IconLink(name, null, onClickHandler);
    }
}
