/*
 * Segment light effects, written to JSON as the strings OFF, FLASH and ON.
 */
using System.Runtime.Serialization;

namespace JalsaLix.Models.Device.Config;

[DataContract(Name = "enum_lightEffect")]
public enum LightEffectEnum
{
    [EnumMember(Value = "OFF")]
    OFF = 0,

    [EnumMember(Value = "FLASH")]
    FLASH = 1,

    [EnumMember(Value = "ON")]
    ON = 2
}
