/*
 * Wraps the "/v3/list_base" call: it sends no query parameters, turns each dictionary in the
 * response into a base_element, and stores them in list for the base_id indexer to search.
 */
using TorneVel.Api.Core;
using System.Collections.Generic;
using System.Linq;

namespace TorneVel.Api.V3
{
    public class list_base : BrivaRixBase
    { 
        public class base_element
        {
            public int base_id { get; protected set; }
            public string base_name { get; protected set; }
            public bool check_license { get; protected set; }

            private base_element() { }

            /// <summary>
            /// All three keys must be present, since the dictionary indexer throws
            /// KeyNotFoundException on a missing key.
            /// </summary>
            static internal base_element create(Dictionary<string, BrivaRixValue> o)
            {
                return new base_element
                {
                    base_id = o["base_id"].valueAsInt(),
                    base_name = o["base_name"].valueAsString(),
                    check_license = o["check_license"].valueAsBool()
                };
            }
        }

        public List<base_element> list { get; private set; }
        /// <summary>
        /// Returns null before result has filled list, or when no element has this id; with
        /// duplicate ids the first one in response order wins.
        /// </summary>
        public base_element this[int base_id]
        {
            get
            {
                if (list == null) return null;
                else return list.FirstOrDefault(bases => bases.base_id == base_id);
            }
        }

        protected list_base(string end_point, string login_id, string password) : base(end_point, login_id, password) { }
        public list_base(string login_id, string password) : base("/v3/list_base", login_id, password) { }

        internal override void addParams(BrivaRixRequest request)
        {
        }

        internal override void result(BrivaRixResponse response)
        {
            var dict_list = response.getContentValuesList();
            // Replaces any earlier list as a whole and keeps the response order.
            list = dict_list.Select(o => base_element.create(o)).ToList();
        }
    }
}
