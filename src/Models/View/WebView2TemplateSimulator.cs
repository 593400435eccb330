/*
 * Prepares the simulator page template with every image it uses embedded as a base64 data URI. The
 * four tower model pictures depend on the current SimulatorTheme resource, while the segment
 * pictures are the same for all themes. All files are read again on every Get call.
 */
using System;
using System.Windows;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.Storage;
using JalsaLix.Models.Utilities;

namespace JalsaLix.Models.View
{
    /// <summary>
    /// &quot;Minimal program class&quot; for showing an HTML file
    /// and using the simulator main file from Assets/WebViews/Simulator
    /// </summary>
    public class WebView2TemplateSimulator
    {

        /// <summary>
        /// Processing (Link to Assets/WebViews/Simulator/index.html and Pack URI dynamic readout and 
        /// template replacement and Base64 encoding -> and return the template instance)
        /// </summary>
        /// <returns></returns>
        public WebView2Template Get()
        {
            WebView2Template template = new WebView2Template(new Uri("pack://application:,,,/Assets/WebViews/Simulator/index.html"));
            // The theme value becomes part of the file name; when the resource is missing, the
            // null-conditional gives null and the name becomes "V15_model_.jpg".
            template.AddReplacement("IMG_V15_MODEL", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/WebViews/Simulator/V15_model_" + Application.Current.Resources["SimulatorTheme"]?.ToString() + ".jpg"), "image/jpeg"));
            template.AddReplacement("IMG_V9_MODEL", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/WebViews/Simulator/V9_model_" + Application.Current.Resources["SimulatorTheme"]?.ToString() + ".jpg"), "image/jpeg"));
            template.AddReplacement("IMG_V15_MODEL_SIREN", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/WebViews/Simulator/V15_model_" + Application.Current.Resources["SimulatorTheme"]?.ToString() + "_siren.jpg"), "image/jpeg"));
            template.AddReplacement("IMG_V9_MODEL_SIREN", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/WebViews/Simulator/V9_model_" + Application.Current.Resources["SimulatorTheme"]?.ToString() + "_siren.jpg"), "image/jpeg"));

            // Segments 1 to 15 each register seven keys, 105 in all. For segment 3 these are
            // IMG_V15_SEGMENT3_, IMG_V15_SEGMENT31 to IMG_V15_SEGMENT33 and IMG_SEGMENT3_ROTATING1
            // to IMG_SEGMENT3_ROTATING3.
            for (int i = 1; i <= 15; i++)
            {
                // Keys can share prefixes, as IMG_V15_SEGMENT11 for segment 1 and
                // IMG_V15_SEGMENT11_ for segment 11, but the surrounding brackets in the template
                // keep each placeholder distinct.
                template.AddReplacement("IMG_V15_SEGMENT" + i + "_", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/WebViews/Simulator/V15_segment" + i + "_.png"), "image/png"));
                template.AddReplacement("IMG_V15_SEGMENT" + i + "1", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/WebViews/Simulator/V15_segment" + i + "1.png"), "image/png"));
                template.AddReplacement("IMG_V15_SEGMENT" + i + "2", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/WebViews/Simulator/V15_segment" + i + "2.png"), "image/png"));
                template.AddReplacement("IMG_V15_SEGMENT" + i + "3", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/WebViews/Simulator/V15_segment" + i + "3.png"), "image/png"));

                // The rotating keys embed the same three files as the numbered keys above, under a
                // second set of names.
                template.AddReplacement("IMG_SEGMENT" + i + "_ROTATING1", PackUri.ReadBase64FileFrom(new  Uri("pack://application:,,,/Assets/WebViews/Simulator/V15_segment" + i + "1.png"), "image/png"));
                template.AddReplacement("IMG_SEGMENT" + i + "_ROTATING2", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/WebViews/Simulator/V15_segment" + i + "2.png"), "image/png"));
                template.AddReplacement("IMG_SEGMENT" + i + "_ROTATING3", PackUri.ReadBase64FileFrom(new Uri("pack://application:,,,/Assets/WebViews/Simulator/V15_segment" + i + "3.png"), "image/png"));
            }

            return template;

        }
    }
}
