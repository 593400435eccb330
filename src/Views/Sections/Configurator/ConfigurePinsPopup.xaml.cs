/*
 * Edits the colour and description of the first eight pins in a popup grid, with one row and two
 * text boxes per pin. The boxes start with the current values. The save button copies them back
 * into the same Pin objects, so changes reach the caller's list without a return value. OnSave
 * adds the caller's handler, such as closing the popup, to that button.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Properties;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Form;

namespace JalsaLix.Views.Sections.Configurator
{
    public partial class ConfigurePinsPopup : UserControl
    {
        /// <summary>
        /// Filled in pin order, so position i holds the inputs for pins[i].
        /// </summary>
        private List<LabeledTextBox> colorTextBoxes = new List<LabeledTextBox>();
        private List<LabeledTextBox> descriptionTextBoxes = new List<LabeledTextBox>();

        private Items.Button saveButton;
        private List<Pin> pins;

        public ConfigurePinsPopup(List<Pin> pins)
        {
            this.pins = pins;

            InitializeComponent();

            // Requires at least eight pins. Each call places pin i in grid row i+1, below the
            // empty first row; the save button sits in row 9.
            AddInputs(this.Pin1Label, this.pins[0]);
            AddInputs(this.Pin2Label, this.pins[1]);
            AddInputs(this.Pin3Label, this.pins[2]);
            AddInputs(this.Pin4Label, this.pins[3]);
            AddInputs(this.Pin5Label, this.pins[4]);
            AddInputs(this.Pin6Label, this.pins[5]);
            AddInputs(this.Pin7Label, this.pins[6]);
            AddInputs(this.Pin8Label, this.pins[7]);

            this.saveButton = new Items.Button();
            this.saveButton.Margin = new Thickness(0, 0, 10, 0);
            ControlContentControl.Content = saveButton;
            this.saveButton.SetContent(Properties.Resources.SectionConfigurator_ConfigurePinPopup_SaveButton);
            this.saveButton.OnClick(((sender, args) =>
            {
                foreach(Pin pin in pins.GetRange(0, this.colorTextBoxes.Count))
                {
                    // The pin's list index selects its pair of text boxes, in the order AddInputs
                    // filled them; pins past the eighth have none and are left as they are.
                    int index = pins.IndexOf(pin);
                    pin.Color = this.colorTextBoxes[index].GetValue();
                    pin.Description = this.descriptionTextBoxes[index].GetValue();
                }
            }));
        }

        private void AddInputs(Label label, Pin pin)
        {
            // Example: pins[2] goes to grid row 3, with the colour box in column 1 and the
            // description box in column 2.
            int index = this.pins.IndexOf(pin);

            label.Content = pin.GetLabel();
            label.Margin = new Thickness(0, 13, 0, 0);

            LabeledTextBox colorInput = new LabeledTextBox("", pin.Color);
            TheGrid.Children.Add(colorInput);
            colorInput.Margin = new Thickness(0, -5, 10, -10);
            Grid.SetColumn(colorInput, 1);
            Grid.SetRow(colorInput, index + 1);
            
            colorTextBoxes.Add(colorInput);

            LabeledTextBox descriptionInput = new LabeledTextBox("", pin.Description);
            TheGrid.Children.Add(descriptionInput);
            descriptionInput.Margin = new Thickness(0, -5, 10, -10);
            Grid.SetColumn(descriptionInput, 2);
            Grid.SetRow(descriptionInput, index + 1);

            descriptionTextBoxes.Add(descriptionInput);
        }

        /// <summary>
        /// Adds the handler to the same button whose constructor handler writes the values into the
        /// pins.
        /// </summary>
        public void OnSave(RoutedEventHandler handler)
        {
            this.saveButton.OnClick(handler);
        }
    }
}
