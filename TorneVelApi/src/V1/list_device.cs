/*
 * Wraps the device-list call. The public constructor fixes the path "/v1/list_device", addParams
 * adds nothing, and result turns each dictionary in the response content array into a device
 * through device.create and stores them in list. The indexer then looks devices up by ID in that
 * stored list. V2.list_device derives from this class through the protected constructor, so it
 * reuses the same parsing and lookup under a different path.
 */
using TorneVel.Api.Core;
using System.Collections.Generic;
using System.Linq;

namespace TorneVel.Api.V1 {

    /// <summary>
    /// 機器一覧取得 API
    /// </summary>
    public class list_device : BrivaRixBase {

        /// <summary>取得した機器一覧</summary>
        public List<device> list { get; private set; }

        /// <summary>指定された機器情報を取得します。</summary>
        /// <param name="device_id">機器ID</param>
        public device this[string device_id] {
            get {
                // Before result has run, list is null and FirstOrDefault would throw
                // ArgumentNullException, so lookups return null instead.
                if (list == null) return null;

                // String == compares ordinally and case-sensitively; with duplicate IDs the first
                // in response order wins, and no match gives null.
                return list.FirstOrDefault(device => device.device_id == device_id);
            }
        }

        /// <summary>
        /// (Internal) コンストラクタ
        /// </summary>
        /// <param name="end_point">エンドポイント</param>
        /// <param name="login_id">ログインID</param>
        /// <param name="password">Base64エンコード済みのログインパスワード</param>
        protected list_device(string end_point, string login_id, string password) : base(end_point, login_id, password) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="login_id">ログインID</param>
        /// <param name="password">Base64エンコード済みのログインパスワード</param>
        public list_device(string login_id, string password) : base("/v1/list_device", login_id, password) { }

        /// <summary>
        /// (Internal) 機器一覧取得を実行する。
        /// </summary>
        /// <param name="request">Apiリクエスト情報</param>
        internal override void addParams(BrivaRixRequest request) { }

        /// <summary>
        /// (Internal) 実行結果から、公開プロパティに値をセットする。
        /// </summary>
        /// <param name="response">Apiレスポンス情報</param>
        internal override void result(BrivaRixResponse response) {
            List<Dictionary<string, BrivaRixValue>> contentArray = response.getContentValuesList();
            // ToList runs create for every element before the assignment, so a failing element
            // leaves any earlier list in place; an empty array yields an empty list, not null.
            list = contentArray.Select(o => device.create(o)).ToList();
        }

        /// <summary>
        /// 機器情報オブジェクト
        /// </summary>
        public class device {

            /// <summary>機器ID</summary>
            public string device_id { get; protected set; }

            /// <summary>機器名</summary>
            public string device_name { get; protected set; }

            /// <summary>(Internal) コンストラクタ</summary>
            protected device() { }

            /// <summary>(Internal) 静的ファクトリメソッド</summary>
            internal static device create(Dictionary<string, BrivaRixValue> o) {
                // Dictionary indexing throws KeyNotFoundException when either key is absent, so
                // each element must carry both device_id and device_name.
                return new device {
                    device_id = o["device_id"].valueAsString(),
                    device_name = o["device_name"].valueAsString()
                };
            }
        }
    }
}
