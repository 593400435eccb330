/*
 * Marks the settings a wizard popup collects, which a wizard generator turns into a configuration.
 */
namespace JalsaLix.Models.View
{
    public interface WizardPopupStateInterface
    {
    }
}
