/*
 * A generator that builds a configuration from the settings of its wizard popup.
 */
using JalsaLix.Models.Configurator.Config;

namespace JalsaLix.Models.View
{
    public interface WizardGeneratorInterface
    {
        Config GenerateFromWizard(WizardPopupStateInterface state);
    }
}
