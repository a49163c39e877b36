/*
 * Wraps the "/v3/list_roll_date" call for one base over a date range: the public constructor fixes
 * the range and base_id, addParams sends them as text, and result maps each returned dictionary to
 * a count and a date that can be looked up by date.
 */
using TorneVel.Api.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;

namespace TorneVel.Api.V3
{
    public class list_roll_date : BrivaRixBase
    {
        public class roll_date
        {
            public int count { get; protected set; }
            public DateTime date { get; protected set; }

            private roll_date() { }

            static internal roll_date create(Dictionary<string, BrivaRixValue> o)
            {
                return new roll_date
                {
                    count = int.Parse(o["count"].valueAsString()),
                    date = o["date"].valueAsDateTime(),
                };
            }
        }

        public DateTime from_date { get; protected set; }
        public DateTime to_date { get; protected set; }
        public int base_id { get; protected set; }

        public List<roll_date> list { get; private set; }
        public roll_date this[DateTime date]
        {
            get
            {
                // Compares the whole DateTime, including the time of day, so the key must match
                // the parsed date exactly; null before result or on no match.
                if (list == null) return null;
                else return list.FirstOrDefault(roll_date => roll_date.date == date);
            }
        }

        /// <summary>
        /// With this constructor the range keeps DateTime.MinValue and base_id stays 0.
        /// </summary>
        protected list_roll_date(string end_point, string login_id, string password) : base(end_point, login_id, password) { }
        public list_roll_date(string login_id, string password, DateTime from_date, DateTime to_date, int base_id) : base("/v3/list_roll_date", login_id, password)
        {
            this.from_date = from_date;
            this.to_date = to_date;
            this.base_id = base_id;
        }

        internal override void addParams(BrivaRixRequest request)
        {
            // Only the calendar date is sent, so any time of day is dropped; the invariant culture
            // keeps the format independent of the machine's locale.
            request.addParams("from_date", from_date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            request.addParams("to_date", to_date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            request.addParams("base_id", base_id.ToString());
        }

        internal override void result(BrivaRixResponse response)
        {
            var dict_list = response.getContentValuesList();
            list = dict_list.Select(o => roll_date.create(o)).ToList();
        }
    }
}
