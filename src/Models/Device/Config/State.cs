/*
 * One device state: the segments it shows and its siren sound, which Stringify can serialize on
 * its own.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using JalsaLix.Models.Utilities;

namespace JalsaLix.Models.Device.Config;

[DataContract]
public class State
{
    [DataMember] public List<Segment> Segments { get; private set; } = new();

    /// <summary>
    /// Starts as a silent sound until one is assigned.
    /// </summary>
    [DataMember] public Sound Sound { get; set; } = new(ToneModeEnum.OFF);

    public string Stringify()
    {
        return JSON.Stringify(new DataContractJsonSerializer(typeof(State)), this);
    }
}
