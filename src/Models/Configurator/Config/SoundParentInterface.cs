/*
 * An owner of sound settings, a stage or a state: a default sound by ident or a custom sound,
 * with its loudness and length.
 */
namespace JalsaLix.Models.Configurator.Config
{
    public interface SoundParentInterface
    {
        string SoundIdent { get; set; }

        SoundLoudnessEnum SoundLoudnessEnum { get; set; }

        SoundLengthEnum SoundLengthEnum { get; set; }

        Sound CustomSound { get; set; }
    }
}
