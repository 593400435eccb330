/*
 * Lets the user pick a number of stages with a slider and one colour per stage, writing every
 * choice into a working state. The owner reads that state through GetState once the save button
 * registered with OnSave is clicked. When an initial state is given, the working state is a
 * duplicate of it, so edits leave the original untouched. Otherwise it starts from the maximum
 * stage count and the default colour. Each slider move rewrites the label and rebuilds the colour
 * buttons.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.View;
using JalsaLix.Properties;
using JalsaLix.ViewModels.Sections.NewFile;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Form;
using Button = JalsaLix.Views.Items.Button;
using Slider = JalsaLix.Views.Items.Form.Slider;
using Color = JalsaLix.Models.Configurator.Config.Color;

namespace JalsaLix.Views.Sections.NewFile;

public partial class SubwizardConfigureMode : UserControl
{
    private Button saveButton;
    private ViewContext viewContext;
    private SubwizardConfigureModeState initialState;
    private SubwizardConfigureModeState state;
    private Slider amountOfStagesSlider;
    private int maxAmountOfStages;

    public SubwizardConfigureMode(ViewContext viewContext, SubwizardConfigureModeState initialState, int maxAmountOfStages,
        Color defaultColor)
    {
        this.maxAmountOfStages = maxAmountOfStages;
        this.viewContext = viewContext;
        this.initialState = initialState;
        state = new SubwizardConfigureModeState(maxAmountOfStages, defaultColor);
        InitializeComponent();

        Init();
    }

    private void Init()
    {
        if (initialState != null)
        {
            state = initialState.Duplicate();
        }

        // Clamps a duplicated state before the slider is built. For example, 8 stages with a
        // maximum of 5 becomes 5.
        state.AmountOfStages = Math.Min(state.AmountOfStages, maxAmountOfStages);

        this.NumberOfSignalCombinationsLabel.Content = Properties.Resources.SectionNewFile_WizardFillingLevel_AmountOfStages + ": " +
                                                       state.AmountOfStages;
        this.amountOfStagesSlider = new Slider(state.AmountOfStages, 1, maxAmountOfStages, 1);
        this.amountOfStagesSlider.OnChange((sender, args) =>
        {
            state.AmountOfStages = (int)args.NewValue;
            this.NumberOfSignalCombinationsLabel.Content =
                Properties.Resources.SectionNewFile_WizardFillingLevel_AmountOfStages + ": " + state.AmountOfStages;

            UpdateRightSide();
        });

        // Index 1 places the slider after the first child that the XAML gives LeftStackPanel.
        this.LeftStackPanel.Children.Insert(1, this.amountOfStagesSlider);

        UpdateRightSide();

        this.saveButton = new Button();
        this.SaveControls.Content = saveButton;
        this.saveButton.SetContent(Properties.Resources.SectionNewFile_WizardFillingLevel_AsSubWizard_SaveButton);
    }

    private void UpdateRightSide()
    {
        this.ColorStackPanel.Children.Clear();

        state.AmountOfStages = (int)this.amountOfStagesSlider.GetValue();

        for (var x = 0; x < this.amountOfStagesSlider.GetValue(); x++)
        {
            // All iterations share the loop variable, so each delegate needs its own copy to write
            // to its own stage rather than the last one.
            var current = x;

            // This requires GetColors() to hold at least as many entries as the slider's value;
            // colours beyond that value get no button.
            var colorButton = new WizardColorButton().Build(
                state.GetColors()[x],
                delegate(Color color)
                {
                    state.GetColors()[current].Set(color.GetRed(), color.GetGreen(), color.GetBlue());
                }
            );

            colorButton.HorizontalAlignment = HorizontalAlignment.Left;
            colorButton.Margin = new Thickness(0, 0, 0, 10);

            this.ColorStackPanel.Children.Add(colorButton);
        }
        
    }

    public void OnSave(RoutedEventHandler handler)
    {
        this.saveButton.OnClick(handler);
    }

    /// <summary>
    /// Returns the live working object, not a copy, so later edits in the wizard still show through
    /// it.
    /// </summary>
    public SubwizardConfigureModeState GetState()
    {
        return state;
    }

    public SubwizardConfigureModeState GetInitialState()
    {
        return initialState;
    }
}
