/*
 * Fetches, per base, the five inspection item names and their flags. The constructor binds
 * "/v3/list_check", addParams sends no parameters of its own, and result maps every content row to
 * a check. list is null until result runs, so the base_id indexer returns null before then as well
 * as when no row matches.
 */
using System.Collections.Generic;
using System.Linq;
using TorneVel.Api.Core;

namespace TorneVel.Api.V3
{
    /// <summary>
    /// 【V3専用】TorneVel 拠点毎の点検者名リスト取得
    /// </summary>
    public class list_check : BrivaRixBase
    {
        /// <summary>
        /// Replaced as a whole on each result call and holds the rows in the order they appear in
        /// the response.
        /// </summary>
        public List<check> list { get; private set; }

        public check this[int base_id]
        {
            get
            {
                if (list == null) return null;
                // Lookup is by base_id. If the response holds several rows for one base, only the
                // first is reachable through this indexer, though all of them remain in list.
                return list.FirstOrDefault(check => check.base_id == base_id);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="login_id"></param>
        /// <param name="password"></param>
        public list_check(string login_id, string password) : base("/v3/list_check", login_id, password)
        {
        }

        /// <summary>
        /// Adds nothing, so this endpoint receives no parameters from this class.
        /// </summary>
        internal override void addParams(BrivaRixRequest request)
        {
        }

        internal override void result(BrivaRixResponse response)
        {
            var list_value = response.getContentValuesList();

            list = list_value.Select(o => check.create(o)).ToList();
        }

        /// <summary>
        /// 点検名・要確認点情報
        /// </summary>
        public class check
        {
            /// <summary>
            /// 拠点ID
            /// </summary>
            public int base_id { get; protected set; }

            /// <summary>
            /// 点検1
            /// </summary>
            public string check_1 { get; protected set; }

            /// <summary>
            /// 点検2
            /// </summary>
            public string check_2 { get; protected set; }

            /// <summary>
            /// 点検3
            /// </summary>
            public string check_3 { get; protected set; }

            /// <summary>
            /// 点検4
            /// </summary>
            public string check_4 { get; protected set; }

            /// <summary>
            /// 点検5
            /// </summary>
            public string check_5 { get; protected set; }

            /// <summary>
            /// 要確認1
            /// </summary>
            public bool no_check_1 { get; protected set; }

            /// <summary>
            /// 要確認2
            /// </summary>
            public bool no_check_2 { get; protected set; }

            /// <summary>
            /// 要確認3
            /// </summary>
            public bool no_check_3 { get; protected set; }

            /// <summary>
            /// 要確認4
            /// </summary>
            public bool no_check_4 { get; protected set; }

            /// <summary>
            /// 要確認5
            /// </summary>
            public bool no_check_5 { get; protected set; }

            /// <summary>
            /// 健康状態
            /// </summary>
            public bool health_opt { get; protected set; }

            /// <summary>
            /// Private, so create is the only way to build a check and every instance is filled
            /// from a response row.
            /// </summary>
            private check()
            {
            }

            /// <summary>
            /// Reads twelve fixed keys from one row, with check_1 to check_5 pairing by number with
            /// no_check_1 to no_check_5. A missing key throws KeyNotFoundException. One bad row
            /// then aborts the whole Select in result before the assignment, leaving list at its
            /// earlier value.
            /// </summary>
            internal static check create(Dictionary<string, BrivaRixValue> o)
            {
                return new check
                {
                    base_id = o["base_id"].valueAsInt(),
                    check_1 = o["check_1"].valueAsString(),
                    check_2 = o["check_2"].valueAsString(),
                    check_3 = o["check_3"].valueAsString(),
                    check_4 = o["check_4"].valueAsString(),
                    check_5 = o["check_5"].valueAsString(),
                    no_check_1 = o["no_check_1"].valueAsBool(),
                    no_check_2 = o["no_check_2"].valueAsBool(),
                    no_check_3 = o["no_check_3"].valueAsBool(),
                    no_check_4 = o["no_check_4"].valueAsBool(),
                    no_check_5 = o["no_check_5"].valueAsBool(),
                    health_opt = o["health_opt"].valueAsBool()
                };
            }
        }
    }
}
