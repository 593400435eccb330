/*
 * Wraps the complete raw body of a config response in a ConfigFile.
 */
using JalsaLix.Models.ConfigFile;

namespace JalsaLix.Models.Device.RestApi.Responses
{
    public class GetConfig : AbstractResponse
    {
        public GetConfig(Requests.GetConfig request) : base(request)
        {
        }

        public ConfigFile.ConfigFile GetFile()
        {
            return new ConfigFile.ConfigFile(GetRawBody());
        }
    }
}
