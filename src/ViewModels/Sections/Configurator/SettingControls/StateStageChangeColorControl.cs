/*
 * Runs the inherited color change control on the stages of one state. The view context is passed
 * through to the base, and GetItems is overridden to return a new list built from that state's
 * stages.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.View;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class StateStageChangeColorControl : ConfigStageChangeColorControl
    {
        /// <summary>
        /// Set once in the constructor. Every GetItems call reads this state's current stages.
        /// </summary>
        private State state;

        public StateStageChangeColorControl(
            Models.Configurator.Config.Config config,
            State state,
            ContentControl targetControl,
            ViewContext viewContext,
            System.Action onChangeAction
        ) : base(config, targetControl, viewContext, onChangeAction)
        {
            this.state = state;
        }

        protected override List<ConfigItemInterface> GetItems()
        {
            return this.state.GetStages().ToList<ConfigItemInterface>();
        }
    }
}
