/*
 * Shows a pin combination as six checkboxes, ordered from pin 6 down to pin 1, with an optional
 * hexadecimal label. It reads the combination back from the boxes whenever it is asked. After any
 * change it recomputes the label and highlights every box when more than one item in the shared
 * config uses the current combination. Callers can add their own change handlers through OnChange.
 */
namespace JalsaLix.Views.Items;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalsaLix.Models.Configurator.Config;

/// <summary>
/// Interaction logic for PinMultiSelector.xaml
/// </summary>
public partial class PinMultiSelector : UserControl
{
    /// <summary>
    /// Read on every Update to count how many items use the current combination; it must be
    /// assigned before the first Update runs.
    /// </summary>
    Config config;
    /// <summary>
    /// Fixed at construction; it only controls whether the hex label is visible.
    /// </summary>
    private bool showHex;
    public PinMultiSelector(Config config, PinCombination pinCombination, bool showHex = false)
    {
        this.showHex = showHex;
        this.config = config;
        this.InitializeComponent();
        this.CheckboxPin1.IsChecked = pinCombination.IsActive(1);
        this.CheckboxPin2.IsChecked = pinCombination.IsActive(2);
        this.CheckboxPin3.IsChecked = pinCombination.IsActive(3);
        this.CheckboxPin4.IsChecked = pinCombination.IsActive(4);
        this.CheckboxPin5.IsChecked = pinCombination.IsActive(5);
        this.CheckboxPin6.IsChecked = pinCombination.IsActive(6);
        // The checkboxes are filled before any handler is attached, so setting them raises no
        // updates; this single explicit call draws the initial state.
        this.Update();
        this.OnChange((object sender, RoutedEventArgs args) =>
        {
            this.Update();
        });
    }

    /// <summary>
    /// Builds a new combination from the boxes each time it is called. A null IsChecked
    /// (indeterminate) is read as inactive.
    /// </summary>
    public PinCombination GetPinCombination()
    {
        return new PinCombination(
            this.CheckboxPin1.IsChecked.GetValueOrDefault(),
            this.CheckboxPin2.IsChecked.GetValueOrDefault(),
            this.CheckboxPin3.IsChecked.GetValueOrDefault(),
            this.CheckboxPin4.IsChecked.GetValueOrDefault(),
            this.CheckboxPin5.IsChecked.GetValueOrDefault(),
            this.CheckboxPin6.IsChecked.GetValueOrDefault()
        );
    }

    /// <summary>
    /// Subscribes to both Checked and Unchecked on every box, so the handler runs on any toggle. It
    /// can be called several times, and each handler is added alongside the internal Update
    /// handler.
    /// </summary>
    public void OnChange(RoutedEventHandler onChangeHandler)
    {
        this.CheckboxPin1.Checked += onChangeHandler;
        this.CheckboxPin1.Unchecked += onChangeHandler;

        this.CheckboxPin2.Checked += onChangeHandler;
        this.CheckboxPin2.Unchecked += onChangeHandler;

        this.CheckboxPin3.Checked += onChangeHandler;
        this.CheckboxPin3.Unchecked += onChangeHandler;

        this.CheckboxPin4.Checked += onChangeHandler;
        this.CheckboxPin4.Unchecked += onChangeHandler;

        this.CheckboxPin5.Checked += onChangeHandler;
        this.CheckboxPin5.Unchecked += onChangeHandler;

        this.CheckboxPin6.Checked += onChangeHandler;
        this.CheckboxPin6.Unchecked += onChangeHandler;
    }

    /// <summary>
    /// Runs on construction and after every toggle. It recomputes the label and the warning from
    /// the boxes' current state, not from the combination passed to the constructor.
    /// </summary>
    private void Update()
    {
        this.HexLabel.Visibility = this.showHex ? Visibility.Visible : Visibility.Collapsed;
        // Formats the combination's integer as uppercase hex with no padding; for example, 10 is
        // shown as "0xA" and 0 as "0x0".
        this.HexLabel.Content = "0x" + this.GetPinCombination().GetInteger().ToString("X");

        // The threshold is more than one rather than at least one, so a combination held by just
        // one item is not flagged, while two or more items sharing it are.
        bool isUsed = this.config.GetItemsFromPinCombination(this.GetPinCombination()).Count > 1;

        // The warning tints all six boxes together with a translucent colour (alpha 63 of 255) and
        // otherwise resets them to opaque white, so they always show the same state; the tooltip
        // is cleared when there is no conflict.
        this.CheckboxPin1.Background = isUsed ? new SolidColorBrush(System.Windows.Media.Color.FromArgb(63, 179, 120, 0)) : new SolidColorBrush(System.Windows.Media.Color.FromRgb(255,255,255));
        this.CheckboxPin1.ToolTip = !isUsed ? null : Properties.Resources.SectionConfigurator_PinMultiSelector_WarningPinCombinationisAlreadyUsed;

        this.CheckboxPin2.Background = isUsed ? new SolidColorBrush(System.Windows.Media.Color.FromArgb(63, 179, 120, 0)) : new SolidColorBrush(System.Windows.Media.Color.FromRgb(255,255,255));
        this.CheckboxPin2.ToolTip = !isUsed ? null : Properties.Resources.SectionConfigurator_PinMultiSelector_WarningPinCombinationisAlreadyUsed;

        this.CheckboxPin3.Background = isUsed ? new SolidColorBrush(System.Windows.Media.Color.FromArgb(63, 179, 120, 0)) : new SolidColorBrush(System.Windows.Media.Color.FromRgb(255,255,255));
        this.CheckboxPin3.ToolTip = !isUsed ? null : Properties.Resources.SectionConfigurator_PinMultiSelector_WarningPinCombinationisAlreadyUsed;

        this.CheckboxPin4.Background = isUsed ? new SolidColorBrush(System.Windows.Media.Color.FromArgb(63, 179, 120, 0)) : new SolidColorBrush(System.Windows.Media.Color.FromRgb(255,255,255));
        this.CheckboxPin4.ToolTip = !isUsed ? null : Properties.Resources.SectionConfigurator_PinMultiSelector_WarningPinCombinationisAlreadyUsed;

        this.CheckboxPin5.Background = isUsed ? new SolidColorBrush(System.Windows.Media.Color.FromArgb(63, 179, 120, 0)) : new SolidColorBrush(System.Windows.Media.Color.FromRgb(255,255,255));
        this.CheckboxPin5.ToolTip = !isUsed ? null : Properties.Resources.SectionConfigurator_PinMultiSelector_WarningPinCombinationisAlreadyUsed;

        this.CheckboxPin6.Background = isUsed ? new SolidColorBrush(System.Windows.Media.Color.FromArgb(63, 179, 120, 0)) : new SolidColorBrush(System.Windows.Media.Color.FromRgb(255,255,255));
        this.CheckboxPin6.ToolTip = !isUsed ? null : Properties.Resources.SectionConfigurator_PinMultiSelector_WarningPinCombinationisAlreadyUsed;
    }

    /// <summary>
    /// Applies the same uniform thickness to all four sides of every checkbox.
    /// </summary>
    public void SetBorderThickness(int thickness)
    {
        this.CheckboxPin1.BorderThickness = new Thickness(thickness);
        this.CheckboxPin2.BorderThickness = new Thickness(thickness);
        this.CheckboxPin3.BorderThickness = new Thickness(thickness);
        this.CheckboxPin4.BorderThickness = new Thickness(thickness);
        this.CheckboxPin5.BorderThickness = new Thickness(thickness);
        this.CheckboxPin6.BorderThickness = new Thickness(thickness);
    }
}
