/*
 * The small JSON reader of the JSONObject Unity script that PaymentVerifer reads store receipts
 * with: parse a text, look up a field, read a string value. Built on System.Text.Json.
 */
using System.Text.Json;

public class JSONObject
{
    private JsonElement m_element;
    private bool m_valid = false;

    /// <summary>
    /// The value of a string node (a number or boolean gives its text); null otherwise.
    /// </summary>
    public string str;

    public JSONObject(string json)
    {
        using (JsonDocument doc = JsonDocument.Parse(json))
        {
            SetElement(doc.RootElement.Clone());
        }
    }

    private JSONObject(JsonElement element)
    {
        SetElement(element);
    }

    private void SetElement(JsonElement element)
    {
        m_element = element;
        m_valid = true;
        if (element.ValueKind == JsonValueKind.String)
        {
            str = element.GetString();
        }
        else if (element.ValueKind == JsonValueKind.Number || element.ValueKind == JsonValueKind.True || element.ValueKind == JsonValueKind.False)
        {
            str = element.GetRawText();
        }
    }

    /// <summary>
    /// The field of an object node, or null when there is none.
    /// </summary>
    public JSONObject GetField(string name)
    {
        JsonElement field;
        if (m_valid && m_element.ValueKind == JsonValueKind.Object && m_element.TryGetProperty(name, out field))
        {
            return new JSONObject(field);
        }
        return null;
    }
}
