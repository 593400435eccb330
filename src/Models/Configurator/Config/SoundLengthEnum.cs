/*
 * How long a sound plays: a number of seconds, or endlessly (a single repeat of the tone pattern,
 * held by the device until the state changes).
 */
namespace JalsaLix.Models.Configurator.Config
{
    public enum SoundLengthEnum
    {
        SEC_2 = 0,
        SEC_5 = 1,
        SEC_10 = 2,
        SEC_20 = 3,
        SEC_30 = 4,
        SEC_60 = 5,
        ENDLESS = 6
    }
}
