/*
 * Sends requests over the serial port one at a time and matches the incoming bytes to the request
 * at the head of the list. A non-null activeResponse marks a request in flight, and every
 * completion path calls ProgressNext, which removes the head and starts the next request. A 10
 * second timer, restarted after every chunk, fails the active request on silence, disconnects the
 * port and sets stateFailed, which nothing here clears. Everything runs on the application's
 * dispatcher.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using JalsaLix.Models.Device.RestApi.Requests;
using JalsaLix.Models.Device.RestApi.Responses;

namespace JalsaLix.Models.Device.RestApi
{
    public class RestApiQueue : DataReceiverInterface
    {
        private AbstractResponse activeResponse;
        private SerialPort serialPort;
        private List<AbstractRequest> requests = new List<AbstractRequest>();
        private bool stateFailed = false;

        /// <summary>
        /// The timer ticks on the application's dispatcher, even where a receiver's delayed
        /// follow-up creates the queue on a pool thread.
        /// </summary>
        private DispatcherTimer timeoutTimer = new DispatcherTimer(DispatcherPriority.Normal, System.Windows.Application.Current.Dispatcher);

        public RestApiQueue(SerialPort serialPort)
        {
            this.serialPort = serialPort;
            serialPort.RegisterReceiver(this);

            PrepareTimeoutTicker();
        }

        public void AddRequest(AbstractRequest request)
        {
            // Requests may be added from other threads, e.g. a receiver's delayed follow-up, while
            // the queue itself runs on its timer's dispatcher alone.
            if (!timeoutTimer.Dispatcher.CheckAccess())
            {
                timeoutTimer.Dispatcher.BeginInvoke(() => AddRequest(request));
                return;
            }

            requests.Add(request);
            Progress();
        }

        private void Progress()
        {
            if ((requests.Count == 0) || activeResponse != null)
            {
                return;
            }

            AbstractRequest request = requests[0];

            activeResponse = request.CreateResponse();

            // After a timeout, every later request fails at once with the collected port errors,
            // and nothing is written.
            if (stateFailed)
            {
                request.ResponseReceiver?.OnFailure(activeResponse, serialPort.Errors);
                ProgressNext();
                return;
            }
            
            timeoutTimer.Start();
            // Write returns at its first await, so the bytes are written on a pool thread while
            // this method continues, and a failed write is handled back on this thread.
            Write(request);

            // A request that expects no reply is reported as received right away, without waiting
            // for data.
            if (!request.ExpectsResponse)
            {
                timeoutTimer.Stop();
                activeResponse.Request.ResponseReceiver?.OnResponseReceived(activeResponse);
                ProgressNext();
                return;
            }
        }

        private async void Write(AbstractRequest request)
        {
            AbstractResponse response = activeResponse;
            if (!await Task.Run(() => serialPort.Write(request.HttpMessage.Build())))
            {
                request.ResponseReceiver?.OnFailure(response, serialPort.Errors);
                // A request that expects no reply has already been passed on to the next one.
                if (activeResponse == response)
                {
                    ProgressNext();
                }
            }
        }

        void DataReceiverInterface.OnDataReceived(DataReceived dataReceived)
        {
            // The port calls this on its event thread; the chunk is handled on the queue's own.
            if (!timeoutTimer.Dispatcher.CheckAccess())
            {
                timeoutTimer.Dispatcher.BeginInvoke(() => ((DataReceiverInterface)this).OnDataReceived(dataReceived));
                return;
            }

            // Bytes, port errors and pin changes that come while no request is in flight are
            // ignored.
            if (activeResponse == null)
            {
                return;
            }

            timeoutTimer.Stop();

            if (stateFailed || !dataReceived.Success)
            {
                // A failed read, or a timeout that happened earlier, ends the active request with
                // the port's error list.
                activeResponse?.Request.ResponseReceiver?.OnFailure(activeResponse, serialPort.Errors);
                ProgressNext();
                return;
            }

            activeResponse.AddBinaryData(dataReceived.Data);

            // A reply can arrive in several chunks; the parser decides when the message is whole,
            // and until then the timer restarts to wait for more data.
            if (activeResponse.IsMessageEndReached())
            {
                activeResponse.Request.ResponseReceiver?.OnResponseReceived(activeResponse);
                ProgressNext();
                return;
            }

            timeoutTimer.Start();
        }

        private void ProgressNext()
        {
            timeoutTimer.Stop();
            activeResponse = null;
            requests.RemoveAt(0);
            Progress();
        }

        private void PrepareTimeoutTicker()
        {
            timeoutTimer.Tick += (s, e) =>
            {
                timeoutTimer.Stop();
                stateFailed = true;
                serialPort.Disconnect();
                activeResponse.Request.ResponseReceiver?.OnFailure(activeResponse, serialPort.Errors.Concat(new List<string> { "Read Timeout" }).ToList());
                ProgressNext();
            };
            timeoutTimer.Interval = System.TimeSpan.FromSeconds(10);
        }
    }
}
