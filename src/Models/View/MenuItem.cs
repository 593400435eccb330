/*
 * Switches a menu button between an active and an inactive look by changing its background and
 * border brushes and showing one of two images. Activate and Restore touch only these visuals and
 * can be called in any order or repeatedly; after either call exactly one of the two images is
 * visible.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JalsaLix.Models.View
{
    /// <summary>
    /// The MenuItem implements the exchange process of small elements in the UI: Active, Inactive/Default state.
    /// </summary>
    public class MenuItem
    {
        /// <summary>
        /// The button around that has a border and changable background
        /// </summary>
        private Button _button;

        /// <summary>
        /// The inactive image
        /// </summary>
        private Image _image;

        /// <summary>
        /// The active image
        /// </summary>
        private Image _imageActive;

        /// <summary>
        /// Constructor with:
        /// - Actual WPF Button (with border and background)
        /// - Active image, only displayed when &quot;MenuItem.Activate()&quot; is being called
        /// - Inactive image, only dislayed &quot;[...]&quot; NOT being called
        /// </summary>
        /// <param name="button"></param>
        /// <param name="image"></param>
        /// <param name="imageActive"></param>
        public MenuItem(Button button, Image image, Image imageActive)
        {
            _image = image;
            _button = button;
            _imageActive = imageActive;
        }

        /// <summary>
        /// Activate (in the UI, no functionality is bound atm and this is to be done by the user.)
        /// </summary>
        public void Activate()
        {
            // Both brushes are looked up by key in the application resources on every call.
            _button.Background = ((Brush)App.Current.Resources["MenuItemActiveBackground"]);
            _button.BorderBrush = ((Brush)App.Current.Resources["MenuItemActiveLeftBorderColor"]);
            // Collapsed rather than Hidden, so the inactive image takes no layout space while the
            // active one shows.
            _image.Visibility = Visibility.Collapsed;
            _imageActive.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Restore the default state (not active)
        /// </summary>
        public void Restore()
        {
            // Transparent, unlike a null brush, still takes mouse hits in WPF, so the whole button
            // area stays clickable.
            _button.Background = Brushes.Transparent;
            _button.BorderBrush = Brushes.Transparent;
            _image.Visibility = Visibility.Visible;
            _imageActive.Visibility = Visibility.Collapsed;
        }

    }
}
