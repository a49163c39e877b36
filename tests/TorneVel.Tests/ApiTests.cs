/*
 * Tests each version's client classes with the credentials from Stub and checks their parsed
 * results: field values, lookups through indexers, and what lookups of absent keys give. Most
 * tests build an API object and pass it to the ok or refused helper from Stub, then read the
 * object's fields. One test drives the event-based access() directly. Another starts several
 * accessAync calls at once.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static TorneVel.Tests.Stub;

namespace TorneVel.Tests
{
    /// <summary>
    /// The client library's calls against the stub server, one test each; then a refused call and the
    /// request queue.
    /// </summary>
    public class ApiTests
    {
        [Fact]
        public async Task Login_returns_the_user_and_in_v2_his_base()
        {
            var v1 = await ok(new Api.V1.login(LOGIN_ID, PASSWORD));
            var v2 = await ok(new Api.V2.login(LOGIN_ID, PASSWORD));
            var v3 = await ok(new Api.V3.login(LOGIN_ID, PASSWORD));

            Assert.Equal(new[] { "tanaka", "田中 一郎" }, new[] { v1.login_id, v1.name });
            Assert.Equal(new object[] { "田中 一郎", "東京営業所", true }, new object[] { v2.name, v2.base_name, v2.health_opt });
            Assert.Equal("田中 一郎", v3.name);
        }

        [Fact]
        public async Task List_device_looks_up_by_id_and_v3_keeps_one_company()
        {
            var v1 = await ok(new Api.V1.list_device(LOGIN_ID, PASSWORD));
            var v2 = await ok(new Api.V2.list_device(LOGIN_ID, PASSWORD));
            // C002 is the company id; the v3 call keeps only devices whose base group belongs to
            // that company.
            var v3 = await ok(new Api.V3.list_device(LOGIN_ID, PASSWORD, "C002"));

            Assert.Equal(4, v1.list.Count);
            Assert.Equal("仙台1号機", v2["DEV-SD-01"].device_name);
            // Only one device is expected for C002, while v1 returned four for all companies.
            Assert.Equal(new[] { "DEV-OS-01" }, v3.list.Select(o => o.device_id));
            Assert.Equal(3, v3["DEV-OS-01"].basegroup_id);
            // A device that the filter left out gives null instead of throwing.
            Assert.Null(v3["DEV-TK-01"]);
        }

        [Fact]
        public async Task List_worker_looks_up_by_id_and_in_v3_by_base_too()
        {
            var v1 = await ok(new Api.V1.list_worker(LOGIN_ID, PASSWORD));
            var v3 = await ok(new Api.V3.list_worker(LOGIN_ID, PASSWORD));

            Assert.Equal("高橋 三郎", v1["W003"].worker_name);
            // The v3 indexer takes a base id and a worker id together.
            Assert.Equal("伊藤 四郎", v3[3, "W004"].worker_name);
            // The same worker under base 1 gives null, so both keys have to match.
            Assert.Null(v3[1, "W004"]);
        }

        [Fact]
        public async Task List_roll_gives_only_that_days_rolls_with_names_and_diffs()
        {
            // The plain access() answers through the Success event.
            var v1 = new Api.V1.list_roll(LOGIN_ID, PASSWORD, DAY1);
            // The TaskCompletionSource turns the Success and Error events into something
            // awaitable. TrySet* keeps a second event from throwing.
            var answered = new TaskCompletionSource<bool>();
            v1.Success += sender => answered.TrySetResult(true);
            // The server's text becomes an exception, so a refused call fails the test with that
            // text.
            v1.Error += (sender, message) => answered.TrySetException(new Exception(message));
            // access() is not awaited; the test waits on answered instead.
            v1.access();
            await answered.Task;
            var v2 = await ok(new Api.V2.list_roll(LOGIN_ID, PASSWORD, DAY1));
            var v3 = await ok(new Api.V3.list_roll(LOGIN_ID, PASSWORD, new DateTime(2026, 12, 3)));

            Assert.Equal(new[] { "R001", "R002", "R003" }, v1.list.Select(o => o.roll_id));
            Assert.Equal(15, v1["R002"].alcohol);
            // Absent values come back as null in the nullable ints, as instruction_id shows here.
            Assert.Equal(new int?[] { 3, null, 1 }, new[] { v2["R002"].weather, v2["R002"].instruction_id, v2["R001"].car_id });
            var roll = v3["R004"];
            Assert.Equal(new[] { "山田 太郎", "鈴木 次郎", "東京営業所", "東京1号機", "休憩を十分に取ること", null },
                new[] { roll.worker_name, roll.roller_name, roll.base_name, roll.device_name, roll.content, roll.car_name });
            // The stub server's Diff gives null when this roll, or every earlier roll of that
            // worker, lacks the value. Hence the null for body temperature.
            Assert.Equal(new int?[] { null, -10, 4 }, new[] { roll.diff_body_temperature, roll.diff_blood_pressure_top, roll.diff_blood_pressure_bottom });
            Assert.Equal(new DateTime(2026, 12, 3, 7, 30, 0), roll.schedule_datetime);
            // R001 belongs to DAY1, as checked above, so it is missing from the later day's list
            // and its lookup gives null.
            Assert.Null(v3["R001"]);
        }

        [Fact]
        public async Task Check_items_of_the_users_base_and_of_every_base()
        {
            var v2 = await ok(new Api.V2.get_check(LOGIN_ID, PASSWORD));
            var v3 = await ok(new Api.V3.list_check(LOGIN_ID, PASSWORD));

            Assert.Equal(new object[] { "車両点検", false, "睡眠不足", true }, new object[] { v2.check_1, v2.no_check_1, v2.check_4, v2.no_check_4 });
            Assert.Equal(new object[] { "積雪装備", true, false }, new object[] { v3[2].check_5, v3[2].no_check_5, v3[2].health_opt });
            // 3 matches the three bases that List_base expects: the v3 call answers one entry per
            // base.
            Assert.Equal(3, v3.list.Count);
        }

        [Fact]
        public async Task List_car_and_in_v3_its_base()
        {
            var v2 = await ok(new Api.V2.list_car(LOGIN_ID, PASSWORD));
            var v3 = await ok(new Api.V3.list_car(LOGIN_ID, PASSWORD));

            Assert.Equal("宮城300う90-12", v2[3].car_name);
            Assert.Equal(3, v3[4].base_id);
            // The indexer takes a nullable id, and null finds no car.
            Assert.Null(v3[null]);
        }

        [Fact]
        public async Task List_instruction_and_in_v3_its_base()
        {
            var v2 = await ok(new Api.V2.list_instruction(LOGIN_ID, PASSWORD));
            var v3 = await ok(new Api.V3.list_instruction(LOGIN_ID, PASSWORD));

            Assert.Equal("休憩を十分に取ること", v2[2].content);
            Assert.Equal(3, v3[3].base_id);
        }

        [Fact]
        public async Task List_base()
        {
            var bases = await ok(new Api.V3.list_base(LOGIN_ID, PASSWORD));

            Assert.Equal(new[] { "東京営業所", "仙台営業所", "大阪営業所" }, bases.list.Select(o => o.base_name));
            Assert.False(bases[2].check_license);
        }

        [Fact]
        public async Task List_basegroup_of_one_company()
        {
            var groups = new Api.V3.list_basegroup(LOGIN_ID, PASSWORD);
            // The company id is set through setParams before the call, not through the
            // constructor.
            groups.setParams("C001");
            await ok(groups);

            Assert.Equal(new[] { "関東グループ", "東北グループ" }, groups.list.Select(o => o.basegroup_name));
            // DEV-OS-01 of company C002 has base group 3, so group 3 is not in C001's list and its
            // lookup gives null.
            Assert.Null(groups[3]);
        }

        [Fact]
        public async Task List_company()
        {
            var companies = await ok(new Api.V3.list_company(LOGIN_ID, PASSWORD));

            Assert.Equal("西日本物流株式会社", companies["C002"].company_name);
        }

        [Fact]
        public async Task List_roll_date_counts_a_bases_rolls_on_each_day()
        {
            // Three days inclusive for base 1; the stub server adds an entry for every day in the
            // range.
            var days = await ok(new Api.V3.list_roll_date(LOGIN_ID, PASSWORD, DAY1, new DateTime(2026, 12, 3), 1));

            Assert.Equal(new[] { DAY1, DAY1.AddDays(1), DAY1.AddDays(2) }, days.list.Select(o => o.date));
            // The day with no rolls still appears, with count 0. The stub server sends the counts
            // as strings, and the client exposes them as ints.
            Assert.Equal(new[] { 2, 0, 1 }, days.list.Select(o => o.count));
            // The indexer finds a day by its DateTime.
            Assert.Equal(1, days[DAY1.AddDays(2)].count);
        }

        [Fact]
        public async Task List_roll_history_gives_each_update_of_a_bases_rolls_that_day()
        {
            var history = await ok(new Api.V3.list_roll_history(LOGIN_ID, PASSWORD, DAY1, 1));

            // Entries come in update time order, since the stub server sorts them by
            // update_timestamp.
            Assert.Equal(new[] { "H001", "H002", "H003" }, history.list.Select(o => o.roll_history_id));
            Assert.Equal(new[] { 0, 20, 30 }, history.list.Select(o => o.status));
            var entry = history.list[2];
            // The note holds a comma, double quotes and a line break, and the test expects them
            // back unchanged.
            Assert.Equal(new[] { "鈴木 次郎", "関東グループ", "東京2号機", "山田 太郎", "再検査, \"0.12\"\n乗務中止" },
                new[] { entry.update_worker_name, entry.roller_basegroup_name, entry.device_name, entry.worker_name, entry.note });
            Assert.Equal(6, entry.diff_body_temperature);
        }

        [Fact]
        public async Task A_refused_call_gives_false_and_the_servers_error_text()
        {
            // A password that does not match the user's, so the server answers with the text
            // checked below.
            var login = new Api.V3.login(LOGIN_ID, "d3Jvbmc=");
            // An empty company id makes the stub's Call.Param throw BadParameter, which the server
            // returns as a 400 with that message.
            var device = new Api.V3.list_device(LOGIN_ID, PASSWORD, "");

            Assert.Equal("ログインIDまたはパスワードが正しくありません。", await refused(login));
            Assert.Equal("パラメータ company_id がありません。", await refused(device));
        }

        [Fact]
        public async Task The_queue_answers_calls_made_at_once_and_a_second_await_shares_the_first()
        {
            var bases = new Api.V3.list_base(LOGIN_ID, PASSWORD);
            var companies = new Api.V3.list_company(LOGIN_ID, PASSWORD);
            // The same bases object is awaited twice before either call completes, alongside a
            // call on another object.
            var calls = new[] { bases.accessAync(), bases.accessAync(), companies.accessAync() };

            // All three calls must report true, and both objects must end with their full lists: 3
            // bases and 2 companies.
            Assert.Equal(new[] { true, true, true }, await Task.WhenAll(calls));
            Assert.Equal(3, bases.list.Count);
            Assert.Equal(2, companies.list.Count);
        }
    }
}
