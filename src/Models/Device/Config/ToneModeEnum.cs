/*
 * Siren tone modes written to JSON as strings; with implicit values OFF is 2, so the enum's
 * default value is CONTINUOUS_TONE.
 */
using System.Runtime.Serialization;

namespace JalsaLix.Models.Device.Config;

[DataContract(Name = "enum_toneMode")]
public enum ToneModeEnum
{
    [EnumMember(Value = "CONTINUOUS_TONE")]
    CONTINUOUS_TONE,

    [EnumMember(Value = "INTERMITTENT_TONE")]
    INTERMITTENT_TONE,

    [EnumMember(Value = "OFF")]
    OFF,

    [EnumMember(Value = "PERMANENT")]
    PERMANENT,

    [EnumMember(Value = "PULSE")]
    PULSE,

    [EnumMember(Value = "RISING")]
    RISING,

    [EnumMember(Value = "FALLING")]
    FALLING,

    [EnumMember(Value = "ALTERNATE")]
    ALTERNATE,

    [EnumMember(Value = "SWEEP")]
    SWEEP
}
