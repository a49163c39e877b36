/*
 * Fetches the roll-call update history for one base on one date. The constructor stores date and
 * base_id, addParams writes them as the "date" and "base_id" parameters, and result maps each
 * content row to a roll_history. Unlike list_roll, every date and time field stays as the string
 * the response carries and is never parsed. The STATUS_ constants name the status values
 * documented on roll_history.status. list is null until result runs, and there is no indexer, so
 * callers search list themselves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TorneVel.Api.Core;
using TorneVel.Api.V2;

namespace TorneVel.Api.V3
{
    /// <summary>
    /// 【V3専用】TorneVel 一定期間範囲内の点呼履歴の値を取得
    /// </summary>
    public class list_roll_history : BrivaRixBase
    {
        /// <summary>
        /// These codes match the values documented on roll_history.status, from 0 for a normal
        /// schedule to 31 for a deleted one. They are plain ints compared against that field, and
        /// nothing in create restricts status to this set.
        /// </summary>
        public const int STATUS_SCHEDULE = 0;                   // 点呼予定正常
        public const int STATUS_COMMTED_APPROVAL = 20;          // 実施済み（承認）
        public const int STATUS_RESUME_PAUSE_1 = 24;            // 再開（点呼予定一時停止から復旧）
        public const int STATUS_RESUME_PAUSE_2 = 25;            // 再開（点呼予定一時停止３か月或は最終判定点呼から復旧）
        public const int STATUS_COMMTED_DENY = 30;              // 実施済み（否認）
        public const int STATUS_SCHEDULE_DELETED = 31;          // 点呼予定削除

        /// <summary>
        /// 日付
        /// </summary>
        public DateTime date { get; protected set; }

        /// <summary>
        /// 拠点ID
        /// </summary>
        public int base_id { get; protected set; }

        /// <summary>
        /// Null until result runs. Afterwards it holds one entry per content row in response order,
        /// which may be none.
        /// </summary>
        public List<roll_history> list { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="login_id"></param>
        /// <param name="password"></param>
        public list_roll_history(string login_id, string password, DateTime date, int base_id) : base("/v3/list_roll_history", login_id, password)
        {
            // Both values are stored unchecked and only formatted when addParams builds the
            // request.
            this.date = date;
            this.base_id = base_id;
        }

        /// <summary>
        /// Writes two parameters. date is formatted as a four-digit year, two-digit month and
        /// two-digit day with the invariant culture, so the text does not follow the machine's
        /// locale or calendar. The time of day is dropped, so any time on the same day yields the
        /// same parameter.
        /// </summary>
        internal override void addParams(BrivaRixRequest request)
        {
            // SDKは通信部分に特化し、引数要求にまつわる処理を行っていない。引数チェックは、アプリ側で処理する。
            request.addParams("date", date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            // base_id is sent as its decimal text, and zero or negative values pass through
            // unchanged.
            request.addParams("base_id", base_id.ToString());
        }

        internal override void result(BrivaRixResponse response)
        {
            // Each element is one row as a key-to-value dictionary, the shape create expects.
            var list_value = response.getContentValuesList();

            // If create throws for any row, ToList fails before the assignment, and list keeps
            // whatever it held before.
            list = list_value.Select(o => roll_history.create(o)).ToList();
        }

        /// <summary>
        /// 更新ログ情報
        /// </summary>
        public class roll_history
        {
            /// <summary>
            /// 更新ログID
            /// </summary>
            public string roll_history_id { get; protected set; }
            /// <summary>
            /// 更新時刻
            /// </summary>
            public string update_timestamp { get; protected set; }
            /// <summary>
            /// 更新責任者グループ名
            /// </summary>
            public string update_basegroup_name { get; protected set; }
            /// <summary>
            /// 更新責任者拠点名
            /// </summary>
            public string update_base_name { get; protected set; }
            /// <summary>
            /// 更新責任者名
            /// </summary>
            public string update_worker_name { get; protected set; }
            /// <summary>
            /// アルコールチェッカ名
            /// </summary>
            public string device_name { get; protected set; }
            /// <summary>
            /// 拠点グループ名
            /// </summary>
            public string basegroup_name { get; protected set; }
            /// <summary>
            /// 拠点名
            /// </summary>
            public string base_name { get; protected set; }
            /// <summary>
            /// 点呼執行者名
            /// </summary>
            public string worker_name { get; protected set; }
            /// <summary>
            /// 点呼予定日時
            /// </summary>
            public string schedule_datetime { get; protected set; }
            /// <summary>
            /// 点呼記録日時
            /// </summary>
            public string timestamp { get; protected set; }
            /// <summary>
            /// 区分（業務上・日常）
            /// </summary>
            public string div { get; protected set; }
            /// <summary>
            /// 点呼形式（対面・遠隔）
            /// </summary>
            public string type { get; protected set; }
            /// <summary>
            /// 被点呼者グループ名
            /// </summary>
            public string roller_basegroup_name { get; protected set; }
            /// <summary>
            /// 被点呼者拠点名
            /// </summary>
            public string roller_base_name { get; protected set; }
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
            /// 天気
            /// 
            /// 0=未指定/1=晴れ/2=曇り/3=雨/4=雪/5=その他
            /// </summary>
            public int? weather { get; protected set; }
            /// <summary>
            /// 出発地
            /// </summary>
            public string origin { get; protected set; }
            /// <summary>
            /// 到着地
            /// </summary>
            public string destination { get; protected set; }
            /// <summary>
            /// アルコールチェック値
            /// </summary>
            public int? alcohol { get; protected set; }
            /// <summary>
            /// アルコール再チェック値
            /// </summary>
            public int? alcohol_re { get; protected set; }
            /// <summary>
            /// 免許証の確認結果
            /// </summary>
            public bool? check_license { get; protected set; }
            /// <summary>
            /// 点検項目1の確認結果
            /// </summary>
            public bool? check_01 { get; protected set; }
            /// <summary>
            /// 点検項目2の確認結果
            /// </summary>
            public bool? check_02 { get; protected set; }
            /// <summary>
            /// 点検項目3の確認結果
            /// </summary>
            public bool? check_03 { get; protected set; }
            /// <summary>
            /// 点検項目4の確認結果
            /// </summary>
            public bool? check_04 { get; protected set; }
            /// <summary>
            /// 点検項目5の確認結果
            /// </summary>
            public bool? check_05 { get; protected set; }
            /// <summary>
            /// 点呼ステータス
            /// 
            /// 0(STATUS_SCHEDULE)：点呼予定正常
            /// 20(STATUS_COMMTED_APPROVAL)：実施済み（承認）
            /// 24(STATUS_RESUME_PAUSE_1)：再開（点呼予定一時停止から復旧）
            /// 25(STATUS_RESUME_PAUSE_2)：再開（点呼予定一時停止３か月或は最終判定点呼から復旧）
            /// 30(STATUS_COMMTED_DENY)：実施済み（否認）
            /// 31(STATUS_SCHEDULE_DELETED)：点呼予定削除
            /// </summary>
            public int status { get; protected set; }
            /// <summary>
            /// 健康状態に問題ないかの確認結果
            /// </summary>
            public bool? health_opt { get; protected set; }
            /// <summary>
            /// 体温
            /// </summary>
            public int? body_temperature { get; protected set; }
            /// <summary>
            /// 血圧上
            /// </summary>
            public int? blood_pressure_top { get; protected set; }
            /// <summary>
            /// 血圧下
            /// </summary>
            public int? blood_pressure_bottom { get; protected set; }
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
            /// 特記事項
            /// </summary>
            public string note { get; protected set; }
            /// <summary>
            /// Builds one record from one row. All 38 keys must be present, or the dictionary
            /// indexer throws KeyNotFoundException. The time fields update_timestamp,
            /// schedule_datetime and timestamp are read with valueAsString, so their format is
            /// whatever the response uses. Numbers and flags go through the N readers into nullable
            /// properties, while status alone is read with valueAsInt into a plain int.
            /// </summary>
            internal static roll_history create(Dictionary<string, BrivaRixValue> o)
            {
                // An exception from a missing key or a failed conversion is caught and thrown
                // again, so it still leaves create and aborts the Select in result.
                try
                {
                    // Property names match response keys one to one. A new property therefore
                    // needs a matching key in every row, or every row fails.
                    return new roll_history
                    {
                        roll_history_id = o["roll_history_id"].valueAsString(),
                        update_timestamp = o["update_timestamp"].valueAsString(),
                        update_basegroup_name = o["update_basegroup_name"].valueAsString(),
                        update_base_name = o["update_base_name"].valueAsString(),
                        update_worker_name = o["update_worker_name"].valueAsString(),
                        device_name = o["device_name"].valueAsString(),
                        basegroup_name = o["basegroup_name"].valueAsString(),
                        base_name = o["base_name"].valueAsString(),
                        worker_name = o["worker_name"].valueAsString(),
                        schedule_datetime = o["schedule_datetime"].valueAsString(),
                        timestamp = o["timestamp"].valueAsString(),
                        div = o["div"].valueAsString(),
                        type = o["type"].valueAsString(),
                        roller_basegroup_name = o["roller_basegroup_name"].valueAsString(),
                        roller_base_name = o["roller_base_name"].valueAsString(),
                        roller_name = o["roller_name"].valueAsString(),
                        car_name = o["car_name"].valueAsString(),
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
                        status = o["status"].valueAsInt(),
                        note = o["note"].valueAsString()
                    };
                }
                catch (Exception e)
                {
                    // Rethrows the same exception object, so its type and message reach the caller
                    // unchanged.
                    throw e;
                }
            }
        }
    }
}
