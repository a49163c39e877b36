/*
 * Logs in with the login id and password given as the two arguments, prints the user's name and
 * id, then prints each base's id and name separated by a tab. It exits with 2 when the argument
 * count is wrong, with 1 after printing the server's error when either call fails, and with 0
 * otherwise. Both calls share the error variable that their Error handlers write.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using TorneVel.Api.V3;

namespace TorneVel.Api.Example
{
    /// <summary>
    /// ライブラリの使用例: ログインして拠点一覧を表示する。
    /// </summary>
    internal static class Program
    {
        private static async Task<int> Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: TorneVelApiExample <login_id> <password>");
                return 2;
            }

            // コンストラクタはBase64エンコード済みのパスワードを受け取る。
            string login_id = args[0];
            string password = Convert.ToBase64String(Encoding.UTF8.GetBytes(args[1]));
            string error = null;

            var login = new login(login_id, password);
            login.Error += (sender, message) => error = message;
            if (!await login.accessAync())
            {
                Console.Error.WriteLine(error);
                return 1;
            }
            Console.WriteLine("{0} ({1})", login.name, login.login_id);

            var bases = new list_base(login_id, password);
            bases.Error += (sender, message) => error = message;
            if (!await bases.accessAync())
            {
                Console.Error.WriteLine(error);
                return 1;
            }
            foreach (var base_element in bases.list)
            {
                Console.WriteLine("{0}\t{1}", base_element.base_id, base_element.base_name);
            }
            return 0;
        }
    }
}
