/*
 * A card for one generated template showing a simulator rendering of the config, its name and two
 * links. One link hands the config to the configurator section and switches to that section. The
 * other starts uploading the config directly to a device.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Views.Items;
using JalsaLix.ViewModels;
using Box = JalsaLix.Views.Items.Box;

namespace JalsaLix.Views.Sections.Templates;

public partial class Preview
{
    public Preview(Config config)
    {
        InitializeComponent();
            
        SimulatorContent.Content = new Simulator(config, false, true);
        DescriptionTextBlock.Text = config.Name;
        
        StackPanelLinks.Children.Add(Box.IconLink.CreateUseTemplateIconLink((sender, args) =>
        {
            // SetConfig runs before Activate so that the configurator opens already holding this
            // template.
            var section = ViewModels.Section.GetInstance().SectionConfigurator;
            ((Configurator.Base)section.contentControl).SetConfig(config);
            ViewModels.Section.GetInstance().Activate(section);
        }));
        
        StackPanelLinks.Children.Add(Box.IconLink.CreateToDeviceIconLink((sender, args) =>
        {
            new ViewModels.DeviceApi.ConfigUpload(config).Start();
        }));
    }
}
