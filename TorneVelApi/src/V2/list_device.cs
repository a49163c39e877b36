namespace TorneVel.Api.V2 {
    /// <summary>
    /// 機器一覧取得 API
    /// </summary>
    public class list_device : V1.list_device {
        /// <summary>未使用を表すダミーの機器ID</summary>
        public const string DEVICE_ID_NOUSE = "XXXXXXXXXXXXXXXXXXXX";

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
        public list_device(string login_id, string password) : base("/v2/list_device", login_id, password) { }
    }
}
