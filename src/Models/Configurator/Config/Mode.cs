/*
 * Turns a configuration mode into its resource title for display; each of the four modes has a
 * title, and any other value throws instead of giving an empty label.
 */
using System;
using JalsaLix.Properties;

namespace JalsaLix.Models.Configurator.Config
{
    public class Mode
    {
        public static string GetLabel(ModeEnum modeEnum)
        {
            switch (modeEnum)
            {
                case ModeEnum.AUTOSCALE:
                    return Resources.Modes_Autoscale_Title;
                case ModeEnum.INDIVIDUAL:
                    return Resources.Modes_Individual_Title;
                case ModeEnum.SIGNAL_TOWER:
                    return Resources.Modes_SignalTower_Title;
                case ModeEnum.FILLING_LEVEL:
                    return Resources.Modes_FillingLevel_Title;
                default:
                    throw new Exception("Missing implementation");
            }
        }
    }
}
