/*
 * A device configuration serialized with DataContractJsonSerializer through the shared JSON
 * helper: segment count, siren, orientation and reload flags, a generated ident and the list of
 * states.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using JalsaLix.Models.Utilities;

namespace JalsaLix.Models.Device.Config;

[DataContract]
public class Config
{
    public Config(int segmentCount, bool hasSiren, bool isUpsideDown, bool fastReload)
    {
        this.hasSiren = hasSiren;
        this.segmentCount = segmentCount;
        this.isUpsideDown = isUpsideDown;
        this.fastReload = fastReload;
        // Each new Config gets a fresh GUID, while Parse keeps the ident from the JSON because
        // this serializer does not run constructors.
        ident = Guid.NewGuid().ToString();
    }

    [DataMember] private int segmentCount;

    [DataMember] private bool hasSiren;

    [DataMember] private bool isUpsideDown;

    [DataMember] private bool fastReload;

    [DataMember] private string ident;

    [DataMember] public List<State> States { get; private set; } = new();

    public string Stringify()
    {
        return JSON.Stringify(new DataContractJsonSerializer(typeof(Config)), this);
    }

    public static Config Parse(string json)
    {
        return (Config)JSON.Parse(new DataContractJsonSerializer(typeof(Config)), json);
    }
}
