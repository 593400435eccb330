/*
 * Shows the new-file preview page from the application assets in an embedded WebView2. It passes
 * in the simulator's HTML through the SIMULATOR_TEMPLATE replacement, then finishes the browser
 * setup asynchronously.
 */
using System.Text;
using System.Windows.Controls;
using System.Windows;
using System;
using JalsaLix.Models.View;
using JalsaLix.Views.Items;

namespace JalsaLix.Views.Sections.NewFile
{
    /// <summary>
    /// Interaction logic for WebView2Preview.xaml
    /// </summary>
    public partial class WebView2Preview : UserControl
    {
        private WebView2 webView2;

        public WebView2Preview()
        {
            this.InitializeComponent();

            WebView2Template simulatorTemplate = new WebView2TemplateSimulator().Get();

            WebView2Template webView2Template = new WebView2Template(
                new Uri("pack://application:,,,/Assets/WebViews/SectionNewFilePreview/index.html")
            );
            // Base64 text contains no quotes, angle brackets or line breaks, so the HTML can be
            // put into the page as a single token.
            webView2Template.AddReplacement(
                "SIMULATOR_TEMPLATE",
                Convert.ToBase64String(Encoding.UTF8.GetBytes(simulatorTemplate.BuildHtml()))
            );

            this.webView2 = new WebView2(webView2Template);

            this.Content = this.webView2;
            this.webView2.Margin = new Thickness(0, 0, 10, 5);

            InitializeAsync();
        }

        /// <summary>
        /// Being async void lets the constructor start this without waiting. CoreWebView2 is only
        /// available once EnsureCoreWebView2Async completes, so the later lines must stay after the
        /// await.
        /// </summary>
        private async void InitializeAsync()
        {
            await this.webView2.WebView.EnsureCoreWebView2Async();
#if DEBUG
            this.webView2.WebView.CoreWebView2.OpenDevToolsWindow();
#endif
            
            this.webView2.WebView.CoreWebView2.WebMessageReceived += (sender, args) =>
            {
                args.WebMessageAsJson.Contains("PREVIEW_READY");
            };
        }
    }
}
