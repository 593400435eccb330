/*
 * Wraps a serial port that opens lazily on the first Write and passes every incoming chunk, port
 * error and pin change to the registered receivers as DataReceived results. Writes go through the
 * port's base stream on the caller's thread, while the event callbacks run on the secondary thread
 * used by System.IO.Ports. A failure to open or to write adds a localized message to Errors and
 * makes Write return false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;

namespace JalsaLix.Models.Device
{
    public class SerialPort
    {
        private string portName;
        private System.IO.Ports.SerialPort port = null;
        private Stream stream = null;

        /// <summary>
        /// Errors is only appended to in this class, so a caller handed this list sees every
        /// message since the object was created.
        /// </summary>
        public List<string> Errors { get; } = new List<string>();

        private List<DataReceiverInterface> dataReceivers = new List<DataReceiverInterface>();

        public SerialPort(string portName)
        {
            this.portName = portName;
        }

        public void Disconnect()
        {
            try
            {
                // Close failures are ignored so that the event handlers are still detached and the
                // fields cleared.
                stream?.Close();
            }
            catch (Exception)
            {
            }

            stream = null;

            if (port != null)
            {
                // Handlers are removed before closing so that no later event reaches the receivers
                // through this object.
                port.DataReceived -= Callback_OnDataReceived;
                port.ErrorReceived -= Callback_OnErrorReceived;
                port.PinChanged -= Callback_OnPinChanged;
                port.Close();
            }

            port = null;
        }

        /// <summary>
        /// Returns false before the first Write as well as after Disconnect, because port is null
        /// in both cases; an exception from the port also counts as closed.
        /// </summary>
        public bool IsOpen()
        {
            if (port == null)
            {
                return false;
            }

            try
            {
                return port.IsOpen;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool Connect()
        {
            if (stream != null)
            {
                return true;
            }

            int timeout = 10000;

            try
            {
                // Opens at 576000 baud with 8 data bits, no parity, one stop bit and no handshake,
                // raises DTR and RTS, and sets 10 second read and write timeouts.
                port = new System.IO.Ports.SerialPort(portName, 576000, Parity.None, 8, StopBits.One);
                port.DtrEnable = true;
                port.RtsEnable = true;
                port.ReadTimeout = timeout;
                port.WriteTimeout = timeout;
                port.Handshake = Handshake.None;
                port.Open();
            }
            catch (UnauthorizedAccessException)
            {
                // Open throws UnauthorizedAccessException when another handle holds the port, so
                // that case gets its own message.
                Errors.Add(string.Format(JalsaLix.Properties.Resources.Resources_Device_Error_PortIsInUse, portName));
                return false;
            }
            catch (Exception e)
            {
                Errors.Add(string.Format(JalsaLix.Properties.Resources.Resources_Device_Error_ExceptionThrownWhileConnecting, e.Message));
                return false;
            }

            // Handlers are attached only after Open succeeds, so a failed open leaves no
            // subscriptions behind.
            stream = port.BaseStream;
            port.DataReceived += Callback_OnDataReceived;
            port.ErrorReceived += Callback_OnErrorReceived;
            port.PinChanged += Callback_OnPinChanged;
            stream.WriteTimeout = timeout;
            stream.ReadTimeout = timeout;

            return true;
        }

        public bool Write(byte[] data)
        {
            if (!Connect())
            {
                return false;
            }

            try
            {
                stream.Write(data, 0, data.Length);
            }
            catch (Exception e)
            {
                Errors.Add(string.Format(JalsaLix.Properties.Resources.Device_Error_Exception_thrown_while_writing, e.Message));
                return false;
            }
            
            return true;
        }

        public void RegisterReceiver(DataReceiverInterface dataReceiver)
        {
            dataReceivers.Add(dataReceiver);
        }

        private void Callback_OnDataReceived(object sender, SerialDataReceivedEventArgs eventArgs)
        {
            DataReceived result;

            System.IO.Ports.SerialPort port = (System.IO.Ports.SerialPort)sender;
            // The buffer is sized to the bytes already waiting; a zero-length buffer is dropped
            // below, so receivers never get an empty successful chunk.
            byte[] buffer = new byte[port.BytesToRead];
            try
            {
                // Read may return fewer bytes than were waiting, so the buffer is cut to them.
                Array.Resize(ref buffer, port.Read(buffer, 0, buffer.Length));
                result = new DataReceived(true, buffer);
            }
            catch (Exception e)
            {
                result = new DataReceived(false, null, string.Format(JalsaLix.Properties.Resources.Resources_Device_Error_Exception_thrown_while_reading, e.Message));
            }

            if (buffer.Length == 0)
            {
                return;
            }

            // Receivers are called on the event thread in the order they were registered.
            dataReceivers.ForEach(dataReceiver => dataReceiver.OnDataReceived(result));
        }

        private void Callback_OnErrorReceived(object sender, SerialErrorReceivedEventArgs eventArgs)
        {
            // Port errors and pin changes both arrive as failures, which RestApiQueue handles like
            // a failed read.
            DataReceived result = new DataReceived(false, null, JalsaLix.Properties.Resources.Resources_Device_Error_PortErrorReceived);
            dataReceivers.ForEach(dataReceiver => dataReceiver.OnDataReceived(result));
        }

        private void Callback_OnPinChanged(object sender, SerialPinChangedEventArgs eventArgs)
        {
            DataReceived result = new DataReceived(false, null, JalsaLix.Properties.Resources.Resources_Device_Error_PinChangedReceived);
            dataReceivers.ForEach(dataReceiver => dataReceiver.OnDataReceived(result));
        }
    }
}
