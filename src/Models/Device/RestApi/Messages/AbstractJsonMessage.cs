/*
 * Parses JSON text with Json.NET into a dynamic object whose fields subclasses read directly.
 */
using Newtonsoft.Json;

namespace JalsaLix.Models.Device.RestApi.Messages
{
    public class AbstractJsonMessage
    {
        protected dynamic data;

        public AbstractJsonMessage(string json)
        {
            data = JsonConvert.DeserializeObject(json);
        }
    }
}
