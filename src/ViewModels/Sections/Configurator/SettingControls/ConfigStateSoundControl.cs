/*
 * Reuses the stage sound button for states, including returning nothing when the device has no
 * sound. Only the row height changes, to 80 units per span unit, e.g. 80 for span 1.
 */
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.View;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStateSoundControl : ConfigStageSoundControl
    {
        public ConfigStateSoundControl(Models.Configurator.Config.Config config, ContentControl targetControl, Models.View.ViewContext viewContext, System.Action onChangeAction) : base(config, targetControl, viewContext, onChangeAction)
        {
        }

        protected override GridLength GetGridRowHeight(int index)
        {
            return new GridLength(80 * GetItems()[GetItemIndexFromGridIndex(index)].Span);
        }
    }
}
