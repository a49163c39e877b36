/*
 * Fetches the check records for one day. The public constructor stores the day and fixes the path
 * "/v1/list_roll", addParams sends that day as the date parameter, and result converts each
 * dictionary of the response content array into a roll through roll.create. The resulting list
 * backs the indexer, which finds a record by its roll ID. The two constants give the values the
 * status field is documented to hold.
 */
using TorneVel.Api.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TorneVel.Api.V1 {

    /// <summary>
    /// アルコールチェック実施状況取得 API
    /// </summary>
    public class list_roll : BrivaRixBase {

        /// <summary>Statusフラグ: 確認者承認</summary>
        public const int STATUS_COMMTED_APPROVAL = 20;

        /// <summary>Statusフラグ: 確認者否認</summary>
        public const int STATUS_COMMTED_DENY = 30;

        /// <summary>取得対象日</summary>
        public DateTime date { get; protected set; }

        /// <summary>取得したアルコールチェック実施状況</summary>
        public List<roll> list { get; private set; }

        /// <summary>指定されたアルコールチェック実施状況を取得します。</summary>
        /// <param name="roll_id">点呼ID</param>
        public roll this[string roll_id] {
            get {
                // Guards lookups made before result has filled list, since FirstOrDefault on a
                // null source would throw.
                if (list == null) return null;

                // Ordinal, case-sensitive match; the first record with the ID is returned, or null
                // if none has it.
                return list.FirstOrDefault(roll => roll.roll_id == roll_id);
            }
        }

        /// <summary>
        /// (Internal) コンストラクタ
        /// </summary>
        /// <param name="end_point">エンドポイント</param>
        /// <param name="login_id">ログインID</param>
        /// <param name="password">Base64エンコード済みのログインパスワード</param>
        protected list_roll(string end_point, string login_id, string password) : base(end_point, login_id, password) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="login_id">ログインID</param>
        /// <param name="password">Base64エンコード済みのログインパスワード</param>
        /// <param name="date">取得対象日</param>
        public list_roll(string login_id, string password, DateTime date) : base("/v1/list_roll", login_id, password) {
            // Only the calendar date is sent later; any time of day on this value is dropped when
            // addParams formats it.
            this.date = date;
        }

        /// <summary>
        /// (Internal) アルコールチェック実施状況取得を実行する。
        /// </summary>
        /// <param name="request">Apiリクエスト情報</param>
        internal override void addParams(BrivaRixRequest request) {
            // The invariant culture keeps the Gregorian calendar and the fixed pattern of a
            // four-digit year, two-digit month and two-digit day joined by hyphens, whatever the
            // current thread culture is; a culture whose default calendar differs would otherwise
            // change the year written.
            request.addParams("date", date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// (Internal) 実行結果から、公開プロパティに値をセットする。
        /// </summary>
        /// <param name="response">Apiレスポンス情報</param>
        internal override void result(BrivaRixResponse response) {
            List<Dictionary<string, BrivaRixValue>> contentArray = response.getContentValuesList();
            // Each element is built eagerly by ToList, so if any element lacks a key or fails
            // conversion, the exception leaves the previous list unchanged.
            list = contentArray.Select(o => roll.create(o)).ToList();
        }

        /// <summary>
        /// アルコールチェック実施状況オブジェクト
        /// </summary>
        public class roll {

            /// <summary>点呼ID</summary>
            public string roll_id { get; protected set; }

            /// <summary>機器ID</summary>
            public string device_id { get; protected set; }

            /// <summary>組員ID</summary>
            public string worker_id { get; protected set; }

            /// <summary>実施時刻</summary>
            public DateTime timestamp { get; protected set; }

            /// <summary>点呼区分</summary>
            public string div { get; protected set; }

            /// <summary>血中アルコール濃度 1回目</summary>
            public int? alcohol { get; protected set; }

            /// <summary>血中アルコール濃度 2回目</summary>
            public int? alcohol_re { get; protected set; }

            /// <summary>チェック項目 1</summary>
            public bool? check_01 { get; protected set; }

            /// <summary>チェック項目 2</summary>
            public bool? check_02 { get; protected set; }

            /// <summary>チェック項目 3</summary>
            public bool? check_03 { get; protected set; }

            /// <summary>チェック項目 4</summary>
            public bool? check_04 { get; protected set; }

            /// <summary>チェック項目 5</summary>
            public bool? check_05 { get; protected set; }

            /// <summary>Statusフラグ 20:確認者承認 30:確認者否認</summary>
            public int status { get; protected set; }

            /// <summary>(Internal) コンストラクタ</summary>
            protected roll() { }

            /// <summary>(Internal) 静的ファクトリメソッド</summary>
            internal static roll create(Dictionary<string, BrivaRixValue> o) {
                // All thirteen keys must be present or Dictionary indexing throws
                // KeyNotFoundException. alcohol, alcohol_re and the five check flags are read as
                // nullable values, while timestamp and status are read as non-nullable DateTime
                // and int.
                return new roll {
                    roll_id = o["roll_id"].valueAsString(),
                    device_id = o["device_id"].valueAsString(),
                    worker_id = o["worker_id"].valueAsString(),
                    timestamp = o["timestamp"].valueAsDateTime(),
                    div = o["div"].valueAsString(),
                    alcohol = o["alcohol"].valueAsIntN(),
                    alcohol_re = o["alcohol_re"].valueAsIntN(),
                    check_01 = o["check_01"].valueAsBoolN(),
                    check_02 = o["check_02"].valueAsBoolN(),
                    check_03 = o["check_03"].valueAsBoolN(),
                    check_04 = o["check_04"].valueAsBoolN(),
                    check_05 = o["check_05"].valueAsBoolN(),
                    status = o["status"].valueAsInt()
                };
            }
        }
    }
}
