/*
 * Fetches the roll records for one date, by default from "/v2/list_roll", sending the date as its
 * only parameter. Each element of the reply array becomes one roll. The nested roll hides the base
 * roll and adds more fields. create reads every key with the dictionary indexer, so a record
 * missing any listed key throws. BrivaRixBase turns that into an Error event and a false result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TorneVel.Api.Core;

namespace TorneVel.Api.V2
{
    public class list_roll : V1.list_roll
    {
        public List<roll> list { get; private set; }

        /// <summary>
        /// Null until a successful reply has been parsed; afterwards returns the first roll with
        /// that roll_id, or null if none matches.
        /// </summary>
        public roll this[string roll_id]
        {
            get
            {
                if (list == null)
                {
                    return null;
                }

                return list.FirstOrDefault(roll => roll.roll_id == roll_id);
            }
        }

        /// <summary>
        /// Lets a caller send the same date parameter and parsing to a different endpoint.
        /// </summary>
        public list_roll(string end_point, string login_id, string password, DateTime date)
            : base(end_point, login_id, password)
        {
            this.date = date;
        }

        public list_roll(string login_id, string password, DateTime date)
            : base("/v2/list_roll", login_id, password)
        {
            this.date = date;
        }

        internal override void addParams(BrivaRixRequest request)
        {
            // Formatted as a four-digit year, two-digit month and day joined by hyphens; the
            // invariant culture keeps the digits and calendar the same on every machine.
            request.addParams("date", date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        }

        internal override void result(BrivaRixResponse response)
        {
            List<Dictionary<string, BrivaRixValue>> contentArray = response.getContentValuesList();

            // Each successful reply replaces list as a whole; an empty array gives an empty list,
            // not null.
            list = contentArray.Select(o => roll.create(o)).ToList();
        }

        /// <summary>
        /// Declared with new, so code that names list_roll.roll in this namespace gets this richer
        /// type, and create below builds it.
        /// </summary>
        public new class roll : V1.list_roll.roll
        {
            public string type { get; protected set; }
            public string roller_id { get; protected set; }
            public int? car_id { get; protected set; }
            public int? instruction_id { get; protected set; }
            public int? weather { get; protected set; }
            public string origin { get; protected set; }
            public string destination { get; protected set; }
            public bool? health_opt { get; protected set; }
            public int? body_temperature { get; protected set; }
            public int? blood_pressure_top { get; protected set; }
            public int? blood_pressure_bottom { get; protected set; }

            /// <summary>
            /// The first group repeats the base fields; the rest are this version's additions. The
            /// int? and bool? properties are filled through the ...N readers, and status through
            /// valueAsInt.
            /// </summary>
            internal new static roll create(Dictionary<string, BrivaRixValue> o)
            {
                return new roll
                {
                    roll_id = o["roll_id"].valueAsString(),
                    device_id = o["device_id"].valueAsString(),
                    worker_id = o["worker_id"].valueAsString(),
                    timestamp = o["timestamp"].valueAsDateTime(),
                    div = o["div"].valueAsString(),

                    type = o["type"].valueAsString(),
                    roller_id = o["roller_id"].valueAsString(),
                    car_id = o["car_id"].valueAsIntN(),
                    instruction_id = o["instruction_id"].valueAsIntN(),
                    weather = o["weather"].valueAsIntN(),
                    origin = o["origin"].valueAsString(),
                    destination = o["destination"].valueAsString(),

                    alcohol = o["alcohol"].valueAsIntN(),
                    alcohol_re = o["alcohol_re"].valueAsIntN(),

                    check_01 = o["check_01"].valueAsBoolN(),
                    check_02 = o["check_02"].valueAsBoolN(),
                    check_03 = o["check_03"].valueAsBoolN(),
                    check_04 = o["check_04"].valueAsBoolN(),
                    check_05 = o["check_05"].valueAsBoolN(),

                    health_opt = o["health_opt"].valueAsBoolN(),
                    body_temperature = o["body_temperature"].valueAsIntN(),
                    blood_pressure_top = o["blood_pressure_top"].valueAsIntN(),
                    blood_pressure_bottom = o["blood_pressure_bottom"].valueAsIntN(),

                    status = o["status"].valueAsInt()
                };
            }
        }
    }
}
