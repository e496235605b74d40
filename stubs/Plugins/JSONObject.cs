// Stand-in for the JSONObject library: a parsed JSON tree on System.Text.Json
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

// An object keeps its values in `list` and their names in `keys`; an array keeps its items in `list`; a
// string is in `str`, a number in `n`. Text that is not JSON gives a null value (list and str null).
public class JSONObject
{
    public List<JSONObject> list;
    public List<string> keys;
    public string str;
    public float n;
    private string mJson = "null";

    public JSONObject(string str)
    {
        try
        {
            Set(JsonNode.Parse(str ?? ""));
        }
        catch (JsonException)
        {
        }
    }

    private JSONObject(JsonNode node)
    {
        Set(node);
    }

    private void Set(JsonNode node)
    {
        if (node == null)
        {
            return;
        }
        mJson = node.ToJsonString(new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        if (node is JsonObject)
        {
            list = new List<JSONObject>();
            keys = new List<string>();
            foreach (KeyValuePair<string, JsonNode> pair in node.AsObject())
            {
                keys.Add(pair.Key);
                list.Add(new JSONObject(pair.Value));
            }
        }
        else if (node is JsonArray)
        {
            list = new List<JSONObject>();
            foreach (JsonNode item in node.AsArray())
            {
                list.Add(new JSONObject(item));
            }
        }
        else if (node.GetValueKind() == JsonValueKind.String)
        {
            str = node.GetValue<string>();
        }
        else if (node.GetValueKind() == JsonValueKind.Number)
        {
            n = node.GetValue<float>();
        }
    }

    // The value of that name in an object; null when there is none.
    public JSONObject this[string index]
    {
        get
        {
            int i = keys == null ? -1 : keys.IndexOf(index);
            return i < 0 ? null : list[i];
        }
    }

    public override string ToString()
    {
        return mJson;
    }
}
