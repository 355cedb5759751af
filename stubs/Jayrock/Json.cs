// Stand-in for the Jayrock JSON library: the members the add-in calls, handing the JSON reading
// and writing on to Newtonsoft.Json.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Jayrock.Json
{
    /// <summary>A JSON object: a dictionary by member name whose indexer gives null for a missing member.</summary>
    public class JsonObject : Hashtable
    {
    }

    /// <summary>A JSON array.</summary>
    public class JsonArray : System.Collections.Generic.List<object>
    {
    }

    /// <summary>The JSON null.</summary>
    public sealed class JsonNull
    {
        public static bool LogicallyEquals(object o) => o == null || o is JsonNull;
    }

    public interface IJsonExportable { void Export(Jayrock.Json.Conversion.ExportContext context, JsonWriter writer); }
    public interface IJsonImportable { void Import(Jayrock.Json.Conversion.ImportContext context, JsonReader reader); }

    public abstract class JsonReader
    {
        internal abstract JToken ReadToken();
    }

    public class JsonTextReader : JsonReader
    {
        private readonly TextReader reader;
        public JsonTextReader(TextReader reader) { this.reader = reader; }

        internal override JToken ReadToken()
        {
            using (var json = new Newtonsoft.Json.JsonTextReader(reader) { DateParseHandling = Newtonsoft.Json.DateParseHandling.None, CloseInput = false })
                return JToken.ReadFrom(json);
        }
    }

    public abstract class JsonWriter
    {
        internal abstract void WriteToken(JToken token);
    }

    public class JsonTextWriter : JsonWriter
    {
        private readonly TextWriter writer;
        public JsonTextWriter(TextWriter writer) { this.writer = writer; }
        internal override void WriteToken(JToken token) => writer.Write(token.ToString(Newtonsoft.Json.Formatting.None));
    }
}

namespace Jayrock.Json.Conversion
{
    public class ImportContext
    {
        /// <summary>Reads one value: objects as JsonObject, arrays as JsonArray, numbers as long or double.</summary>
        public object Import(JsonReader reader) => FromToken(reader.ReadToken());

        private static object FromToken(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var obj = new JsonObject();
                    foreach (var property in ((JObject)token).Properties()) obj[property.Name] = FromToken(property.Value);
                    return obj;
                case JTokenType.Array:
                    var array = new JsonArray();
                    foreach (var item in token) array.Add(FromToken(item));
                    return array;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    // Numbers come back as whatever Newtonsoft's JValue holds, such as long,
                    // double or BigInteger, unlike Jayrock, whose own importer gives a JsonNumber.
                    return ((JValue)token).Value;
            }
        }
    }

    public class ExportContext
    {
        public void Export(object value, JsonWriter writer) => writer.WriteToken(ToToken(value));

        private static JToken ToToken(object value)
        {
            if (value == null || value is JsonNull) return JValue.CreateNull();
            if (value is string s) return new JValue(s);
            if (value is IDictionary dictionary)
                return new JObject(dictionary.Keys.Cast<object>().Select(k => new JProperty(k.ToString(), ToToken(dictionary[k]))));
            if (value is IEnumerable enumerable) return new JArray(enumerable.Cast<object>().Select(ToToken));
            return new JValue(value);
        }
    }
}

namespace Jayrock.JsonRpc
{
    /// <summary>An error reported by the other side of a JSON-RPC call.</summary>
    public class JsonRpcException : Exception
    {
        public JsonRpcException(string message) : base(message) { }
    }
}
