/*
 * Wraps the bordered button from XAML so callers can set its content and background and attach
 * click handlers without reaching into the inner control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JalsaLix.Views.Items
{
    /// <summary>
    /// Interaction logic for Button.xaml
    /// </summary>
    public partial class Button : UserControl
    {
        public Button()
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

        public void OnClick(RoutedEventHandler handler)
        {
            BorderedButton.Click += handler;
        }

        /// <summary>
        /// Raising Click on the inner button runs every handler added through OnClick, just as a
        /// real click would.
        /// </summary>
        public void InvokeOnClick()
        {
            this.BorderedButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
        }
    }
}
