/*
 * The four kinds of configuration. AUTOSCALE is the zero value, which the templates section reads
 * as "no mode chosen". Stored as a number in .signal files, so the values stay fixed.
 */
namespace JalsaLix.Models.Configurator.Config
{
    public enum ModeEnum
    {
        AUTOSCALE = 0,
        SIGNAL_TOWER = 1,
        FILLING_LEVEL = 2,
        INDIVIDUAL = 3
    }
}
