/*
 * Runs the inherited brightness control over the stages of one state instead of the base item
 * list. It does this by overriding GetItems with a fresh list copied from that state's stages.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class StateStageBrightnessControl : ConfigStageBrightnessControl
    {
        /// <summary>
        /// The state whose stages are listed, fixed at construction.
        /// </summary>
        private State state;

        public StateStageBrightnessControl(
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
