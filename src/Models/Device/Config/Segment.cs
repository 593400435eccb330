/*
 * One lit segment of a state: colour channels, brightness (255 unless given) and light effect,
 * written to JSON in that fixed order.
 */
using System.Runtime.Serialization;

namespace JalsaLix.Models.Device.Config;

[DataContract]
public class Segment
{
    public Segment(Color color, LightEffectEnum lightEffectEnum, int brightness = 255)
    {
        r = color.Red;
        g = color.Green;
        b = color.Blue;
        lightEffect = lightEffectEnum;
        this.brightness = brightness;
    }

    /// <summary>
    /// The channels are copied at construction, so the segment keeps no reference to the Color it
    /// was built from.
    /// </summary>
    [DataMember(Order = 1)] private int r;

    [DataMember(Order = 2)] private int g;

    [DataMember(Order = 3)] private int b;

    [DataMember(Order = 4)] private int brightness;

    [DataMember(Order = 5)] public LightEffectEnum lightEffect { get; set; }
}
