// Stand-in for Easy Save 2 (ES2): real; every value is kept under its key, with its type, in es2.json
// in Application.persistentDataPath, read and written on each call so a restart or a new folder sees it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UnityEngine;

public static class ES2
{
	static readonly JsonSerializerOptions Options = new JsonSerializerOptions
	{
		IncludeFields = true,
		NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
		Converters = { new TypedObjectConverter() },
	};

	static string FilePath => Path.Combine(Application.persistentDataPath, "es2.json");

	static JsonObject Read() => File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath)).AsObject() : new JsonObject();

	static void Write(JsonObject data) => File.WriteAllText(FilePath, data.ToJsonString());

	public static bool Exists(string identifier) => Read().ContainsKey(identifier);

	public static void Delete(string identifier)
	{
		JsonObject data = Read();
		if (data.Remove(identifier))
			Write(data);
	}

	// The save folder also holds PlayerPrefs; only ES2's own file goes.
	public static void DeleteDefaultFolder() => File.Delete(FilePath);

	public static void Save<T>(T value, string identifier)
	{
		JsonObject data = Read();
		data[identifier] = value == null ? null : new JsonObject
		{
			["type"] = TypeName(value.GetType()),
			["value"] = Encode(value),
		};
		Write(data);
	}

	public static void Save2DArray<T>(T[,] value, string identifier) => Save(value, identifier);

	public static void Save3DArray<T>(T[,,] value, string identifier) => Save(value, identifier);

	// The saved value as the type it was saved with.
	public static object LoadObject(string identifier)
	{
		JsonNode entry = Read()[identifier];
		return entry == null ? null : Decode(entry["value"], Type.GetType((string)entry["type"], true));
	}

	// The saved value as T: its own type when that is a T, else converted (an int saved, a float loaded).
	public static T Load<T>(string identifier)
	{
		JsonNode entry = Read()[identifier];
		if (entry == null)
			return default(T);
		Type saved = Type.GetType((string)entry["type"], true);
		return (T)Decode(entry["value"], typeof(T).IsAssignableFrom(saved) ? saved : typeof(T));
	}

	public static T[] LoadArray<T>(string identifier) => Load<T[]>(identifier);

	public static List<T> LoadList<T>(string identifier) => Load<List<T>>(identifier);

	public static T[,] Load2DArray<T>(string identifier) => Load<T[,]>(identifier);

	public static T[,,] Load3DArray<T>(string identifier) => Load<T[,,]>(identifier);

	// Short enough to read: the assembly named only outside the core library.
	static string TypeName(Type type) => type.Assembly == typeof(object).Assembly ? type.FullName : type.FullName + ", " + type.Assembly.GetName().Name;

	// Arrays of rank 2 and 3 (which System.Text.Json does not take) as their lengths and their items in order.
	static JsonNode Encode(object value)
	{
		if (value is Array array && array.Rank > 1)
		{
			Array items = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
			int i = 0;
			foreach (object item in array)
				items.SetValue(item, i++);
			return new JsonObject
			{
				["lengths"] = JsonSerializer.SerializeToNode(Enumerable.Range(0, array.Rank).Select(array.GetLength).ToArray()),
				["items"] = JsonSerializer.SerializeToNode(items, items.GetType(), Options),
			};
		}
		return JsonSerializer.SerializeToNode(value, value.GetType(), Options);
	}

	static object Decode(JsonNode node, Type type)
	{
		if (!type.IsArray || type.GetArrayRank() == 1)
			return node.Deserialize(type, Options);
		int[] lengths = node["lengths"].Deserialize<int[]>();
		Array items = (Array)node["items"].Deserialize(type.GetElementType().MakeArrayType(), Options);
		Array array = Array.CreateInstance(type.GetElementType(), lengths);
		int[] index = new int[lengths.Length];
		foreach (object item in items)
		{
			array.SetValue(item, index);
			for (int d = lengths.Length - 1; d >= 0 && ++index[d] == lengths[d]; d--)
				index[d] = 0;
		}
		return array;
	}

	// Values held as object (a T of object, an object[] item, an object field) keep their own type.
	class TypedObjectConverter : JsonConverter<object>
	{
		public override object Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
		{
			JsonObject typed = JsonNode.Parse(ref reader).AsObject();
			return Decode(typed["value"], Type.GetType((string)typed["type"], true));
		}

		public override void Write(Utf8JsonWriter writer, object value, JsonSerializerOptions options)
		{
			new JsonObject { ["type"] = TypeName(value.GetType()), ["value"] = Encode(value) }.WriteTo(writer);
		}
	}
}
