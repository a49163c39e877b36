/*
 * Sends every API call through one process-wide instance. request enqueues a call and, if no
 * worker loop is running, starts one on the thread pool. That loop dequeues and sends one request
 * at a time until the queue is empty. Each send posts the request's JSON body to BASE_URL plus its
 * endpoint, adding a Basic auth header when set. Every request gets exactly one result through
 * request.result.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace TorneVel.Api.Core
{
    internal class BrivaRixClient
    {
        /// <summary>
        /// The endpoint is appended as is, so with the fallback a "/v3/list_worker" call posts to
        /// that base URL followed by "/v3/list_worker".
        /// </summary>
        private static readonly string BASE_URL = Environment.GetEnvironmentVariable("TORNEVEL_API_URL") ?? "https://service.example/api";

        private static object lockSingleton = new object();
        private static BrivaRixClient instance;

        /// <summary>
        /// Read and written only under the lock on requests, so at most one worker loop runs at a
        /// time.
        /// </summary>
        private bool requesting;
        private Queue<BrivaRixRequest> requests;

        public static BrivaRixClient getInstance()
        {
            lock (lockSingleton)
            {
                if (instance == null)
                {
                    instance = new BrivaRixClient();
                }
            }

            return instance;
        }

        private BrivaRixClient()
        {
            requests = new Queue<BrivaRixRequest>();
            requesting = false;
        }

        public void request(BrivaRixRequest request)
        {
            lock (requests)
            {
                requests.Enqueue(request);

                // Example: three calls queued at once start one loop; the second and third see
                // requesting already true and only enqueue.
                if (!requesting)
                {
                    requesting = true;
                    Task.Run(() => start());
                }
            }
        }

        private void start()
        {
            while (true)
            {
                BrivaRixRequest request;

                lock (requests)
                {
                    // The flag is cleared in the same lock as the empty check, so a request
                    // enqueued right after sees false and starts a new loop instead of being
                    // stranded.
                    if (requests.Count == 0)
                    {
                        requesting = false;
                        break;
                    }

                    request = requests.Dequeue();
                }

                // Blocking here keeps requests strictly in queue order, with one in flight at a
                // time.
                access(request).Wait();
            }
        }

        private async Task<bool> access(BrivaRixRequest request)
        {
            bool success = false;
            string contents = null;

            try
            {
                string url = BASE_URL + request.EndPoint;

                using (HttpClient hc = new HttpClient())
                {
                    if (request.HeaderAuth != null)
                    {
                        hc.DefaultRequestHeaders.Authorization = request.HeaderAuth;
                    }

                    HttpResponseMessage res = await hc.PostAsync(url, request.getParams());

                    contents = await res.Content.ReadAsStringAsync();
                    // A non-2xx status still delivers its body, with success false, so
                    // BrivaRixBase can look for an "error" entry in it.
                    success = res.IsSuccessStatusCode;
                }

                return true;
            }
            catch (Exception ex)
            {
                contents = ExceptionUtil.getMessage("BrivaRixClient access exception", ex);
            }
            finally
            {
                // Runs on success and on exception, so every request gets exactly one result;
                // after an exception success is false and contents holds its message.
                BrivaRixResponse response = new BrivaRixResponse(success, contents);
                request.result(response);
            }

            return false;
        }
    }
}
