/*
 * Builds a 25 by 25 grid of 11 px colour buttons (275 px square) and stores the colour of the last
 * button clicked in SelectedColor. Call AddTo before OnSelect, because OnSelect only attaches its
 * handler to buttons that already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.ViewModels.Utilities;

namespace JalsaLix.ViewModels.Sections.Configurator
{
    public class SelectColorFromPicker
    {
        private List<Button> buttons = new List<Button>();
        public Color? SelectedColor { get; private set;  }

        public void AddTo(StackPanel stackPanel)
        {
            // Declared as a double so the divisions below are done in floating point.
            double colors = 25;

            Grid grid = new Grid();
            grid.Margin = new Thickness(0, 0, 0, 20);
            grid.ShowGridLines = false;

            for (int i = 0; i < colors; i++)
            {
                RowDefinition row = new RowDefinition();
                row.Height = new GridLength(11, GridUnitType.Pixel);
                grid.RowDefinitions.Add(row);
            }

            for (int i = 0; i < colors; i++)
            {
                ColumnDefinition column = new ColumnDefinition();
                column.Width = new GridLength(11, GridUnitType.Pixel);
                grid.ColumnDefinitions.Add(column);
            }

            for (int i = 0; i < colors; i++)
            {
                for (int j = 0; j < colors; j++)
                {
                    // Row i drives the first value and column j the second, each running from 0 to
                    // 255 in 24 steps. The third value falls from 255 to 0 as max(i, j) grows. For
                    // example, i = 12, j = 0 gives (127, 0, 127) after truncation, and i = j = 24
                    // gives (255, 255, 0).
                    var color = new Models.Configurator.Config.Color(
                        (int)(i * 255.0 / (colors - 1)), 
                        (int)(j * 255.0 / (colors - 1)),
                        (int)((colors - 1 - Math.Max(i,j)) / (colors - 1) * 255.0)
                    );
                    
                    var button = new Button();
                    button.Style = (Style) Application.Current.FindResource("ButtonHoverTransparentStyles");
                    this.buttons.Add(button);
                    button.Background = Converter.GetSolidColorBrushFromColor(color);
                    button.BorderThickness = new Thickness(0, 0, 0, 0);
                    button.VerticalAlignment = VerticalAlignment.Stretch;
                    button.HorizontalAlignment = HorizontalAlignment.Stretch;
                    // The negative right and bottom margins make each button reach 2.2 px into the
                    // neighbouring cells.
                    button.Margin = new Thickness(0, 0, -2.2, -2.2);
                    // This handler is subscribed before any OnSelect handler, so SelectedColor is
                    // already set when those handlers run.
                    button.Click += (sender, args) =>
                    {
                        SelectedColor = color;
                    };
                    
                    Grid.SetRow(button, i);
                    Grid.SetColumn(button, j);

                    grid.Children.Add(button);
                }
            }

            stackPanel.Children.Add(grid);
        }

        public void OnSelect(RoutedEventHandler handler)
        {
            // Each call adds another subscription, and it covers buttons from every earlier AddTo
            // call on this instance.
            foreach (Button button in this.buttons)
            {
                button.Click += handler;
            }
        }
    }
}
