// Stands in for MiniJSON (MiniJSON.Json): parsing and writing hand on to System.Text.Json.
// Deserialize gives Dictionary<string,object>, List<object>, long, double, string, bool or null (null on bad input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                // Input nested deeper than System.Text.Json's default limit of 64 levels throws
                // JsonException and so gives null. MiniJSON's own parser has no such limit.
                using (var doc = JsonDocument.Parse(json)) return ToObject(doc.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object ToObject(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dic = new Dictionary<string, object>();
                    foreach (var p in e.EnumerateObject()) dic[p.Name] = ToObject(p.Value);
                    return dic;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (var v in e.EnumerateArray()) list.Add(ToObject(v));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static string Serialize(object obj)
        {
            var stream = new MemoryStream();
            using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                Write(w, obj);
            return System.Text.Encoding.UTF8.GetString(stream.ToArray());
        }

        static void Write(Utf8JsonWriter w, object value)
        {
            if (value == null) { w.WriteNullValue(); return; }
            if (value is string s) { w.WriteStringValue(s); return; }
            if (value is bool b) { w.WriteBooleanValue(b); return; }
            if (value is IDictionary dic)
            {
                w.WriteStartObject();
                foreach (DictionaryEntry entry in dic)
                {
                    w.WritePropertyName(entry.Key.ToString());
                    Write(w, entry.Value);
                }
                w.WriteEndObject();
                return;
            }
            if (value is IEnumerable list)
            {
                w.WriteStartArray();
                foreach (var item in list) Write(w, item);
                w.WriteEndArray();
                return;
            }
            if (value is float f)
            {
                w.WriteRawValue(f.ToString("R", CultureInfo.InvariantCulture));
                return;
            }
            if (value is double || value is decimal || value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long || value is ulong)
            {
                w.WriteRawValue(((IFormattable)value).ToString(value is double ? "R" : null, CultureInfo.InvariantCulture));
                return;
            }
            w.WriteStringValue(value.ToString());
        }
    }
}
