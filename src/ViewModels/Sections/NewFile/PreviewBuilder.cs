/*
 * Builds the template preview: title, description, a demo configuration in a simulator, and a link
 * that leads into the configurator. PreviewBuilder.CreateInstance chooses the subclass by
 * generator type. Plain generators copy the demo into the configurator section. Filling-level and
 * individual generators open a wizard popup, and the wizard's state is generated into the
 * configurator. After a wizard submit, the configurator's back-to-wizard button reopens the wizard
 * with the earlier state and a warning that a configuration already exists. Every path reaches the
 * configurator and popups through the shared Section instance and its Context. WizardColorButton
 * builds a colour swatch whose click edits a colour in a popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.Configurator.Config.Generators;
using JalsaLix.Models.View;
using JalsaLix.Properties;
using JalsaLix.Views;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Box;
using JalsaLix.Views.Items.Popup;
using JalsaLix.Views.Sections.Configurator;
using JalsaLix.Views.Sections.NewFile;
using JalsaLix.Views.Sections.Templates;
using Base = JalsaLix.Views.Items.Popup.Base;
using IconLink = JalsaLix.Views.Items.Box.IconLink;

namespace JalsaLix.ViewModels.Sections.NewFile
{
    /// <summary>
    /// Holds the generator. Subclasses decide only what the link under the preview does.
    /// </summary>
    public abstract class AbstractPreviewBuilder
    {
        protected AbstractGenerator generator;
        
        public AbstractPreviewBuilder(AbstractGenerator generator)
        {
            this.generator = generator;
        }

        /// <summary>
        /// The link is appended to stackPanelLinks without clearing it, so calling Build twice on
        /// one panel adds two links. The same demo config goes to both the simulator and the link.
        /// </summary>
        public void Build(
            Label label,
            TextBlock textBlock,
            ContentControl simulator,
            StackPanel stackPanelLinks
        )
        {
            label.Content = generator.GetTitle();
            textBlock.Text = generator.GetDescription();

            Config config = generator.GenerateDemo();
            simulator.Content = new Simulator(config, true, true);

            stackPanelLinks.Children.Add(this.GetCustomizeLink(config));
        }

        protected abstract IconLink GetCustomizeLink(Config config);
    }

    public abstract class AbstractWizardPreviewBuilder : AbstractPreviewBuilder
    {
        public AbstractWizardPreviewBuilder(AbstractGenerator generator) : base(generator)
        {
        }

        protected abstract void ShowPopup(WizardPopupStateInterface initialState, bool warnOnSave = false);

        /// <summary>
        /// Wizard links ignore the demo config. The first open always passes a null state and no
        /// save warning.
        /// </summary>
        protected override IconLink GetCustomizeLink(Config config)
        {
            IconLink link = IconLink.CreateUseTemplateIconLink(delegate
            {
                ShowPopup(null);
            });

            link.Width = 175;
            link.HorizontalAlignment = HorizontalAlignment.Left;

            return link;
        }

        /// <summary>
        /// Closes the wizard popup and switches to the configurator; Activate also clears
        /// PopupContentControl.
        /// </summary>
        protected void CloseWizard(Base popup)
        {
            Models.View.Section configuratorSection = ViewModels.Section.GetInstance().SectionConfigurator;
                                                                                                          
            popup.Close();
                                                                                                          
            ViewModels.Section.GetInstance().Activate(configuratorSection);
        }

        /// <summary>
        /// The generator must implement WizardGeneratorInterface, or the cast throws. The callback
        /// registered here reads the configurator's config when the button is pressed, so edits
        /// made since the submit reach action together with the original wizard state.
        /// </summary>
        protected void SubmitState(WizardPopupStateInterface state, Action<Config, WizardPopupStateInterface> action)
        {
            Models.View.Section configuratorSection = ViewModels.Section.GetInstance().SectionConfigurator;

            ((Views.Sections.Configurator.Base)configuratorSection.contentControl).SetConfig(((WizardGeneratorInterface)generator).GenerateFromWizard(state));
            ((Views.Sections.Configurator.Base)configuratorSection.contentControl).EnableBackToWizardButton(delegate
            {
                Config config = ((Views.Sections.Configurator.Base)configuratorSection.contentControl).GetConfig();
                action(config, state);
            });
        }
    }

    public class PreviewBuilder : AbstractPreviewBuilder
    {
        public PreviewBuilder(AbstractGenerator generator) : base(generator)
        {
        }

        public static AbstractPreviewBuilder CreateInstance(AbstractGenerator generator)
        {
            // FillingLevel and Individual generators get wizard builders; any other generator
            // falls back to the plain copy-the-demo builder.
            if (generator is FillingLevel)
            {
                return new PreviewBuilderFillingLevel(generator);
            }
            else if (generator is Individual)
            {
                return new PreviewBuildIndividual(generator);
            }
            else
            {
                return new PreviewBuilder(generator);
            }
        }
        
        protected override IconLink GetCustomizeLink(Config config)
        {
            IconLink link = IconLink.CreateUseTemplateIconLink(delegate
            {
                Models.View.Section configuratorSection = ViewModels.Section.GetInstance().SectionConfigurator;

                // The configurator receives config.Duplicate() rather than the demo object held by
                // the preview simulator.
                ((Views.Sections.Configurator.Base)configuratorSection.contentControl).SetConfig(config.Duplicate());

                ViewModels.Section.GetInstance().Activate(configuratorSection);
            });

            link.Width = 175;
            link.HorizontalAlignment = HorizontalAlignment.Left;

            return link;
        }
    }

    public class PreviewBuilderFillingLevel : AbstractWizardPreviewBuilder
    {
        public PreviewBuilderFillingLevel(AbstractGenerator generator) : base(generator)
        {
            
        }

        /// <summary>
        /// initialState is null on the first open. submitAction runs when back-to-wizard is
        /// pressed. It writes the configurator's current stage count and device into the same state
        /// object and reopens the wizard with warnOnSave set. Example: the wizard generated 5
        /// stages and the user deleted one in the configurator, so the wizard reopens with
        /// AmountOfStages 4.
        /// </summary>
        protected override void ShowPopup(WizardPopupStateInterface baseInitialState, bool warnOnSave = false)
        {
            WizardFillingLevelPopupState initialState = (WizardFillingLevelPopupState)baseInitialState;

            Action<Config, WizardPopupStateInterface> submitAction = (config, popupInitialState) =>
            {
                WizardFillingLevelPopupState newInitialState = (WizardFillingLevelPopupState)popupInitialState;

                newInitialState.AmountOfStages = config.GetStages().Count;
                newInitialState.Device = config.GetDevice();

                ShowPopup(newInitialState, true);
            };
            
            ViewContext context = ViewModels.Section.GetInstance().Context;

            Base popup = new Base(650, 430, generator.GetTitle(), context);
            WizardFillingLevel wizardFillingLevelPopup = new WizardFillingLevel(context, initialState, false);
            wizardFillingLevelPopup.OnSave(delegate(object o, RoutedEventArgs eventArgs)
            {
                // The state is read when Save is pressed, so it reflects the user's last wizard
                // inputs.
                WizardFillingLevelPopupState state = wizardFillingLevelPopup.GetState();
                
                // On a reopened wizard the user chooses. Yes regenerates the whole configuration.
                // Yes-only-colours keeps the configurator's stages and changes only their colours.
                // Cancel closes the wizard and leaves the configurator untouched.
                if (warnOnSave)
                {
                    // Declared before the buttons so their lambdas can capture it; it is assigned
                    // before any button can be clicked.
                    MessagePopup warnPopup = null;
                    
                    List<MessagePopupButtonItem> buttonItems = new List<MessagePopupButtonItem>();
                    buttonItems.Add(new MessagePopupButtonItem(Resources.MessagePopup_Button_Yes, () =>
                    {
                        SubmitState(state, submitAction);
                        warnPopup?.Close();
                        this.CloseWizard(popup);
                    }));
                    buttonItems.Add(new MessagePopupButtonItem(Resources.MessagePopup_Button_YESOnlyColorSettings, () =>
                    {
                        this.SubmitColorSettingsOnly(state, wizardFillingLevelPopup.GetInitialState());
                        warnPopup?.Close();
                        this.CloseWizard(popup);
                    }));
                    buttonItems.Add(new MessagePopupButtonItem(Resources.MessagePopup_Button_Cancel, () =>
                    {
                        warnPopup?.Close();
                        this.CloseWizard(popup);
                    }));

                    warnPopup = MessagePopup.createInformationMessagePopup(
                        Resources.Wizard_Error_ThereAlreadyExistsAConfigurationFromThisWizardTitle,
                        Resources.Wizard_Error_ThereAlreadyExistsAConfigurationFromThisWizardText,
                        buttonItems
                    );
                    warnPopup.Show();
                    
                    // Returning here leaves the submit to the chosen button; the wizard popup
                    // stays open behind the message.
                    return;
                }

                this.SubmitState(state, submitAction);
                
                this.CloseWizard(popup);
            });

            popup.AddContent(wizardFillingLevelPopup);
            context.PopupContentControl.Content = popup;
        }

        /// <summary>
        /// Copies the new colours and colour mode into the state the wizard was opened with. It
        /// sets the stage count to the configurator's current count and regenerates. Each
        /// configurator stage then takes the colour of the generated stage at the same position,
        /// and the stages' other settings stay as they are. Example: with 3 configurator stages,
        /// stage 2 gets generated stage 2's colour.
        /// </summary>
        private void SubmitColorSettingsOnly(WizardFillingLevelPopupState state, WizardFillingLevelPopupState initialState)
        {
            Models.View.Section configuratorSection = ViewModels.Section.GetInstance().SectionConfigurator;
            Config configuratorConfig = ((Views.Sections.Configurator.Base)configuratorSection.contentControl).GetConfig();
            
            // Set form of new colors into initialState
            initialState.Color1 = state.Color1;
            initialState.Color2 = state.Color2;
            initialState.ColorMode = state.ColorMode;
            initialState.AmountOfStages = configuratorConfig.GetStages().Count;
            
            // Generate config from wizard but only with color changes
            Config generated = ((FillingLevel)generator).GenerateFromWizard(initialState);

            foreach (Stage stage in configuratorConfig.GetStages())
            {
                // Matching is by position, which depends on the generated config having a stage at
                // every index; AmountOfStages was set to the configurator's count above for this
                // reason.
                Stage generatedStage = generated.GetStages()[configuratorConfig.GetStages().IndexOf(stage)];
                stage.GetColor().SetFrom(generatedStage.GetColor());
            }

            ((Views.Sections.Configurator.Base)configuratorSection.contentControl).SetConfig(configuratorConfig);
            // Back-to-wizard here reopens directly from the updated initialState instead of
            // through submitAction, so the configurator's device is not copied back into it.
            ((Views.Sections.Configurator.Base)configuratorSection.contentControl).EnableBackToWizardButton(delegate
            {
                this.ShowPopup(initialState,true);
            });
        }
    }

    public class PreviewBuildIndividual : AbstractWizardPreviewBuilder
    {
        public PreviewBuildIndividual(AbstractGenerator generator) : base(generator)
        {
            
        }

        /// <summary>
        /// Follows the same flow as the filling-level wizard. Here submitAction carries back only
        /// the configurator's device, and the warning offers only Yes and Cancel.
        /// </summary>
        protected override void ShowPopup(WizardPopupStateInterface baseInitialState, bool warnOnSave = false)
        {
            WizardIndividualPopupState initialState = (WizardIndividualPopupState)baseInitialState;
            
            Action<Config, WizardPopupStateInterface> submitAction = (config, popupInitialState) =>
            {
                WizardIndividualPopupState newInitialState = (WizardIndividualPopupState)popupInitialState;
                
                newInitialState.Device = config.GetDevice();

                this.ShowPopup(newInitialState, true);
            };

            ViewContext context = ViewModels.Section.GetInstance().Context;

            Base popup = new Base(650, 430, generator.GetTitle(), context);
            WizardIndividual wizardIndividualPopup = new WizardIndividual(context, initialState);
            wizardIndividualPopup.OnSave(delegate(object o, RoutedEventArgs eventArgs)
            {
                WizardIndividualPopupState state = wizardIndividualPopup.GetState();
                
                if (warnOnSave)
                {
                    MessagePopup warnPopup = null;
                    
                    List<MessagePopupButtonItem> buttonItems = new List<MessagePopupButtonItem>();
                    buttonItems.Add(new MessagePopupButtonItem(Resources.MessagePopup_Button_Yes, () =>
                    {
                        this.SubmitState(state, submitAction);
                        warnPopup?.Close();
                        this.CloseWizard(popup);
                    }));
                    buttonItems.Add(new MessagePopupButtonItem(Resources.MessagePopup_Button_Cancel, () =>
                    {
                        warnPopup?.Close();
                        this.CloseWizard(popup);
                    }));

                    warnPopup = MessagePopup.createInformationMessagePopup(
                        Resources.Wizard_Error_ThereAlreadyExistsAConfigurationFromThisWizardTitle,
                        Resources.Wizard_Error_ThereAlreadyExistsAConfigurationFromThisWizardText,
                        buttonItems
                    );
                    warnPopup.Show();
                    
                    return;
                }

                this.SubmitState(state, submitAction);
                
                this.CloseWizard(popup);
            });

            popup.AddContent(wizardIndividualPopup);
            context.PopupContentControl.Content = popup;
        }
    }
    
    public class WizardColorButton
    {
        /// <summary>
        /// Returns a 40×40 swatch with no text. A click opens a colour picker preloaded with color
        /// and replaces any open popup.
        /// </summary>
        public ColoredButton Build(Color color, Action<Color> saveAction)
        {
            ColoredButton button = new ColoredButton();
            button.SetBackground(color);
            button.Height = 40;
            button.Width = 40;
            button.SetContent("");
            button.VerticalAlignment = VerticalAlignment.Center;
            button.HorizontalAlignment = HorizontalAlignment.Center;
            button.OnClick(delegate (object sender, RoutedEventArgs args)
            {
                Base popup = new Base(
                    420, 
                    430,
                    Properties.Resources.SectionConfigurator_SelectColorPopup_Title,
                    Section.GetInstance().Context
                );

                SelectColorPopup selectColorView = new SelectColorPopup(color);
                selectColorView.OnSave(delegate(object o, RoutedEventArgs eventArgs)
                {
                    Color newColor = selectColorView.GetSelectedColor();
                    // If nothing was selected, the popup closes without calling saveAction.
                    if (newColor != null)
                    {
                        saveAction(newColor);
                        button.SetBackground(newColor);
                    }
                    
                    popup.Close();
                });

                popup.AddContent(selectColorView);
                            
                ViewModels.Section.GetInstance().Context.PopupContentControl.Content = popup;
            });

            return button;
        }
    }
}
