/*
 * Runs one API call from start to finish. A subclass adds its parameters and parses the reply;
 * this base builds the request, queues it on the shared client and turns the outcome into a
 * Success or Error event. createRequest binds the private result handler to the request. That
 * handler checks the endpoint, calls the subclass parser and sets lastResult before raising an
 * event. access returns as soon as the request is queued. accessAync also subscribes to both
 * events, waits on resetEvent on a pool thread and then returns lastResult.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Threading;

namespace TorneVel.Api.Core
{
    public abstract class BrivaRixBase
    {
        private String endPoint;
        private String login_id;
        private String password;

        public delegate void BrivaRixErrorHandler(object sender, string message);
        public delegate void BrivaRixSuccessHandler(object sender);

        /// <summary>
        /// Both events start with an empty handler, so Invoke never meets a null delegate, even
        /// after accessAync removes its handlers.
        /// </summary>
        public event BrivaRixSuccessHandler Success = e => { };
        public event BrivaRixErrorHandler Error = (e, o) => { };

        public BrivaRixBase(String end_point, String login_id = null, String password = null)
        {
            endPoint = end_point;
            this.login_id = login_id;
            this.password = password;
        }

        /// <summary>
        /// The outcome comes later, on the client's worker thread, through Success or Error and
        /// lastResult.
        /// </summary>
        public void access()
        {
            BrivaRixRequest request = createRequest();
            BrivaRixClient.getInstance().request(request);
        }

        private bool lastResult = false;
        private ManualResetEventSlim resetEvent = null;
        private readonly object lockAccess = new object();

        public async Task<bool> accessAync()
        {
            // A second await while one is pending does not send again; it waits for the same
            // signal and shares its result. The check and the new event share a lock, so awaits
            // begun on two threads at once send one request.
            ManualResetEventSlim pending;
            lock (lockAccess)
            {
                pending = resetEvent;
                resetEvent = resetEvent ?? new ManualResetEventSlim(false);
            }

            if (pending != null)
            {
                await Task.Run(() => waitResult());
                return lastResult;
            }

            // Subscribing before access means the signal cannot be raised before its handler is
            // attached.
            Success += signalSuccess;
            Error += signalError;

            try
            {
                access();

                await Task.Run(() => waitResult());
            }
            finally
            {
                Success -= signalSuccess;
                Error -= signalError;

                // Clearing resetEvent after the wait lets the next call send a fresh request
                // instead of joining a finished one.
                resetEvent.Dispose();
                resetEvent = null;
            }

            return lastResult;
        }

        /// <summary>
        /// Called once per request before it is queued, to put the call's parameters into the JSON
        /// body.
        /// </summary>
        internal abstract void addParams(BrivaRixRequest request);
        /// <summary>
        /// Called only for a successful reply; any exception thrown here turns the call into an
        /// Error with the raw reply content.
        /// </summary>
        internal abstract void result(BrivaRixResponse response);

        private BrivaRixRequest createRequest()
        {
            BrivaRixRequest request = new BrivaRixRequest(endPoint, login_id, password);
            addParams(request);
            // Binds the two-argument result below, not the abstract one, so every reply passes
            // through the endpoint check and event logic.
            request.BrivaRixResult += this.result;
            return request;
        }

        private void result(BrivaRixRequest request, BrivaRixResponse response)
        {
            // Replies whose request endpoint differs from this object's endpoint are dropped
            // without raising any event.
            if (request.EndPoint != endPoint)
            {
                return;
            }

            if (response.Success)
            {
                try
                {
                    result(response);

                    lastResult = true;
                    Success.Invoke(this);
                }
                catch
                {
                    lastResult = false;
                    Error.Invoke(this, response.Content);
                }
            }
            else
            {
                // On failure the raw content is the fallback message; if the content parses and
                // has an "error" entry, that value replaces it. If the body isn't parseable, the
                // raw body is passed on.
                string message = response.Content;

                try
                {
                    if (!String.IsNullOrEmpty(message))
                    {
                        message = response.getContentValues()["error"].valueAsString();
                    }
                }
                catch
                {
                    // none
                }
                finally
                {
                    // The finally block means a failed reply always ends with lastResult false and
                    // one Error event, whether or not the error text could be extracted.
                    lastResult = false;
                    Error.Invoke(this, message);
                }
            }
        }

        /// <summary>
        /// Exceptions from Wait are swallowed, so the awaiting call still returns lastResult.
        /// </summary>
        private void waitResult()
        {
            try
            {
                resetEvent.Wait();
            }
            catch
            {
                // none
            }
        }

        /// <summary>
        /// Both signal handlers only release the waiter; which outcome happened is read from
        /// lastResult.
        /// </summary>
        private void signalSuccess(object src)
        {
            resetEvent.Set();
        }

        private void signalError(object src, string message)
        {
            resetEvent.Set();
        }
    }
}
