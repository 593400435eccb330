/*
 * Siren settings for one state: tone mode, volume, three frequencies and timing values, serialized
 * in a fixed member order.
 */
using System.Runtime.Serialization;

namespace JalsaLix.Models.Device.Config;

[DataContract]
public class Sound
{
    /// <summary>
    /// All defaults give a silent sound: mode and volume are OFF and every number is zero.
    /// </summary>
    public Sound(ToneModeEnum mode = ToneModeEnum.OFF, VolumeEnum volume = VolumeEnum.OFF, int frequency01 = 0,
        int frequency02 = 0, int frequency03 = 0, int repeatCount = 0, int repeatPause = 0, int cyclePause = 0,
        int holdTime = 0)
    {
        this.mode = mode;
        this.volume = volume;
        this.frequency01 = frequency01;
        this.frequency02 = frequency02;
        this.frequency03 = frequency03;
        this.repeatCount = repeatCount;
        this.repeatPause = repeatPause;
        this.cyclePause = cyclePause;
        this.holdTime = holdTime;
    }

    [DataMember(Order = 1)] private ToneModeEnum mode;

    [DataMember(Order = 2)] private VolumeEnum volume;

    [DataMember(Order = 3)] private int frequency01;

    [DataMember(Order = 4)] private int frequency02;

    [DataMember(Order = 5)] private int frequency03;

    [DataMember(Order = 6)] private int repeatCount;

    [DataMember(Order = 7)] private int repeatPause;

    [DataMember(Order = 8)] private int cyclePause;

    [DataMember(Order = 9)] private int holdTime;

    /// <summary>
    /// DefaultIdent, LengthEnum and LoudnessEnum have no DataMember, so they are left out of the
    /// JSON and come back unset after parsing.
    /// </summary>
    public string DefaultIdent { get; set; }

    public Models.Configurator.Config.SoundLengthEnum LengthEnum { get; set; }

    public Models.Configurator.Config.SoundLoudnessEnum LoudnessEnum { get; set; }
}
