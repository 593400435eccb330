/*
 * Prepares the PDF viewer template for one PDF resource, embedding the file as a base64 data URI
 * so the page needs no further loading.
 */
using System;
using JalsaLix.Models.Utilities;

namespace JalsaLix.Models.View
{

    /// <summary>
    /// &quot;Minimal program class&quot; for showing a PDF
    /// using the viewer from Assets/WebViews/PdfView
    /// </summary>
    public class WebView2TemplatePdfView
    {

        /// <summary>
        /// URI of the PDF file to be displayed
        /// </summary>
        private Uri pdfUri;

        /// <summary>
        /// Parameterized constructor with the local PDF URI
        /// </summary>
        /// <param name="pdfUri"></param>
        public WebView2TemplatePdfView(Uri pdfUri)
        {
            // Only the URI is stored; the file is read each time Get runs.
            this.pdfUri = pdfUri;
        }

        /// <summary>
        /// Processing (Link to Assets/WebViews/PdfView/index.html and Pack URI dynamic readout and 
        /// template replacement and Base64 encoding -> and return the template instance)
        /// </summary>
        /// <returns></returns>
        public WebView2Template Get()
        {
            WebView2Template template = new WebView2Template(new Uri("pack://application:,,,/Assets/WebViews/PdfView/index.html"));
            // The value has the form "data:application/pdf;base64," followed by the encoded bytes
            // and fills the [BASE64DATA] placeholder.
            template.AddReplacement("BASE64DATA", PackUri.ReadBase64FileFrom(pdfUri, "application/pdf"));
            return template;
        }

    }
}
