/*
 * A print column of the configuration PDF: builds the cell that shows one stage's setting.
 */
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public interface ViewInterface
    {
        ContentControl CreateFrom(Config config, Stage stage);
    }
}
