using System;
using System.Text;
using System.Threading.Tasks;
using TorneVel.Api.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorneVel.Tests
{
    /// <summary>
    /// The user of stubs/TorneVelServer/data.json that the tests log in as, and the calls that
    /// await an API object against the stub (TORNEVEL_API_URL).
    /// </summary>
    internal static class Stub
    {
        public const string LOGIN_ID = "tanaka";
        public const string PLAIN_PASSWORD = "pass1234";
        public static readonly string PASSWORD = Convert.ToBase64String(Encoding.UTF8.GetBytes(PLAIN_PASSWORD));

        /// <summary>The first day with rolls in the stub's data.</summary>
        public static readonly DateTime DAY1 = new DateTime(2026, 12, 1);

        public static async Task<T> ok<T>(T api) where T : BrivaRixBase
        {
            string error = null;
            api.Error += (sender, message) => error = message;
            Assert.True(await api.accessAync(), error);
            return api;
        }

        public static async Task<string> refused(BrivaRixBase api)
        {
            string error = null;
            api.Error += (sender, message) => error = message;
            Assert.False(await api.accessAync());
            return error;
        }
    }
}
