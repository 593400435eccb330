/*
 * Fills the brightness column with one slider per stage. A slider change writes the value back to
 * the stage and fires the change callback. A stage whose light effect is off gets an empty cell
 * instead, so its row stays in place.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Views.Items.Form;
using Slider = JalsaLix.Views.Items.Form.Slider;
using LightEffectEnum = JalsaLix.Models.Device.Config.LightEffectEnum;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStageBrightnessControl : AbstractSettingControl
    {
        public ConfigStageBrightnessControl(Config config, ContentControl targetControl, Action onChangeAction)
            : base(config, targetControl, onChangeAction) {
        }

        protected override ContentControl? GetContentControl(ConfigItemInterface item, Grid grid, int index)
        {
            Stage stage = (Stage) item;
            
            // Returning an empty control instead of null keeps the stage's row occupied with no
            // slider in it.
            if (stage.LightEffectEnum == LightEffectEnum.OFF)
            {
                return new ContentControl();
            }

            Slider slider = new Slider((int)stage.GetBrightness(), 25, 100, 25, false, Brightness.GetLabels());
            slider.OnChange((object sender, RoutedPropertyChangedEventArgs<double> args) =>
            {
                // The cast to int drops any fractional part of the slider value before it is
                // stored.
                stage.SetBrightness((int)args.NewValue);
                InvokeOnChange();
            });

            slider.VerticalAlignment = VerticalAlignment.Center;
            slider.Margin = new Thickness(30, 0, 30, 0);
            return slider;
        }
    }
}
