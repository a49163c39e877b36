/*
 * Retrieves the inspection style list. The public constructor fixes the path
 * "/v2/list_instruction", addParams sends nothing, and result maps each dictionary of the response
 * content array to an instruction through instruction.create. The indexer finds an entry by its
 * numeric id in the stored list.
 */
using TorneVel.Api.Core;
using System.Collections.Generic;
using System.Linq;

namespace TorneVel.Api.V2 {

    /// <summary>
    /// 検査スタイル一覧取得 API
    /// </summary>
    public class list_instruction : BrivaRixBase {

        /// <summary>取得した検査スタイル一覧</summary>
        public List<instruction> list { get; private set; }

        /// <summary>指定された検査スタイル情報を取得します。</summary>
        /// <param name="id">検査スタイルID</param>
        public instruction this[int? id] {
            get {
                // Lookups made before result has run return null instead of throwing from
                // FirstOrDefault.
                if (list == null) return null;

                // id is int and the key is int?, so a null key never matches and returns null.
                // With ids 5 and 7 loaded, this[7] yields the second entry and this[6] yields
                // null.
                return list.FirstOrDefault(instruction => instruction.id == id);
            }
        }

        /// <summary>
        /// (Internal) コンストラクタ
        /// </summary>
        /// <param name="end_point">エンドポイント</param>
        /// <param name="login_id">ログインID</param>
        /// <param name="password">Base64エンコード済みのログインパスワード</param>
        protected list_instruction(string end_point, string login_id, string password) : base(end_point, login_id, password) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="login_id">ログインID</param>
        /// <param name="password">Base64エンコード済みのログインパスワード</param>
        public list_instruction(string login_id, string password) : base("/v2/list_instruction", login_id, password) { }

        /// <summary>
        /// (Internal) 検査スタイル一覧取得を実行する。
        /// </summary>
        /// <param name="request">Apiリクエスト情報</param>
        internal override void addParams(BrivaRixRequest request) { }

        /// <summary>
        /// (Internal) 実行結果から、公開プロパティに値をセットする。
        /// </summary>
        /// <param name="response">Apiレスポンス情報</param>
        internal override void result(BrivaRixResponse response) {
            List<Dictionary<string, BrivaRixValue>> contentArray = response.getContentValuesList();
            // An empty array gives an empty list; a failing element leaves the previous list
            // untouched, since ToList completes before the assignment.
            list = contentArray.Select(o => instruction.create(o)).ToList();
        }

        /// <summary>
        /// 検査スタイルオブジェクト
        /// </summary>
        public class instruction {

            /// <summary>検査スタイルID</summary>
            public int id { get; protected set; }

            /// <summary>検査スタイル名</summary>
            public string content { get; protected set; }

            /// <summary>(Internal) コンストラクタ</summary>
            protected instruction() { }

            /// <summary>(Internal) 静的ファクトリメソッド</summary>
            internal static instruction create(Dictionary<string, BrivaRixValue> o) {
                // Keys id and content must both exist, or KeyNotFoundException is thrown.
                return new instruction {
                    id = o["id"].valueAsInt(),
                    content = o["content"].valueAsString()
                };
            }
        }
    }
}
