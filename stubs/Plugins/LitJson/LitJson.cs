// Stand-in for LitJson (JsonMapper, JsonData, JsonWriter), handing the parsing and writing on to System.Text.Json. The project's own LitJson fragment (ExporterFunc, Condition) is in src.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace LitJson
{
    // A JSON value: an object, array, string, number or boolean. JSON null reads as a null JsonData.
    public class JsonData
    {
        private enum Kind
        {
            Object,
            Array,
            String,
            Number,
            Boolean,
        }

        private Kind mKind = Kind.Object;
        private Dictionary<string, JsonData> mObject = new Dictionary<string, JsonData>();
        private List<JsonData> mArray;
        private string mText;
        private bool mBool;

        // An empty object.
        public JsonData()
        {
        }

        // The member called name of an object; null when there is none (or this is not an object).
        public JsonData this[string name]
        {
            get
            {
                JsonData v;
                if (mKind == Kind.Object && mObject.TryGetValue(name, out v))
                {
                    return v;
                }
                return null;
            }
        }

        // The value as text: a string as it is, a number or boolean written out.
        public override string ToString()
        {
            switch (mKind)
            {
                case Kind.String:
                case Kind.Number:
                    return mText;
                case Kind.Boolean:
                    return mBool ? "True" : "False";
                case Kind.Array:
                    return "JsonData array";
                default:
                    return "JsonData object";
            }
        }

        // The value as JSON text.
        public string ToJson()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.Default }))
                {
                    Write(w);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        private void Write(Utf8JsonWriter w)
        {
            switch (mKind)
            {
                case Kind.String:
                    w.WriteStringValue(mText);
                    break;
                case Kind.Number:
                    w.WriteRawValue(mText);
                    break;
                case Kind.Boolean:
                    w.WriteBooleanValue(mBool);
                    break;
                case Kind.Array:
                    w.WriteStartArray();
                    foreach (JsonData d in mArray)
                    {
                        WriteValue(w, d);
                    }
                    w.WriteEndArray();
                    break;
                default:
                    w.WriteStartObject();
                    foreach (KeyValuePair<string, JsonData> kv in mObject)
                    {
                        w.WritePropertyName(kv.Key);
                        WriteValue(w, kv.Value);
                    }
                    w.WriteEndObject();
                    break;
            }
        }

        private static void WriteValue(Utf8JsonWriter w, JsonData d)
        {
            if (d == null)
            {
                w.WriteNullValue();
            }
            else
            {
                d.Write(w);
            }
        }

        internal static JsonData From(JsonElement e)
        {
            JsonData d = new JsonData();
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        d.mObject[p.Name] = From(p.Value);
                    }
                    break;
                case JsonValueKind.Array:
                    d.mKind = Kind.Array;
                    d.mObject = null;
                    d.mArray = new List<JsonData>();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        d.mArray.Add(From(item));
                    }
                    break;
                case JsonValueKind.String:
                    d.mKind = Kind.String;
                    d.mObject = null;
                    d.mText = e.GetString();
                    break;
                case JsonValueKind.Number:
                    d.mKind = Kind.Number;
                    d.mObject = null;
                    d.mText = NumberText(e);
                    break;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    d.mKind = Kind.Boolean;
                    d.mObject = null;
                    d.mBool = e.GetBoolean();
                    break;
                default:
                    return null;
            }
            return d;
        }

        // Integers as written; other numbers in their shortest round-trip form (1.0 -> "1").
        private static string NumberText(JsonElement e)
        {
            long l;
            if (e.TryGetInt64(out l))
            {
                return l.ToString(CultureInfo.InvariantCulture);
            }
            return e.GetDouble().ToString("R", CultureInfo.InvariantCulture);
        }
    }

    // The writer LitJson's exporters write to (the project's ExporterFunc delegates name it).
    public class JsonWriter
    {
    }

    public static class JsonMapper
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
        };

        // Parses json into a JsonData tree (null for JSON null).
        public static JsonData ToObject(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return JsonData.From(doc.RootElement);
            }
        }

        // Reads json into a T; public fields and properties are filled by name.
        public static T ToObject<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, Options);
        }

        // Writes obj's public fields and properties as JSON.
        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return "null";
            }
            return JsonSerializer.Serialize(obj, obj.GetType(), Options);
        }
    }
}
