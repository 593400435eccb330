/*
 * A colour chooser of the colour popup: the predefined colours or the free picker.
 */
using JalsaLix.Models.Configurator.Config;

namespace JalsaLix.Views
{
    public interface SelectColorInterface
    {
        Color GetSelectedColor();
    }
}
