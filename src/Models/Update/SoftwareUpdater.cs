/*
 * Reads the application's own update description from a fixed address through the shared
 * GetResponse.
 */
namespace JalsaLix.Models.Update
{
    public class SoftwareUpdater : AbstractUpdater
    {
        public Response GetResponse()
        {
            return GetResponse("https://updates.example/gfx/file/eSIGN/software/updateinfo.json");
        }
    }
}
