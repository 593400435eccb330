/*
 * Builds the sound picker at run time inside the XAML's named panels: a type selector switches
 * between a list of built-in sounds with loudness and maximum-length sliders, and a custom tone
 * form whose visible frequency fields follow the chosen tone mode. Built-in sounds can be
 * previewed through one shared WaveOutEvent, which a timer stops after the chosen length and whose
 * PlaybackStopped event resets the play button and the isSoundPlayerPlaying flag. The host
 * registers its save callback with OnSave, which runs only after Validate accepts the custom
 * fields, then reads the result through GetSoundIdent, GetSoundLength, GetSoundLoudness and, for
 * custom tones, CreateSound. OnClose stops any running preview and releases the player when the
 * popup goes away.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.Device.Config;
using JalsaLix.Models.Utilities;
using JalsaLix.Models.View;
using JalsaLix.Properties;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Form;
using NAudio.Wave;
using System.Threading;
using System.Threading.Tasks;
using JalsaLix.ViewModels;
using JalsaLix.Views.Items.Popup;
using Button = JalsaLix.Views.Items.Button;
using Slider = JalsaLix.Views.Items.Form.Slider;
using Sound = JalsaLix.Models.Configurator.Config.Sound;

namespace JalsaLix.Views.Sections.Configurator
{
    /// <summary>
    /// Interaction logic for SelectSoundPopup.xaml
    /// </summary>
    public partial class SelectSoundPopup : UserControl
    {
        /// <summary>
        /// Index 0 means a built-in sound and index 1 a custom tone; StartPlayer, GetSoundIdent and
        /// Validate all branch on this index.
        /// </summary>
        public Select TypeSelect { get; private set; }

        private Button saveButton = null;
        private Button playButton;

        /// <summary>
        /// Set to true in StartPlayer just before Play and back to false only in the
        /// PlaybackStopped handler, so it can lag briefly behind a StopPlayer call.
        /// </summary>
        private bool isSoundPlayerPlaying = false;

        private Sound initialSound;
        /// <summary>
        /// One player is reused for every preview; StartPlayer calls Init on it again each time.
        /// </summary>
        private WaveOutEvent soundPlayer = new WaveOutEvent();
        /// <summary>
        /// Start as the constructor arguments, are changed by the sliders, are returned by the
        /// getters and are read by StartPlayer.
        /// </summary>
        private SoundLengthEnum length;
        private SoundLoudnessEnum loudness;
        private Image playImage;
        private Image stopImage;
        private Select customTypeSelect;


        /// <summary>
        /// Text fields for the custom tone; their values are read only through
        /// GetIntegerFromCustomSoundParameterSoundBox, which also honours their visibility.
        /// </summary>
        private LabeledTextBox frequency1TextBox;
        private LabeledTextBox frequency2TextBox;
        private LabeledTextBox frequency3TextBox;
        private LabeledTextBox holdtimeTextBox;
        private LabeledTextBox repeatCountTextBox;
        private LabeledTextBox pauseAfterRepeatTextBox;
        private LabeledTextBox pauseBetweenCyclesTextBox;
        private SoundSelect defaultSoundSelect;
        private Slider maxLengthSlider;
        /// <summary>
        /// When false, the type selector is collapsed so the user cannot switch between built-in
        /// and custom.
        /// </summary>
        private bool allowCustomSound;

        /// <summary>
        /// The fields must be assigned before InitView, because InitView reads them to choose the
        /// initial selections and slider positions.
        /// </summary>
        public SelectSoundPopup(SoundLengthEnum length, SoundLoudnessEnum loudness, Sound initialSound = null, bool allowCustomSound = false)
        {
            this.allowCustomSound = allowCustomSound;
            this.initialSound = initialSound;
            this.length = length;
            this.loudness = loudness;

            InitializeComponent();
            InitView();
        }

        private void InitView()
        {
            List<SelectItem> typeItems = new List<SelectItem>();
            typeItems.Add(new SelectItem(Properties.Resources.SectionConfigurator_SelectSoundPopup_Type_DefaultSound, true));
            typeItems.Add(new SelectItem(Properties.Resources.SectionConfigurator_SelectSoundPopup_Type_CustomSound, true));

            // A null or built-in initial sound opens on the built-in page; GetIndexFromDefault
            // returning -1 means the sound is not in the defaults, so index 1 opens the custom
            // page.
            TypeSelect = new Select(typeItems, (initialSound == null || (Sound.GetIndexFromDefault(initialSound) != -1)) ? 0 : 1);
            TypeSelect.Margin = new Thickness(0, 0, 0, 20);
            // Toggles the visible controls of the two pages; it dereferences defaultSoundSelect,
            // maxLengthSlider and playButton, so it may only fire after InitDefaultControls has
            // run.
            TypeSelect.OnChange((object sender, SelectionChangedEventArgs args) =>
            {
                // Switching pages always ends a running preview, since custom tones cannot be
                // previewed.
                StopPlayer();
                if (TypeSelect.GetSelectedIndex() == 0)
                {
                    CustomContentStackPanel.Visibility = Visibility.Collapsed;
                    defaultSoundSelect.Visibility = Visibility.Visible;
                    MaxLengthLabel.Visibility = Visibility.Visible;
                    maxLengthSlider.Visibility = Visibility.Visible;
                    playButton.Visibility = Visibility.Visible;


                    SoundLabel.Visibility = Visibility.Visible;
                    // Re-runs UpdatePlayButton through the sound list's handler so the play
                    // button's enabled state matches the current list selection again.
                    defaultSoundSelect.TriggerOnChange();
                }
                else
                {
                    CustomContentStackPanel.Visibility = Visibility.Visible;
                    defaultSoundSelect.Visibility = Visibility.Collapsed;
                    MaxLengthLabel.Visibility = Visibility.Collapsed;
                    maxLengthSlider.Visibility = Visibility.Collapsed;
                    playButton.Visibility = Visibility.Collapsed;
                    SoundLabel.Visibility = Visibility.Collapsed;
                }
            });
           
            // Must be the first insert: with the XAML labels the panel becomes TypeSelect,
            // SoundLabel, loudness label, MaxLengthLabel, custom panel, and the later insert
            // positions 2, 4 and 6 count from this order.
            this.ContentStackPanel.Children.Insert(0, TypeSelect);


            if (!allowCustomSound)
            {
                TypeSelect.Visibility = Visibility.Collapsed;
            }

            // Both builders must run before the TriggerOnChange below, because the type handler
            // and the tone mode handler touch controls they create.
            InitDefaultControls();
            InitIndividualControls();
          



            // Fires the handler once so the page matching the initial index is shown and the other
            // is collapsed.
            TypeSelect.TriggerOnChange();

            // Created last; OnSave attaches to it, and the constructor has always run InitView
            // before any caller can reach OnSave.
            saveButton = new Button();
            this.ControlStackPanel.Children.Add(saveButton);
            saveButton.SetContent(Properties.Resources.SectionConfigurator_SelectSoundPopup_saveButton);
        }

        private void InitDefaultControls()
        {
            playImage = new Image();
            playImage.Source = (ImageSource)Application.Current.FindResource("IconPlayActive");
            playImage.VerticalAlignment = VerticalAlignment.Center;
            playImage.HorizontalAlignment = HorizontalAlignment.Center;
            playImage.Width = 20;
            playImage.Height = 20;

            stopImage = new Image();
            stopImage.Source = (ImageSource) Application.Current.FindResource("IconStopActive");
            stopImage.VerticalAlignment = VerticalAlignment.Center;
            stopImage.HorizontalAlignment = HorizontalAlignment.Center;
            stopImage.Width = 20;
            stopImage.Height = 20;

            List<SoundSelectItem> soundSelectItems = new List<SoundSelectItem>();
            // Item 0 stands for no sound and carries a null Sound, so every list index is one
            // higher than the matching index in Sound.GetDefaults().
            soundSelectItems.Add(new SoundSelectItem(null, Properties.Resources.SectionConfigurator_Sound_NoSound, null));
            foreach (Sound defaultSound in Sound.GetDefaults())
            {
                soundSelectItems.Add(new SoundSelectItem(defaultSound.GetPicture(), defaultSound.GetDescription(), defaultSound));
            }


            // Example: an initial sound at defaults index 2 selects list item 3; a custom initial
            // sound gives -1 + 1 = 0, the no sound item.
            defaultSoundSelect = new SoundSelect(
              soundSelectItems,
              (initialSound == null) ? 0 : (Sound.GetIndexFromDefault(initialSound) + 1)
            );
            defaultSoundSelect.Margin = new Thickness(0, 0, 0, 20);
            // Inserted after SoundLabel, giving TypeSelect, SoundLabel, sound list, loudness
            // label, MaxLengthLabel, custom panel.
            this.ContentStackPanel.Children.Insert(2, defaultSoundSelect);
            // A new selection ends the old preview, so the play button never keeps playing a sound
            // that is no longer selected.
            defaultSoundSelect.OnChange((sender, args) =>
            {
                if (isSoundPlayerPlaying)
                {
                    StopPlayer();
                }
               
                UpdatePlayButton();
            });
            isSoundPlayerPlaying = false;

            playButton = new Button();
            playButton.SetContent(playImage);
            // SoundControl is overlaid in the top right of row 0 by the XAML, so the play button
            // sits beside the content rather than inside the stack.
            SoundControl.Content = playButton;
            // Disables the button at once when the initial selection is the no sound item.
            UpdatePlayButton();
            playButton.OnClick((sender, args) =>
            {
                if (!isSoundPlayerPlaying)
                {
                    StartPlayer();
                }
                else
                {
                    StopPlayer();
                }
            });

            // The slider value is an index into SoundLoudness.GetIds(), starting at the index of
            // the current loudness and stepping by 1 from 0 to the last id.
            Slider soundLoudnessSlider = new Slider(
                SoundLoudness.GetIds().IndexOf(loudness),
                0,
                SoundLoudness.GetIds().Count - 1,
                1,
                true,
                SoundLoudness.GetStrings()
            );
            soundLoudnessSlider.Margin = new Thickness(0, 0, 0, 20);
            // Volume is applied only in StartPlayer, so a running preview is stopped and the next
            // one uses the new loudness.
            soundLoudnessSlider.OnChange((sender, args) =>
            {
                if (isSoundPlayerPlaying)
                {
                    StopPlayer();
                }
                // Example: the slider moving to 2 stores SoundLoudness.GetIds()[2] as the
                // loudness.
                loudness = SoundLoudness.GetIds()[(int)args.NewValue];
            });
            // Lands after the loudness label: TypeSelect, SoundLabel, sound list, loudness label,
            // loudness slider, MaxLengthLabel, custom panel.
            this.ContentStackPanel.Children.Insert(4, soundLoudnessSlider);

            maxLengthSlider = new Slider(
                SoundLength.GetIds().IndexOf(length),
                0,
                SoundLength.GetIds().Count - 1,
                1,
                true,
                SoundLength.GetStrings()
            );
            // The length timer is armed only in StartPlayer, so a running preview is stopped and
            // the new length takes effect on the next play.
            maxLengthSlider.OnChange((sender, args) =>
            {
                if (isSoundPlayerPlaying)
                {
                    StopPlayer();
                }
                length = SoundLength.GetIds()[(int)args.NewValue];
            });
            // Lands after MaxLengthLabel, leaving the custom panel last at position 7.
            this.ContentStackPanel.Children.Insert(6, maxLengthSlider);
        }

        private void InitIndividualControls()
        {
            List<SelectItem> customTypeItems = new List<SelectItem>();
            foreach (string name in Sound.GetToneModeStrings())
            {
                customTypeItems.Add(new SelectItem(name, true));
            }

            // The initial tone mode is located by its position in Sound.GetToneModeEnums(), the
            // same list the names come from, so select index and enum index match.
            customTypeSelect = new Select(
                customTypeItems,
                (initialSound == null) ? 0 : Sound.GetToneModeEnums().IndexOf(initialSound.ToneModeEnum)
            );
            customTypeSelect.Margin = new Thickness(0, 0, 0, 31);
            customTypeSelect.OnChange((sender, args) =>
             {
                 // Hiding a frequency box is what excludes it: Validate skips hidden boxes and
                 // GetIntegerFromCustomSoundParameterSoundBox returns 0 for them.
                 ToneModeEnum mode = Sound.GetToneModeEnums()[customTypeSelect.GetSelectedIndex()];
                 frequency2TextBox.Visibility = Sound.IsToneModeUsingFrequency2(mode) ? Visibility.Visible : Visibility.Collapsed;
                 frequency3TextBox.Visibility = Sound.IsToneModeUsingFrequency3(mode) ? Visibility.Visible : Visibility.Collapsed;
             });
            this.CustomContentStackPanel1.Children.Add(customTypeSelect);

            // Without an initial sound the frequencies start at 1000 and the timing fields below
            // at 0, values that lie inside the ranges Validate accepts.
            frequency1TextBox = new LabeledTextBox(Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelFrequency1, (initialSound == null) ? "1000" : initialSound.Frequency1.ToString());
            frequency1TextBox.SetHelpText(Properties.Resources.SectionConfigurator_SelectSoundPopup_HelpTextFrequency1);
            this.CustomContentStackPanel1.Children.Add(frequency1TextBox);


            frequency2TextBox = new LabeledTextBox(Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelFrequency2, (initialSound == null) ? "1000" : initialSound.Frequency2.ToString());
            frequency2TextBox.SetHelpText(Properties.Resources.SectionConfigurator_SelectSoundPopup_HelpTextFrequency2);
            this.CustomContentStackPanel1.Children.Add(frequency2TextBox);

            frequency3TextBox = new LabeledTextBox(Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelFrequency3, (initialSound == null) ? "1000" : initialSound.Frequency3.ToString());
            frequency3TextBox.SetHelpText(Properties.Resources.SectionConfigurator_SelectSoundPopup_HelpTextFrequency3);
            this.CustomContentStackPanel1.Children.Add(frequency3TextBox);

            ButtonSmall helpPopupButton = new ButtonSmall();
            helpPopupButton.HorizontalAlignment = HorizontalAlignment.Left;
            helpPopupButton.SetContent(Properties.Resources.SectionConfigurator_SelectSoundPopup_Individual_HelpPopupButtonOpen);
            // Opens the help by putting a new 835 by 430 Base popup into the shared view context's
            // PopupContentControl, replacing whatever content it held.
            helpPopupButton.OnClick((sender, args) =>
            {
                ViewContext viewContext = ViewModels.Section.GetInstance().Context;
                Items.Popup.Base popup = new Items.Popup.Base(835, 430, Properties.Resources.SectionConfigurator_IndividualSoundHelpPopup_Title, viewContext);
                CustomSoundHelpPopup contentPopup = new CustomSoundHelpPopup();
                popup.AddContent(contentPopup);
                viewContext.PopupContentControl.Content = popup;
            });
            helpPopupButton.Margin = new Thickness(0, -6, 0, 5);
            // Inserted at 0 so the help button sits above the two-column grid of custom fields.
            this.CustomContentStackPanel.Children.Insert(0, helpPopupButton);


            holdtimeTextBox = new LabeledTextBox(Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelHoldtime, (initialSound == null) ? "0" : initialSound.HoldTime.ToString());
            holdtimeTextBox.SetHelpText(Properties.Resources.SectionConfigurator_SelectSoundPopup_HelpTextHoldtime);
            this.CustomContentStackPanel2.Children.Add(holdtimeTextBox);

            repeatCountTextBox = new LabeledTextBox(Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelRepeatCount, (initialSound == null) ? "0" : initialSound.RepeatCount.ToString());
            repeatCountTextBox.SetHelpText(Properties.Resources.SectionConfigurator_SelectSoundPopup_HelpTextRepeatCount);
            this.CustomContentStackPanel2.Children.Add(repeatCountTextBox);

            pauseAfterRepeatTextBox = new LabeledTextBox(Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelPauseAfterRepeat, (initialSound == null) ? "0" : initialSound.AfterRepeatPause.ToString());
            pauseAfterRepeatTextBox.SetHelpText(Properties.Resources.SectionConfigurator_SelectSoundPopup_HelpTextPauseAfterRepeat);
            this.CustomContentStackPanel2.Children.Add(pauseAfterRepeatTextBox);

            pauseBetweenCyclesTextBox = new LabeledTextBox(Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelPauseBetweenCycles, (initialSound == null) ? "0" : initialSound.CyclePause.ToString());
            pauseBetweenCyclesTextBox.SetHelpText(Properties.Resources.SectionConfigurator_SelectSoundPopup_HelpTextPauseBetweenCycles);
            this.CustomContentStackPanel2.Children.Add(pauseBetweenCyclesTextBox);
        
            // Runs after all boxes exist so the frequency 2 and 3 boxes start with the visibility
            // of the initial tone mode.
            customTypeSelect.TriggerOnChange();
        }

        /// <summary>
        /// The host calls this on close so a preview does not keep playing once the popup is gone,
        /// and the player's audio device is released.
        /// </summary>
        public void OnClose()
        {
            if (isSoundPlayerPlaying)
            {
                StopPlayer();
            }
            soundPlayer.Dispose();
        }

        /// <summary>
        /// The host's handler runs only after Validate passes; on failure Validate has already
        /// shown an error popup and the save is dropped.
        /// </summary>
        public void OnSave(RoutedEventHandler handler)
        {
            saveButton.OnClick((object sender, RoutedEventArgs args) =>
            {
                if (!Validate())
                {
                    return;
                }
                handler(sender, args);
            });
        }

        /// <summary>
        /// Plays the selected built-in sound from the application resources, arms a timer for the
        /// chosen length unless it is Infinite, and swaps the button to the stop icon.
        /// </summary>
        private void StartPlayer()
        {
            WaveFileReader? waveFileReader = null;
            System.IO.Stream? soundStream = null;
            // The custom page has no preview; the play button is hidden there, so this branch
            // returns without touching the player.
            if (TypeSelect.GetSelectedIndex() == 0)
            {
                // The minus one undoes the no sound offset; UpdatePlayButton disables the button
                // on item 0, so the index here is at least 0.
                soundPlayer.Init(new LoopedWaveStream(waveFileReader = new WaveFileReader(
                    soundStream = Application.GetResourceStream(Sound.GetDefaults()[defaultSoundSelect.GetSelectedIndex() - 1].GetUri()).Stream))
                );
            } else
            {
                return;
            }
            // WaveOutEvent.Volume takes 0 to 1, so the loudness percentage is divided by 100.
            soundPlayer.Volume = (float) (SoundLoudness.GetPercentage(loudness) / 100);
            isSoundPlayerPlaying = true;
            soundPlayer.Play();
            // A fresh token per preview lets this preview's PlaybackStopped handler cancel this
            // preview's length timer.
            var sleepCancellationToken = new CancellationTokenSource();
            if (length != SoundLengthEnum.ENDLESS)
            {
                // OnlyOnRanToCompletion means a cancelled delay never runs the stop; Invoke moves
                // the Stop onto the UI thread.
                Task.Delay(SoundLength.GetSeconds(length) * 1000, sleepCancellationToken.Token).ContinueWith(task =>
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        soundPlayer.Stop();
                    });
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
            }
           
            // Stop, the length timer and the end of playback all raise this event, so the reset of
            // icon and flag lives only here. The handler removes itself, as each preview adds its
            // own.
            EventHandler<StoppedEventArgs> onStopped = null;
            onStopped = (object? sender, StoppedEventArgs args) =>
            {
                soundPlayer.PlaybackStopped -= onStopped;
                Application.Current.Dispatcher.Invoke(() =>
                {

                    // Cancelling the delay keeps an old timer from stopping a later preview
                    // started before it elapsed.
                    sleepCancellationToken.Cancel();
                    this.playButton.SetContent(playImage);
                    isSoundPlayerPlaying = false;
                    waveFileReader?.Close();
                    soundStream?.Close();
                });
            };
            soundPlayer.PlaybackStopped += onStopped;
            this.playButton.SetContent(stopImage);
        }

        /// <summary>
        /// Only requests the stop; the icon and flag are reset later by the PlaybackStopped
        /// handler.
        /// </summary>
        private void StopPlayer()
        {
            soundPlayer.Stop();
        }

        /// <summary>
        /// Disables and dims the play button on the no sound item, stopping any preview first; any
        /// other item enables it at full opacity.
        /// </summary>
        private void UpdatePlayButton()
        {
            if (defaultSoundSelect.GetSelectedIndex() == 0)
            {
                if (isSoundPlayerPlaying)
                {
                    StopPlayer();
                }
                playButton.IsEnabled = false;
                playButton.Opacity = 0.4;
            }
            else
            {
                playButton.IsEnabled = true;
                playButton.Opacity = 1;
            }
        }

        /// <summary>
        /// Returns CUSTOM for the custom page, null for the no sound item, and otherwise the Ident
        /// of the built-in sound at list index minus one.
        /// </summary>
        public string? GetSoundIdent()
        {
            if (TypeSelect.GetSelectedIndex() == 1)
            {
                return "CUSTOM";
            }
            return (defaultSoundSelect.GetSelectedIndex() == 0) ? null : Sound.GetDefaults()[defaultSoundSelect.GetSelectedIndex() - 1].Ident;
        }

        public SoundLengthEnum GetSoundLength()
        {
            return length;
        }

        public SoundLoudnessEnum GetSoundLoudness()
        {
            return loudness;
        }


        private void GenerateSound()
        {
         
        }

        /// <summary>
        /// Hidden frequency boxes yield 0 and text that int.Parse rejects yields -1, which every
        /// range in Validate refuses; callers never see an exception from this method.
        /// </summary>
        private int GetIntegerFromCustomSoundParameterSoundBox(LabeledTextBox textbox)
        {
            if ((frequency1TextBox == textbox && frequency1TextBox.Visibility != Visibility.Visible) ||
                (frequency2TextBox == textbox && frequency2TextBox.Visibility != Visibility.Visible) ||
                (frequency3TextBox == textbox && frequency3TextBox.Visibility != Visibility.Visible))
            {
                return 0;
            }

            try
            {
                return int.Parse(textbox.GetValue());
            } catch (Exception e)
            {
                return -1;
            }
        }

        /// <summary>
        /// Always accepts the built-in page; on the custom page it checks the fields in a fixed
        /// order and shows one error popup for the first value out of range.
        /// </summary>
        private bool Validate()
        {
            if (TypeSelect.GetSelectedIndex() == 0)
            {
                return true;
            }

            // Example: a frequency 1 of 200, or text that does not parse and so reads as -1, is
            // below 245, so the error popup shows and false is returned.
            int val = GetIntegerFromCustomSoundParameterSoundBox(frequency1TextBox);
            if (frequency1TextBox.Visibility == Visibility.Visible && (val < 245 || val > 6000))
            {
                MessagePopup.createErrorMessagePopup(Properties.Resources.SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_Title, Properties.Resources.Properties_Resources_SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_ErrorFrequency1).Show();
                return false;
            }

            val = GetIntegerFromCustomSoundParameterSoundBox(frequency2TextBox);
            if (frequency2TextBox.Visibility == Visibility.Visible && (val < 245 || val > 6000))
            {
                MessagePopup.createErrorMessagePopup(Properties.Resources.SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_Title, Properties.Resources.Properties_Resources_SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_ErrorFrequency2).Show();
                return false;
            }

            val = GetIntegerFromCustomSoundParameterSoundBox(frequency3TextBox);
            // Frequency 3 allows 0 to 10000, unlike the 245 to 6000 range of the first two.
            if (frequency3TextBox.Visibility == Visibility.Visible && (val < 0 || val > 10000))
            {
                MessagePopup.createErrorMessagePopup(Properties.Resources.SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_Title, Properties.Resources.Properties_Resources_SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_ErrorFrequency3).Show();
                return false;
            }

            val = GetIntegerFromCustomSoundParameterSoundBox(holdtimeTextBox);
            // The timing fields and the repeat count must fit 0 to UInt16.MaxValue, which is
            // 65535.
            if (holdtimeTextBox.Visibility == Visibility.Visible && (val < 0 || val > UInt16.MaxValue))
            {
                MessagePopup.createErrorMessagePopup(Properties.Resources.SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_Title, Properties.Resources.Properties_Resources_SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_Holdtime).Show();
                return false;
            }

            val = GetIntegerFromCustomSoundParameterSoundBox(pauseAfterRepeatTextBox);
            if (pauseAfterRepeatTextBox.Visibility == Visibility.Visible && (val < 0 || val > UInt16.MaxValue))
            {
                MessagePopup.createErrorMessagePopup(Properties.Resources.SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_Title, Properties.Resources.Properties_Resources_SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_ErrorPauseAfterRepeat).Show();
                return false;
            }

            val = GetIntegerFromCustomSoundParameterSoundBox(pauseBetweenCyclesTextBox);
            if (pauseBetweenCyclesTextBox.Visibility == Visibility.Visible && (val < 0 || val > UInt16.MaxValue))
            {
                MessagePopup.createErrorMessagePopup(Properties.Resources.SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_Title, Properties.Resources.Properties_Resources_SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_ErrorBetweenCyclesPause).Show();
                return false;
            }

            val = GetIntegerFromCustomSoundParameterSoundBox(repeatCountTextBox);
            if (repeatCountTextBox.Visibility == Visibility.Visible && (val < 0 || val > UInt16.MaxValue))
            {
                MessagePopup.createErrorMessagePopup(Properties.Resources.SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_Title, Properties.Resources.Properties_Resources_SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_ErrorRepeatCount).Show();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a Sound with the ident CUSTOM from the current tone mode and the box values,
        /// hidden frequencies as 0; it does not validate, so checked values come only from the
        /// OnSave path.
        /// </summary>
        public Sound CreateSound()
        {
            return new Sound(
                "CUSTOM",
                null,
                null,
                "CUSTOM",
                "",
                 Sound.GetToneModeEnums()[customTypeSelect.GetSelectedIndex()],
                 GetIntegerFromCustomSoundParameterSoundBox(frequency1TextBox),
                 GetIntegerFromCustomSoundParameterSoundBox(frequency2TextBox),
                 GetIntegerFromCustomSoundParameterSoundBox(frequency3TextBox),
                 GetIntegerFromCustomSoundParameterSoundBox(pauseBetweenCyclesTextBox),
                 GetIntegerFromCustomSoundParameterSoundBox(holdtimeTextBox),
                 GetIntegerFromCustomSoundParameterSoundBox(pauseAfterRepeatTextBox),
                 GetIntegerFromCustomSoundParameterSoundBox(repeatCountTextBox)
            );
        }
    }
}
