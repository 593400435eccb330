/*
 * The main window: a left menu with one button per section, the section title and host, and the
 * popup and load-indicator hosts lying over the whole page. The constructor makes the view context
 * from these hosts; OpenSections builds the six sections, ties each to its menu button and shows
 * the device section. UpdateTexts re-reads the menu captions and hosts the language drop-down,
 * which a language change builds anew.
 */
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.View;
using JalsaLix.ViewModels;
using JalsaLix.Views;
using MenuItem = JalsaLix.Models.View.MenuItem;

namespace JalsaLix
{
    public partial class WindowMain : Window
    {
        public WindowMain()
        {
            InitializeComponent();
            // Every section, popup and load indicator reaches the window through this context, so
            // it is set before anything else is built.
            ViewModels.Section.GetInstance().Context = new ViewContext(
                PopupContentControl,
                LoadIndicatorContentControl,
                new SectionContext(SectionTitleLabel, SectionContentControl)
            );
            UpdateTexts();
        }

        public void OpenSections()
        {
            ViewModels.Section sections = ViewModels.Section.GetInstance();
            sections.SectionDevice = CreateSection(MenuDeviceButton, MenuDeviceImage, MenuDeviceImageActive, new Views.Sections.Device.Base());
            sections.SectionNewFile = CreateSection(MenuNewFileButton, MenuNewFileImage, MenuNewFileImageActive, new Views.Sections.NewFile.Base());
            sections.SectionOpenFile = CreateSection(MenuOpenFileButton, MenuOpenFileImage, MenuOpenFileImageActive, new Views.Sections.OpenFile.Base());
            sections.SectionConfigurator = CreateSection(MenuConfiguratorButton, MenuConfiguratorImage, MenuConfiguratorImageActive, new Views.Sections.Configurator.Base());
            sections.SectionTemplates = CreateSection(MenuTemplatesButton, MenuTemplatesImage, MenuTemplatesImageActive, new Views.Sections.Templates.Base());
            sections.SectionLegalNotice = CreateSection(MenuLegalNoticeButton, MenuLegalNoticeImage, MenuLegalNoticeImageActive, new Views.Sections.LegalNotice.Base());
            sections.Activate(sections.SectionDevice);
        }

        /// <summary>
        /// The click handler holds the section object itself, which keeps its menu item when a
        /// language change replaces the section's content.
        /// </summary>
        private Models.View.Section CreateSection(Button button, Image image, Image imageActive, AbstractSection content)
        {
            Models.View.Section section = new Models.View.Section(new MenuItem(button, image, imageActive), content);
            button.Click += (sender, args) => ViewModels.Section.GetInstance().Activate(section);
            return section;
        }

        public void UpdateTexts()
        {
            MenuDeviceLabel.Content = Properties.Resources.SectionDevice_Title;
            MenuNewFileLabel.Content = Properties.Resources.SectionNewFile_Title;
            MenuOpenFileLabel.Content = Properties.Resources.SectionOpenFile_Title;
            MenuConfiguratorLabel.Content = Properties.Resources.SectionConfigurator_Title;
            MenuTemplatesLabel.Content = Properties.Resources.SectionTemplates_Title;
            MenuLegalNoticeLabel.Content = Properties.Resources.SectionDevice_LinkLegalNotice;
            LanguageSelectorContentControl.Content = LanguageSelector.GetInstance().View;
        }
    }
}
