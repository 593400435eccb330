/*
 * Layout chosen in the individual wizard. NO_WIZARD (0), also named UNDEFINED, is the state before
 * any choice and the "No wizard" choice alike: it starts from the plain demo. ONE_MODE and
 * TWO_MODES split the segments between one or two modes.
 */
namespace JalsaLix.Models.View
{
    public enum WizardIndividualModeEnum
    {
        NO_WIZARD = 0,
        UNDEFINED = NO_WIZARD,
        ONE_MODE = 1,
        TWO_MODES = 2
    }
}
