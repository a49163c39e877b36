// TorneVelServer: a stand-in for the TorneVel alcohol-check (点呼) service, which can't be reached
// from here. It serves every end point that the client in TorneVelApi calls, under /api, and
// computes each answer from data.json and the request: the user from the Basic Authorization
// header (login id and the Base64 of the password), filters by date, base and company, names
// joined from the ids, diff_* from the worker's previous roll, and history snapshots of the rolls.
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

var app = WebApplication.CreateBuilder(args).Build();
var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")))!.AsObject();

IEnumerable<JsonObject> Rows(string table) => data[table]!.AsArray().Select(row => row!.AsObject());

JsonObject? Find(string table, string key, JsonNode? value) =>
    value == null ? null : Rows(table).FirstOrDefault(row => row[key]?.ToJsonString() == value.ToJsonString());

JsonObject Pick(JsonObject row, params string[] keys) =>
    new JsonObject(keys.Select(key => KeyValuePair.Create(key, row[key]?.DeepClone())));

JsonArray JsonList(IEnumerable<JsonObject> rows) => new JsonArray(rows.ToArray<JsonNode?>());

string DateOf(JsonObject roll) => ((string)roll["timestamp"]!)[..10];

JsonObject BaseOf(JsonObject worker) => Find("bases", "base_id", worker["base_id"])!;

JsonObject GroupOf(JsonObject worker) => Find("basegroups", "basegroup_id", BaseOf(worker)["basegroup_id"])!;

JsonObject WorkerOf(JsonObject roll) => Find("workers", "worker_id", roll["worker_id"])!;

IEnumerable<JsonObject> RollsOfBase(int base_id) => Rows("rolls").Where(roll => (int)WorkerOf(roll)["base_id"]! == base_id);

string[] checkKeys = ["check_01", "check_02", "check_03", "check_04", "check_05"];
string[] rollV1 = ["roll_id", "device_id", "worker_id", "timestamp", "div", "alcohol", "alcohol_re", .. checkKeys, "status"];
string[] rollV2 = [.. rollV1, "type", "roller_id", "car_id", "instruction_id", "weather", "origin", "destination",
    "health_opt", "body_temperature", "blood_pressure_top", "blood_pressure_bottom"];
string[] measured = ["body_temperature", "blood_pressure_top", "blood_pressure_bottom"];

// The change of a value from the worker's latest earlier roll that has it; null when there is none.
int? Diff(JsonObject roll, string key)
{
    var value = (int?)roll[key];
    var previous = Rows("rolls")
        .Where(other => (string?)other["worker_id"] == (string?)roll["worker_id"]
            && string.CompareOrdinal((string)other["timestamp"]!, (string)roll["timestamp"]!) < 0
            && other[key] != null)
        .OrderByDescending(other => (string)other["timestamp"]!, StringComparer.Ordinal)
        .Select(other => (int?)other[key])
        .FirstOrDefault();
    return value - previous;
}

// A roll with every V3 key: its own values, the names of its ids and the diffs.
JsonObject RollV3(JsonObject roll)
{
    var worker = WorkerOf(roll);
    var home = BaseOf(worker);
    var result = Pick(roll, [.. rollV2, "schedule_datetime", "check_license"]);
    result["device_name"] = Find("devices", "device_id", roll["device_id"])!["device_name"]!.DeepClone();
    result["base_id"] = home["base_id"]!.DeepClone();
    result["base_name"] = home["base_name"]!.DeepClone();
    result["worker_name"] = worker["worker_name"]!.DeepClone();
    result["roller_name"] = Find("workers", "worker_id", roll["roller_id"])!["worker_name"]!.DeepClone();
    result["car_name"] = Find("cars", "car_id", roll["car_id"])?["car_name"]?.DeepClone();
    result["content"] = Find("instructions", "id", roll["instruction_id"])?["content"]?.DeepClone();
    foreach (var key in measured)
    {
        result["diff_" + key] = Diff(roll, key);
    }
    return result;
}

// One history entry: the roll as that update left it (the entry's own keys replace the roll's),
// with the updater, the driver and the roller each named with his base and base group.
JsonObject History(JsonObject entry)
{
    var snapshot = Find("rolls", "roll_id", entry["roll_id"])!.DeepClone().AsObject();
    foreach (var pair in entry)
    {
        snapshot[pair.Key] = pair.Value?.DeepClone();
    }
    var roll = RollV3(snapshot);
    var updater = Find("workers", "worker_id", entry["update_worker_id"])!;
    var worker = WorkerOf(snapshot);
    var roller = Find("workers", "worker_id", snapshot["roller_id"])!;
    roll["roll_history_id"] = entry["roll_history_id"]!.DeepClone();
    roll["update_timestamp"] = entry["update_timestamp"]!.DeepClone();
    roll["update_worker_name"] = updater["worker_name"]!.DeepClone();
    roll["update_base_name"] = BaseOf(updater)["base_name"]!.DeepClone();
    roll["update_basegroup_name"] = GroupOf(updater)["basegroup_name"]!.DeepClone();
    roll["basegroup_name"] = GroupOf(worker)["basegroup_name"]!.DeepClone();
    roll["roller_base_name"] = BaseOf(roller)["base_name"]!.DeepClone();
    roll["roller_basegroup_name"] = GroupOf(roller)["basegroup_name"]!.DeepClone();
    roll["note"] = entry["note"]!.DeepClone();
    return Pick(roll, ["roll_history_id", "update_timestamp", "update_worker_name", "update_base_name",
        "update_basegroup_name", "device_name", "basegroup_name", "base_name", "worker_name", "schedule_datetime",
        "timestamp", "div", "type", "roller_basegroup_name", "roller_base_name", "roller_name", "car_name", "content",
        "weather", "origin", "destination", "alcohol", "alcohol_re", "check_license", .. checkKeys, "status",
        "health_opt", .. measured, .. measured.Select(key => "diff_" + key), "note"]);
}

JsonObject Check(JsonObject home) => Pick(home, ["check_1", "check_2", "check_3", "check_4", "check_5",
    "no_check_1", "no_check_2", "no_check_3", "no_check_4", "no_check_5"]);

IEnumerable<JsonObject> RollsOn(Call call)
{
    var date = call.Date("date");
    return Rows("rolls").Where(roll => DateOf(roll) == date).Select(RollV3).ToList();
}

JsonArray Devices(string[] keys) => JsonList(Rows("devices").Select(device => Pick(device, keys)));

JsonArray Workers(string[] keys) => JsonList(Rows("workers").Select(worker => Pick(worker, keys)));

var endPoints = new Dictionary<string, Func<Call, JsonNode>>
{
    ["/v1/login"] = call => Pick(call.User, "login_id", "name"),
    ["/v3/login"] = call => Pick(call.User, "login_id", "name"),
    ["/v2/login"] = call =>
    {
        var home = Find("bases", "base_id", call.User["base_id"])!;
        var result = Pick(call.User, "login_id", "name");
        result["base_name"] = home["base_name"]!.DeepClone();
        result["health_opt"] = home["health_opt"]!.DeepClone();
        return result;
    },
    ["/v1/list_device"] = call => Devices(["device_id", "device_name"]),
    ["/v2/list_device"] = call => Devices(["device_id", "device_name"]),
    ["/v3/list_device"] = call =>
    {
        var company_id = call.Param("company_id");
        return JsonList(Rows("devices")
            .Where(device => (string?)Find("basegroups", "basegroup_id", device["basegroup_id"])!["company_id"] == company_id)
            .Select(device => Pick(device, "device_id", "device_name", "basegroup_id")));
    },
    ["/v1/list_worker"] = call => Workers(["worker_id", "worker_name"]),
    ["/v2/list_worker"] = call => Workers(["worker_id", "worker_name"]),
    ["/v3/list_worker"] = call => Workers(["base_id", "worker_id", "worker_name"]),
    ["/v1/list_roll"] = call => JsonList(RollsOn(call).Select(roll => Pick(roll, rollV1))),
    ["/v2/list_roll"] = call => JsonList(RollsOn(call).Select(roll => Pick(roll, rollV2))),
    ["/v3/list_roll"] = call => JsonList(RollsOn(call)),
    ["/v2/get_check"] = call => Check(Find("bases", "base_id", call.User["base_id"])!),
    ["/v3/list_check"] = call => JsonList(Rows("bases").Select(home =>
    {
        var result = Check(home);
        result["base_id"] = home["base_id"]!.DeepClone();
        result["health_opt"] = home["health_opt"]!.DeepClone();
        return result;
    })),
    ["/v2/list_car"] = call => JsonList(Rows("cars").Select(car => Pick(car, "car_id", "car_name"))),
    ["/v3/list_car"] = call => JsonList(Rows("cars").Select(car => Pick(car, "car_id", "base_id", "car_name"))),
    ["/v2/list_instruction"] = call => JsonList(Rows("instructions").Select(item => Pick(item, "id", "content"))),
    ["/v3/list_instruction"] = call => JsonList(Rows("instructions").Select(item => Pick(item, "id", "base_id", "content"))),
    ["/v3/list_base"] = call => JsonList(Rows("bases").Select(home => Pick(home, "base_id", "base_name", "check_license"))),
    ["/v3/list_basegroup"] = call =>
    {
        var company_id = call.Param("company_id");
        return JsonList(Rows("basegroups").Where(group => (string?)group["company_id"] == company_id)
            .Select(group => Pick(group, "basegroup_id", "basegroup_name")));
    },
    ["/v3/list_company"] = call => JsonList(Rows("companies").Select(company => Pick(company, "company_id", "company_name"))),
    ["/v3/list_roll_date"] = call =>
    {
        var from = DateTime.ParseExact(call.Date("from_date"), "yyyy-MM-dd", CultureInfo.InvariantCulture);
        var to = DateTime.ParseExact(call.Date("to_date"), "yyyy-MM-dd", CultureInfo.InvariantCulture);
        var rolls = RollsOfBase(call.Int("base_id")).ToList();
        var days = new JsonArray();
        for (var day = from; day <= to; day = day.AddDays(1))
        {
            var date = day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            days.Add(new JsonObject { ["date"] = date, ["count"] = rolls.Count(roll => DateOf(roll) == date).ToString(CultureInfo.InvariantCulture) });
        }
        return days;
    },
    ["/v3/list_roll_history"] = call =>
    {
        var date = call.Date("date");
        var roll_ids = RollsOfBase(call.Int("base_id")).Where(roll => DateOf(roll) == date)
            .Select(roll => (string)roll["roll_id"]!).ToHashSet();
        return JsonList(Rows("roll_history").Where(entry => roll_ids.Contains((string)entry["roll_id"]!))
            .OrderBy(entry => (string)entry["update_timestamp"]!, StringComparer.Ordinal).Select(History));
    },
};

JsonObject? Authenticate(HttpRequest request)
{
    var header = request.Headers.Authorization.ToString();
    if (!header.StartsWith("Basic ", StringComparison.Ordinal))
    {
        return null;
    }
    string pair;
    try
    {
        pair = Encoding.UTF8.GetString(Convert.FromBase64String(header[6..].Trim()));
    }
    catch (FormatException)
    {
        return null;
    }
    var colon = pair.IndexOf(':');
    var user = colon < 0 ? null : Find("users", "login_id", JsonValue.Create(pair[..colon]));
    if (user == null)
    {
        return null;
    }
    // The client sends the password Base64-encoded, as its constructors document.
    var password = Convert.ToBase64String(Encoding.UTF8.GetBytes((string)user["password"]!));
    return pair[(colon + 1)..] == password ? user : null;
}

IResult Reply(int status, JsonNode body) =>
    Results.Content(body.ToJsonString(), "application/json; charset=utf-8", Encoding.UTF8, status);

IResult Failure(int status, string message) => Reply(status, new JsonObject { ["error"] = message });

app.MapPost("/api/{version}/{name}", async (HttpRequest request, string version, string name) =>
{
    if (!endPoints.TryGetValue($"/{version}/{name}", out var endPoint))
    {
        return Failure(404, $"/{version}/{name} はありません。");
    }
    var user = Authenticate(request);
    if (user == null)
    {
        return Failure(401, "ログインIDまたはパスワードが正しくありません。");
    }
    var body = await new StreamReader(request.Body, Encoding.UTF8).ReadToEndAsync();
    Dictionary<string, string?> parameters;
    try
    {
        parameters = string.IsNullOrWhiteSpace(body) ? [] : JsonSerializer.Deserialize<Dictionary<string, string?>>(body) ?? [];
    }
    catch (JsonException)
    {
        return Failure(400, "リクエストの形式が正しくありません。");
    }
    try
    {
        return Reply(200, endPoint(new Call(user, parameters)));
    }
    catch (BadParameter ex)
    {
        return Failure(400, ex.Message);
    }
});

app.Run();

/// <summary>One request: the logged-in user and the body's parameters, each read and checked by name.</summary>
record Call(JsonObject User, Dictionary<string, string?> Parameters)
{
    public string Param(string name) =>
        Parameters.TryGetValue(name, out var value) && !string.IsNullOrEmpty(value)
            ? value
            : throw new BadParameter($"パラメータ {name} がありません。");

    public string Date(string name) =>
        DateTime.TryParseExact(Param(name), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out _)
            ? Param(name)
            : throw new BadParameter($"パラメータ {name} は yyyy-MM-dd の日付ではありません。");

    public int Int(string name) =>
        int.TryParse(Param(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value)
            ? value
            : throw new BadParameter($"パラメータ {name} は整数ではありません。");
}

class BadParameter(string message) : Exception(message);
