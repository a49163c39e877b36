/*
 * Logs in through "/v2/login": the base login parser runs first, then base_name and health_opt are
 * read from the same reply object.
 */
using System.Collections.Generic;
using TorneVel.Api.Core;

namespace TorneVel.Api.V2
{
    public class login : V1.login
    {
        public string base_name { get; protected set; }   // 拠点名
        public bool health_opt { get; protected set; }

        public login(string login_id, string password)
            : base("/v2/login", login_id, password)
        {
        }

        internal override void result(BrivaRixResponse response)
        {
            // The base fields are set before the new keys are read; if either key is missing, the
            // exception still marks the call as failed.
            base.result(response);

            Dictionary<string, BrivaRixValue> o = response.getContentValues();

            base_name = o["base_name"].valueAsString();
            health_opt = o["health_opt"].valueAsBool();
        }
    }
}
