/*
 * Fills a printable column with the pins that drive a stage. In FILLING_LEVEL mode it shows a
 * PinMultiSelector for the stage's pin combination. Otherwise it writes the label, colour and
 * description of the pin mapped to this stage, one per line.
 */
using JalsaLix.Models.Configurator.Config;
using JalsaLix.ViewModels.Sections.Configurator.SettingControls;
using System.Windows.Controls;
using JalsaLix.Views.Items;

namespace JalsaLix.Views.Sections.Configurator.SettingPrintColumns
{
    /// <summary>
    /// Interaktionslogik für Pin.xaml
    /// </summary>
    public partial class Pin : UserControl, ViewInterface
    {
        public ContentControl CreateFrom(Config config, Stage stage)
        {
            return new Pin(config, stage);
        }

        public Pin(Config config = null, Stage stage = null)
        {
            InitializeComponent();

            if (stage != null && config != null)
            {
                if(config.GetMode() == ModeEnum.FILLING_LEVEL)
                {
                    Content = new PinMultiSelector(config, stage.PinCombination, true);
                }
                else
                {
                    // Each pin is looked up with GetStageFromPin and compared with ==. If several
                    // pins match, the last one's text wins, and if none match, the text block
                    // stays as it is in XAML.
                    foreach (Models.Configurator.Config.Pin pin in config.Pins)
                    {
                        if (config.GetStageFromPin(pin.Number) == stage)
                        {
                            TheTextBlock.Text = pin.GetLabel() + "\n" + pin.Color + "\n" + pin.Description;
                        }
                    }
                }
            }
        }
    }
}
