/*
 * Fetches the V3 instruction list. The constructor binds "/v3/list_instruction", addParams adds
 * nothing, and result maps each content row to an instruction that also carries base_id. list is
 * null until result runs, and the indexer gives null in that state.
 */
using System.Collections.Generic;
using System.Linq;
using TorneVel.Api.Core;

namespace TorneVel.Api.V3
{
    /// <summary>
    /// 【V3専用】TorneVel 指示書リスト取得
    /// </summary>
    public class list_instruction : V2.list_instruction
    {
        public List<instruction> list { get; private set; }

        public instruction this[int? id]
        {
            get
            {
                if (list == null) return null;
                // The first instruction whose id equals the key wins, and no match returns null.
                return list.FirstOrDefault(instruction => instruction.id == id);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="login_id"></param>
        /// <param name="password"></param>
        public list_instruction(string login_id, string password) : base("/v3/list_instruction", login_id, password)
        {
        }

        internal override void addParams(BrivaRixRequest request)
        {
        }

        internal override void result(BrivaRixResponse response)
        {
            var list_value = response.getContentValuesList();

            list = list_value.Select(o => instruction.create(o)).ToList();
        }

        public new class instruction : V2.list_instruction.instruction
        {
            /// <summary>
            /// 拠点ID
            /// </summary>
            public int base_id { get; protected set; }

            /// <summary>
            /// Protected, so outside this class hierarchy, instances come only from create.
            /// </summary>
            protected instruction()
            {
            }

            internal static instruction create(Dictionary<string, BrivaRixValue> o)
            {
                // Reads id, base_id and content. A row without any one of them throws
                // KeyNotFoundException.
                return new instruction
                {
                    id = o["id"].valueAsInt(),
                    base_id = o["base_id"].valueAsInt(),
                    content = o["content"].valueAsString()
                };
            }
        }

    }
}
