/*
 * Data contract for an update description read from JSON: latest version, SHA-256 value and
 * download URL.
 */
using System.Runtime.Serialization;

namespace JalsaLix.Models.Update
{
    [DataContract]
    public class Response
    {
        [DataMember]
        public string latestVersion;
        [DataMember]
        public string sha256;
        [DataMember]
        public string url;
    }
}
