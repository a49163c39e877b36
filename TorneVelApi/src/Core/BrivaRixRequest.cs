/*
 * Holds one pending API call: its endpoint, an optional Basic auth header and name/value
 * parameters. The parameters are serialised as an indented JSON object for the POST body. result
 * relays the client's response to whoever subscribed to BrivaRixResult.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Http.Headers;
using System.Net.Http;
using TorneVel.Api.Core;

namespace TorneVel.Api.Core
{
    internal class BrivaRixRequest
    {
        public string EndPoint { get; private set; }
        public AuthenticationHeaderValue HeaderAuth { get; private set; }

        private Dictionary<string, string> apiParams;

        public delegate void BrivaRixResultHandler(BrivaRixRequest request, BrivaRixResponse response);

        /// <summary>
        /// The empty default handler lets Invoke run with no subscribers.
        /// </summary>
        public event BrivaRixResultHandler BrivaRixResult = (e, o) => { };

        public BrivaRixRequest(String end_point, String login_id = null, String password = null)
        {
            this.EndPoint = end_point;
            this.apiParams = new Dictionary<string, string>();

            // A header is built only when both login_id and password are non-empty; otherwise the
            // call goes out without authorization.
            if (String.IsNullOrEmpty(login_id) || String.IsNullOrEmpty(password))
            {
                HeaderAuth = null;
            }
            else
            {
                // The "login_id:password" pair is ASCII-encoded and then Base64-encoded for the
                // Basic scheme.
                string baseauth = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(login_id + ":" + password));
                HeaderAuth = new AuthenticationHeaderValue("Basic", baseauth);
            }
        }

        public void addParams(string name, string value)
        {
            // Empty or null names and values are skipped, so an unset value never appears in the
            // JSON body.
            if (String.IsNullOrEmpty(name) || String.IsNullOrEmpty(value))
            {
                return;
            }

            // Dictionary.Add throws ArgumentException if the same name is added twice.
            apiParams.Add(name, value);
        }

        /// <summary>
        /// Yields a JSON object of string values, or "{}" when no parameters were added.
        /// </summary>
        public string toParamsString()
        {
            var options = new System.Text.Json.JsonSerializerOptions()
            {
                Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                WriteIndented = true
            };

            return System.Text.Json.JsonSerializer.Serialize(apiParams, options);
        }

        public HttpContent getParams()
        {
            return new StringContent(toParamsString(), Encoding.UTF8, "application/json");
        }

        public void result(BrivaRixResponse response)
        {
            try
            {
                // Exceptions from subscribers stop here, so they never reach the client's send
                // loop.
                BrivaRixResult.Invoke(this, response);
            }
            catch (Exception ex)
            {
                ExceptionUtil.getMessage("BrivaRixResult exception", ex);
            }
        }
    }
}
