namespace TorneVel.Api.V2 {
    /// <summary>
    /// 組員一覧取得 API
    /// </summary>
    public class list_worker : V1.list_worker {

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
        public list_worker(string login_id, string password) : base("/v2/list_worker", login_id, password) { }
    }
}
