/*
 * Builds a setup form in which every control writes into one WizardIndividualPopupState and then
 * calls Update. Update rebuilds a Config from that state through the Individual generator, feeds
 * it to the live Simulator, and refreshes titles, visibilities and color strips. The mode
 * selectors open sub-dialogs; each saved result replaces one per-mode state and runs Update again.
 * Callers attach to OnSave and read GetState, which returns the working object, not the one passed
 * in.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.Configurator.Config.Generators;
using JalsaLix.Models.View;
using JalsaLix.ViewModels.Sections;
using JalsaLix.ViewModels.Sections.NewFile;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Form;
using JalsaLix.Views.Items.Popup;
using Button = JalsaLix.Views.Items.Button;
using Slider = JalsaLix.Views.Items.Form.Slider;

namespace JalsaLix.Views.Sections.NewFile {

  public partial class WizardIndividual : UserControl {

    private WizardIndividualPopupState popupState = new WizardIndividualPopupState();
    private Button saveButton;
    private ViewContext viewContext;
    /// <summary>
    /// Kept exactly as passed, so it may be null even though the field type is not marked nullable.
    /// </summary>
    private WizardIndividualPopupState initialPopupState;
    private Simulator simulator;
    private Individual generator;
    private DeviceSelector deviceSelector;
    private Select configSelector;
    private Slider amountOfSecondarySegmentsSlider;
    private Select primaryModeSelect;
    private Select secondaryModeSelect;

    public WizardIndividual(ViewContext viewContext, WizardIndividualPopupState? initialPopupState) {
      this.viewContext = viewContext;
      this.initialPopupState = initialPopupState;
      this.generator = new Individual();
      InitializeComponent();
      if(initialPopupState != null) {
        // From here on edits go to what Duplicate returns; the passed state is only handed back by
        // GetInitialState.
        popupState = initialPopupState.Duplicate();
      }

      // Generated before the Simulator exists, because the Simulator takes this first config when
      // it is built.
      Config config = generator.GenerateFromWizard(popupState);

      deviceSelector = new DeviceSelector(popupState.Device.Variant);
      deviceSelector.View.Margin = new Thickness(0, 0, 0, 20);
      // ConfigStackPanel starts as Label, Label, PreconfigPanel. Inserting at 1 puts the device
      // selector after the first label, so index 3 below then falls just before PreconfigPanel.
      ConfigStackPanel.Children.Insert(1, deviceSelector.View);
      DeviceLabel.Content = Properties.Resources.SectionNewFile_WizardFillingLevel_Device;
      TypeOfConfigurationLabel.Content = Properties.Resources.SectionNewFile_WizardIndividual_TypeOfConfiguration;

      var selectItems = new List<SelectItem>();
      selectItems.Add(new SelectItem(Properties.Resources.SectionNewFile_WizardIndividual_TypeOfConfiguration_NoWizard, true));
      selectItems.Add(new SelectItem(Properties.Resources.SectionNewFile_WizardIndividual_TypeOfConfiguration_FillingLevelAutoscale, true));
      selectItems.Add(new SelectItem(Properties.Resources.SectionNewFile_WizardIndividual_TypeOfConfiguration_AutoscaleFillingLevel, true));
      selectItems.Add(new SelectItem(Properties.Resources.SectionNewFile_WizardIndividual_TypeOfConfiguration_FillingLevelSignalTower, true));
      selectItems.Add(new SelectItem(Properties.Resources.SectionNewFile_WizardIndividual_TypeOfConfiguration_SignalTowerFillingLevel, true));
      selectItems.Add(new SelectItem(Properties.Resources.SectionNewFile_WizardIndividual_TypeOfConfiguration_OneMode, true));

      configSelector = new Select(selectItems, popupState.ConfigIndex);
      configSelector.Margin = new Thickness(0, 0, 0, 10);
      ConfigStackPanel.Children.Insert(3, configSelector);
      // Maps the chosen index to a layout. 0 is NO_WIZARD, 5 is ONE_MODE, and 1 to 4 are TWO_MODES
      // with a fixed pair of modes.
      configSelector.OnChange((sender, args) => {
        popupState.ConfigIndex = configSelector.GetSelectedIndex();
        if (configSelector.GetSelectedIndex() == 0) {
          popupState.Mode = WizardIndividualModeEnum.NO_WIZARD;
        } else if (configSelector.GetSelectedIndex() == 5) {
          popupState.Mode = WizardIndividualModeEnum.ONE_MODE;
        } else {
          popupState.Mode = WizardIndividualModeEnum.TWO_MODES;
        }
        // Indices 0 to 4 lock both modes, which hides their selectors in Update. Index 5 leaves
        // them open for the user to pick. For example, index 3 gives primary FILLING_LEVEL and
        // secondary SIGNAL_TOWER, both locked.
        popupState.primaryModeState.IsPredefined = configSelector.GetSelectedIndex() < 5;
        popupState.secondaryModeState.IsPredefined = configSelector.GetSelectedIndex() < 5;        

        // Index 0 and index 5 leave ModeEnum as it was.
        if(configSelector.GetSelectedIndex() == 1) {
          popupState.primaryModeState.ModeEnum = ModeEnum.FILLING_LEVEL;
          popupState.secondaryModeState.ModeEnum = ModeEnum.AUTOSCALE;
        }
        if (configSelector.GetSelectedIndex() == 2) {
          popupState.primaryModeState.ModeEnum = ModeEnum.AUTOSCALE;
          popupState.secondaryModeState.ModeEnum = ModeEnum.FILLING_LEVEL;
        }
        if (configSelector.GetSelectedIndex() == 3) {
          popupState.primaryModeState.ModeEnum = ModeEnum.FILLING_LEVEL;
          popupState.secondaryModeState.ModeEnum = ModeEnum.SIGNAL_TOWER;
        }
        if (configSelector.GetSelectedIndex() == 4) {
          popupState.primaryModeState.ModeEnum = ModeEnum.SIGNAL_TOWER;
          popupState.secondaryModeState.ModeEnum = ModeEnum.FILLING_LEVEL;
        }

        // The new type may allow fewer stages; above that the wizard would need more than 64
        // states. The primary count is lowered first, since the secondary maximum depends on it.
        if (popupState.Mode != WizardIndividualModeEnum.NO_WIZARD) {
          LowerAmountOfStages(popupState.primaryModeState, generator.PredictPrimaryMaximumAmountOfStages(popupState));
          LowerAmountOfStages(popupState.secondaryModeState, generator.PredictSecondaryMaximumAmountOfStages(popupState));
        }

        Update();
      });

      deviceSelector.View.OnChange((sender, args) => {
        popupState.Device = deviceSelector.GetSelected();
        // The maximum depends on the newly chosen device, so it is set first. The value is then
        // read back so the state matches whatever the slider holds under the new limit.
        amountOfSecondarySegmentsSlider.SetMaximum(popupState.GetSecondaryAmountOfSegmentsMaximum());
        popupState.SecondaryAmountOfSegments = (int)amountOfSecondarySegmentsSlider.GetValue();
        Update();
      });

      // The Simulator and both mode selectors must exist before the first Update, since Update
      // uses all three.
      simulator = new Simulator(config, true);
      SimulatorControl.Content = simulator;

      AddSecondaryModeControls();
      AddPrimaryModeControls();

      Update();

      saveButton = new Button();
      SaveControls.Content = saveButton;
      saveButton.SetContent(Properties.Resources.SectionNewFile_WizardFillingLevel_SaveButton);
    }

    /// <summary>
    /// Lowers both stage counts of a mode state to the maximum, as SecondaryAmountOfSegments does.
    /// </summary>
    private void LowerAmountOfStages(WizardIndividualModeState modeState, int maximum) {
      modeState.subwizardModeState.AmountOfStages = Math.Min(maximum, modeState.subwizardModeState.AmountOfStages);
      modeState.fillingLevelPopupState.AmountOfStages = Math.Min(maximum, modeState.fillingLevelPopupState.AmountOfStages);
    }

    private void AddSecondaryModeControls() {
      // Range is 1 to the device-dependent maximum, in whole steps.
      amountOfSecondarySegmentsSlider = new Slider(popupState.SecondaryAmountOfSegments, 1, popupState.GetSecondaryAmountOfSegmentsMaximum(), 1, true);
      amountOfSecondarySegmentsSlider.Margin = new Thickness(0, 0, 0, 10);
      amountOfSecondarySegmentsSlider.OnChange((sender, args) => {
        popupState.SecondaryAmountOfSegments = (int)amountOfSecondarySegmentsSlider.GetValue();
        Update();
      });
      // SecondaryStackPanel holds DockPanel, Label, SecondaryModeControl. The slider goes after
      // the label, then the selector at 3 sits between the slider and the configure button.
      SecondaryStackPanel.Children.Insert(2, amountOfSecondarySegmentsSlider);
      SecondaryAmountOfSegmentsLabel.Content = Properties.Resources.SectionNewFile_WizardIndividual_SecondaryAmountOfSegments;

      // Passed as a function so the stage limit is computed when the sub-dialog opens, using the
      // segment count at that moment.
      secondaryModeSelect = GetModeSelector(
        SecondaryModeControl,
        () => generator.PredictSecondaryMaximumAmountOfStages(popupState),
        Color.GetDefaultRed(),
        popupState.secondaryModeState
      );
      SecondaryStackPanel.Children.Insert(3, secondaryModeSelect);
    }

    private void AddPrimaryModeControls() {
      primaryModeSelect = GetModeSelector(
        PrimaryModeControl,
        () => generator.PredictPrimaryMaximumAmountOfStages(popupState),
        Color.GetDefaultGreen(),
        popupState.primaryModeState
      );
      // Lands between the title row and PrimaryModeControl.
      PrimaryStackPanel.Children.Insert(1, primaryModeSelect);
    }

    /// <summary>
    /// Returns a selector over the three modes. Each change replaces the configure button in
    /// targetControl with one for the current mode. The initial index comes from IndexOf, which is
    /// -1 if the state's mode is not one of the three.
    /// </summary>
    private Select GetModeSelector(ContentControl targetControl, Func<int> maxAmountOfStages, Color defaultColor, WizardIndividualModeState modeState) {
      List<ModeEnum> modeEnums = new List<ModeEnum>();
      modeEnums.Add(ModeEnum.AUTOSCALE);
      modeEnums.Add(ModeEnum.FILLING_LEVEL);
      modeEnums.Add(ModeEnum.SIGNAL_TOWER);

      var selectItems = new List<SelectItem>();
      foreach(ModeEnum modeEnum in modeEnums) {
        selectItems.Add(new SelectItem(Mode.GetLabel(modeEnum), true));
      }

      Select modeSelector = new Select(selectItems, modeEnums.IndexOf(modeState.ModeEnum));
      modeSelector.Margin = new Thickness(0, 0, 0, 10);
      modeSelector.OnChange((sender, args) => {
        // A collapsed (locked) selector must not overwrite the mode set by the configuration
        // choice. The button is still rebuilt, so its label follows the locked mode.
        if(modeSelector.Visibility == Visibility.Visible) {
          modeState.ModeEnum = modeEnums[modeSelector.GetSelectedIndex()];
        }
        string modeName = Mode.GetLabel(modeState.ModeEnum);

        ButtonSmall button = new ButtonSmall();
        button.MaxWidth = 300;
        button.HorizontalAlignment = HorizontalAlignment.Left;
        button.SetContent(System.String.Format(Properties.Resources.SectionNewFile_WizardIndividual_ButtonConfigureMode, modeName));
        button.OnClick((o, eventArgs) => {
          // Filling level has its own dialog and state; the other modes share
          // SubwizardConfigureMode with the area's default color.
          if (modeState.ModeEnum == ModeEnum.FILLING_LEVEL) {
            Items.Popup.Base popup = new Items.Popup.Base(650, 430, Properties.Resources.Modes_FillingLevel_Title, viewContext);
            WizardFillingLevel wizardFillingLevelPopup = new WizardFillingLevel(viewContext, modeState.fillingLevelPopupState, true, maxAmountOfStages());
            // The saved state replaces the old one wholesale, and Update then shows it in the
            // preview.
            wizardFillingLevelPopup.OnSave((_, _) => {
              modeState.fillingLevelPopupState = wizardFillingLevelPopup.GetState();
              popup.Close();
              Update();
            });
            popup.AddContent(wizardFillingLevelPopup);
            // Shown by placing it in the shared popup host from viewContext.
            viewContext.PopupContentControl.Content = popup;
          } else {
            Items.Popup.Base popup = new Items.Popup.Base(650, 430, modeName, viewContext);
            SubwizardConfigureMode subwizardConfigureModePopup = new SubwizardConfigureMode(viewContext, modeState.subwizardModeState, maxAmountOfStages(), defaultColor);
            subwizardConfigureModePopup.OnSave((_, _) => {
              modeState.subwizardModeState = subwizardConfigureModePopup.GetState();
              popup.Close();
              Update();
            });
            popup.AddContent(subwizardConfigureModePopup);
            viewContext.PopupContentControl.Content = popup;
          }
        });
        targetControl.Content = button;
      });

      return modeSelector;
    }

    /// <summary>
    /// Rebuilds everything from popupState on each call. The TriggerOnChange calls only refresh the
    /// configure buttons; those handlers do not call Update, so there is no loop.
    /// </summary>
    private void Update() {
      simulator.SetConfig(generator.GenerateFromWizard(popupState));

      PrimaryTitle.Content = popupState.primaryModeState.IsPredefined ? Mode.GetLabel(popupState.primaryModeState.ModeEnum) : Properties.Resources.SectionNewFile_WizardIndividual_PrimaryMode_Title;
      primaryModeSelect.Visibility = popupState.primaryModeState.IsPredefined ? Visibility.Collapsed : Visibility.Visible;
      primaryModeSelect.TriggerOnChange();

      SecondaryTitle.Content = popupState.secondaryModeState.IsPredefined ? Mode.GetLabel(popupState.secondaryModeState.ModeEnum) : Properties.Resources.SectionNewFile_WizardIndividual_SecondaryMode_Title;
      secondaryModeSelect.Visibility = popupState.secondaryModeState.IsPredefined ? Visibility.Collapsed : Visibility.Visible;
      secondaryModeSelect.TriggerOnChange();

      // NO_WIZARD hides all mode settings, and the secondary block appears only for TWO_MODES.
      PreconfigPanel.Visibility = popupState.Mode == WizardIndividualModeEnum.NO_WIZARD ? Visibility.Collapsed : Visibility.Visible;

      SecondaryBorder.Visibility = popupState.Mode == WizardIndividualModeEnum.TWO_MODES ? Visibility.Visible : Visibility.Collapsed;

      // Each color becomes an equal, non-clickable slice of the strip. For example, with height 60
      // and 3 colors each slice is 20. With no colors the loop never runs, so there is no division
      // by zero.
      PrimaryColorIndicator.Children.Clear();
      for (int i = 0; i < popupState.primaryModeState.GetColors().Count; i++) {
        Color color = popupState.primaryModeState.GetColors()[i];
        // The click callback does nothing because the button is display-only.
        ColoredButton button = new WizardColorButton().Build(color, _ => { });
        button.ClearStyles();
        button.Width = PrimaryColorIndicator.Width;
        button.IsHitTestVisible = false;
        button.Height = PrimaryColorIndicator.Height / popupState.primaryModeState.GetColors().Count;
        PrimaryColorIndicator.Children.Add(button);
      }
      SecondaryColorIndicator.Children.Clear();
      for (int i = 0; i < popupState.secondaryModeState.GetColors().Count; i++) {
        Color color = popupState.secondaryModeState.GetColors()[i];
        ColoredButton button = new WizardColorButton().Build(color, _ => { });
        button.ClearStyles();
        button.Width = SecondaryColorIndicator.Width;
        button.Height = SecondaryColorIndicator.Height / popupState.secondaryModeState.GetColors().Count;
        button.IsHitTestVisible = false;
        SecondaryColorIndicator.Children.Add(button);
      }
    }

    /// <summary>
    /// Must be called after construction, since saveButton is created in the constructor.
    /// </summary>
    public void OnSave(RoutedEventHandler handler) {
      this.saveButton.OnClick(handler);
    }

    public WizardIndividualPopupState GetState() {
      return this.popupState;
    }

    public WizardIndividualPopupState GetInitialState() {
      return this.initialPopupState;
    }

  }

}
