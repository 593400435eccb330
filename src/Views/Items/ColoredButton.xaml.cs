/*
 * A button whose fill and border are set on the Border named TheBorder inside its template, not on
 * the button itself. A new instance starts with the neutral border colour, and
 * SetActiveBorderBrush and ResetBorderBrush switch between the highlight colour and the neutral
 * one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalsaLix.Models.Configurator.Config;

namespace JalsaLix.Views.Items
{
    /// <summary>
    /// Interaction logic for ColoredButton.xaml
    /// </summary>
    public partial class ColoredButton : UserControl
    {
        public ColoredButton()
        {
            InitializeComponent();
            ResetBorderBrush();
        }

        public void ClearStyles()
        {
            GetBorder().BorderThickness = new Thickness(0);
            GetBorder().CornerRadius = new CornerRadius(0);
        }

        private Border GetBorder()
        {
            // ApplyTemplate builds the template's visual tree if needed, so FindName can return
            // the border even before the control is shown.
            BorderedButton.ApplyTemplate();
            return (Border)BorderedButton.Template.FindName("TheBorder", BorderedButton);
        }

        public void SetContent(string content)
        {
            BorderedButton.Content = content;
        }

        public void SetBackground(Models.Configurator.Config.Color color)
        {
            // An alpha of 191 out of 255 makes the fill about 75% opaque, and each colour channel
            // is cast to byte.
            GetBorder().Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(191, (byte)color.GetRed(), (byte)color.GetGreen(), (byte)color.GetBlue()));
        }

        public void OnClick(RoutedEventHandler handler)
        {
            BorderedButton.Click += handler;
        }

        public void SetActiveBorderBrush()
        {
            GetBorder().BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 215, 160));
        }

        public void ResetBorderBrush()
        {
            GetBorder().BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(204, 204, 212));
        }
    }
}
