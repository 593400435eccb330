/*
 * Renders each stage by handing the configuration and that stage to the supplied view's
 * CreateFrom. The base receives an empty change action, so this control never triggers a refresh
 * itself.
 */
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.View;
using JalsaLix.Views;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Popup;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStageView : AbstractSettingControl
    {
        private ViewInterface view;

        public ConfigStageView(Models.Configurator.Config.Config config, ContentControl targetControl, ViewInterface view) : base(config, targetControl, () => { })
        {
            this.view = view;
        }

        protected override ContentControl GetContentControl(
            ConfigItemInterface item,
            Grid grid,
            int index
        )
        {
            // Items must be stages, or the cast fails.
            var stage = (Stage)item;
            return view.CreateFrom(Config, stage);
        }
    }
}
