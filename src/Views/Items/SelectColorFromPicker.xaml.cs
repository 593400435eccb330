/*
 * Lets the user choose a colour either from a picker view model placed in the left panel or by
 * typing red, green and blue values into text boxes in the right panel, under a preview button.
 * Choosing in the picker copies its channels into the text boxes and recolours the preview. The
 * result is always read from the text boxes, so values typed by hand take precedence over the last
 * picker choice.
 */
namespace JalsaLix.Views.Items;

using JalsaLix.Models.Configurator.Config;
using JalsaLix.ViewModels.Sections.Configurator;
using JalsaLix.Views.Items.Form;
using System;
using System.Windows;
using System.Windows.Controls;

/// <summary>
/// Interaction logic for SelectColorFromPicker.xaml
/// </summary>
public partial class SelectColorFromPicker : UserControl, SelectColorInterface
{
    private LabeledTextBox redTextBox;
    private LabeledTextBox greenTextBox;
    private LabeledTextBox blueTextBox;
    /// <summary>
    /// The empty content and the fixed 60 by 60 size make this button act only as a colour swatch.
    /// </summary>
    private ColoredButton demoButton = new ColoredButton();

    public SelectColorFromPicker(Color color)
    {
        this.InitializeComponent();

        this.redTextBox = new LabeledTextBox(Properties.Resources.ColorPicker_LabelRedField, color.GetRed().ToString());
        this.greenTextBox = new LabeledTextBox(Properties.Resources.ColorPicker_LabelGreenField, color.GetGreen().ToString());
        this.blueTextBox = new LabeledTextBox(Properties.Resources.ColorPicker_LabelBlueField, color.GetBlue().ToString());
        this.demoButton.Height = 60;
        this.demoButton.Width = 60;
        this.demoButton.Margin = new Thickness(0, 0, 0, 20);
        this.demoButton.SetContent("");

        this.RightStackPanel.Children.Add(this.demoButton);
        this.RightStackPanel.Children.Add(this.redTextBox);
        this.RightStackPanel.Children.Add(this.greenTextBox);
        this.RightStackPanel.Children.Add(this.blueTextBox);

        // The control owns this picker; it is held only by the selection handler's closure.
        ViewModels.Sections.Configurator.SelectColorFromPicker picker = new ViewModels.Sections.Configurator.SelectColorFromPicker();
        picker.AddTo(this.LeftStackPanel);
        // The picker's selection is copied into the text boxes, which are the only source
        // GetSelectedColor reads.
        picker.OnSelect((sender, args) =>
        {
            this.redTextBox.SetValue(picker.SelectedColor.GetRed().ToString());
            this.greenTextBox.SetValue(picker.SelectedColor.GetGreen().ToString());
            this.blueTextBox.SetValue(picker.SelectedColor.GetBlue().ToString());
            this.demoButton.SetBackground(picker.SelectedColor);
        });
        // The preview starts with the colour passed in, matching the initial text box values.
        this.demoButton.SetBackground(color);
    }

    public void Hide()
    {
        this.Visibility = Visibility.Collapsed;
    }

    public void Show()
    {
        this.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// Parses each text box and caps it at 255, so "300" becomes 255. Text that is not an integer
    /// makes int.Parse throw a FormatException.
    /// </summary>
    public Color GetSelectedColor()
    {
        return new Color(Math.Min(int.Parse(this.redTextBox.GetValue()), 255), Math.Min(int.Parse(this.greenTextBox.GetValue()), 255), Math.Min(int.Parse(this.blueTextBox.GetValue()), 255));
    }
}
