/*
 * Turns the paginator's pages into a PDF file by writing them into an in-memory XPS package, then
 * reopening that package and converting it with PdfSharp's XpsConverter.
 */
using System.IO;
using System.IO.Packaging;
using System.Printing;
using System.Windows.Xps.Packaging;
using PdfSharp.Xps;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Properties;

namespace JalsaLix.Models.Configurator.PrintDocument;

public class PdfPrinter
{
    private DocumentPaginator paginator;

    public PdfPrinter(DocumentPaginator paginator)
    {
        this.paginator = paginator;
    }

    public void WriteTo(string targetFilePath)
    {
        Stream stream = new MemoryStream();
        var package = Package.Open(stream, FileMode.Create);
        var doc = new XpsDocument(package);

        System.Windows.Xps.XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(doc);
        writer.Write(paginator);

        // Closing the first document flushes the written pages into the package before it is
        // reopened.
        doc.Close();

        const string memoryStreamName = "memorystream://print-document.xps";
        var uri = new Uri(memoryStreamName);
        // Registering the package under a memorystream URI lets a second XpsDocument read it
        // without a file; it is removed again once conversion is done or has failed.
        PackageStore.AddPackage(uri, package);
        var xpsDocument = new XpsDocument(package, System.IO.Packaging.CompressionOption.SuperFast, uri.AbsoluteUri);

        try
        {
            XpsConverter.Convert(xpsDocument, targetFilePath, 0);
        }
        finally
        {
            PackageStore.RemovePackage(uri);
            package.Close();
        }
    }

    public void Print()
    {
    }
}
