/*
 * Supplies each item's sound button, built by SelectSoundButton with the shared view context.
 * Returns nothing when the device has no sound.
 */
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.View;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStageSoundControl : AbstractSettingControl
    {
        private ViewContext viewContext;

        public ConfigStageSoundControl(Models.Configurator.Config.Config config, ContentControl targetControl, Models.View.ViewContext viewContext, System.Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
            this.viewContext = viewContext;
        }

        protected override ContentControl GetContentControl(
            ConfigItemInterface item,
            Grid grid,
            int index
        )
        {
            // The cast runs before the device check, so every item must implement
            // SoundParentInterface even when no button is built.
            var soundParent = (SoundParentInterface)item;

            if (!Config.GetDevice().HasSound)
            {
                return null;
            }

            // The callback runs InvokeOnChange after a sound is chosen. Build gets true only in
            // individual mode.
            return new SelectSoundButton(viewContext, () =>
            {
                InvokeOnChange();
            }).Build(soundParent, Config.GetMode() == ModeEnum.INDIVIDUAL);
        }
    }
}
