/*
 * Creates a small button that shows the current sound of a SoundParentInterface and, when clicked,
 * opens a sound selection popup in the view context's popup area. Saving in the popup writes the
 * identifier, length, loudness and optional custom sound back to the same object. It then calls
 * the change action, refreshes the button text and closes the popup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.View;
using JalsaLix.Properties;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Popup;
using JalsaLix.Views.Sections.Configurator;
using Base = JalsaLix.Views.Items.Popup.Base;

namespace JalsaLix.ViewModels.Sections.Configurator
{
    public class SelectSoundButton
    {
        private ViewContext viewContext;
        private Action onChangeAction;

        public SelectSoundButton(ViewContext viewContext, Action onChangeAction)
        {
            this.onChangeAction = onChangeAction;
            this.viewContext = viewContext;
        }

        public ButtonSmall Build(SoundParentInterface reference, bool allowCustomSound = false)
        {
            ButtonSmall button = new();
                button.SetContent(GetLabel(reference));
            button.VerticalAlignment = VerticalAlignment.Center;
            button.HorizontalAlignment = HorizontalAlignment.Center;
            button.OnClick((sender, args) =>
            {
                // The popup starts at 410 by 430; the type selector widens it to 760 for any type
                // other than index 0.
                Base popup = new Base(410, 430, Resources.SectionConfigurator_SelectSoundPopup_Title, this.viewContext);
                SelectSoundPopup selectSoundPopupView = new SelectSoundPopup(reference.SoundLengthEnum, reference.SoundLoudnessEnum, this.GetSound(reference), allowCustomSound);
                selectSoundPopupView.TypeSelect.OnChange((object o, SelectionChangedEventArgs eventArgs) => popup.SetWidth(selectSoundPopupView.TypeSelect.GetSelectedIndex() == 0 ? 410 : 760));
                // Fires the change handler once so the width matches the type that is selected
                // when the popup opens.
                selectSoundPopupView.TypeSelect.TriggerOnChange();
                popup.OnClose(() => selectSoundPopupView.OnClose());
                selectSoundPopupView.OnSave((o, eventArgs) =>
                {
                    reference.SoundIdent = selectSoundPopupView.GetSoundIdent();
                    reference.SoundLengthEnum = selectSoundPopupView.GetSoundLength();
                    reference.SoundLoudnessEnum = selectSoundPopupView.GetSoundLoudness();
                    // The custom sound is cleared first and set again only when type index 1 is
                    // selected, so saving a built-in sound drops any earlier custom one.
                    reference.CustomSound = null;
                    if (selectSoundPopupView.TypeSelect.GetSelectedIndex() == 1)
                    {
                        reference.CustomSound = selectSoundPopupView.CreateSound();
                    }

                    InvokeOnChange();
                    button.SetContent(GetLabel(reference));
                    popup.Close();
                });
                popup.AddContent(selectSoundPopupView);
                // Assigning the popup to this content control is what puts it on screen.
                this.viewContext.PopupContentControl.Content = popup;
            });
            return button;
        }

        public static string GetLabel(SoundParentInterface reference)
        {
            // No sound means neither an identifier nor a custom sound is set. When a custom sound
            // is set, it takes precedence over an identifier.
            if (reference.SoundIdent == null && reference.CustomSound == null)
            {
                return Resources.SectionConfigurator_Sound_NoSound;
            }

            if (reference.CustomSound != null)
            {
                return Resources.SectionConfigurator_SelectSoundPopup_Type_CustomSound;
            }

            Sound sound = Sound.GetDefaultFromIdent(reference.SoundIdent);
            // The label uses a 1-based position; for example, the default sound at index 2 shows
            // as "3: " followed by its description.
            return (Sound.GetIndexFromDefault(sound) + 1) + ": " + sound.GetDescription();
        }

        private Sound? GetSound(SoundParentInterface reference)
        {
            // Returns null only when neither SoundIdent nor CustomSound is set.
            if (reference.SoundIdent == null && reference.CustomSound == null)
            {
                return null;
            }

            if (reference.CustomSound != null)
            {
                return reference.CustomSound;
            }

            return Sound.GetDefaultFromIdent(reference.SoundIdent);
        }

        protected void InvokeOnChange()
        {
            onChangeAction.Invoke();
        }
    }
}
