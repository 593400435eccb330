/*
 * Edits one state of a configuration in a popup, working on a duplicate so nothing reaches the
 * caller's config until save. The constructor copies the config and picks the state at the same
 * index in the copy, and InitView builds the preview, the reset and save buttons, the settings
 * handler and the title box. Update rebuilds the sound button and the settings and refreshes the
 * preview. Save writes the title into the copied state and swaps it into the original list before
 * calling onSaveAction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using JalsaLix.ViewModels.Sections.Configurator;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Properties;
using JalsaLix.Models.Configurator.Config.Generators;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Form;

namespace JalsaLix.Views.Sections.Configurator
{
    /// <summary>
    /// Interaction logic for SetStatePopup.xaml
    /// </summary>
    public partial class SetStatePopup : UserControl
    {
        StateSettingsControlHandler handler;
        Config config;
        /// <summary>
        /// initialConfig and initialState are the caller's objects, and they change only on save.
        /// </summary>
        Config initialConfig;
        State initialState;
        State state;
        Simulator simulator;

        Views.Items.Button saveButton;
        Action onSaveAction;

        LabeledTextBox titleTextBox;

        public SetStatePopup(Config config, State state, Action onSaveAction) 
        {   
            this.onSaveAction = onSaveAction;
            this.initialConfig = config;
            this.initialState = state;

            // The index from the original list is reused on the copy, so the state must belong to
            // config and Duplicate must keep the order of the states.
            int stateIndex = config.GetStates().IndexOf(state);
            this.config = config.Duplicate();
            this.state = this.config.GetStates()[stateIndex];

            InitializeComponent();
            InitView();
        }

        private void InitView()
        {
            simulator = new Views.Items.Simulator(this.config, false, true);
            SimulatorContent.Content = simulator;

            ButtonSmall resetButton = new ButtonSmall();
            resetButton.SetContent(Properties.Resources.SectionConfigurator_ResetButton);
            resetButton.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            resetButton.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            resetButton.OnClick(delegate (object sender, System.Windows.RoutedEventArgs args)
            {
                // Reset puts in the stages of the first state of a newly generated demo config for
                // the configuration's device and leaves the state's other properties as they are.
                state.GetStages().Clear();
                Config demoConfig = new Individual().GenerateDemo(config.GetDevice());
                state.GetStages().AddRange(demoConfig.GetStates()[0].GetStages());
                Update();
            });
            LeftControlStackPanel.Children.Add(resetButton);

            this.saveButton = new Views.Items.Button();
            this.saveButton.SetContent(Properties.Resources.SectionConfigurator_SaveButton);
            saveButton.MinWidth = 150;
            saveButton.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            saveButton.OnClick(delegate (object sender, System.Windows.RoutedEventArgs args)
            {
                // The title is read only here, so typing in the box changes nothing until save.
                state.Name = titleTextBox.GetValue();
                int stateIndex = initialConfig.GetStates().IndexOf(initialState);
                // Removing and then inserting keeps the position: if the state is at index 2, the
                // edited copy replaces it at index 2.
                initialConfig.GetStates().RemoveAt(stateIndex);
                initialConfig.GetStates().Insert(stateIndex, state);
                onSaveAction();
            });
            RightControlStackPanel.Children.Add(this.saveButton);

            // The first callback only refreshes the preview, while the second runs the full
            // Update.
            this.handler = new StateSettingsControlHandler(SettingsLabelControl, SettingsContentControl, delegate ()
            {
                UpdateSimulator();
            }, delegate ()
            {
                Update();
            });
            this.handler.Rebuild(config, state);

            this.titleTextBox = new Items.Form.LabeledTextBox("", state.Name);
            TitleLabel.Content = Properties.Resources.SectionConfigurator_ConfigureState_Title;
            TitleTextBoxControl.Content = this.titleTextBox;

            Update();
        }

        private void Update()
        {
            if (config.GetDevice().HasSound)
            {
                SoundLabelControl.Content = new TextBoldLabel(Properties.Resources.SectionConfiguration_ColumnSound);
                // The delegate is declared before it is assigned so the callback given to
                // SelectSoundButton can call it, which replaces SoundControl's content with a new
                // button.
                Action buildSoundControlButton = null;
                buildSoundControlButton = delegate ()
                {
                    SoundControl.Content = new SelectSoundButton(ViewModels.Section.GetInstance().Context, delegate ()
                    {
                        buildSoundControlButton();
                    }).Build(state, true);
                };
                buildSoundControlButton();
            }

            handler.Rebuild(config, state);
            UpdateSimulator();
        }

        private void UpdateSimulator()
        {
            simulator.SetConfig(config, state.PinCombination);
        }
    }
}
