using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Numerics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// A JSON object as a tree: objects are Hashtables, arrays ArrayLists, numbers long or double,
/// then strings, bools and null. The getters treat a JSON null like a missing key, and a value
/// that can't be read as the asked type likewise.
/// </summary>
public class JSONWrapper : IJSONEntity, IJSONEncodable {
	public delegate IJSONEntity GetDefaultEntity();

	/// <summary>
	/// The element key that names an element's type for GetList with factories.
	/// </summary>
	const string TypeKey = "_type";

	public IDictionary data { get; private set; }
	bool valid;

	public JSONWrapper() {
		data = new Hashtable();
		valid = true;
	}

	/// <summary>
	/// Text that is not a JSON object leaves the wrapper empty and not IsValid().
	/// </summary>
	public JSONWrapper(string json) {
		object tree;
		valid = TryParse(json, out tree) && tree is IDictionary;
		data = valid ? (IDictionary)tree : new Hashtable();
	}

	JSONWrapper(IDictionary data) {
		this.data = data;
		valid = true;
	}

	public bool IsValid() {
		return valid;
	}

	/// <summary>
	/// Takes the other wrapper's tree (shared, not copied).
	/// </summary>
	public void PopulateFromJSON(JSONWrapper json) {
		data = json.data;
		valid = json.valid;
	}

	/// <summary>
	/// Fills value and returns true when the key holds a value readable as T: a primitive, a string,
	/// an enum (name or number), or an IJSONEntity (populated in place when value is not null; a
	/// MongoDate is always new). Otherwise value is left as it was.
	/// </summary>
	public bool Get<T>(string key, ref T value) {
		object result;
		if (!TryConvert(Raw(key), typeof(T), value, out result)) return false;
		value = (T)result;
		return true;
	}

	/// <summary>
	/// Adds the readable elements of the array at key to value (a new list when null).
	/// </summary>
	public bool Get<T>(string key, ref List<T> value) {
		var array = Raw(key) as IList;
		if (array == null) return false;
		if (value == null) value = new List<T>();
		foreach (object element in array) {
			object result;
			if (TryConvert(element, typeof(T), null, out result)) value.Add((T)result);
		}
		return true;
	}

	/// <summary>
	/// A new entity read from key, or null when it is missing.
	/// </summary>
	public T Get<T>(string key) where T : class, IJSONEntity, new() {
		T value = null;
		Get(key, ref value);
		return value;
	}

	/// <summary>
	/// Empty when the key is missing.
	/// </summary>
	public List<T> GetList<T>(string key) {
		var list = new List<T>();
		Get(key, ref list);
		return list;
	}

	/// <summary>
	/// Each element's "_type" string picks its factory; elements of an unknown type are skipped.
	/// Empty when the key is missing.
	/// </summary>
	public List<T> GetList<T>(string key, Dictionary<string, GetDefaultEntity> factories) {
		var list = new List<T>();
		var array = Raw(key) as IList;
		if (array == null) return list;
		foreach (object element in array) {
			var fields = element as IDictionary;
			var type = fields == null ? null : fields[TypeKey] as string;
			GetDefaultEntity factory;
			if (type == null || !factories.TryGetValue(type, out factory)) continue;
			IJSONEntity entity = factory();
			entity.PopulateFromJSON(new JSONWrapper(fields));
			if (entity is T) list.Add((T)entity);
		}
		return list;
	}

	/// <summary>
	/// The object at key as a dictionary of its readable values. Empty when the key is missing.
	/// </summary>
	public Dictionary<string, T> GetDictionary<T>(string key) {
		var dictionary = new Dictionary<string, T>();
		var fields = Raw(key) as IDictionary;
		if (fields == null) return dictionary;
		foreach (DictionaryEntry entry in fields) {
			object result;
			if (TryConvert(entry.Value, typeof(T), null, out result)) dictionary[(string)entry.Key] = (T)result;
		}
		return dictionary;
	}

	public T GetEnum<T>(string key, T def) where T : struct, Enum {
		Get(key, ref def);
		return def;
	}

	public int GetInt(string key, int def) {
		Get(key, ref def);
		return def;
	}

	public float GetFloat(string key, float def) {
		Get(key, ref def);
		return def;
	}

	public bool GetBool(string key, bool def) {
		Get(key, ref def);
		return def;
	}

	public string GetString(string key, string def) {
		Get(key, ref def);
		return def;
	}

	/// <summary>
	/// Stores a primitive, string or null as it is, and an IJSONEncodable (a MongoDate, a
	/// JSONWrapper...) as the JSON object it writes.
	/// </summary>
	public void Put(string key, object value) {
		data[key] = Encode(value);
	}

	public void Put<T>(string key, List<T> value) {
		if (value == null) {
			data[key] = null;
			return;
		}
		var array = new ArrayList(value.Count);
		foreach (T element in value) array.Add(Encode(element));
		data[key] = array;
	}

	public string ConvertToJSON() {
		return JsonConvert.SerializeObject(data);
	}

	public override string ToString() {
		return ConvertToJSON();
	}

	object Raw(string key) {
		return data.Contains(key) ? data[key] : null;
	}

	static object Encode(object value) {
		var encodable = value as IJSONEncodable;
		if (encodable == null) return value;
		object tree;
		return TryParse(encodable.ConvertToJSON(), out tree) ? tree : null;
	}

	static bool TryConvert(object raw, Type type, object existing, out object result) {
		result = null;
		if (raw == null) return false;
		if (type == typeof(MongoDate) && IsNumber(raw)) {
			if (!TryConvert(raw, typeof(int), null, out result)) return false;
			result = new MongoDate((int)result);
			return true;
		}
		if (type == typeof(MongoID) && raw is string) {
			result = new MongoID { _id = (string)raw };
			return true;
		}
		if (type.IsInstanceOfType(raw)) {
			result = raw;
			return true;
		}
		if (typeof(IJSONEntity).IsAssignableFrom(type)) {
			var fields = raw as IDictionary;
			if (fields == null) return false;
			var entity = type == typeof(MongoDate) ? null : existing as IJSONEntity;
			if (entity == null) entity = (IJSONEntity)Activator.CreateInstance(type);
			entity.PopulateFromJSON(new JSONWrapper(fields));
			result = entity;
			return true;
		}
		if (type.IsEnum) {
			if (raw is string) return Enum.TryParse(type, (string)raw, true, out result);
			if (!IsNumber(raw) || !TryConvert(raw, typeof(long), null, out result)) return false;
			result = Enum.ToObject(type, (long)result);
			return true;
		}
		if (!(raw is IConvertible) || !(type.IsPrimitive || type == typeof(string))) return false;
		try {
			result = Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);
			return true;
		} catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) {
			return false;
		}
	}

	static bool IsNumber(object value) {
		return value is long || value is int || value is double || value is float;
	}

	static bool TryParse(string text, out object tree) {
		tree = null;
		if (text == null) return false;
		try {
			using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None }) {
				JToken token = JToken.ReadFrom(reader);
				if (reader.Read()) return false;
				tree = ToTree(token);
				return true;
			}
		} catch (JsonException) {
			return false;
		}
	}

	static object ToTree(JToken token) {
		switch (token.Type) {
			case JTokenType.Object:
				var fields = new Hashtable();
				foreach (JProperty property in ((JObject)token).Properties()) fields[property.Name] = ToTree(property.Value);
				return fields;
			case JTokenType.Array:
				var array = new ArrayList();
				foreach (JToken element in (JArray)token) array.Add(ToTree(element));
				return array;
			default:
				object value = ((JValue)token).Value;
				return value is BigInteger ? (double)(BigInteger)value : value;
		}
	}
}
