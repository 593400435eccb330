/*
 * Fills the light-effect column with one dropdown per stage. Each dropdown lists every effect name
 * and preselects the stage's current effect. A new selection is written back to the stage as an
 * effect id, and then the change callback fires.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.View;
using JalsaLix.Views.Items.Form;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStageLightEffectControl : AbstractSettingControl
    {
        public ConfigStageLightEffectControl(Config config, ContentControl targetControl, Action onChangeAction) 
            : base(config, targetControl, onChangeAction) {
        }

        protected override ContentControl? GetContentControl(ConfigItemInterface item, Grid grid, int index)
        {
            Stage stage = (Stage) item;

            Select select = new Select(
                LightEffect.GetStrings().ConvertAll(label => new SelectItem(label, true)),
                LightEffect.GetStrings().IndexOf(LightEffect.GetString(stage.LightEffectEnum)));
            select.OnChange((sender, args) =>
            {
                // Maps the selected position into the id list, so GetStrings and GetIds must list
                // the effects in the same order.
                stage.LightEffectEnum = LightEffect.GetIds()[select.GetSelectedIndex()];
                InvokeOnChange();
            });
            select.VerticalAlignment = VerticalAlignment.Center;
            
            return select;
        }
    }
}
