/*
 * Lays out one state's print page. The state name, its pin combination shown as a disabled
 * PinMultiSelector, and, for devices with sound, the sound settings go into StateInfoStackPanel.
 * After that come the state's preview image, a pin selector built from the state's pins, the
 * device title, and StateStageView columns for colour, brightness and effect.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Properties;
using JalsaLix.ViewModels.Sections.Configurator;
using JalsaLix.ViewModels.Sections.Configurator.SettingControls;
using JalsaLix.Views.Items;
using JalsaLix.Views.Sections.Configurator.SettingPrintColumns;
using Color = JalsaLix.Views.Sections.Configurator.SettingPrintColumns.Color;
using Brightness = JalsaLix.Views.Sections.Configurator.SettingPrintColumns.Brightness;
using LightEffect = JalsaLix.Views.Sections.Configurator.SettingPrintColumns.LightEffect;

namespace JalsaLix.Views.Sections.Configurator
{
    /// <summary>
    /// Will be shows when Print Configuration PDF was choosen
    /// </summary>
    public partial class PrintStateStagePage : UserControl
    {
        public PrintStateStagePage(Config config, State state)
        {
            InitializeComponent();

            // Appends a left-aligned label to the end of StateInfoStackPanel, after every child
            // already placed there.
            Func<string, TextLabel> addLabel = (s) =>
            {
                var label = new TextLabel();
                label.Content = s;
                label.HorizontalAlignment = HorizontalAlignment.Left;
                StateInfoStackPanel.Children.Add(label);
                return label;
            };
            
            TextLabel stateName = new TextLabel();
            stateName.Margin = new Thickness(0, 0, 0, 20);
            stateName.SetContent(state.Name);
            stateName.HorizontalAlignment = HorizontalAlignment.Left;
            // The XAML already puts SoundLabelGrid in this panel, so inserting at 0 gives
            // [stateName, SoundLabelGrid].
            StateInfoStackPanel.Children.Insert(0, stateName);

            PinMultiSelector pinSelector = new PinMultiSelector(config, state.PinCombination);
            pinSelector.IsEnabled = false;
            pinSelector.SetBorderThickness(2);
            pinSelector.Margin = new Thickness(0, 0, 0, 20);
            pinSelector.HorizontalAlignment = HorizontalAlignment.Left;
            // Index 2 is valid only because exactly those two children exist by now. The pin
            // selector lands after SoundLabelGrid, and labels added later follow it.
            StateInfoStackPanel.Children.Insert(2, pinSelector);

            if (config.GetDevice().HasSound)
            {
                addLabel(SelectSoundButton.GetLabel(state));
                if (state.CustomSound != null)
                {
                    // A frequency of 0 is left out. With Frequency1 = 440, Frequency2 = 0 and
                    // Frequency3 = 0, only the first frequency line is added.
                    if (state.CustomSound.Frequency1 != 0)
                    {
                        addLabel("- " + Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelFrequency1 + ": " + state.CustomSound.Frequency1);
                    }

                    if (state.CustomSound.Frequency2 != 0)
                    {
                        addLabel("- " + Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelFrequency2 + ": " + state.CustomSound.Frequency2);
                    }

                    if (state.CustomSound.Frequency3 != 0)
                    {
                        addLabel("- " + Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelFrequency3 + ": " + state.CustomSound.Frequency3);
                    }

                    // Hold time, pauses and repeat count are always listed, even when they are 0.
                    addLabel("- " + Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelHoldtime + ": " + state.CustomSound.HoldTime);
                    addLabel("- " + Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelPauseAfterRepeat + ": " + state.CustomSound.AfterRepeatPause);
                    addLabel("- " + Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelPauseBetweenCycles + ": " + state.CustomSound.CyclePause);
                    addLabel("- " + Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelRepeatCount + ": " + state.CustomSound.RepeatCount);
                }
            }
            
            SimulatorImage.Source = state.PreviewImage.GetBitmapImage();
            var selector = new PinSelector(SimulationBottomStackPanel, null, config);
            selector.Build(state.PinCombination);

            TitleTextBox.Text = config.GetDevice().Name + "\n" + string.Format(Properties.Resources.Device_ArtNr_Prefix, config.GetDevice().ArtNr);
            
            new StateStageView(config, state, SettingsColor, new Color(config)).Build();
            new StateStageView(config, state, SettingsBrightness, new Brightness(null, null)).Build();
            new StateStageView(config, state, SettingsEffect, new LightEffect(null, null)).Build();

            // Opacity 0 hides the label but keeps its space in the layout, unlike the 0.5 dimming
            // on the config page.
            if (!config.GetDevice().HasSound)
            {
                SoundLabelGrid.Opacity = 0;
            }
        }
    }
}
