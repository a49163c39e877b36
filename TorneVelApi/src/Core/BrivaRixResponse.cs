/*
 * Holds a success flag and raw JSON text, and turns that text into string-keyed maps whose values
 * are wrapped in BrivaRixValue, for either one JSON object or an array of objects. BrivaRixValue
 * then reads each element as a typed value, and its nullable readers map JSON null to null instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Encodings.Web;
using System.Text.Json;
using TorneVel.Api.Core;

namespace TorneVel.Api.Core
{
  internal class BrivaRixResponse
  {
    public bool Success { get; private set; }
    public string Content { get; private set; }

    public BrivaRixResponse(bool success, string content)
    {
      Success = success;
      Content = content;
    }

    /// <summary>
    /// Content must be a single JSON object, or the deserializer throws; a top-level JSON null
    /// gives a null result, so ToDictionary throws.
    /// </summary>
    public Dictionary<string, BrivaRixValue> getContentValues()
    {
      JsonSerializerOptions options = new JsonSerializerOptions
      {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        WriteIndented = true
      };
      return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(Content, options)
        .ToDictionary(e => e.Key, e => new BrivaRixValue(e.Value));
    }

    /// <summary>
    /// Content must be a JSON array of objects; for example [{"a":1},{"a":2}] yields two maps, each
    /// with key "a".
    /// </summary>
    public List<Dictionary<string, BrivaRixValue>> getContentValuesList()
    {
      JsonSerializerOptions options = new JsonSerializerOptions
      {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
      };
      return JsonSerializer.Deserialize<List<Dictionary<string, JsonElement>>>(Content, options)
        .Select(o => o.ToDictionary(e => e.Key, e => new BrivaRixValue(e.Value))).ToList();
    }
  }

  internal class BrivaRixValue
  {
    private JsonElement json;

    public BrivaRixValue(JsonElement json)
    {
      this.json = json;
    }

    public string valueAsString()
    {
      return json.GetString();
    }

    public int valueAsInt()
    {
      return json.GetInt32();
    }

    /// <summary>
    /// Only JSON null yields null; a string or other non-number still throws from GetInt32.
    /// </summary>
    public int? valueAsIntN()
    {
      if (json.ValueKind == JsonValueKind.Null)
      {
        return null;
      }
      return json.GetInt32();
    }

    public bool valueAsBool()
    {
      return json.GetBoolean();
    }

    public bool? valueAsBoolN()
    {
      if (json.ValueKind == JsonValueKind.Null)
      {
        return null;
      }
      return json.GetBoolean();
    }

    public DateTime valueAsDateTime()
    {
      // Parsing uses the current culture's date rules, so the same text can give different dates
      // on differently configured machines.
      return DateTime.Parse(json.GetString());
    }

    public DateTime? valueAsDateTimeN()
    {
      string dateStr = json.GetString();
      // An empty string is treated like JSON null, which GetString returns as null.
      if (dateStr == null || dateStr.Length == 0) { return null; }
      return DateTime.Parse(dateStr);
    }
  }
}
