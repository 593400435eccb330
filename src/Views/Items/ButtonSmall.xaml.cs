/*
 * A smaller variant of the wrapped button: content, background and click handlers go to the inner
 * bordered button, while the width cap applies to the whole control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace JalsaLix.Views.Items
{
    /// <summary>
    /// Interaction logic for ButtonSmall.xaml
    /// </summary>
    public partial class ButtonSmall : UserControl
    {
        public ButtonSmall()
        {
            InitializeComponent();
        }

        public void SetContent(object content)
        {
            BorderedButton.Content = content;
        }
        public void SetBackground(Brush brush)
        {
            BorderedButton.Background = brush;
        }

        /// <summary>
        /// The cap is set on this user control, not on the inner button.
        /// </summary>
        public void SetMaxWidth(int width)
        {
            MaxWidth = width;
        }

        public void OnClick(RoutedEventHandler handler)
        {
            BorderedButton.Click += handler;
        }
    }
}
