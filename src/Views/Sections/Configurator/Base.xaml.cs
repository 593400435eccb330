/*
 * Hosts the configurator screen around one Config object. InitView builds the back-to-wizard,
 * finalize, pin, flip and power-limitation buttons once. Update then redraws everything derived
 * from the config: it rebuilds the device selector, mode label, pin selector, add-state button and
 * settings panel, then pushes the config into the live Simulator and queues preview images. The
 * settings handler calls back into either UpdateSimulator for light edits or Update for structural
 * ones. SetConfig swaps the whole Config and rebuilds that handler. InitializeComponent must run
 * before InitView, because InitView fills the panels named in the XAML.
 */
using System;
using System.Collections.Generic;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.Configurator.Config.Generators;
using JalsaLix.Models.View;
using JalsaLix.Models.Utilities;
using JalsaLix.Properties;
using JalsaLix.ViewModels;
using JalsaLix.ViewModels.Sections;
using JalsaLix.ViewModels.Sections.Configurator;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Form;
using JalsaLix.Views.Items.Popup;
using System.Windows;
using System.Windows.Controls;

namespace JalsaLix.Views.Sections.Configurator
{
public partial class Base : AbstractSection
{
    /// <summary>
    /// Live preview control; it receives the current config on every UpdateSimulator call.
    /// </summary>
    private Simulator _simulator;

    /// <summary>
    /// The single Config that every control edits in place; only the constructor and SetConfig
    /// replace it.
    /// </summary>
    private Config _config;
    /// <summary>
    /// When non-null, the section runs inside the wizard: the back button shows and the device
    /// selector is left out. SetConfig clears it.
    /// </summary>
    private RoutedEventHandler onClickBackToWizardHandler;

    private SimulatorSoundControl simulatorSoundControl;

    private BitmapFromUIElement simulatorImageBitmap;

    private ButtonSmall backToWizardButton;
    private IconButtonSmall powerLimitationButton;
    private PrimaryButton finalizeButton;

    private ConfigSettingsControlHandler configSettingsControlHandler;
    /// <summary>
    /// Builds preview images into CaptureSimulatorContent, either for the whole config or for single
    /// states, as UpdatePreviewImages requests.
    /// </summary>
    private ConfigPreviewQueue configPreviewQueue;

    public Base(Config config = null, RoutedEventHandler onClickBackToWizardHandler = null)
    {
        _config = config;
        this.onClickBackToWizardHandler = onClickBackToWizardHandler;
        // Without a config, the screen starts from the demo config of the Empty generator.
        if (_config == null)
        {
            _config = new Empty().GenerateDemo();
        }

        this.InitializeComponent();
        InitView();
    }

    public override AbstractSection DuplicateStateful()
    {
        // The copy gets the same Config reference and wizard handler, so edits in either section
        // act on one object. Previews already taken are not queued again, so the copy's finalize
        // button keeps the visibility it had here.
        Base section = new Base(_config, onClickBackToWizardHandler);
        section.finalizeButton.Visibility = finalizeButton.Visibility;
        return section;
    }

    private void InitView()
    {
        backToWizardButton = new ButtonSmall();
        backToWizardButton.SetContent(Properties.Resources.SectionConfiguration_BackToWizardButton);
        backToWizardButton.VerticalAlignment = VerticalAlignment.Top;
        backToWizardButton.HorizontalAlignment = HorizontalAlignment.Left;
        backToWizardButton.Margin = new Thickness(10, 18, 0, 0);
        backToWizardButton.OnClick((sender, args) => { this.BackToWizardButtonClicked(); });
        SectionTitleStackPanel.Children.Add(backToWizardButton);

        _simulator = new Simulator(_config, false, true);
        SimulatorContent.Content = _simulator;

        // The finalize button stays hidden until the queue invokes this callback. The lambda reads
        // the field only when it is called, after the button below has been assigned.
        configPreviewQueue = new ConfigPreviewQueue(
            CaptureSimulatorContent,
            _config,
            () =>
            {
                finalizeButton.Visibility = Visibility.Visible;
            }
        );

        finalizeButton = new PrimaryButton();
        finalizeButton.Visibility = Visibility.Hidden;
        finalizeButton.SetContent(Properties.Resources.SectionConfigurator_FinalizeButton);
        finalizeButton.MinWidth = 150;
        finalizeButton.OnClick((sender, args) =>
        {
            // The popup is shown by placing it in the section context's shared popup host; saving
            // the finalize content closes it.
            Items.Popup.Base popup = new Items.Popup.Base(410, 430, Properties.Resources.SectionConfigurator_FinalizePopupTitle, ViewModels.Section.GetInstance().Context);
            FinalizePopup content = new FinalizePopup(_config);
            content.OnSave((o, eventArgs) =>
            {
                popup.Close();
            });
            popup.AddContent(content);
            ViewModels.Section.GetInstance().Context.PopupContentControl.Content = popup;
        });
        RightControlStackPanel.Children.Add(finalizeButton);

        Items.Button pinConfigButton = new Items.Button();
        pinConfigButton.SetContent(Properties.Resources.SectionConfigurator_PinConfigurationButton);
        pinConfigButton.VerticalAlignment = VerticalAlignment.Center;
        pinConfigButton.HorizontalAlignment = HorizontalAlignment.Center;
        pinConfigButton.Margin = new Thickness(10, 0, 10, 0);
        pinConfigButton.OnClick((sender, args) =>
        {
            Items.Popup.Base popup = new Items.Popup.Base(600, 430, Properties.Resources.SectionConfigurator_PinConfigurationPopup_Title, ViewModels.Section.GetInstance().Context);
            // The popup edits the Pin objects of this config directly, so nothing has to be copied
            // back here.
            ConfigurePinsPopup content = new ConfigurePinsPopup(_config.Pins);
            content.OnSave((o, eventArgs) =>
            {
                popup.Close();
            });
            popup.AddContent(content);
            ViewModels.Section.GetInstance().Context.PopupContentControl.Content = popup;
        });
        PinPopupButton.Content = pinConfigButton;

        // Built before InitSettingsControlHandler, which passes this sound control to the settings
        // handler.
        simulatorSoundControl = new SimulatorSoundControl(SimulationTopStackPanel, _simulator);
        simulatorSoundControl.Build();

        IconButtonSmall upsideDownButton = new IconButtonSmall();
        upsideDownButton.SetContent(Properties.Resources.SectionConfigurator_Simulator_ButtonFlip, (System.Windows.Media.ImageSource)Application.Current.FindResource("IconFlipPictogram"));
        upsideDownButton.HorizontalAlignment = HorizontalAlignment.Left;
        upsideDownButton.Margin = new Thickness(0, 10, 0, 0);
        upsideDownButton.OnClick((sender, args) =>
        {
            // Flipping changes how the device is drawn, so a full Update redraws the simulator and
            // queues previews.
            _config.IsUpsideDown = !_config.IsUpsideDown;
            this.Update();
        });
        SubConfigStackPanel.Children.Add(upsideDownButton);

        powerLimitationButton = new IconButtonSmall();
        powerLimitationButton.SetContent(Properties.Resources.SectionConfigurator_Simulator_ButtonPowerLimitation, (System.Windows.Media.ImageSource)Application.Current.FindResource(_config.IsPowerLimitationActive ? "SelectPinActive" : "SelectPinInactive"));
        powerLimitationButton.HorizontalAlignment = HorizontalAlignment.Left;
        powerLimitationButton.Margin = new Thickness(10, 10, 0, 0);
        powerLimitationButton.OnClick((sender, args) =>
        {
            // Only the icon is refreshed here; unlike the flip button, no Update runs.
            _config.IsPowerLimitationActive = !_config.IsPowerLimitationActive;
            powerLimitationButton.SetContent(Properties.Resources.SectionConfigurator_Simulator_ButtonPowerLimitation, (System.Windows.Media.ImageSource)Application.Current.FindResource(_config.IsPowerLimitationActive ? "SelectPinActive" : "SelectPinInactive"));
        });
        SubConfigStackPanel.Children.Add(powerLimitationButton);

        this.InitSettingsControlHandler();

        this.Update();
    }

    private void InitSettingsControlHandler()
    {
        ContentControl settingsControl = this.SettingsContentControl;

        // In individual mode the settings are wrapped in a vertically scrolling viewer; other
        // modes render straight into SettingsContentControl.
        if (_config.GetMode() == ModeEnum.INDIVIDUAL)
        {
            ScrollViewer settingsWrapper = new ScrollViewer();
            settingsWrapper.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.SettingsContentControl.Content = settingsWrapper;

            settingsControl = new ContentControl();
            settingsWrapper.Content = settingsControl;
        }

        // The first callback only refreshes the simulator and previews after value edits; the
        // second runs a full Update for changes that alter the layout.
        this.configSettingsControlHandler = new ConfigSettingsControlHandler(this.SettingsLabelControl, settingsControl, () =>
        {
            this.UpdateSimulator();
        }, () => this.Update(), simulatorSoundControl);
    }

    public void OnDefaultDeviceVariantHasChanged()
    {
        // A config the user has changed is kept; only an untouched default is regenerated for the
        // new variant.
        if (!_config.IsDefaultConfig())
        {
            return;
        }

        // Dispatcher.Invoke runs the replacement on the UI thread, which owns the controls that
        // SetConfig rebuilds.
        Application.Current.Dispatcher.Invoke(() =>
        {
            this.SetConfig(new Empty().GenerateDemo());
        });
    }

    private Stage GetStageFromGridIndex(int gridIndex)
    {
        // Perform conversion: UIElements-Grid => Stages
        return _config.GetStages()[_config.GetStages().Count - (gridIndex + 1)];
    }

    public override void Activate(ViewContext context)
    {
        base.Activate(context);

        context.SectionContext.GetTitle().Content = Properties.Resources.SectionConfigurator_Title;
    }

    public void SetConfig(Config config)
    {
        _config = config;
        // A replaced config ends wizard mode, so Update hides the back button and shows the device
        // selector again.
        onClickBackToWizardHandler = null;

        // The queue must hold the new config before Update queues previews for it.
        configPreviewQueue.SetConfig(_config);

        // The new config may have a different mode than the old one, so the scroll wrapper and
        // settings handler are rebuilt.
        this.InitSettingsControlHandler();
        this.Update();
    }

    public Config GetConfig()
    {
        return _config;
    }

    public void Update()
    {
        backToWizardButton.Visibility = (this.onClickBackToWizardHandler == null) ? Visibility.Collapsed : Visibility.Visible;

        powerLimitationButton.SetContent(Properties.Resources.SectionConfigurator_Simulator_ButtonPowerLimitation, (System.Windows.Media.ImageSource)Application.Current.FindResource(_config.IsPowerLimitationActive ? "SelectPinActive" : "SelectPinInactive"));
        // Device Selection
        DeviceSelector deviceSelector = new DeviceSelector(_config.GetDevice().Variant);
        // If the chosen variant has fewer segments than there are stages, the user must confirm
        // first, because stages are removed; otherwise the device is set at once. Cancel only
        // closes the popup.
        deviceSelector.View.OnChange((sender, args) =>
        {
            Action saveAction = new Action(() =>
            {
                if (deviceSelector.GetSelected().SegmentCount < _config.GetStages().Count)
                {
                    _config.GetStages().RemoveRange(deviceSelector.GetSelected().SegmentCount, _config.GetStages().Count - deviceSelector.GetSelected().SegmentCount);
                }
                // The following Update builds a new selector for the chosen variant along with all
                // other controls.
                _config.SetDevice(deviceSelector.GetSelected());

                this.Update();
            });

            if (deviceSelector.GetSelected().SegmentCount < _config.GetStages().Count)
            {
                // Declared before the buttons so that their delegates can close the popup once it
                // has been assigned below.
                MessagePopup popup = null;

                List<MessagePopupButtonItem> popupButtons = new List<MessagePopupButtonItem>();
                popupButtons.Add(new MessagePopupButtonItem(Properties.Resources.MessagePopup_Button_Yes, delegate {
                    saveAction();
                    popup?.Close();
                }));
                popupButtons.Add(new MessagePopupButtonItem(Properties.Resources.MessagePopup_Button_Cancel, delegate {
                    popup?.Close();
                }));

                popup = MessagePopup.createAttentionMessagePopup(
                    Properties.Resources.Configurator_Error_StagesWillBeLost_Title,
                    Properties.Resources.Configurator_Error_StagesWillBeLost_Text,
                    popupButtons
                );

                popup.Show();
            }
            else
            {
                saveAction();
            }
        });

        // Update recreates these controls on every call, so each panel is cleared first to avoid
        // duplicates.
        ConfigStackPanel.Children.Clear();
        if (this.onClickBackToWizardHandler == null)
        {
            ConfigStackPanel.Children.Add(deviceSelector.View);
        }

        // Mode Selection
        TypeOfConfigurationLabel.Content = Mode.GetLabel(_config.GetMode());

        // Pin Selection
        SimulationBottomStackPanel.Children.Clear();
        PinSelector pinSelector = new PinSelector(SimulationBottomStackPanel, _simulator, _config);
        pinSelector.Build();

        // Button To Add State
        LeftControlStackPanel.Children.Clear();
        // Example: in individual mode, with 6 states and a maximum of 8, the button appears. At 8
        // states, or below 6, it does not.
        if (_config.GetMode() == ModeEnum.INDIVIDUAL && _config.GetStates().Count < _config.GetMaximumStates() && _config.GetStates().Count >= 6)
        {
            ButtonSmall button = new ButtonSmall();
            button.Margin = new Thickness(70, 0, 0, 0);
            button.SetContent(Properties.Resources.SectionConfiguration_Button_AddState);
            button.VerticalAlignment = VerticalAlignment.Top;
            button.OnClick((sender, args) =>
            {
                // The new state is the first state of an individual demo for the current device,
                // given the next free pin combination.
                State state = (new Individual()).GenerateDemo(_config.GetDevice()).GetStates()[0];
                state.PinCombination = _config.GetNextFreePinCombination();

                _config.GetStates().Add(state);
                this.Update();
            });
            LeftControlStackPanel.Children.Add(button);
        }

        this.configSettingsControlHandler.Rebuild(_config);
        this.UpdateSimulator();
    }

    private void UpdateSimulator()
    {
        // The simulator redraws from the config before previews are queued.
        _simulator.SetConfig(_config);
        
        this.UpdatePreviewImages();
    }

    private void UpdatePreviewImages()
    {
        // Generate Images for requested states
        if (_config.GetMode() != ModeEnum.INDIVIDUAL)
        {
            // Outside individual mode, one preview covers the whole config.
            configPreviewQueue.Add(_config);

            return;
        }

        foreach (State state in _config.GetStates())
        {
            // Only states whose stored preview reports NeedsUpdate are queued, so unchanged states
            // keep their images.
            if (_config.GetPreviewImageFromState(state).NeedsUpdate())
            {
                configPreviewQueue.Add(state);
            }
        }
    }

    // Only in wizard mode
    public void EnableBackToWizardButton(RoutedEventHandler onClickHandler)
    {
        // With the handler set, the following Update leaves the device selector out of the config
        // panel.
        this.onClickBackToWizardHandler = onClickHandler;

        backToWizardButton.Visibility = Visibility.Visible;

        this.Update();
    }

    private void BackToWizardButtonClicked()
    {
        // Reached only through the back button, which Update shows only while the handler is
        // non-null.
        this.onClickBackToWizardHandler(backToWizardButton, null);
    }
}
}
