/*
 * Wraps a slider with a label showing either the raw value or, when a label list is given, the
 * entry for the current tick step. The label is refreshed on every value change.
 */
using System.Windows;
using System.Windows.Controls;

namespace JalsaLix.Views.Items.Form;

public partial class Slider
{

    private List<string>? _labels;

    public Slider(int value, int minimum, int maximum, int ticksInterval, bool showLabel = true, List<string>? labels = null)
    {
        _labels = labels;
        InitializeComponent();
        // Minimum and maximum are set before the value, so the value is not coerced into the
        // slider's default range.
        TheSlider.Minimum = minimum;
        TheSlider.Maximum = maximum;
        TheSlider.Value = value;
        TheSlider.TickFrequency = ticksInterval;
        if (!showLabel)
        {
            TheLabel.Visibility = Visibility.Collapsed;
        }
        UpdateLabel();
        TheSlider.ValueChanged += (sender, args) => UpdateLabel();
    }

    public double GetValue()
    {
        return TheSlider.Value;
    }

    public void SetMaximum(int maximum)
    {
        TheSlider.Maximum = maximum;
    }

    private void UpdateLabel()
    {
        if (_labels == null)
        {
            TheLabel.Content = TheSlider.Value;
            return;
        }
        // The index counts tick steps from the minimum: minimum 0, tick frequency 25 and value 50
        // give index 2.
        var index = (int) ((TheSlider.Value - TheSlider.Minimum) / TheSlider.TickFrequency);
        TheLabel.Content = _labels[index];
        // Without a visible label the slider's tooltip names the level.
        TheSlider.ToolTip = TheLabel.Visibility != Visibility.Visible ? _labels[index] : null;
    }

    public void OnChange(RoutedPropertyChangedEventHandler<double> onChangeHandler)
    {
        TheSlider.ValueChanged += onChangeHandler;
    }
}
