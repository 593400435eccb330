/*
 * Shortens a file path to fit a given pixel width by cutting characters from the end of its
 * directory part and marking the cut with an ellipsis, keeping the file name whole.
 */
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace JalsaLix.Models.Utilities
{
    /// <summary>
    /// Text trimming UI element (for the toolbar app name)
    /// </summary>
    public class FormattedPath
    {
        /// <summary>
        /// Trim (Required arguments: FilePath on disk, UI font family instance, Font size and maximum UI element width (fills up full remaining space)
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fontFamily"></param>
        /// <param name="fontSize"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        public static string Trim(string filePath, FontFamily fontFamily, double fontSize, double width)
        {
            string tmpFileName = System.IO.Path.GetFileName(filePath);
            string tmpDirName = System.IO.Path.GetDirectoryName(filePath);

            bool directoryTrimmed = false;

            // Hard primitive, but safe...
            do
            {
                // Each pass measures the candidate with the font family's first typeface. The
                // ellipsis is included even in the first pass, so a path is shown whole only if it
                // would also fit with the ellipsis added.
                FormattedText formattedText = new FormattedText(tmpDirName + "...\\" + tmpFileName, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, fontFamily.GetTypefaces().First(), fontSize, new SolidColorBrush(Colors.Black));

                if (formattedText.Width < width)
                {
                    if (!directoryTrimmed)
                    {
                        return filePath;
                    }
                    return tmpDirName + "...\\" + tmpFileName;
                }

                directoryTrimmed = true;
                // One character is removed per pass: C:\Data\Projects becomes C:\Data\Project,
                // then C:\Data\Projec, until the text fits.
                tmpDirName = tmpDirName.Substring(0, tmpDirName.Length - 1);

            } while (tmpDirName.Length > 0);

            // Reached once the directory is used up, leaving only the ellipsis and the file name
            // even if that is still too wide.
            return "...\\" + tmpFileName; // When there is too many characters, keep it short
        }
    }
}
