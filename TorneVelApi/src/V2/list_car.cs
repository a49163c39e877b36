/*
 * Retrieves the vehicle list. The public constructor fixes the path "/v2/list_car", addParams adds
 * nothing, and result maps each dictionary in the response content array to a car via car.create.
 * The indexer finds a car by numeric ID in the stored list.
 */
using TorneVel.Api.Core;
using System.Collections.Generic;
using System.Linq;

namespace TorneVel.Api.V2 {

    /// <summary>
    /// 車両一覧取得 API
    /// </summary>
    public class list_car : BrivaRixBase {

        /// <summary>取得した車両一覧</summary>
        public List<car> list { get; private set; }

        /// <summary>指定された車両情報を取得します。</summary>
        /// <param name="car_id">車両ID</param>
        public car this[int? car_id] {
            get {
                // Avoids ArgumentNullException from FirstOrDefault when result has not yet filled
                // list.
                if (list == null) return null;

                // car_id is int and the key is int?, so the comparison is lifted and a null key
                // matches no car. With cars 1 and 2 loaded, this[2] gives the second and this[3]
                // gives null; with duplicate IDs the first is returned.
                return list.FirstOrDefault(car => car.car_id == car_id);
            }
        }

        /// <summary>
        /// (Internal) コンストラクタ
        /// </summary>
        /// <param name="end_point">エンドポイント</param>
        /// <param name="login_id">ログインID</param>
        /// <param name="password">Base64エンコード済みのログインパスワード</param>
        protected list_car(string end_point, string login_id, string password) : base(end_point, login_id, password) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="login_id">ログインID</param>
        /// <param name="password">Base64エンコード済みのログインパスワード</param>
        public list_car(string login_id, string password) : base("/v2/list_car", login_id, password) { }

        /// <summary>
        /// (Internal) 車両一覧取得を実行する。
        /// </summary>
        /// <param name="request">Apiリクエスト情報</param>
        internal override void addParams(BrivaRixRequest request) { }

        /// <summary>
        /// (Internal) 実行結果から、公開プロパティに値をセットする。
        /// </summary>
        /// <param name="response">Apiレスポンス情報</param>
        internal override void result(BrivaRixResponse response) {
            List<Dictionary<string, BrivaRixValue>> contentArray = response.getContentValuesList();
            // ToList builds every car before the assignment, so a failing element keeps the
            // previous list; an empty array gives an empty list.
            list = contentArray.Select(o => car.create(o)).ToList();
        }

        /// <summary>
        /// 車両情報オブジェクト
        /// </summary>
        public class car {

            /// <summary>車両ID</summary>
            public int car_id { get; protected set; }

            /// <summary>車両名</summary>
            public string car_name { get; protected set; }

            /// <summary>(Internal) コンストラクタ</summary>
            protected car() { }

            /// <summary>(Internal) 静的ファクトリメソッド</summary>
            internal static car create(Dictionary<string, BrivaRixValue> o) {
                // Both car_id and car_name must be present, or Dictionary indexing throws
                // KeyNotFoundException.
                return new car {
                    car_id = o["car_id"].valueAsInt(),
                    car_name = o["car_name"].valueAsString()
                };
            }
        }
    }
}
