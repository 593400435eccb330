/*
 * Checks whether the WebView2 runtime is installed, shows an error popup that ends the application
 * when it is not, and manages the browser data folder that sits next to the executable. The folder
 * helpers share GetTemporaryDirectory, which returns null when the folder is absent, so hiding and
 * removing both do nothing in that case.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using JalsaLix.Models.View;
using JalsaLix.Properties;
using JalsaLix.Views;

namespace JalsaLix.Models.Utilities
{
    class WebView2Helper
    {
        public static bool IsRuntimeAvailable()
        {
            try
            {
                // The returned version string is not used; the call is made only so that a missing
                // runtime raises the not-found exception.
                CoreWebView2Environment.GetAvailableBrowserVersionString();
                return true;
            }
            catch (WebView2RuntimeNotFoundException)
            {
            }
            return false;
        }

        public static void ShowErrorMessage()
        {
            List<MessagePopupButtonItem> buttons = new List<MessagePopupButtonItem>();
            buttons.Add(new MessagePopupButtonItem(JalsaLix.Properties.Resources.WebView2_Error_ButtonOpenDirectLinkInMyBrowser, () =>
            {
                Process.Start(new ProcessStartInfo { FileName = "https://go.microsoft.com/fwlink/p/?LinkId=2124703", UseShellExecute = true });
                Application.Current.Shutdown();
            }));
            buttons.Add(new MessagePopupButtonItem(JalsaLix.Properties.Resources.WebView2_Error_ButtonExit, () =>
            {
                Application.Current.Shutdown();
            }));
            MessagePopup popup = MessagePopup.createErrorMessagePopup(JalsaLix.Properties.Resources.WebView2_Error_Title, JalsaLix.Properties.Resources.WebView2_Error_Text, buttons);
            // Every way out of the popup shuts the application down: either button, or closing the
            // window directly.
            popup.OnClose(() => Application.Current.Shutdown());
            popup.Show();
        }

        private static string GetTemporaryDirectory()
        {
            // The folder name is the full executable path plus ".WebView2", e.g.
            // "C:\Tools\App.exe" gives "C:\Tools\App.exe.WebView2".
            string path = Process.GetCurrentProcess().MainModule.FileName + ".WebView2";
            if (Directory.Exists(path))
            {
                return path;
            }
            return null;
        }

        public static void HideTemporaryDirectory()
        {
            string path = GetTemporaryDirectory();
            if (path != null)
            {
                DirectoryInfo info = new DirectoryInfo(path);
                info.Attributes |= FileAttributes.Hidden;
            }
        }

        public static void RemoveTemporaryDirectory()
        {
            string path = GetTemporaryDirectory();
            if (path != null)
            {
                try
                {
                    // Deletion is recursive; any failure is swallowed and leaves the folder in
                    // place.
                    Directory.Delete(path, true);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
