/*
 * Fetches the V3 roll-call records for one date. The constructor passes "/v3/list_roll" and the
 * date to the V2 base, which keeps request building because no addParams is overridden here.
 * result then maps each content row to a V3 roll. The V3 roll adds names, base, schedule time and
 * the differences from the previous reading to the inherited fields, and list is null until result
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorneVel.Api.Core;

namespace TorneVel.Api.V3
{
    /// <summary>
    /// 【V3専用】TorneVel 点呼結果リスト取得
    /// </summary>
    public class list_roll : V2.list_roll
    {
        /// <summary>
        /// Filled by result in response order and replaced as a whole on each call.
        /// </summary>
        public List<roll> list { get; private set; }

        public roll this[string roll_id]
        {
            get
            {
                // Before result has run, list is null, and the indexer returns null rather than
                // throwing.
                if (list == null) return null;
                // Matches roll_id by ordinal string equality. The first match wins, and null comes
                // back when nothing matches.
                return list.FirstOrDefault(roll => roll.roll_id == roll_id);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="login_id"></param>
        /// <param name="password"></param>
        /// <param name="date"></param>
        public list_roll(string login_id, string password, DateTime date) : base("/v3/list_roll", login_id, password, date)
        {
        }

        /// <summary>
        /// Only the response side differs from V2 here, since the date parameter flows in through
        /// the base constructor.
        /// </summary>
        internal override void result(BrivaRixResponse response)
        {
            var list_value = response.getContentValuesList();

            // If any row fails to convert, ToList throws before the assignment, so list keeps its
            // earlier value.
            list = list_value.Select(o => roll.create(o)).ToList();
        }
        
        /// <summary>
        /// 点呼記録情報
        /// </summary>
        new public class roll : V2.list_roll.roll
        {
            /// <summary>
            /// 点呼予定日時
            /// </summary>
            public DateTime? schedule_datetime { get; protected set; }

            /// <summary>
            /// アルコールチェッカー名
            /// </summary>
            public string device_name { get; protected set; }

            /// <summary>
            /// 拠点ID
            /// </summary>
            public int base_id { get; protected set; }

            /// <summary>
            /// 拠点名
            /// </summary>
            public string base_name { get; protected set; }

            /// <summary>
            /// 点呼執行者名
            /// </summary>
            public string worker_name { get; protected set; }

            /// <summary>
            /// 被点呼者名
            /// </summary>
            public string roller_name { get; protected set; }

            /// <summary>
            /// 車名
            /// </summary>
            public string car_name { get; protected set; }

            /// <summary>
            /// 指示書内容
            /// </summary>
            public string content { get; protected set; }

            /// <summary>
            /// 免許証の確認
            /// </summary>
            public bool? check_license { get; protected set; }

            /// <summary>
            /// 前回からの体温上昇
            /// </summary>
            public int? diff_body_temperature { get; protected set; }

            /// <summary>
            /// 前回からの血圧上昇値
            /// </summary>
            public int? diff_blood_pressure_top { get; protected set; }

            /// <summary>
            /// 前回からの血圧低下値
            /// </summary>
            public int? diff_blood_pressure_bottom { get; protected set; }


            /// <summary>
            /// コンストラクタ
            /// </summary>
            public roll()
            {
            }
            /// <summary>
            /// Hides the V2 create so that this class builds V3 rolls. Every key is required, and a
            /// missing one throws KeyNotFoundException. base_id, status and timestamp use the
            /// non-nullable readers. The other numbers, the flags and schedule_datetime go through
            /// the N readers, and the properties declared here for them are nullable.
            /// </summary>
            internal new static roll create(Dictionary<string, BrivaRixValue> o)
            {
                // The initializer assigns the inherited properties alongside the V3 ones, such as
                // roll_id, device_id, timestamp and the health readings. One row therefore yields
                // a complete record.
                return new roll
                {
                    roll_id = o["roll_id"].valueAsString(),
                    device_id = o["device_id"].valueAsString(),
                    device_name = o["device_name"].valueAsString(),
                    base_id = o["base_id"].valueAsInt(),
                    base_name = o["base_name"].valueAsString(),
                    worker_id = o["worker_id"].valueAsString(),
                    worker_name = o["worker_name"].valueAsString(),
                    schedule_datetime = o["schedule_datetime"].valueAsDateTimeN(),
                    timestamp = o["timestamp"].valueAsDateTime(),
                    div = o["div"].valueAsString(),
                    type = o["type"].valueAsString(),
                    roller_id = o["roller_id"].valueAsString(),
                    roller_name = o["roller_name"].valueAsString(),
                    car_id = o["car_id"].valueAsIntN(),
                    car_name = o["car_name"].valueAsString(),
                    instruction_id = o["instruction_id"].valueAsIntN(),
                    content = o["content"].valueAsString(),
                    weather = o["weather"].valueAsIntN(),
                    origin = o["origin"].valueAsString(),
                    destination = o["destination"].valueAsString(),
                    alcohol = o["alcohol"].valueAsIntN(),
                    alcohol_re = o["alcohol_re"].valueAsIntN(),
                    check_license = o["check_license"].valueAsBoolN(),
                    check_01 = o["check_01"].valueAsBoolN(),
                    check_02 = o["check_02"].valueAsBoolN(),
                    check_03 = o["check_03"].valueAsBoolN(),
                    check_04 = o["check_04"].valueAsBoolN(),
                    check_05 = o["check_05"].valueAsBoolN(),
                    health_opt = o["health_opt"].valueAsBoolN(),
                    body_temperature = o["body_temperature"].valueAsIntN(),
                    blood_pressure_top = o["blood_pressure_top"].valueAsIntN(),
                    blood_pressure_bottom = o["blood_pressure_bottom"].valueAsIntN(),
                    diff_body_temperature = o["diff_body_temperature"].valueAsIntN(),
                    diff_blood_pressure_top = o["diff_blood_pressure_top"].valueAsIntN(),
                    diff_blood_pressure_bottom = o["diff_blood_pressure_bottom"].valueAsIntN(),
                    status = o["status"].valueAsInt()
                };
            }
        }
    }
}
