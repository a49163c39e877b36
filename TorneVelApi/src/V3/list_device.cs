/*
 * Fetches the V3 device list for one company. The constructor stores company_id and binds
 * "/v3/list_device", addParams puts company_id into the request, and result converts each content
 * row into a device with its basegroup_id. list remains null until result has run, and the indexer
 * returns null until then.
 */
using System.Collections.Generic;
using System.Linq;
using TorneVel.Api.Core;
using TorneVel.Api.V1;

namespace TorneVel.Api.V3
{
    /// <summary>
    /// 【V3専用】TorneVel 端末情報リスト取得
    /// </summary>
    public class list_device : V2.list_device
    {
        /// <summary>
        /// 会社ID
        /// </summary>
        public string company_id { get; protected set; }

        public List<device> list { get; private set; }

        public device this[string device_id]
        {
            get
            {
                if (list == null) return null;
                // Uses ordinal string equality on device_id. A null key matches only a device
                // whose device_id is null, and the first match wins.
                return list.FirstOrDefault(device => device.device_id == device_id);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="login_id"></param>
        /// <param name="password"></param>
        /// <param name="company_id"></param>
        public list_device(string login_id, string password, string company_id) : base("/v3/list_device", login_id, password)
        {
            this.company_id = company_id;
        }

        internal override void addParams(BrivaRixRequest request)
        {
            // SDKは通信部分に特化し、引数要求にまつわる処理を行っていない。引数チェックは、アプリ側で処理する。
            request.addParams("company_id", company_id.ToString());
        }
        internal override void result(BrivaRixResponse response)
        {

            // 端末情報リストを取得
            var list_value = response.getContentValuesList();

            // 端末情報リストをそれぞれコンバートして、端末情報リストを生成
            list = list_value.Select(o => device.create(o)).ToList();
        }

        /// <summary>
        /// アルコールチェッカー情報
        /// </summary>
        new public class device : V1.list_device.device
        {
            /// <summary>
            /// 拠点グループID
            /// </summary>
            public int basegroup_id { get; protected set; }

            /// <summary>
            /// Hides the V1 create so that result builds the V3 device. A row missing basegroup_id,
            /// device_id or device_name throws KeyNotFoundException.
            /// </summary>
            internal new static device create(Dictionary<string, BrivaRixValue> o)
            {
                return new device
                {
                    basegroup_id = o["basegroup_id"].valueAsInt(),
                    device_id = o["device_id"].valueAsString(),
                    device_name = o["device_name"].valueAsString()
                };
            }
        }
    }
}
