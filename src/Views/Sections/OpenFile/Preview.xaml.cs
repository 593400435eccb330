/*
 * A card for one recent file showing its shortened path, its device name and the date it was last
 * accessed, with links to edit the config or upload it to a device.
 */
using System.Windows;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.ConfigFile;
using JalsaLix.Views.Sections.Configurator;
using JalsaLix.ViewModels;
using Box = JalsaLix.Views.Items.Box;

namespace JalsaLix.Views.Sections.OpenFile;

public partial class Preview
{
    private string filePath;
    private Config config;
    
    public Preview(string filePath, Config config)
    {
        this.config = config;
        this.filePath = filePath;
        InitializeComponent();
        
        // Filling is deferred to Loaded because the path is shortened to fit the label's
        // ActualWidth, which stays zero until layout has run.
        Loaded += (sender, args) =>
        {
            Update();
        };
    }

    private void Update()
    {
        TheLabelTextBlock.Text = Models.Utilities.FormattedPath.Trim(filePath, TheLabelTextBlock.FontFamily, TheLabelTextBlock.FontSize, TheLabelTextBlock.ActualWidth);
        LabelDevice.Content = config.GetDevice().Name;
        // Uses the file system's last access time, formatted as a long date in the current
        // culture.
        LabelLastUsage.Content = System.IO.File.GetLastAccessTime(filePath).ToLongDateString();
        
        StackPanelLinks.Children.Add(Box.IconLink.CreateEditIconLink((sender, args) =>
        {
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
