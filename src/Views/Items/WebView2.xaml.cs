/*
 * Hosts a WebView2 control that shows HTML built from a template once the browser core has
 * started.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using JalsaLix.Models.View;

namespace JalsaLix.Views.Items;

public partial class WebView2
{
    
    private WebView2Template template;

    public WebView2(WebView2Template template)
    {
        this.template = template;
        InitializeComponent();
        InitializeAsync();
    }

    private async void InitializeAsync()
    {
        // Navigation must wait for the core to start; null selects the default browser
        // environment.
        await WebView.EnsureCoreWebView2Async(null);
        WebView.NavigateToString(template.BuildHtml());
    }
}
