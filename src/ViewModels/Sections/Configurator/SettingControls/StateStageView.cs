/*
 * Gives ConfigStageView its rows, which are the stages of one state. GetItems takes a fresh copy
 * of the state's stage list every time it is called, so edits to the list show up on the next
 * call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class StateStageView : ConfigStageView
    {
        private State state;

        public StateStageView(Config config, State state, ContentControl targetControl, ViewInterface view) : base(config, targetControl, view)
        {
            this.state = state;
        }

        protected override List<ConfigItemInterface> GetItems()
        {
            return state.GetStages().ToList<ConfigItemInterface>();
        }
    }
}
