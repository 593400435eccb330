/*
 * Builds the start page for a new configuration. It puts a link to open an existing configuration
 * at the top, then adds one preview for each preset generator: Autoscale, SignalTower,
 * FillingLevel and Individual. Each time the section is activated it sets the section title.
 */
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.Configurator.Config.Generators;
using JalsaLix.ViewModels.Sections.NewFile;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Form;

namespace JalsaLix.Views.Sections.NewFile
{
    /// <summary>
    /// Interaction logic for Base.xaml
    /// </summary>
    public partial class Base : AbstractSection
    {
        public Base()
        {
            InitializeComponent();

            this.LinkOpenExistingConfiguration.Content = IconLink.CreateOpenExistingConfigurationIconLink();

            // The order of these calls is the order in which the previews appear in PreviewPanel.
            this.PreviewPanel.Children.Add(new Preview(new Autoscale()));
            this.PreviewPanel.Children.Add(new Preview(new SignalTower()));
            this.PreviewPanel.Children.Add(new Preview(new FillingLevel()));
            this.PreviewPanel.Children.Add(new Preview(new Individual()));
        }

        /// <summary>
        /// The section keeps no state beyond its own controls, so a fresh instance serves as the
        /// duplicate.
        /// </summary>
        public override AbstractSection DuplicateStateful()
        {
            return new Base();
        }

        public override void Activate(Models.View.ViewContext context)
        {
            base.Activate(context);
            context.SectionContext.GetTitle().Content = Properties.Resources.SectionNewFile_Title;
        }
    }
}
