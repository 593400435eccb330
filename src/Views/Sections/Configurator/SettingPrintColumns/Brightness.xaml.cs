/*
 * Shows a stage's brightness as a text label in a printable column, and with no stage the label
 * keeps its XAML default.
 */
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.ViewModels.Sections.Configurator.SettingControls;

namespace JalsaLix.Views.Sections.Configurator.SettingPrintColumns
{
    /// <summary>
    /// Interaction logic for Brightness.xaml
    /// </summary>
    public partial class Brightness : UserControl, ViewInterface
    {
        public ContentControl CreateFrom(Config config, Stage stage)
        {
            return new Brightness(config, stage);
        }

        public Brightness(Config config = null, Stage stage = null)
        {
            InitializeComponent();

            if(stage != null)
            {
                // The stage's brightness is cast to int and mapped to a label by the Brightness
                // model.
                TheLabel.Content = Models.Configurator.Config.Brightness.GetLabelFromLevel((int)stage.GetBrightness());
            }
        }
    }
}
