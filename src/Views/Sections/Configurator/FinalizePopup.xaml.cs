/*
 * Builds the final step of the configurator as four stacked buttons that act on one Config: save
 * it to a file, upload it to the device, open a PDF summary from a temporary file, or save that
 * PDF to a chosen path and open it. The PDF is made by passing a DocumentPaginator over the config
 * to PdfPrinter, with the load indicator shown while it is written. The save and upload buttons
 * end by calling the handler passed to OnSave, so OnSave must be called before either can be
 * clicked. The PDF buttons do not call it.
 */
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.Configurator.PrintDocument;
using JalsaLix.Models.Utilities;
using JalsaLix.Properties;
using JalsaLix.ViewModels;
using JalsaLix.ViewModels.DeviceApi;
using JalsaLix.Views.Items;
using Button = JalsaLix.Views.Items.Button;

namespace JalsaLix.Views.Sections.Configurator
{
    /// <summary>
    /// Interaction logic for FinalizePopup.xaml
    /// </summary>
    public partial class FinalizePopup : UserControl
    {
        /// <summary>
        /// Set only by OnSave and read when the save or upload click runs, so it is still null if
        /// OnSave was never called.
        /// </summary>
        private RoutedEventHandler saveHandler;

        public FinalizePopup(Config config)
        {
            InitializeComponent();

            var saveConfigButton = new Button();
            saveConfigButton.SetContent(Properties.Resources.LinkSave);
            saveConfigButton.Margin = new Thickness(0, 0, 0, 10);
            // Buttons appear in the order they are added to the panel, so each Children.Add fixes
            // its place in the list.
            TheStackPanel.Children.Add(saveConfigButton);
            saveConfigButton.OnClick((sender, args) =>
            {
                FileDialog.GetSaveSignalDialog((string path) =>
                {
                    // Runs inside the dialog callback, so the file is written and the handler
                    // called only once the dialog hands back a path.
                    config.CreateConfigFile().WriteTo(path);
                    saveHandler(sender, args);
                });
            });
            
            var sendConfigToDeviceButton = new Button();
            sendConfigToDeviceButton.SetContent(Properties.Resources.LinkToDevice);
            sendConfigToDeviceButton.Margin = new Thickness(0, 0, 0, 10);
            TheStackPanel.Children.Add(sendConfigToDeviceButton);
            sendConfigToDeviceButton.OnClick((sender, args) =>
            {
                // The handler is called right after Start returns.
                new ConfigUpload(config).Start();
                saveHandler(sender, args);
            });

            var generatePdfButton = new Button();
            generatePdfButton.SetContent(Properties.Resources.LinkGetPdfFromKonfiguration);
            generatePdfButton.Margin = new Thickness(0, 0, 0, 10);
            generatePdfButton.OnClick((sender, args) =>
            {
                Section.GetInstance().ShowLoadIndicator(Properties.Resources.LoadIndicator_PdfGenerationInProgress);
                // The ".pdf" suffix lets the shell pick the PDF viewer when the file is opened
                // below.
                string outputPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
                PdfPrinter printer = new PdfPrinter(new DocumentPaginator(config));
                printer.WriteTo(outputPath);
                Section.GetInstance().HideLoadIndicator();

                // UseShellExecute must be true on .NET 6 to open a document with its associated
                // program.
                Process.Start(new ProcessStartInfo
                {
                    FileName = outputPath,
                    UseShellExecute = true
                });
            });
            TheStackPanel.Children.Add(generatePdfButton);

            var savePdfButton = new Button();
            savePdfButton.SetContent(Properties.Resources.LinkSavePdfConfiguration);
            savePdfButton.Margin = new Thickness(0, 0, 0, 10);
            savePdfButton.OnClick((sender, args) =>
            {
                FileDialog.GetSavePdfDialog((string targetFilePath) =>
                {
                    Section.GetInstance().ShowLoadIndicator(Properties.Resources.LoadIndicator_PdfGenerationInProgress);
                    PdfPrinter printer = new PdfPrinter(new DocumentPaginator(config));
                    printer.WriteTo(targetFilePath);
                    Section.GetInstance().HideLoadIndicator();

                    Process.Start(new ProcessStartInfo
                    {
                        FileName = targetFilePath,
                        UseShellExecute = true
                    });
                });
            });
            TheStackPanel.Children.Add(savePdfButton);
        }

        public void OnSave(RoutedEventHandler handler)
        {
            saveHandler = handler;
        }
    }
}
