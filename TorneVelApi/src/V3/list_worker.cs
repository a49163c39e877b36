/*
 * Fetches every worker from "/v3/list_worker" with an empty JSON body and stores one worker per
 * element of the reply array.
 */
using System.Collections.Generic;
using System.Linq;
using TorneVel.Api.Core;

namespace TorneVel.Api.V3
{
    public class list_worker : BrivaRixBase
    {
        public List<worker> list { get; protected set; }

        /// <summary>
        /// Matches on base_id and worker_id together. Entries sharing a worker_id under different
        /// base_id values stay distinct, and the first match wins.
        /// </summary>
        public worker this[int base_id, string worker_id]
        {
            get
            {
                if (list == null)
                {
                    return null;
                }

                return list.FirstOrDefault(worker => worker.base_id == base_id && worker.worker_id == worker_id);
            }
        }

        public list_worker(string login_id, string password)
            : base("/v3/list_worker", login_id, password)
        {
        }

        /// <summary>
        /// With no parameters added, the POST body is "{}".
        /// </summary>
        internal override void addParams(BrivaRixRequest request)
        {
            // none
        }

        internal override void result(BrivaRixResponse response)
        {
            List<Dictionary<string, BrivaRixValue>> contentArray = response.getContentValuesList();

            // Each successful reply replaces list as a whole; null only before the first success.
            list = contentArray.Select(o => worker.create(o)).ToList();
        }

        public class worker
        {
            public int base_id { get; protected set; }
            public string worker_id { get; protected set; }
            public string worker_name { get; protected set; }

            /// <summary>
            /// Any of the three keys missing makes the indexer throw, which BrivaRixBase reports as
            /// an Error.
            /// </summary>
            internal static worker create(Dictionary<string, BrivaRixValue> o)
            {
                return new worker
                {
                    base_id = o["base_id"].valueAsInt(),
                    worker_id = o["worker_id"].valueAsString(),
                    worker_name = o["worker_name"].valueAsString()
                };
            }
        }
    }
}
