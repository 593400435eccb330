/*
 * Layout chosen in the individual wizard. UNDEFINED (0) means no choice yet; NO_WIZARD starts
 * from the plain demo; ONE_MODE and TWO_MODES split the segments between one or two modes.
 */
namespace JalsaLix.Models.View
{
    public enum WizardIndividualModeEnum
    {
        UNDEFINED = 0,
        NO_WIZARD = 1,
        ONE_MODE = 2,
        TWO_MODES = 3
    }
}
