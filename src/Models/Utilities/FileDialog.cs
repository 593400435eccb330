/*
 * Builds and shows modal open and save file dialogs with fixed options and passes the chosen path
 * to a callback. The signal variants wrap the callback so that the path is also appended to the
 * recent files list after it runs; the PDF variant does not. Each method shows the dialog itself
 * and returns it only after it has closed, so callers read the result from the callback or the
 * returned object.
 */
using System;
using JalsaLix.Models.Storage;

namespace JalsaLix.Models.Utilities
{
    /// <summary>
    /// &quot;Function helper object&quot; for getting back fully working file dialogs (Microsoft.Win32 dialogs)
    /// with a predefined layout; signal files that are chosen are appended to the recent files list.
    /// </summary>
    public class FileDialog
    {
        /// <summary>
        /// Signal file save-dialog builder
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public static Microsoft.Win32.SaveFileDialog GetSaveSignalDialog(Action<string> action)
        {
            // The caller's action runs first and the recent files entry is added after it; if the
            // action throws, the path is not added.
            return FileDialog.GetSaveDialog(Properties.Resources.FileDialog_NameOfSignalFiles + " (*.signal)|*.signal", "signal", (string s) => {
                action(s);
                RecentFiles.GetInstance().Append(s);
            });
        }

        /// <summary>
        /// [...]open[...]
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public static Microsoft.Win32.OpenFileDialog GetOpenSignalDialog(Action<string> action)
        {
            return FileDialog.GetOpenDialog(Properties.Resources.FileDialog_NameOfSignalFiles + " (*.signal)|*.signal", "signal", (string s) => {
                action(s);
                RecentFiles.GetInstance().Append(s);
            });
        }
        /// <summary>
        /// PDF Save dialog
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public static Microsoft.Win32.SaveFileDialog GetSavePdfDialog(Action<string> action)
        {
            // PDF paths go straight to the caller's action and are not recorded in the recent
            // files list.
            return FileDialog.GetSaveDialog(Properties.Resources.FileDialog_NameOfPdfFiles + " (*.pdf)|*.pdf", "pdf", action);
        }

        /// <summary>
        /// Filter, extension, action (callback code)
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="extension"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static Microsoft.Win32.SaveFileDialog GetSaveDialog(string filter, string extension, Action<string> action)
        {
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog
            {
                CheckPathExists = true,
                DefaultExt = extension,
                Filter = filter,
                FilterIndex = 2,
                RestoreDirectory = true
            };

            // ShowDialog returns true only when the user confirms; on cancel the action is never
            // called.
            if (saveFileDialog.ShowDialog() == true)
            {
                action(saveFileDialog.FileName);
            }

            return saveFileDialog;
        }

        /// <summary>
        /// Filter, extension, action (callback code)
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="extension"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static Microsoft.Win32.OpenFileDialog GetOpenDialog(string filter, string extension, Action<string> action)
        {
            // CheckFileExists makes the dialog accept only existing files, and the read-only
            // checkbox is shown already ticked.
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog
            {
                CheckFileExists = true,
                CheckPathExists = true,
                DefaultExt = extension,
                Filter = filter,
                FilterIndex = 2,
                RestoreDirectory = true,
                ReadOnlyChecked = true,
                ShowReadOnly = true
            };

            // As in the save variant, the action runs only after the user confirms a file.
            if (openFileDialog.ShowDialog() == true)
            {
                action(openFileDialog.FileName);
            }

            return openFileDialog;
        }

    }
}
