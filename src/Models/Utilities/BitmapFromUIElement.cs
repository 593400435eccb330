/*
 * Captures the current rendering of a content control as a PNG-backed BitmapImage. GetBitmap
 * renders the control into a pixel buffer, and GetImageSource encodes that buffer as PNG into a
 * memory stream, which then backs the returned image.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace JalsaLix.Models.Utilities
{

    /// <summary>
    /// Get a bitmap/raw image data from a physical UI element and a bunch of required information to do this
    /// </summary>
    public class BitmapFromUIElement
    {
        /// <summary>
        /// The form of the actual content control... so we can capture everything inside (and parents) respectively
        /// </summary>
        private ContentControl control;

        /// <summary>
        /// Constructor with the control to capture
        /// </summary>
        /// <param name="control"></param>
        public BitmapFromUIElement(ContentControl control)
        {
            this.control = control;
        }

        /// <summary>
        /// Get the Image ready (image source)
        /// </summary>
        /// <returns></returns>
        public BitmapImage GetImageSource()
        {
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(GetBitmap()));

            MemoryStream stm = new MemoryStream();

            encoder.Save(stm);
            // The image reads the stream from its current position, so it starts over at the PNG's
            // first byte.
            stm.Position = 0;

            BitmapImage image = new BitmapImage();
            image.BeginInit();
            // The memory stream stays open as the image's source and is not disposed here.
            image.StreamSource = stm;
            image.EndInit();

            return image;
        }

        /// <summary>
        /// Get the low level bitmap image
        /// </summary>
        /// <returns></returns>
        private RenderTargetBitmap GetBitmap()
        {
            // The size comes from ActualWidth and ActualHeight truncated to whole pixels at 96
            // DPI, so 320.7 by 80.2 gives a 320 by 80 bitmap. The control must already be laid out
            // for these values to be non-zero.
            RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap((int)control.ActualWidth, (int)control.ActualHeight, 96d, 96d, System.Windows.Media.PixelFormats.Pbgra32);
            renderTargetBitmap.Render(control);
            return renderTargetBitmap;
        }
    }
}
