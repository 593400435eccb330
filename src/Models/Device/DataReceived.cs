/*
 * Carries one serial read result: the bytes on success, or an error message and null data on
 * failure. GetString decodes Data as UTF-8, so call it only on success.
 */
using System.Text;

namespace JalsaLix.Models.Device
{
    public class DataReceived
    {
        public byte[] Data { get; }
        public bool Success { get; }
        public string ErrorMessage { get; }

        public DataReceived(bool success, byte[] data = null, string errorMessage = null)
        {
            Data = data;
            Success = success;
            ErrorMessage = errorMessage;
        }

        public string GetString()
        {
            return Encoding.UTF8.GetString(Data);
        }
    }
}
