/*
 * Shows one generator as a control whose label, text, simulator and link panel are all filled in
 * by PreviewBuilder from that generator.
 */
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config.Generators;
using JalsaLix.ViewModels.Sections.NewFile;

namespace JalsaLix.Views.Sections.NewFile
{
    /// <summary>
    /// Interaction logic for Preview.xaml
    /// </summary>
    public partial class Preview : UserControl
    {
        public Preview(AbstractGenerator generator)
        {
            InitializeComponent();

            PreviewBuilder
                .CreateInstance(generator)
                .Build(Label, TextBlock, Simulator, StackPanelLinks)
            ;
        }
    }
}
