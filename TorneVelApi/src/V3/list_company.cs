/*
 * Wraps the "/v3/list_company" call with no parameters, maps each returned dictionary to a
 * company_element, and exposes the results through list and an indexer keyed by company id.
 */
using TorneVel.Api.Core;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace TorneVel.Api.V3
{
    public class list_company : BrivaRixBase
    {
        public class company_element
        {
            /// <summary>
            /// Held as a string, unlike the numeric ids of bases and groups, so the indexer below
            /// uses string equality.
            /// </summary>
            public string company_id { get; protected set; }
            public string company_name { get; protected set; }

            private company_element() { }

            static internal company_element create(Dictionary<string, BrivaRixValue> o)
            {
                return new company_element
                {
                    company_id = o["company_id"].valueAsString(),
                    company_name = o["company_name"].valueAsString()
                };
            }
        }

        public List<company_element> list { get; private set; }
        public company_element this[string company_id]
        {
            get
            {
                // The comparison is ordinal and case-sensitive; null comes back before result runs
                // or when nothing matches.
                if (list == null) return null;
                else return list.FirstOrDefault(companys => companys.company_id == company_id);
            }
        }

        /// <summary>
        /// Lets a subclass reuse the same parsing against another endpoint path.
        /// </summary>
        protected list_company(string end_point, string login_id, string password) : base(end_point, login_id, password) { }
        public list_company(string login_id, string password) : base("/v3/list_company", login_id, password) { }

        internal override void addParams(BrivaRixRequest request)
        {
        }

        internal override void result(BrivaRixResponse response)
        {
            var dict_list = response.getContentValuesList();
            list = dict_list.Select(o => company_element.create(o)).ToList();
        }
    }
}
