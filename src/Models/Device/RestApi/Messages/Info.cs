/*
 * Reads device details from a parsed JSON message held in the inherited data member: firmware
 * version, article number and a first-configuration flag at the top level, and hardware variant,
 * revision and mac from the nested hardware object.
 */

namespace JalsaLix.Models.Device.RestApi.Messages;

public class Info : AbstractJsonMessage
{
    public Info(string json) : base(json)
    {
    }

    public string GetFirmwareVersion()
    {
        return data["firmwareVersion"];
    }

    public string GetArticleNumber()
    {
        return data["articleNumber"];
    }

    public bool HasFirstConfig()
    {
        return data["firstConfig"];
    }

    public int GetHardwareVariant()
    {
        return data["hardware"]["hardwareVariant"];
    }

    public int GetHardwareRevision()
    {
        return data["hardware"]["hardwareRevision"];
    }

    public long GetHardwareMac()
    {
        return data["hardware"]["mac"];
    }
}
