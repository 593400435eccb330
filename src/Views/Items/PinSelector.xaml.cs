/*
 * Lets the user preview a custom pin combination in the simulator by clicking six pin buttons,
 * along with a reset button that appears only after a custom choice. Build places the reset button
 * and this control into the given stack panel, wires the clicks and runs Configure. Every state
 * change goes through Configure: it clears pins that are not used, redraws each button from the
 * shared combination and pushes the result to the simulator. Pins are addressed by position 1 to 6
 * in config.Pins, so the config needs at least six pins.
 */
namespace JalsaLix.Views.Items;

using JalsaLix.Models.Configurator.Config;
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Collections.Generic;

/// <summary>
/// Interaction logic for PinSelector.xaml
/// </summary>
public partial class PinSelector : UserControl
{
    /// <summary>
    /// Mutable working combination; the pin clicks, reset and Configure all change it in place.
    /// </summary>
    private PinCombination pinCombination;
    private Config config;


    private ImageBrush image;
    private ImageBrush activeImage;
    private StackPanel stackPanel;
    /// <summary>
    /// False while the preview follows the configuration's own pins, and true after the first pin
    /// click; it decides whether the simulator receives the combination.
    /// </summary>
    private bool areCustomPinsSet = false;
    private PrimaryButton resetButton;
    private Simulator simulator;

    /// <summary>
    /// Build must be called after construction, because pinCombination stays unset until then.
    /// </summary>
    public PinSelector(StackPanel stackPanel, Simulator simulator, Config config)
    {
        this.simulator = simulator;
        this.stackPanel = stackPanel;
        this.config = config;

        this.image = new ImageBrush();
        this.image.ImageSource = (ImageSource?)Application.Current.FindResource("SelectPin");

        this.activeImage = new ImageBrush();
        this.activeImage.ImageSource = (ImageSource?)Application.Current.FindResource("SelectPinActive");

        this.InitializeComponent();

        this.resetButton = new PrimaryButton();
        this.resetButton.SetContent(Properties.Resources.Simulator_ResetButton);
        this.resetButton.Margin = new Thickness(0, 0, 0, 10);
        // Reset returns to the all-used-pins combination and clears the custom flag, which hides
        // this button again in Configure.
        this.resetButton.OnClick((object sender, RoutedEventArgs args) =>
        {
            this.areCustomPinsSet = false;
            this.pinCombination = GetInitialPinCombination();
            this.Configure();
        });
    }

    /// <summary>
    /// With no argument it starts from every used pin being active. A given combination is
    /// duplicated, so later toggles never change the caller's object.
    /// </summary>
    public void Build(PinCombination? pinCombination = null)
    {
        this.pinCombination = GetInitialPinCombination();
        if (pinCombination != null)
        {
            this.pinCombination = pinCombination.Duplicate();
        }

        // The reset button is added before this control, so it appears above the pins in the
        // panel.
        this.stackPanel.Children.Add(this.resetButton);
        this.stackPanel.Children.Add(this);

        this.Pin1.Click += (sender, args) =>
        {
            this.pinCombination.Toggle(1);
            this.OnCustomPinsSet();
        };

        this.Pin2.Click += (sender, args) =>
        {
            this.pinCombination.Toggle(2);
            this.OnCustomPinsSet();
        };

        this.Pin3.Click += (sender, args) =>
        {
            this.pinCombination.Toggle(3);
            this.OnCustomPinsSet();
        };

        this.Pin4.Click += (sender, args) =>
        {
            this.pinCombination.Toggle(4);
            this.OnCustomPinsSet();
        };

        this.Pin5.Click += (sender, args) =>
        {
            this.pinCombination.Toggle(5);
            this.OnCustomPinsSet();
        };

        this.Pin6.Click += (sender, args) =>
        {
            this.pinCombination.Toggle(6);
            this.OnCustomPinsSet();
        };

        this.Configure();
    }

    /// <summary>
    /// On the first custom click it inverts every used pin after the click's own toggle. For
    /// example, with pins 1 to 3 used and all active, clicking pin 2 leaves 1 and 3 active, and the
    /// inversion then leaves only pin 2 active. So the first click selects just the clicked pin,
    /// and later clicks toggle normally.
    /// </summary>
    private void OnCustomPinsSet()
    {
        if (!this.areCustomPinsSet)
        {
            List<Pin> usedPins = this.config.GetUsedPins();
            foreach (Pin pin in usedPins)
            {
                // IndexOf is zero-based while combinations use 1 to 6, hence the +1.
                this.pinCombination.Toggle(this.config.Pins.IndexOf(pin) + 1);
            }
        }
        this.areCustomPinsSet = true;
        this.Configure();
    }

    /// <summary>
    /// Called after every state change, so the buttons, the reset visibility and the simulator
    /// always reflect the current combination.
    /// </summary>
    private void Configure()
    {
        List<Pin> usedPins = this.config.GetUsedPins();
        foreach (Pin pin in this.config.Pins)
        {
            // Unused assignable pins are forced off, so the combination never holds a pin the user
            // cannot see or click.
            if (!usedPins.Contains(pin) && pin.IsAssignable())
            {
                this.pinCombination.SetIsActive(this.config.Pins.IndexOf(pin) + 1, false);
            }
        }

        this.resetButton.Visibility = this.areCustomPinsSet ? Visibility.Visible : Visibility.Collapsed;

        this.Pin1.Background = this.pinCombination.IsActive(1) ? this.activeImage : this.image;
        // Unused pins are made fully transparent and unclickable rather than collapsed, so the
        // remaining buttons keep their positions.
        this.Pin1.Opacity = usedPins.Contains(this.config.Pins[0]) ? 1 : 0;
        this.Pin1.IsHitTestVisible = usedPins.Contains(this.config.Pins[0]);

        this.Pin2.Background = this.pinCombination.IsActive(2) ? this.activeImage : this.image;
        this.Pin2.Opacity = usedPins.Contains(this.config.Pins[1]) ? 1 : 0;
        this.Pin2.IsHitTestVisible = usedPins.Contains(this.config.Pins[1]);

        this.Pin3.Background = this.pinCombination.IsActive(3) ? this.activeImage : this.image;
        this.Pin3.Opacity = usedPins.Contains(this.config.Pins[2]) ? 1 : 0;
        this.Pin3.IsHitTestVisible = usedPins.Contains(this.config.Pins[2]);

        this.Pin4.Background = this.pinCombination.IsActive(4) ? this.activeImage : this.image;
        this.Pin4.Opacity = usedPins.Contains(this.config.Pins[3]) ? 1 : 0;
        this.Pin4.IsHitTestVisible = usedPins.Contains(this.config.Pins[3]);

        this.Pin5.Background = this.pinCombination.IsActive(5) ? this.activeImage : this.image;
        this.Pin5.Opacity = usedPins.Contains(this.config.Pins[4]) ? 1 : 0;
        this.Pin5.IsHitTestVisible = usedPins.Contains(this.config.Pins[4]);

        this.Pin6.Background = this.pinCombination.IsActive(6) ? this.activeImage : this.image;
        this.Pin6.Opacity = usedPins.Contains(this.config.Pins[5]) ? 1 : 0;
        this.Pin6.IsHitTestVisible = usedPins.Contains(this.config.Pins[5]);

        // The simulator gets the combination only after a custom choice; otherwise it receives
        // null. A null simulator skips this step.
        this.simulator?.SetConfig(config, this.areCustomPinsSet ? this.pinCombination : null);
    }

    /// <summary>
    /// Marks each of the first six pins active exactly when the config reports it as used.
    /// </summary>
    private PinCombination GetInitialPinCombination()
    {
        List<Pin> usedPins = this.config.GetUsedPins();

        return new PinCombination(
            usedPins.Contains(this.config.Pins[0]),
            usedPins.Contains(this.config.Pins[1]),
            usedPins.Contains(this.config.Pins[2]),
            usedPins.Contains(this.config.Pins[3]),
            usedPins.Contains(this.config.Pins[4]),
            usedPins.Contains(this.config.Pins[5])
        );
    }
}
