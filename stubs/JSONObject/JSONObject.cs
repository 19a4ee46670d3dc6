// Stand-in for the JSONObject library: a JSON tree (null, object, array, string, number, bool); System.Text.Json parses and prints it.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
    private enum Kind { Null, Object, Array, String, Number, Bool }

    private Kind kind;
    private List<string> keys = new List<string>();
    private double n;
    private bool isInteger;
    private bool b;
    public List<JSONObject> list = new List<JSONObject>();
    public string str;
    public long i;

    public JSONObject()
    {
    }

    /// <summary>
    /// The arguments maxDepth, storeExcessLevels and strict are ignored here, though the library
    /// uses them to limit nesting depth and to control how strictly text is parsed.
    /// </summary>
    public JSONObject(string text, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
    {
        if (!string.IsNullOrWhiteSpace(text))
        {
            using (JsonDocument document = JsonDocument.Parse(text))
            {
                Read(document.RootElement);
            }
        }
    }

    private JSONObject(JsonElement element)
    {
        Read(element);
    }

    public bool IsArray
    {
        get { return kind == Kind.Array; }
    }

    public bool IsNull
    {
        get { return kind == Kind.Null; }
    }

    public void Add(JSONObject item)
    {
        kind = Kind.Array;
        list.Add(item);
    }

    public void Add(int value)
    {
        Add((long)value);
    }

    public void Add(long value)
    {
        Add(new JSONObject { kind = Kind.Number, i = value, isInteger = true });
    }

    public void Add(string value)
    {
        Add(new JSONObject { kind = Kind.String, str = value });
    }

    public void AddField(string name, JSONObject value)
    {
        kind = Kind.Object;
        keys.Add(name);
        list.Add(value);
    }

    public void SetField(string name, JSONObject value)
    {
        int index = keys.IndexOf(name);
        if (index < 0)
            AddField(name, value);
        else
            list[index] = value;
    }

    public void SetField(string name, string value)
    {
        SetField(name, new JSONObject { kind = Kind.String, str = value });
    }

    public void SetField(string name, int value)
    {
        SetField(name, new JSONObject { kind = Kind.Number, i = value, isInteger = true });
    }

    public void SetField(string name, float value)
    {
        SetField(name, new JSONObject { kind = Kind.Number, n = value });
    }

    public bool HasField(string name)
    {
        return keys.Contains(name);
    }

    public JSONObject GetField(string name)
    {
        int index = keys.IndexOf(name);
        return index < 0 ? null : list[index];
    }

    public override string ToString()
    {
        MemoryStream stream = new MemoryStream();
        using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
        {
            Write(writer);
        }
        return Encoding.UTF8.GetString(stream.ToArray());
    }

    private void Read(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                kind = Kind.Object;
                foreach (JsonProperty property in element.EnumerateObject())
                    AddField(property.Name, new JSONObject(property.Value));
                break;
            case JsonValueKind.Array:
                kind = Kind.Array;
                foreach (JsonElement item in element.EnumerateArray())
                    list.Add(new JSONObject(item));
                break;
            case JsonValueKind.String:
                kind = Kind.String;
                str = element.GetString();
                break;
            case JsonValueKind.Number:
                kind = Kind.Number;
                isInteger = element.TryGetInt64(out i);
                n = element.GetDouble();
                break;
            case JsonValueKind.True:
            case JsonValueKind.False:
                kind = Kind.Bool;
                b = element.GetBoolean();
                break;
        }
    }

    private void Write(Utf8JsonWriter writer)
    {
        switch (kind)
        {
            case Kind.Object:
                writer.WriteStartObject();
                for (int k = 0; k < keys.Count; k++)
                {
                    writer.WritePropertyName(keys[k]);
                    list[k].Write(writer);
                }
                writer.WriteEndObject();
                break;
            case Kind.Array:
                writer.WriteStartArray();
                foreach (JSONObject item in list)
                    item.Write(writer);
                writer.WriteEndArray();
                break;
            case Kind.String:
                writer.WriteStringValue(str);
                break;
            case Kind.Number:
                if (isInteger)
                    writer.WriteNumberValue(i);
                else
                    writer.WriteNumberValue(n);
                break;
            case Kind.Bool:
                writer.WriteBooleanValue(b);
                break;
            default:
                writer.WriteNullValue();
                break;
        }
    }
}
