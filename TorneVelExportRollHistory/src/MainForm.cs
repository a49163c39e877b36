/*
 * Runs a window that logs in, lists the account's bases in a grid and writes the selected base's
 * roll history as one CSV file per day that has rolls. executeLogin stores the login id, the
 * Base64 password and the check items in fields. executeExport and executeOpenDir read those
 * fields, so they rely on a successful login first. Each button runs its work through showResult,
 * which turns a returned message or a thrown exception into a message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using TorneVel.Api.Core;
using TorneVel.Api.V3;
using TorneVel.ExportRollHistory.Common;
using TorneVel.ExportRollHistory.Datas;
using TorneVel.ExportRollHistory.File;

namespace TorneVel.ExportRollHistory
{
    /// <summary>
    /// ログインし、選択した拠点の点呼履歴を日ごとのCSVに出力する画面。
    /// </summary>
    internal partial class MainForm : Form
    {
        /// <summary>
        /// Returned by export and open-folder when no grid row gives a base.
        /// </summary>
        private const string MESSAGE_NO_BASE = "拠点を選択してください。";

        /// <summary>
        /// login_id, password and checks are set together, and only after all three login calls
        /// succeed. password holds the Base64 form, which every later API object is given.
        /// </summary>
        private string login_id;
        private string password;
        /// <summary>
        /// Check items of every base from the last successful login. RollHistoryDataUtil reads them
        /// with a base id to build each CSV's header and its lines.
        /// </summary>
        private list_check checks;

        public MainForm()
        {
            InitializeComponent();
            Icon = Properties.Resources.Icon;
        }

        private async void buttonLogin_Click(object sender, EventArgs e)
        {
            // The raw text box password is passed here; executeLogin encodes it.
            await showResult(() => executeLogin(textBoxLoginId.Text, textBoxPassword.Text), "ログインに失敗しました。");
        }

        private async void buttonExport_Click(object sender, EventArgs e)
        {
            await showResult(executeExport, "出力に失敗しました。");
        }

        private async void buttonOpenDir_Click(object sender, EventArgs e)
        {
            // executeOpenDir is synchronous, so Task.FromResult wraps its string to fit
            // showResult. Because it runs inside the lambda, an exception it throws still reaches
            // showResult's catch.
            await showResult(() => Task.FromResult(executeOpenDir()), "フォルダを開けませんでした。");
        }

        /// <summary>
        /// 処理を実行し、返されたメッセージか例外のメッセージを表示する。
        /// </summary>
        private async Task showResult(Func<Task<string>> work, string failure)
        {
            string message;
            try
            {
                message = await work();
            }
            catch (Exception ex)
            {
                // Any exception, such as int.Parse failing in getSelectedBase, becomes a message
                // built from the failure text and the exception.
                message = ExceptionUtil.getMessage(failure, ex);
            }

            // A null message means success with nothing to report, which is what executeLogin and
            // executeOpenDir return on success.
            if (message != null)
            {
                MessageBox.Show(this, message, Text);
            }
        }

        /// <summary>
        /// ログインして拠点一覧と拠点毎のチェック項目を取得し、拠点一覧を表示する。
        /// 成功したときはnull、失敗したときはエラーメッセージを返す。
        /// </summary>
        internal async Task<string> executeLogin(string login_id, string password)
        {
            // APIにはBase64エンコード済みのパスワードを渡す。
            var encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(password));

            var login = new login(login_id, encoded);
            var bases = new list_base(login_id, encoded);
            var checks = new list_check(login_id, encoded);
            // The ?? chain awaits each call only while the previous one returned null. The calls
            // therefore run one after another and stop at the first failure: if login fails,
            // list_base and list_check are never sent.
            var error = await access(login) ?? await access(bases) ?? await access(checks);
            // On failure the fields and the grid keep the values from the previous login.
            if (error != null)
            {
                return error;
            }

            // The login id from the server's answer is stored, not the typed one.
            this.login_id = login.login_id;
            this.password = encoded;
            this.checks = checks;
            // The column names must match the cells getSelectedBase reads. That method casts
            // base_id to string, so the table has to hold it as text.
            dataGridViewBase.DataSource = DataTableUtil.toDataTable(new string[] { "base_id", "base_name" }, bases.list);
            return null;
        }

        /// <summary>
        /// 選択した拠点の点呼履歴を、開始日から終了日まで点呼のある日ごとにCSVへ出力する。
        /// 結果のメッセージを返す。
        /// </summary>
        internal async Task<string> executeExport()
        {
            int base_id;
            string base_name;
            if (!getSelectedBase(out base_id, out base_name))
            {
                return MESSAGE_NO_BASE;
            }

            // .Date drops the picker's time of day, so both ends of the range are whole days.
            var roll_date = new list_roll_date(login_id, password, dateTimePickerFrom.Value.Date, dateTimePickerTo.Value.Date, base_id);
            var error = await access(roll_date);
            if (error != null)
            {
                return error;
            }

            var count = 0;
            // Days with no rolls get no file. For example, counts of 2, 0 and 1 over three days
            // give at most two files.
            foreach (var day in roll_date.list.Where(o => o.count > 0))
            {
                // 上書きしないときは、出力済みの日を飛ばす。
                if (CsvUtil.exist(login_id, day.date, base_name, base_id) && !checkBoxOverwrite.Checked)
                {
                    continue;
                }

                var history = new list_roll_history(login_id, password, day.date, base_id);
                error = await access(history);
                if (error != null)
                {
                    // Returning here leaves the files already saved for earlier days in place, and
                    // no count message is shown.
                    return error;
                }

                // The header comes first, then one line per history entry in the order the server
                // returned them.
                var lines = new List<string> { RollHistoryDataUtil.getHeader(checks, base_id) };
                lines.AddRange(history.list.Select(o => RollHistoryDataUtil.getLine(o, checks, base_id)));
                CsvUtil.save(login_id, day.date, base_name, base_id, lines);
                // Only written files are counted, not skipped days, so the message says 0 when
                // every day already had a file.
                count++;
            }

            return string.Format("{0}件のファイルを出力しました。", count);
        }

        /// <summary>
        /// 選択した拠点の出力先フォルダを開く。拠点が選択されていないときはメッセージを返す。
        /// </summary>
        internal string executeOpenDir()
        {
            int base_id;
            string base_name;
            if (!getSelectedBase(out base_id, out base_name))
            {
                return MESSAGE_NO_BASE;
            }

            // Returns null so that showResult shows no box.
            CsvUtil.openDir(login_id, base_name, base_id);
            return null;
        }

        private bool getSelectedBase(out int base_id, out string base_name)
        {
            // Both out parameters must be set before the early return.
            base_id = 0;
            base_name = null;

            // CurrentRow is null while the grid has no rows, as before the first login. In that
            // case export and open-folder ask for a base and never reach the unset fields.
            var row = dataGridViewBase.CurrentRow;
            if (row == null || NullUtil.isDBNullOrEmpty(row.Cells["base_id"].Value))
            {
                return false;
            }

            // int.Parse throws on text that is not a number, and showResult's catch reports it.
            base_id = int.Parse((string)row.Cells["base_id"].Value);
            base_name = (string)row.Cells["base_name"].Value;
            return true;
        }

        /// <summary>
        /// APIを実行し、成功したときはnull、失敗したときはサーバーのエラーメッセージを返す。
        /// </summary>
        private static async Task<string> access(BrivaRixBase api)
        {
            string error = null;
            api.Error += (sender, message) => error = message;

            if (await api.accessAync())
            {
                return null;
            }
            // If the call failed without raising Error, a fixed communication-failure text is
            // returned, so callers still get a non-null error.
            return error ?? "通信に失敗しました。";
        }
    }
}
