/*
 * Applies the inherited light effect control to one state's stages by overriding GetItems. Each
 * call builds a new list, so removing entries from it leaves the state unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class StateStageLightEffectControl : ConfigStageLightEffectControl
    {
        /// <summary>
        /// The state supplying the items, fixed at construction.
        /// </summary>
        private State state;

        public StateStageLightEffectControl(
            Models.Configurator.Config.Config config,
            State state,
            ContentControl targetControl,
            System.Action onChangeAction
        ) : base(config, targetControl, onChangeAction)
        {
            this.state = state;
        }

        protected override List<ConfigItemInterface> GetItems()
        {
            return state.GetStages().ToList<ConfigItemInterface>();
        }
    }
}
