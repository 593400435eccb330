/*
 * Turns a configurator colour into a WPF solid brush by casting its red, green and blue components
 * to bytes.
 */
using System;
using System.Windows.Media;
using JalsaLix.Models.Configurator.Config;

namespace JalsaLix.ViewModels.Utilities
{
    public class Converter
    {
        public static Brush GetSolidColorBrushFromColor(Models.Configurator.Config.Color color)
        {
            return new SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)color.GetRed(), (byte)color.GetGreen(), (byte)color.GetBlue()));
        }
    }
}
