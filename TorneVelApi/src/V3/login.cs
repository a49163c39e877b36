using TorneVel.Api.Core;
using System.Collections.Generic;
using System.Net.Http;

namespace TorneVel.Api.V3 {

    /// <summary>
    /// Login API
    /// </summary>
    public class login : BrivaRixBase {

        /// <summary>ログインIDが返却されます。</summary>
        public string login_id { get; protected set; }

        /// <summary>ログイン名が返却されます。</summary>
        public string name { get; protected set; }

        /// <summary>
        /// (Internal) コンストラクタ
        /// </summary>
        /// <param name="end_point">エンドポイント</param>
        /// <param name="login_id">ログインID</param>
        /// <param name="password">Base64エンコード済みのログインパスワード</param>
        protected login(string end_point, string login_id, string password) : base(end_point, login_id, password) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="login_id">ログインID</param>
        /// <param name="password">Base64エンコード済みのログインパスワード</param>
        public login(string login_id, string password) : base("/v3/login", login_id, password) { }

        /// <summary>
        /// (Internal) ログインを実行する。
        /// </summary>
        /// <param name="request">Apiリクエスト情報</param>
        internal override void addParams(BrivaRixRequest request) { }

        /// <summary>
        /// (Internal) 実行結果から、公開プロパティに値をセットする。
        /// </summary>
        /// <param name="response">Apiレスポンス情報</param>
        internal override void result(BrivaRixResponse response) {
            // Each key is read with the dictionary indexer, so a response without "login_id" or
            // "name" throws KeyNotFoundException instead of leaving the property null.
            Dictionary<string, BrivaRixValue> conval = response.getContentValues();
            login_id = conval["login_id"].valueAsString();
            // This is assigned after login_id, so if "name" is missing, login_id already holds
            // this response's value when the exception leaves.
            name = conval["name"].valueAsString();
        }
    }
}
