/*
 * Reads five check item names and their five flags from a single response object. The public
 * constructor fixes the path "/v2/get_check", addParams sends nothing, and result copies each
 * value from the content dictionary into its property. Unlike the list calls here, the content is
 * one dictionary rather than an array, and there is no lookup by ID.
 */
using TorneVel.Api.Core;
using System.Collections.Generic;

namespace TorneVel.Api.V2 {

    /// <summary>
    /// アルコールチェックスタイル情報取得 API
    /// </summary>
    public class get_check : BrivaRixBase {

        /// <summary>チェック項目名 1</summary>
        public string check_1 { get; protected set; }

        /// <summary>チェック項目名 2</summary>
        public string check_2 { get; protected set; }

        /// <summary>チェック項目名 3</summary>
        public string check_3 { get; protected set; }

        /// <summary>チェック項目名 4</summary>
        public string check_4 { get; protected set; }

        /// <summary>チェック項目名 5</summary>
        public string check_5 { get; protected set; }

        /// <summary>チェック項目 1 解除可能か不可能か</summary>
        public bool no_check_1 { get; protected set; }

        /// <summary>チェック項目 2 解除可能か不可能か</summary>
        public bool no_check_2 { get; protected set; }

        /// <summary>チェック項目 3 解除可能か不可能か</summary>
        public bool no_check_3 { get; protected set; }

        /// <summary>チェック項目 4 解除可能か不可能か</summary>
        public bool no_check_4 { get; protected set; }

        /// <summary>チェック項目 5 解除可能か不可能か</summary>
        public bool no_check_5 { get; protected set; }

        /// <summary>
        /// (Internal) コンストラクタ
        /// </summary>
        /// <param name="end_point">エンドポイント</param>
        /// <param name="login_id">ログインID</param>
        /// <param name="password">Base64エンコード済みのログインパスワード</param>
        protected get_check(string end_point, string login_id, string password) : base(end_point, login_id, password) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="login_id">ログインID</param>
        /// <param name="password">Base64エンコード済みのログインパスワード</param>
        public get_check(string login_id, string password) : base("/v2/get_check", login_id, password) { }

        /// <summary>
        /// (Internal) アルコールチェックスタイル情報を取得する。
        /// </summary>
        /// <param name="request">Apiリクエスト情報</param>
        internal override void addParams(BrivaRixRequest request) { }

        /// <summary>
        /// (Internal) 実行結果から、公開プロパティに値をセットする。
        /// </summary>
        /// <param name="response">Apiレスポンス情報</param>
        internal override void result(BrivaRixResponse response) {
            // All ten keys are required; Dictionary indexing throws KeyNotFoundException on the
            // first missing one.
            Dictionary<string, BrivaRixValue> conval = response.getContentValues();
            // Assignments run in order, so a throw part way through leaves the properties above it
            // updated and those below with their earlier values.
            check_1 = conval["check_1"].valueAsString();
            check_2 = conval["check_2"].valueAsString();
            check_3 = conval["check_3"].valueAsString();
            check_4 = conval["check_4"].valueAsString();
            check_5 = conval["check_5"].valueAsString();
            // The flags land in non-nullable bool properties, unlike the nullable check results
            // read by V1 list_roll.
            no_check_1 = conval["no_check_1"].valueAsBool();
            no_check_2 = conval["no_check_2"].valueAsBool();
            no_check_3 = conval["no_check_3"].valueAsBool();
            no_check_4 = conval["no_check_4"].valueAsBool();
            no_check_5 = conval["no_check_5"].valueAsBool();
        }
    }
}
