/*
 * Chooses between the filling-level state and the configure sub-wizard state for one mode, based
 * on ModeEnum. Duplicate and GetColors use subwizardModeState, which is not created here and must
 * be assigned first.
 */
using System.Collections.Generic;
using JalsaLix.Models.Configurator.Config;

namespace JalsaLix.Models.View
{

    /// <summary>
    /// Specific mode state in a pop-up configurator
    /// </summary>
    public class WizardIndividualModeState
    {
        public WizardIndividualModeState()
        {
            
        }

        public ModeEnum ModeEnum { get; set; }
        public bool IsPredefined { get; set; }
        /// <summary>
        /// Starts as null; the owner assigns it.
        /// </summary>
        public SubwizardConfigureModeState subwizardModeState;
        public WizardFillingLevelPopupState fillingLevelPopupState = new();

        public WizardIndividualModeState Duplicate()
        {
            WizardIndividualModeState instance = (WizardIndividualModeState)MemberwiseClone();

            instance.subwizardModeState = subwizardModeState.Duplicate();
            instance.fillingLevelPopupState = fillingLevelPopupState.Duplicate();

            return instance;
        }

        public List<Color> GetColors()
        {
            // FILLING_LEVEL uses the filling-level colours; every other mode falls through to the
            // sub-wizard colours.
            if (ModeEnum == ModeEnum.FILLING_LEVEL)
            {
                return this.fillingLevelPopupState.GetColors();
            }

            return this.subwizardModeState.GetColors();
        }
        
    }

}
