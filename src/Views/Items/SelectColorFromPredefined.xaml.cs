/*
 * Shows a row of buttons, one for each predefined color, and lets the user pick one. Each button's
 * click handler resets the border of every button in the shared list, marks its own border active,
 * stores its color and passes it to the callback given to the constructor. Hide and Show switch
 * the control's visibility, and GetSelectedColor returns whichever color was clicked last.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.ViewModels.Sections.Configurator;

namespace JalsaLix.Views.Items
{
    public partial class SelectColorFromPredefined : UserControl, SelectColorInterface
    {
        /// <summary>
        /// Holds every button made in the constructor, so that a click handler can reset the
        /// borders of all the others.
        /// </summary>
        private List<ColoredButton> buttons = new List<ColoredButton>();
        public Color selectedColor;
        
        public SelectColorFromPredefined(Action<Color> onSelectedAction)
        {
            InitializeComponent();

            foreach (Color color in Color.GetPredefined())
            {
                ColoredButton button = new ColoredButton();
                buttons.Add(button);
                button.SetBackground(color);
                button.Width = 30;
                button.Height = 30;
                button.Margin = new Thickness(0, 0, 10, 10);
                // The lambda captures this loop's own button and color, so each handler stores and
                // reports the color of the button that was clicked.
                button.OnClick((sender, args) =>
                {
                    foreach (ColoredButton otherButton in buttons)
                    {
                        otherButton.ResetBorderBrush();
                    }
                    button.SetActiveBorderBrush();
                    selectedColor = color;
                    onSelectedAction(selectedColor);
                });
                TheStackPanel.Children.Add(button);
            }
        }
        
        public void Hide()
        {
            Visibility = Visibility.Collapsed;
        }

        public void Show()
        {
            Visibility = Visibility.Visible;
        }
        
        /// <summary>
        /// Returns the field's initial value until some button has been clicked.
        /// </summary>
        public Color GetSelectedColor()
        {
            return selectedColor;
        }
    }
}
