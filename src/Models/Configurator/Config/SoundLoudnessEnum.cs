/*
 * The four loudness steps a sound can be given, quietest first.
 */
namespace JalsaLix.Models.Configurator.Config
{
    public enum SoundLoudnessEnum
    {
        LOW = 0,
        MEDIUM = 1,
        HIGH = 2,
        VERY_HIGH = 3
    }
}
