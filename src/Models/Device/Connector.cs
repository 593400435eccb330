/*
 * Routes every device request through one shared connection to a single sign found over USB
 * serial. Execute discards a connection whose port is not open, rediscovers the device, and fails
 * the request with a no-device message when no port or more than one port matches; otherwise the
 * request joins the RestApi queue.
 */
using System.Collections.Generic;
using JalsaLix.Models.Device.RestApi;
using JalsaLix.Models.Device.RestApi.Requests;
using JalsaLix.Views;

namespace JalsaLix.Models.Device
{
    public class Connector
    {
        public static Connector Instance { get; } = new Connector();

        private RestApi.RestApi RestApi { get; set; }

        private SerialPort SerialPort { get; set; }

        private Connector()
        {
        }

        public void Execute(AbstractRequest request)
        {
            // The port opens lazily on the first write and is closed after a read timeout, so this
            // check also drops a queue left in the failed state and lets a fresh one be built.
            if ((SerialPort != null) && !SerialPort.IsOpen())
            {
                SerialPort = null;
                RestApi = null;
            }

            if (RestApi == null)
            {
                Connect();
            }

            if (RestApi == null)
            {
                request.ResponseReceiver.OnFailure(null, new List<string> { JalsaLix.Properties.Resources.Device_Error_NoConnectedDeviceFound });
                return;
            }

            RestApi.AddRequest(request);
        }

        private void Connect()
        {
            List<string> ports = DiscoverPortname.GetAll(DiscoverPortname.MANUFACTURER_ID , DiscoverPortname.DEFAULT_PRODUCT_ID);

            if (ports.Count > 1)
            {
                MessagePopup.createErrorMessagePopup(JalsaLix.Properties.Resources.Device_Error_MultipleESignsFound, null).Show();
                return;
            }

            if (ports.Count == 0)
            {
                return;
            }

            SerialPort = new SerialPort(ports[0]);
            RestApi = new RestApi.RestApi(SerialPort);
        }
    }
}
