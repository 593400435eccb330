/*
 * Shows the name of a stage's light effect in a printable column, taken from the LightEffect
 * model's string for the stage's enum value, and without a stage the label keeps its XAML default.
 */
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.ViewModels.Sections.Configurator.SettingControls;

namespace JalsaLix.Views.Sections.Configurator.SettingPrintColumns
{
    /// <summary>
    /// Interaction logic for LightEffect.xaml
    /// </summary>
    public partial class LightEffect : UserControl, ViewInterface
    {
        public ContentControl CreateFrom(Config config, Stage stage)
        {
            return new LightEffect(config, stage);
        }

        public LightEffect(Config config = null, Stage stage = null)
        {
            InitializeComponent();

            if(stage != null)
            {
                TheLabel.Content = Models.Configurator.Config.LightEffect.GetString(stage.LightEffectEnum);
            }
        }
    }
}
