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
    HIGH = 2
}
