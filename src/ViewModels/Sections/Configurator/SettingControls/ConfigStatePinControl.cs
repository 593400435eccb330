/*
 * Reuses the stage pin selector for states and changes only the row height, which is 80 units
 * times the item's span, so a span of 3 gives 240.
 */
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.View;
using JalsaLix.Properties;
using JalsaLix.Views;
using JalsaLix.Views.Items;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStatePinControl : ConfigStagePinControl
    {
        public ConfigStatePinControl(Models.Configurator.Config.Config config, ContentControl targetControl, System.Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
        }

        protected override GridLength GetGridRowHeight(int index)
        {
            return new GridLength(80 * GetItems()[GetItemIndexFromGridIndex(index)].Span);
        }
    }
}
