/*
 * Builds the simulator's mute toggle button and keeps the button icon and the simulator's IsMuted
 * in step with one flag. The constructor loads the icon images from application resources. Build
 * creates the button and adds it to the given stack panel. Toggle only shows or hides that button,
 * so Build must run before it. The flag starts true and the first icon is the mute icon, so the
 * control opens in the muted state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.ViewModels.Sections.Configurator.SettingControls;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Popup;
using JalsaLix.Views.Sections.Configurator;
using Button = JalsaLix.Views.Items.Button;
using Image = System.Windows.Controls.Image;

namespace JalsaLix.ViewModels.Sections.Configurator
{
    public class SimulatorSoundControl
    {
        private Image volumeMuteImage;
        private Image volumeMuteActiveImage;
        private Image volumeImage;
        private Image volumeActiveImage;
        
        /// <summary>
        /// Starts true, so the first click unmutes. Each click flips the flag and pushes the new
        /// value to the simulator.
        /// </summary>
        private bool shouldMuteSimulator = true;
        private StackPanel stackPanel;
        private Simulator? simulator;
        private Button? simulationMuteButton;

        public SimulatorSoundControl(StackPanel stackPanel, Simulator simulator)
        {
            this.simulator = simulator;
            this.stackPanel = stackPanel;
            
            volumeImage = new Image();
            volumeImage.Source = (ImageSource)Application.Current.FindResource("IconVolume");
            volumeImage.HorizontalAlignment = HorizontalAlignment.Center;
            volumeImage.Width = 20;
            volumeImage.Height = 20;

            volumeActiveImage = new Image();
            volumeActiveImage.Source = (ImageSource)Application.Current.FindResource("IconVolumeActive");
            volumeActiveImage.HorizontalAlignment = HorizontalAlignment.Center;
            volumeActiveImage.Width = 20;
            volumeActiveImage.Height = 20;

            volumeMuteImage = new Image();
            volumeMuteImage.Source = (ImageSource)Application.Current.FindResource("IconVolumeMute");
            volumeMuteImage.HorizontalAlignment = HorizontalAlignment.Center;
            volumeMuteImage.Width = 20;
            volumeMuteImage.Height = 20;

            volumeMuteActiveImage = new Image();
            volumeMuteActiveImage.Source = (ImageSource)Application.Current.FindResource("IconVolumeMuteActive");
            volumeMuteActiveImage.HorizontalAlignment = HorizontalAlignment.Center;
            volumeMuteActiveImage.Width = 20;
            volumeMuteActiveImage.Height = 20;
        }

        /// <summary>
        /// Shows the mute icon at first to match the flag's initial true value. Calling Build again
        /// would add a second button to the panel and leave Toggle pointing only at the newer one.
        /// </summary>
        public void Build()
        {
            simulationMuteButton = new Button();
            simulationMuteButton.SetContent(volumeMuteImage);
            simulationMuteButton.HorizontalAlignment = HorizontalAlignment.Center;
            simulationMuteButton.OnClick((object sender, RoutedEventArgs args) =>
            {
                // Flipped before the icon and simulator are updated, so both of them read the new
                // value.
                this.shouldMuteSimulator = !shouldMuteSimulator;
                
                // Shows the mute icon while muted and the plain volume icon otherwise.
                simulationMuteButton.SetContent(shouldMuteSimulator ? volumeMuteImage : volumeImage);
                // The simulator is told about the mute state only on click; Build itself never
                // sets IsMuted.
                simulator.IsMuted = shouldMuteSimulator;
            });
            simulationMuteButton.Margin = new Thickness(0, 0, 0, 10);
            stackPanel.Children.Add(simulationMuteButton);
        }
        
        /// <summary>
        /// Needs Build to have run first, because the button field is null until then. Collapsed,
        /// unlike Hidden, also frees the button's space in the stack panel.
        /// </summary>
        public void Toggle(bool visible)
        {
            simulationMuteButton.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
