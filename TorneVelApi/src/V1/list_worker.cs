/*
 * Retrieves the worker list. The public constructor fixes the path "/v1/list_worker", addParams
 * adds nothing, and result maps each dictionary of the response content array to a worker via
 * worker.create and stores them in list. The indexer searches that list by worker ID.
 * V2.list_worker subclasses this through the protected constructor to reuse the parsing under
 * another path.
 */
using TorneVel.Api.Core;
using System.Collections.Generic;
using System.Linq;

namespace TorneVel.Api.V1 {

    /// <summary>
    /// 組員一覧取得 API
    /// </summary>
    public class list_worker : BrivaRixBase {

        /// <summary>取得した組員一覧</summary>
        public List<worker> list { get; private set; }

        /// <summary>指定された組員情報を取得します。</summary>
        /// <param name="worker_id">組員ID</param>
        public worker this[string worker_id] {
            get {
                // Returns null rather than throwing when asked before result has populated list.
                if (list == null) return null;

                // Case-sensitive ordinal comparison; the first matching worker wins, and no match
                // yields null.
                return list.FirstOrDefault(worker => worker.worker_id == worker_id);
            }
        }

        /// <summary>
        /// (Internal) コンストラクタ
        /// </summary>
        /// <param name="end_point">エンドポイント</param>
        /// <param name="login_id">ログインID</param>
        /// <param name="password">Base64エンコード済みのログインパスワード</param>
        protected list_worker(string end_point, string login_id, string password) : base(end_point, login_id, password) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="login_id">ログインID</param>
        /// <param name="password">Base64エンコード済みのログインパスワード</param>
        public list_worker(string login_id, string password) : base("/v1/list_worker", login_id, password) { }

        /// <summary>
        /// (Internal) 組員一覧取得を実行する。
        /// </summary>
        /// <param name="request">Apiリクエスト情報</param>
        internal override void addParams(BrivaRixRequest request) { }

        /// <summary>
        /// (Internal) 実行結果から、公開プロパティに値をセットする。
        /// </summary>
        /// <param name="response">Apiレスポンス情報</param>
        internal override void result(BrivaRixResponse response) {
            List<Dictionary<string, BrivaRixValue>> contentArray = response.getContentValuesList();
            // An empty content array produces an empty list; an exception from any element leaves
            // the previous list in place because ToList finishes before the assignment.
            list = contentArray.Select(o => worker.create(o)).ToList();
        }

        /// <summary>
        /// 組員情報オブジェクト
        /// </summary>
        public class worker {

            /// <summary>組員ID</summary>
            public string worker_id { get; protected set; }

            /// <summary>組員名</summary>
            public string worker_name { get; protected set; }

            /// <summary>(Internal) コンストラクタ</summary>
            private worker() { }

            /// <summary>(Internal) 静的ファクトリメソッド</summary>
            internal static worker create(Dictionary<string, BrivaRixValue> o) {
                // The worker constructor is private, so this factory is the only place instances
                // are made; both keys must exist or KeyNotFoundException is thrown.
                return new worker {
                    worker_id = o["worker_id"].valueAsString(),
                    worker_name = o["worker_name"].valueAsString()
                };
            }
        }
    }
}
