/*
 * Fetches the V3 car list. The constructor binds the "/v3/list_car" endpoint, addParams adds
 * nothing, and result turns each content row of the response into a V3 car that also carries
 * base_id. The list stays null until result has run, and the indexer returns null in that state.
 */
using System.Collections.Generic;
using System.Linq;
using TorneVel.Api.Core;

namespace TorneVel.Api.V3
{
    /// <summary>
    /// 【V3専用】TorneVel 車情報リスト取得
    /// </summary>
    public class list_car : V2.list_car
    {
        public List<car> list { get; private set; }

        public car this[int? car_id]
        {
            get
            {
                if (list == null) return null;
                // This is a linear search: when several cars share an id, the first in response
                // order wins, and no match gives null.
                return list.FirstOrDefault(car => car.car_id == car_id);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="login_id"></param>
        /// <param name="password"></param>
        public list_car(string login_id, string password) : base("/v3/list_car", login_id, password)
        {
        }

        internal override void addParams(BrivaRixRequest request)
        {
            // SDKは通信部分に特化し、引数要求にまつわる処理を行っていない。引数チェックは、アプリ側で処理する。
        }

        internal override void result(BrivaRixResponse response)
        {
            var list_value = response.getContentValuesList();

            list = list_value.Select(o => car.create(o)).ToList();
        }

        public new class car : V2.list_car.car
        {
            public int base_id { get; protected set; }

            protected car()
            {
            }

            internal static car create(Dictionary<string, BrivaRixValue> o)
            {

                // Each key is read with the dictionary indexer, so a row lacking car_id, base_id
                // or car_name throws KeyNotFoundException.
                return new car
                {
                    car_id = o["car_id"].valueAsInt(),
                    base_id = o["base_id"].valueAsInt(),
                    car_name = o["car_name"].valueAsString(),
                };
            }
        }
    }
}
