/*
 * Adds a delete button beside each state that removes that state from the configuration and then
 * calls InvokeOnChange. The button is placed directly into the shared grid at the item's row
 * instead of being returned. Row heights scale with each item's span.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using JalsaLix.Models.Configurator.Config;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStateControl : AbstractSettingControl
    {
        public ConfigStateControl(Models.Configurator.Config.Config config, ContentControl targetControl, System.Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
        }

        protected override ContentControl GetContentControl(
            ConfigItemInterface item,
            Grid grid,
            int index
        )
        {
            var state = (State)item;
            // Delete button
            Image image = new Image();
            image.Source = (ImageSource)Application.Current.FindResource("IconClose");
            image.VerticalAlignment = VerticalAlignment.Center;
            image.HorizontalAlignment = HorizontalAlignment.Center;
            image.Width = 10;
            image.Height = 10;

            // No delete button is added when only one item remains, so the last state cannot be
            // removed.
            if (GetItems().Count > 1)
            {
                // Add button with image preview
                var imageButton = new Button();
                imageButton.BorderBrush = Brushes.Transparent;
                imageButton.Background = Brushes.Transparent;
                imageButton.Style = (Style)Application.Current.FindResource("ButtonHoverTransparentStyles");

                imageButton.Content = image;
                imageButton.VerticalAlignment = VerticalAlignment.Center;

                imageButton.Click += (object sender, RoutedEventArgs args) =>
                {
                    Config.GetStates().Remove(state);
                    InvokeOnChange();
                };

                grid.Children.Add(imageButton);
                // The item index is converted to a grid index and then to a grid row, which keeps
                // the button aligned with its state.
                Grid.SetRow(imageButton, GetRowFromGridIndex(GetGridIndexFromItemIndex(index)));
            }

            // Null is returned because the button has already been added to the grid.
            return null;
        }

        protected override GridLength GetGridRowHeight(int index)
        {
            // Each span unit is 80 units high, so a state with span 2 gets a 160 unit row.
            return new GridLength(80 * GetItems()[GetItemIndexFromGridIndex(index)].Span);
        }
    }
}
