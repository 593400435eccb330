/*
 * Loads its XAML layout; the control has no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Properties;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Form;

namespace JalsaLix.Views.Sections.Configurator
{
    public partial class CustomSoundHelpPopup : UserControl
    {
        public CustomSoundHelpPopup()
        {
            InitializeComponent();
        }
    }
}
