/*
 * Lays out the config-wide print page: the config's preview image, a pin selector built with no
 * pin combination, the device name with its article number, and one ConfigStageView each for
 * colour, brightness, effect, sound and pin. Only the colour column is given the config.
 */
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Properties;
using JalsaLix.ViewModels.Sections.Configurator.SettingControls;
using JalsaLix.Views.Items;
using JalsaLix.Views.Sections.Configurator.SettingPrintColumns;
using Color = JalsaLix.Views.Sections.Configurator.SettingPrintColumns.Color;
using Brightness = JalsaLix.Views.Sections.Configurator.SettingPrintColumns.Brightness;
using LightEffect = JalsaLix.Views.Sections.Configurator.SettingPrintColumns.LightEffect;
using Sound = JalsaLix.Views.Sections.Configurator.SettingPrintColumns.Sound;
using Pin = JalsaLix.Views.Sections.Configurator.SettingPrintColumns.Pin;

namespace JalsaLix.Views.Sections.Configurator
{
    /// <summary>
    /// Will be shows when Print Configuration PDF was choosen 
    /// </summary>
    public partial class PrintConfigStagePage : UserControl
    {
        public PrintConfigStagePage(Config config)
        {
            InitializeComponent();

            SimulatorImage.Source = config.PreviewImage.GetBitmapImage();
            var pinSelector = new PinSelector(SimulationBottomStackPanel, null, config);
            pinSelector.Build(null);

            TitleTextBox.Text = config.GetDevice().Name + "\n" + string.Format(Properties.Resources.Device_ArtNr_Prefix, config.GetDevice().ArtNr);

            new ConfigStageView(config, SettingsColor, new Color(config)).Build();
            new ConfigStageView(config, SettingsBrightness, new Brightness(null, null)).Build();
            new ConfigStageView(config, SettingsEffect, new LightEffect(null, null)).Build();
            new ConfigStageView(config, SettingsSound, new Sound(null, null)).Build();
            new ConfigStageView(config, SettingsPIN, new Pin(null, null)).Build();

            // Opacity 0.5 dims the sound label but keeps it visible, so a device without sound
            // still shows the row, greyed out.
            if (!config.GetDevice().HasSound)
            {
                SoundLabelGrid.Opacity = 0.5;
            }
        }
    }
}
