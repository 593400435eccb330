/*
 * Siren volume levels, written to JSON as the strings OFF, LOW or HIGH.
 */
using System.Runtime.Serialization;

namespace JalsaLix.Models.Device.Config;

[DataContract(Name = "enum_toneModeVolume")]
public enum VolumeEnum
{
    [EnumMember(Value = "OFF")]
    OFF = 0,

    [EnumMember(Value = "LOW")]
    LOW = 1,

    [EnumMember(Value = "HIGH")]
    HIGH = 2,

    [EnumMember(Value = "MEDIUM0")]
    MEDIUM0 = 3,

    [EnumMember(Value = "MEDIUM1")]
    MEDIUM1 = 4,

    [EnumMember(Value = "HIGH0")]
    HIGH0 = 5,

    [EnumMember(Value = "HIGH1")]
    HIGH1 = 6,

    [EnumMember(Value = "VERY_HIGH")]
    VERY_HIGH = 7
}
