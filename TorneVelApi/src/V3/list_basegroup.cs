/*
 * Wraps the "/v3/list_basegroup" call, filtered by a company id: setParams stores the id,
 * addParams sends it as "company_id", and result maps each returned dictionary to a
 * basegroup_element that the indexer searches by basegroup_id.
 */
using TorneVel.Api.Core;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace TorneVel.Api.V3
{
    public class list_basegroup : BrivaRixBase
    {
        public class basegroup_element
        {
            public int basegroup_id { get; protected set; }
            public string basegroup_name { get; protected set; }

            private basegroup_element() { }

            static internal basegroup_element create(Dictionary<string, BrivaRixValue> o)
            {
                return new basegroup_element
                {
                    basegroup_id = o["basegroup_id"].valueAsInt(),
                    basegroup_name = o["basegroup_name"].valueAsString()
                };
            }
        }

        /// <summary>
        /// Stays null until setParams runs, because neither constructor sets it.
        /// </summary>
        public string company_id { get; protected set; }
        public List<basegroup_element> list { get; private set; }
        public basegroup_element this[int group_id]
        {
            get
            {
                // Gives null before result runs or when no group matches; with duplicate ids the
                // first match wins.
                if (list == null) return null;
                else return list.FirstOrDefault(groups => groups.basegroup_id == group_id);
            }
        }

        protected list_basegroup(string end_point, string login_id, string password) : base(end_point, login_id, password) { }
        public list_basegroup(string login_id, string password) : base("/v3/list_basegroup", login_id, password) { }

        /// <summary>
        /// Must be called with a non-null id before addParams, because addParams calls ToString on
        /// the stored value and that throws on null.
        /// </summary>
        public void setParams(string company_id)
        {
            this.company_id = company_id;
        }

        internal override void addParams(BrivaRixRequest request)
        {
            request.addParams("company_id", company_id.ToString());
        }

        internal override void result(BrivaRixResponse response)
        {
            var dict_list = response.getContentValuesList();
            // If a returned dictionary lacks one of the two keys, create throws
            // KeyNotFoundException here.
            list = dict_list.Select(o => basegroup_element.create(o)).ToList();
        }
    }
}
