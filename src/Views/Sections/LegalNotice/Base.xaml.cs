/*
 * Shows the legal notice PDF bundled as an application resource inside a WebView2 control;
 * DuplicateStateful just builds a fresh section, as nothing here is editable.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.View;
using JalsaLix.Views.Items;

namespace JalsaLix.Views.Sections.LegalNotice {

  public partial class Base : AbstractSection {

    public Base() {
      InitializeComponent();

      WebView2Template template = new WebView2TemplatePdfView(
        new Uri("pack://application:,,,/Assets/LegalNotice.pdf")
      ).Get();
      ContentControl.Content = new WebView2(template);
    }

    public override AbstractSection DuplicateStateful() {
      return new Base();
    }

  }

}
