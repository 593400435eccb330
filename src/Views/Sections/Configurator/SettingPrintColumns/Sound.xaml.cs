/*
 * Shows the label of a stage's sound in a printable column, using the label SelectSoundButton
 * builds for the stage.
 */
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.ViewModels.Sections.Configurator.SettingControls;
using JalsaLix.ViewModels.Sections.Configurator;

namespace JalsaLix.Views.Sections.Configurator.SettingPrintColumns
{
    /// <summary>
    /// Interaction logic for Sound.xaml
    /// </summary>
    public partial class Sound : UserControl, ViewInterface
    {
        public ContentControl CreateFrom(Config config, Stage stage)
        {
            return new Sound(config, stage);
        }

        public Sound(Config config = null, Stage stage = null)
        {
            InitializeComponent();

            // The label is filled only when a config and a stage are given and the device has
            // sound, and otherwise it keeps its XAML default.
            if (stage != null && config != null && config.GetDevice().HasSound)
            {
                TheLabel.Content = SelectSoundButton.GetLabel(stage);
            }
        }
    }
}
