/*
 * Pairs a label with a text box. It can add a help button that opens an information popup titled
 * with the label text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalsaLix.Views.Items.Popup;

namespace JalsaLix.Views.Items.Form;

using Button = System.Windows.Controls.Button;

public partial class LabeledTextBox
{

    private Button? helpButton;
    private string? helpText;

    public LabeledTextBox(string label, string value)
    {
        InitializeComponent();
        TheLabel.Content = label;
        SetValue(value);
    }

    public string GetValue()
    {
        return TheTextBox.Text;
    }

    public void SetValue(string value)
    {
        TheTextBox.Text = value;
    }

    public void SetHelpText(string helpText)
    {
        this.helpText = helpText;
        // The button is built once. Later calls only replace the text, which the click handler
        // reads at click time, so the popup shows the latest text.
        if (helpButton == null)
        {
            helpButton = new Button()
            {
                BorderBrush = Brushes.Transparent,
                Background = Brushes.Transparent,
                Style = (Style)Application.Current.FindResource("ButtonHoverTransparentStyles"),
                Content = "?",
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Right
            };
            // The label content is cast to string, so the label must still hold the string set by
            // the constructor.
            helpButton.Click += (sender, args) => MessagePopup.createInformationMessagePopup((string)TheLabel.Content, this.helpText).Show();
            FirstRowGrid.Children.Add(helpButton);
            Grid.SetColumn(helpButton, 1);
        }
    }
}
