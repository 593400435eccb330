/*
 * Offers to open a configuration file or start a new one, and lists previews of recently used
 * files. A chosen file is read, and if it yields a configurator config, that config is loaded into
 * the configurator section, which is then activated. Otherwise an information popup reports that
 * the configuration cannot be edited.
 */
using System.Linq;
using JalsaLix.Models.Storage;
using JalsaLix.Views.Items;
using JalsaLix.Views.Sections.Configurator;

namespace JalsaLix.Views.Sections.OpenFile
{
    public partial class Base : AbstractSection
    {
        public Base()
        {
            InitializeComponent();
            
            LinkOpenFile.Content = IconLink.CreateOpenFileIconLink(path =>
            {
                var config = Models.ConfigFile.ConfigFile.ReadFrom(path).GetConfiguratorConfig();
                if (config != null)
                {
                    var section = ViewModels.Section.GetInstance().SectionConfigurator;
                    ((Configurator.Base)section.contentControl).SetConfig(config);
                    ViewModels.Section.GetInstance().Activate(section);
                }
                else
                {
                    // The message is passed as the popup title, and the text is left null.
                    MessagePopup.createInformationMessagePopup(Properties.Resources.Device_Error_TheFoundConfigurationIsNotEditable, null).Show();
                }
            });
            
            LinkNewConfiguration.Content = IconLink.CreateNewConfigurationIconLink();
        }

        public override AbstractSection? DuplicateStateful()
        {
            return new OpenFile.Base();
        }

        public override void Activate(Models.View.ViewContext context)
        {
            base.Activate(context);

            context.SectionContext.GetTitle().Content = Properties.Resources.SectionOpenFile_Title;
            
            // A new selector is built on every activation, so the list shows the recent files and
            // their contents as they are at that moment.
            var selector = new Selector();
            ScrolledContent.Content = selector;
            
            // Files that no longer exist and files without a configurator config are skipped. The
            // loop stops once six previews are shown, so at most six appear even when there are
            // more recent files.
            foreach (var filePath in RecentFiles.GetInstance().Get())
            {
                if (!System.IO.File.Exists(filePath))
                    continue;
                
                var config = Models.ConfigFile.ConfigFile.ReadFrom(filePath).GetConfiguratorConfig();
                if (config == null)
                    continue;

                var preview = new Preview(filePath, config);
                selector.Append(preview);
                if (selector.GetChildrenCount() >= 6)
                    break;
            }
        }
    }
}
