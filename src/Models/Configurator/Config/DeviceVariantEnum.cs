/*
 * Hardware variants of the light. DEFAULT (0) means "no explicit choice"; the other values are
 * the device's reported hardware variant and are stored in .signal files, so they stay fixed.
 */
namespace JalsaLix.Models.Configurator.Config
{
    public enum DeviceVariantEnum
    {
        DEFAULT = 0,
        FIFTEEN_SEGMENTS_WITH_SIREN = 1,
        FIFTEEN_SEGMENTS = 2,
        NINE_SEGMENTS_WITH_SIREN = 3,
        NINE_SEGMENTS = 4
    }
}
