/*
 * A small button with an icon: content, background and click handlers go to the inner bordered
 * button, and the icon image is found in its template.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace JalsaLix.Views.Items
{
    /// <summary>
    /// Interaction logic for IconButtonSmall.xaml
    /// </summary>
    public partial class IconButtonSmall : UserControl
    {
        public IconButtonSmall()
        {
            InitializeComponent();
        }

        public void SetContent(object content, ImageSource iconImageSource)
        {
            BorderedButton.Content = content;
            // ApplyTemplate makes sure the template's Image named TheIconImage exists before
            // FindName looks it up.
            BorderedButton.ApplyTemplate();
            Image icon = (Image)BorderedButton.Template.FindName("TheIconImage", BorderedButton);
            icon.Source = iconImageSource;
        }

        public void SetBackground(Brush brush)
        {
            BorderedButton.Background = brush;
        }

        public void OnClick(RoutedEventHandler handler)
        {
            BorderedButton.Click += handler;
        }
    }
}
