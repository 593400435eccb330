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
    ON = 2,

    [EnumMember(Value = "CONTINUOUS")]
    CONTINUOUS = 3,

    [EnumMember(Value = "BLINK_1_HZ")]
    BLINK_1_HZ = 4,

    [EnumMember(Value = "BLINK_2_HZ")]
    BLINK_2_HZ = 5,

    [EnumMember(Value = "BLINK_3_HZ")]
    BLINK_3_HZ = 6,

    [EnumMember(Value = "FLASH_1_X")]
    FLASH_1_X = 7,

    [EnumMember(Value = "FLASH_2_X")]
    FLASH_2_X = 8,

    [EnumMember(Value = "FLASH_3_X")]
    FLASH_3_X = 9,

    [EnumMember(Value = "ROTATE")]
    ROTATE = 10
}
