/*
 * Builds the pin selection cell for each item and chooses the editor by configuration mode.
 * Filling-level and individual modes use a multi-pin selector whose combination is written
 * straight back to the item. Other modes use a single-choice list that assigns one pin through
 * Config.AssignPin. Either path calls InvokeOnChange afterwards.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.View;
using JalsaLix.Properties;
using JalsaLix.Views;
using JalsaLix.Views.Items;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStagePinControl : AbstractSettingControl
    {
        public ConfigStagePinControl(Models.Configurator.Config.Config config, ContentControl targetControl, System.Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
        }

        protected override ContentControl GetContentControl(
            ConfigItemInterface item,
            Grid grid,
            int index
        )
        {
            ContentControl select;

            if (Config.GetMode() == ModeEnum.FILLING_LEVEL || Config.GetMode() == ModeEnum.INDIVIDUAL)
            {
                select = new Views.Items.PinMultiSelector(Config, item.PinCombination, false);
                ((Views.Items.PinMultiSelector)select).OnChange((sender, args) =>
                {
                    item.PinCombination = ((Views.Items.PinMultiSelector)select).GetPinCombination();
                    InvokeOnChange();
                });
            }
            else
            {
                // Only assignable pins are listed. Each entry's flag is true when the pin belongs
                // to no stage or to this item, which sets pins held by other items apart.
                var assignablePins = Config.Pins
                    .Where((x) => x.IsAssignable())
                    .ToList();
                var selections = assignablePins
                    .ConvertAll((Pin pin) =>
                    {
                        return new SelectItem(pin.GetLabel(), Config.GetStageFromPin(pin.Number) == null || Config.GetStageFromPin(pin.Number) == item);
                    });

                // The preselected entry is the listed pin with the active pin number, or none.
                select = new Views.Items.Form.Select(selections, assignablePins.FindIndex((x) => x.Number == item.PinCombination.GetActiveNumber()));
                ((Views.Items.Form.Select)select).OnChange((object sender, SelectionChangedEventArgs args) =>
                {
                    // The selected index is looked up in the listed pins. The item is cast to
                    // Stage here, so this branch requires a Stage.
                    Config.AssignPin((Stage)item, assignablePins[((Views.Items.Form.Select)select).GetSelectedIndex()].Number);
                    InvokeOnChange();
                });
                select.VerticalAlignment = VerticalAlignment.Center;
            }

            return select;
        }
    }
}
