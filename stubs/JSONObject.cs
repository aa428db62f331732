// Stand-in for the asset-store JSONObject class: a small JSON tree whose parsing and writing hand on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

/// <summary>
/// One JSON value: an object (ordered keys, duplicates allowed, as AddField appends), an array,
/// a string, a number, a bool or null. Only the members the game's scripts use.
/// </summary>
public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	Type type = Type.NULL;
	List<string> keys;
	List<JSONObject> list;
	string strValue;
	float floatValue;
	long longValue;
	bool isInteger;
	bool boolValue;

	/// <summary>A NULL value; AddField turns it into an object, Add into an array.</summary>
	public JSONObject() { }

	/// <summary>An empty value of the given type.</summary>
	public JSONObject(Type t)
	{
		type = t;
		if (t == Type.OBJECT || t == Type.ARRAY) {
			list = new List<JSONObject>();
			if (t == Type.OBJECT) keys = new List<string>();
		}
	}

	/// <summary>Parses a JSON text. Empty or malformed text gives a NULL value (its indexer then finds nothing).</summary>
	public JSONObject(string str) : this(str, false) { }

	/// <summary>Parses a JSON text; strict is accepted for the callers' sake and changes nothing.</summary>
	public JSONObject(string str, bool strict)
	{
		if (string.IsNullOrWhiteSpace(str)) return;
		try {
			using (JsonDocument doc = JsonDocument.Parse(str)) {
				CopyFrom(FromElement(doc.RootElement));
			}
		} catch (JsonException) {
			type = Type.NULL;
		}
	}

	JSONObject(JsonElement e) { CopyFrom(FromElement(e)); }

	/// <summary>The float value of a number (0 for anything else).</summary>
	public float f {
		get { return type == Type.NUMBER ? (isInteger ? longValue : floatValue) : 0f; }
	}

	/// <summary>The value of a bool (false for anything else).</summary>
	public bool b {
		get { return type == Type.BOOL && boolValue; }
	}

	/// <summary>The text of a string (null for anything else).</summary>
	public string str {
		get { return type == Type.STRING ? strValue : null; }
	}

	/// <summary>The first field with this key, or null when there is none (or this is not an object).</summary>
	public JSONObject this[string key] {
		get { return GetField(key); }
	}

	/// <summary>The first field with this key, or null when there is none (or this is not an object).</summary>
	public JSONObject GetField(string key)
	{
		if (type != Type.OBJECT) return null;
		int i = keys.IndexOf(key);
		return i < 0 ? null : list[i];
	}

	public void AddField(string key, string value) { AddField(key, MakeString(value)); }
	public void AddField(string key, int value) { AddField(key, MakeInteger(value)); }
	public void AddField(string key, float value) { AddField(key, MakeFloat(value)); }
	public void AddField(string key, bool value) { AddField(key, MakeBool(value)); }

	/// <summary>Appends a field (an existing field with the same key stays: remove it first to replace it).</summary>
	public void AddField(string key, JSONObject value)
	{
		if (type == Type.ARRAY) throw new InvalidOperationException("AddField on a JSON array");
		if (type != Type.OBJECT) {
			type = Type.OBJECT;
			keys = new List<string>();
			list = new List<JSONObject>();
		}
		keys.Add(key);
		list.Add(value ?? new JSONObject());
	}

	/// <summary>Removes the first field with this key, if any.</summary>
	public void RemoveField(string key)
	{
		if (type != Type.OBJECT) return;
		int i = keys.IndexOf(key);
		if (i < 0) return;
		keys.RemoveAt(i);
		list.RemoveAt(i);
	}

	/// <summary>Appends a number to an array (a NULL value becomes an array).</summary>
	public void Add(int value)
	{
		if (type == Type.OBJECT) throw new InvalidOperationException("Add on a JSON object");
		if (type != Type.ARRAY) {
			type = Type.ARRAY;
			keys = null;
			list = new List<JSONObject>();
		}
		list.Add(MakeInteger(value));
	}

	/// <summary>Compact JSON text that the parsing constructor reads back to the same tree.</summary>
	public override string ToString()
	{
		using (MemoryStream ms = new MemoryStream()) {
			JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
			using (Utf8JsonWriter w = new Utf8JsonWriter(ms, options)) {
				Write(w);
			}
			return Encoding.UTF8.GetString(ms.ToArray());
		}
	}

	void Write(Utf8JsonWriter w)
	{
		switch (type) {
		case Type.OBJECT:
			w.WriteStartObject();
			for (int i = 0; i < list.Count; i++) {
				w.WritePropertyName(keys[i]);
				list[i].Write(w);
			}
			w.WriteEndObject();
			break;
		case Type.ARRAY:
			w.WriteStartArray();
			for (int i = 0; i < list.Count; i++) list[i].Write(w);
			w.WriteEndArray();
			break;
		case Type.STRING:
			if (strValue == null) w.WriteNullValue(); else w.WriteStringValue(strValue);
			break;
		case Type.NUMBER:
			if (isInteger) w.WriteNumberValue(longValue);
			else if (float.IsNaN(floatValue)) w.WriteNumberValue(0);        // JSON has no NaN or infinity
			else if (float.IsPositiveInfinity(floatValue)) w.WriteNumberValue(float.MaxValue);
			else if (float.IsNegativeInfinity(floatValue)) w.WriteNumberValue(float.MinValue);
			else w.WriteNumberValue(floatValue);
			break;
		case Type.BOOL:
			w.WriteBooleanValue(boolValue);
			break;
		default:
			w.WriteNullValue();
			break;
		}
	}

	static JSONObject FromElement(JsonElement e)
	{
		JSONObject o;
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			o = new JSONObject(Type.OBJECT);
			foreach (JsonProperty p in e.EnumerateObject()) {
				o.keys.Add(p.Name);
				o.list.Add(new JSONObject(p.Value));
			}
			return o;
		case JsonValueKind.Array:
			o = new JSONObject(Type.ARRAY);
			foreach (JsonElement item in e.EnumerateArray()) o.list.Add(new JSONObject(item));
			return o;
		case JsonValueKind.String:
			return MakeString(e.GetString());
		case JsonValueKind.Number:
			long l;
			if (e.TryGetInt64(out l)) return MakeInteger(l);
			return MakeFloat((float)e.GetDouble());
		case JsonValueKind.True:
			return MakeBool(true);
		case JsonValueKind.False:
			return MakeBool(false);
		default:
			return new JSONObject();
		}
	}

	void CopyFrom(JSONObject o)
	{
		type = o.type;
		keys = o.keys;
		list = o.list;
		strValue = o.strValue;
		floatValue = o.floatValue;
		longValue = o.longValue;
		isInteger = o.isInteger;
		boolValue = o.boolValue;
	}

	static JSONObject MakeString(string s) { JSONObject o = new JSONObject(Type.STRING); o.strValue = s; return o; }
	static JSONObject MakeInteger(long v) { JSONObject o = new JSONObject(Type.NUMBER); o.longValue = v; o.isInteger = true; return o; }
	static JSONObject MakeFloat(float v) { JSONObject o = new JSONObject(Type.NUMBER); o.floatValue = v; return o; }
	static JSONObject MakeBool(bool v) { JSONObject o = new JSONObject(Type.BOOL); o.boolValue = v; return o; }
}
