/*
 * Drives the export program's main window through login, export and folder opening, then checks
 * the text that RollHistoryDataUtil builds for the CSV. Each window test gets its form from
 * loggedIn, which shows a MainForm, logs in through onWindow and selects the first base row, whose
 * folder is BASE_DIR. Tests that look at files delete BASE_DIR first, so file counts start from an
 * empty folder. The last three tests fetch check items and roll history from the stub with ok and
 * compare header, line and value strings.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TorneVel.Api.V3;
using TorneVel.ExportRollHistory;
using TorneVel.ExportRollHistory.Datas;
using Xunit;
using static TorneVel.Tests.Stub;

namespace TorneVel.Tests
{
    /// <summary>
    /// The export program's login, export and folder opening through its main window, under Xvfb,
    /// against the stub server; then the rules that the CSV rests on.
    /// </summary>
    public class ExportTests
    {
        /// <summary>
        /// Folder of the first base row ("1 東京営業所"), the one loggedIn selects; exports and
        /// executeOpenDir are expected to land here.
        /// </summary>
        private static readonly string BASE_DIR = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TalvoBex", LOGIN_ID, "RollHistory", "東京営業所_1");

        /// <summary>
        /// The CSV is read back in this encoding, so the Japanese header and names compare equal
        /// only if the export wrote Shift-JIS.
        /// </summary>
        private static readonly Encoding SHIFT_JIS = Encoding.GetEncoding("shift-jis");

        /// <summary>
        /// Runs the window's async work on this thread, as its message loop would, pumping messages
        /// until the task ends.
        /// </summary>
        private static T onWindow<T>(Func<Task<T>> work)
        {
            // Kept so the finally block restores the caller's context even when the task throws.
            var previous = SynchronizationContext.Current;
            // With this context, awaits inside work resume on this thread, where DoEvents runs
            // them, so they can touch the form's controls.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                // Called only after the context is set, so its awaits capture it.
                var task = work();
                while (!task.IsCompleted)
                {
                    // DoEvents runs queued continuations; the short sleep keeps the loop from
                    // spinning at full CPU.
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                // GetResult rethrows the task's own exception rather than wrapping it in an
                // AggregateException.
                return task.GetAwaiter().GetResult();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        private static MainForm loggedIn()
        {
            var form = new MainForm();
            form.Show();
            // A null result means the login succeeded; a failed login returns a message instead,
            // as the last window test shows.
            Assert.Null(onWindow(() => form.executeLogin(LOGIN_ID, PLAIN_PASSWORD)));
            // Without a current cell no base is chosen and the buttons answer with the
            // select-a-base message.
            form.dataGridViewBase.CurrentCell = form.dataGridViewBase.Rows[0].Cells[0];
            return form;
        }

        [Fact]
        public void Login_shows_the_bases_and_export_writes_one_csv_a_day_with_a_roll()
        {
            if (Directory.Exists(BASE_DIR))
            {
                Directory.Delete(BASE_DIR, true);
            }
            using (var form = loggedIn())
            {
                var grid = form.dataGridViewBase;
                Assert.Equal(new[] { "1 東京営業所", "2 仙台営業所", "3 大阪営業所" },
                    grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells["base_id"].Value + " " + row.Cells["base_name"].Value));

                form.dateTimePickerFrom.Value = DAY1;
                form.dateTimePickerTo.Value = DAY1.AddDays(2);
                // The range covers three days but only two files are reported, one per day with a
                // roll, as the next assert confirms.
                Assert.Equal("2件のファイルを出力しました。", onWindow(form.executeExport));

                var day1 = Path.Combine(BASE_DIR, "202612", "20261201.csv");
                Assert.Equal(new[] { "20261201.csv", "20261203.csv" },
                    Directory.GetFiles(Path.Combine(BASE_DIR, "202612")).Select(Path.GetFileName).OrderBy(name => name));
                var lines = System.IO.File.ReadAllText(day1, SHIFT_JIS).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Equal(4, lines.Length);
                Assert.StartsWith("\"予定日時\",\"実施日時\",\"変更日時\",\"変更者\",\"氏名\",\"車両番号\"", lines[0]);
                Assert.Contains(",\"車両点検\",\"疲労\",\"疾病\",\"確認事項4\",\"薬の服用\",", lines[0]);
                Assert.StartsWith("\"2026-12-01 08:00:00\",\"2026-12-01 08:02:10\",\"2026-12-01 08:10:00\",\"鈴木 次郎\",\"山田 太郎\"", lines[2]);

                // An exported day is kept unless 上書き is ticked.
                System.IO.File.WriteAllText(day1, "old");
                // Both day files already exist, so without overwrite nothing is written and the
                // count is 0.
                Assert.Equal("0件のファイルを出力しました。", onWindow(form.executeExport));
                Assert.Equal("old", System.IO.File.ReadAllText(day1));
                form.checkBoxOverwrite.Checked = true;
                Assert.Equal("2件のファイルを出力しました。", onWindow(form.executeExport));
                // With overwrite the file is rebuilt and matches the first export line for line.
                Assert.Equal(lines, System.IO.File.ReadAllText(day1, SHIFT_JIS).Split(new[] { Environment.NewLine }, StringSplitOptions.None));
            }
        }

        [Fact]
        public void Open_dir_makes_the_bases_folder()
        {
            if (Directory.Exists(BASE_DIR))
            {
                Directory.Delete(BASE_DIR, true);
            }
            using (var form = loggedIn())
            {
                // Mono has no shell to show the folder in; the window reports that as an error.
                Record.Exception(() => form.executeOpenDir());

                Assert.True(Directory.Exists(BASE_DIR));
            }
        }

        [Fact]
        public void Without_a_login_or_a_selected_base_the_buttons_give_a_message()
        {
            // With no login the grid has no rows, so no base can be selected.
            using (var form = new MainForm())
            {
                form.Show();

                Assert.Equal("拠点を選択してください。", onWindow(form.executeExport));
                Assert.Equal("拠点を選択してください。", form.executeOpenDir());
                Assert.Equal("ログインIDまたはパスワードが正しくありません。", onWindow(() => form.executeLogin(LOGIN_ID, "wrong")));
            }
        }

        [Fact]
        public async Task Csv_line_quotes_every_field_and_flattens_line_breaks()
        {
            var checks = await ok(new list_check(LOGIN_ID, PASSWORD));
            var history = await ok(new list_roll_history(LOGIN_ID, PASSWORD, DAY1, 1));

            var line = RollHistoryDataUtil.getLine(history.list[2], checks, 1);

            // Splitting on commas counts columns only because no header label holds a comma; the
            // data line checked below does.
            Assert.Equal(35, RollHistoryDataUtil.getHeader(checks, 1).Split(',').Length);
            // The first field is empty for this record, yet it is still quoted.
            Assert.StartsWith("\"\",\"2026-12-01 18:30:45\",", line);
            // Quotes inside a field are doubled, and the field's comma stays inside the quotes.
            Assert.Contains(",\"再検査, \"\"0.12\"\" 乗務中止\",\"雨\",", line);
            Assert.Contains(",\"否認\",\"東京2号機\",\"0.15\",\"〇\",\"〇\",\"×\",\"〇\",\"-\",\"〇\",\"\",\"鈴木 次郎\",\"37.1\",\"128\",\"78\",\"+0.6\",\"+8\",\"-2\",", line);
        }

        [Fact]
        public async Task Header_uses_a_generic_label_where_a_check_item_is_off()
        {
            var checks = await ok(new list_check(LOGIN_ID, PASSWORD));

            // For base 2, items 2 and 5 fall back to the generic 確認事項N label.
            Assert.Contains(",\"日常点検\",\"確認事項2\",\"服装\",\"携行品\",\"確認事項5\",", RollHistoryDataUtil.getHeader(checks, 2));
        }

        [Fact]
        public void Value_conversions_keep_units_signs_and_codes()
        {
            // Hundredths with two decimals: 15 gives "0.15" and 0 gives "0.00"; null gives ""
            // where the other conversions give "-".
            Assert.Equal(new[] { "", "0.15", "0.00" }, new int?[] { null, 15, 0 }.Select(RollHistoryDataUtil.toAlcoholS));
            Assert.Equal(new[] { "-", "〇", "×" }, new bool?[] { null, true, false }.Select(RollHistoryDataUtil.toCheckS));
            Assert.Equal(new[] { "-", "36.5" }, new int?[] { null, 365 }.Select(RollHistoryDataUtil.toBodyTemperatureS));
            Assert.Equal(new[] { "-", "120" }, new int?[] { null, 120 }.Select(RollHistoryDataUtil.toBloodPressureS));
            // Tenths with an explicit sign: 3 gives "+0.3", -2 gives "-0.2", and 0 gives "0.0"
            // with no sign.
            Assert.Equal(new[] { "-", "+0.3", "0.0", "-0.2" }, new int?[] { null, 3, 0, -2 }.Select(RollHistoryDataUtil.toDiffBodyTemperatureS));
            Assert.Equal(new[] { "-", "+5", "0", "-7" }, new int?[] { null, 5, 0, -7 }.Select(RollHistoryDataUtil.toDiffBloodPressureS));
            // Codes 24 and 25 both read 再開; an unknown code such as 99 gives "".
            Assert.Equal(new[] { "予定", "承認", "再開", "再開", "否認", "予定削除", "" },
                new[] { 0, 20, 24, 25, 30, 31, 99 }.Select(RollHistoryDataUtil.toStatusS));
            // Null, 0 and the out-of-range 5 all give an empty string.
            Assert.Equal(new[] { "", "", "晴", "曇", "雨", "雪", "" },
                new int?[] { null, 0, 1, 2, 3, 4, 5 }.Select(RollHistoryDataUtil.toWeatherS));
        }
    }
}
