/*
 * Stand-in for PdfSharp.Xps's XpsConverter (the PdfSharp.Xps package is not served here).
 * Own code, written from the program's callers: it writes a PDF with one page per page of the
 * chosen fixed document. Each page is rendered by WPF to a 150 dpi PNG and drawn over the whole
 * PDF page with PDFsharp, so the PDF holds pictures of the pages, not text.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace PdfSharp.Xps
{
    public static class XpsConverter
    {
        private const double DPI = 150;

        /// <summary>
        /// docIndex picks the fixed document in the XPS document's sequence.
        /// </summary>
        public static void Convert(XpsDocument xpsDocument, string pdfFilename, int docIndex)
        {
            FixedDocument fixedDocument = xpsDocument.GetFixedDocumentSequence().References[docIndex].GetDocument(false);
            System.Windows.Documents.DocumentPaginator paginator = fixedDocument.DocumentPaginator;

            using var pdf = new PdfDocument();

            for (int i = 0; i < paginator.PageCount; i++)
            {
                using DocumentPage documentPage = paginator.GetPage(i);
                Size size = documentPage.Size;

                if (documentPage.Visual is UIElement element)
                {
                    element.Measure(size);
                    element.Arrange(new Rect(size));
                    element.UpdateLayout();
                }

                // WPF sizes are in 1/96 inch, PDF sizes in points (1/72 inch).
                var bitmap = new RenderTargetBitmap(
                    (int)Math.Ceiling(size.Width * DPI / 96),
                    (int)Math.Ceiling(size.Height * DPI / 96),
                    DPI, DPI, PixelFormats.Pbgra32);
                bitmap.Render(documentPage.Visual);

                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                using var png = new MemoryStream();
                encoder.Save(png);
                png.Position = 0;

                PdfPage page = pdf.AddPage();
                page.Width = XUnit.FromPoint(size.Width * 72 / 96);
                page.Height = XUnit.FromPoint(size.Height * 72 / 96);

                using XGraphics graphics = XGraphics.FromPdfPage(page);
                using XImage image = XImage.FromStream(png);
                graphics.DrawImage(image, 0, 0, page.Width.Point, page.Height.Point);
            }

            pdf.Save(pdfFilename);
        }
    }
}
