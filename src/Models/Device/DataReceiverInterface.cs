/*
 * Receives what the serial port reads, or the error it met.
 */
namespace JalsaLix.Models.Device
{
    public interface DataReceiverInterface
    {
        void OnDataReceived(DataReceived dataReceived);
    }
}
