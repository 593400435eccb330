/*
 * Draws a stage's colour and sound in one printable cell. It shows a coloured square unless the
 * light effect is OFF, and a volume icon when the stage has a sound and the device supports sound.
 * Both go into the same grid cell, so the icon sits centred on top of the square.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.ViewModels.Sections.Configurator.SettingControls;
using JalsaLix.Views.Items;
using static JalsaLix.Properties.Resources;
using LightEffectEnum = JalsaLix.Models.Device.Config.LightEffectEnum;

namespace JalsaLix.Views.Sections.Configurator.SettingPrintColumns
{
    /// <summary>
    /// Interaction logic for Color.xaml
    /// </summary>
    public partial class Color : UserControl, ViewInterface
    {
        public ContentControl CreateFrom(Config config, Stage stage)
        {
            return new Color(config, stage);
        }

        /// <summary>
        /// config has no default here because the sound check reads config.GetDevice(), and with a
        /// null stage the control keeps its XAML content.
        /// </summary>
        public Color(Config config, Stage stage = null)
        {
            InitializeComponent();

            if (stage != null)
            {
                Grid grid = new Grid();

                if(stage.LightEffectEnum != LightEffectEnum.OFF)
                {
                    ColoredButton coloredButton = new ColoredButton();
                    coloredButton.SetBackground(stage.GetColor());
                    // Binding Width to the button's own ActualHeight keeps the swatch square at
                    // whatever height the row gives it.
                    coloredButton.SetBinding(WidthProperty, new System.Windows.Data.Binding("ActualHeight") { Source = coloredButton, Mode = System.Windows.Data.BindingMode.OneWay });
                    coloredButton.SetContent("");
                    coloredButton.VerticalAlignment = VerticalAlignment.Center;
                    coloredButton.HorizontalAlignment = HorizontalAlignment.Center;
                    grid.Children.Add(coloredButton);
                }

                if (stage.SoundIdent != null && config.GetDevice().HasSound)
                {
                    // The icon is at most 20 by 20 and ignores hit testing, so mouse input reaches
                    // the swatch beneath it.
                    Image soundIcon = new Image()
                    {
                        Source = (ImageSource)Application.Current.FindResource("IconVolume"),
                        MaxHeight = 20,
                        MaxWidth = 20,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        VerticalAlignment = VerticalAlignment.Center,
                        Stretch = Stretch.Uniform,
                        IsHitTestVisible = false
                    };
                    grid.Children.Add(soundIcon);
                }

                // If the effect is OFF and there is no sound, the cell becomes an empty grid.
                Content = grid;
            }
        }
    }
}
