// Stand-in for the Unity engine API (UnityEngine): PlayerPrefs kept in playerprefs.json under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	// Each key holds an int, a float or a string ({"key": {"int": 1}}); written on every change,
	// reloaded when the save folder changes.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

		static Dictionary<string, object> Values
		{
			get
			{
				string path = FilePath;
				if (values == null || path != loadedFrom)
					Load(path);
				return values;
			}
		}

		static void Load(string path)
		{
			values = new Dictionary<string, object>();
			loadedFrom = path;
			if (!File.Exists(path))
				return;
			using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path));
			foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				foreach (JsonProperty v in p.Value.EnumerateObject())
					values[p.Name] = v.Name switch
					{
						"int" => v.Value.GetInt32(),
						"float" => v.Value.GetSingle(),
						_ => (object)v.Value.GetString()
					};
		}

		internal static void Reload() => values = null;

		public static void Save()
		{
			using var stream = File.Create(FilePath);
			using var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true });
			w.WriteStartObject();
			foreach (var kv in Values)
			{
				w.WriteStartObject(kv.Key);
				switch (kv.Value)
				{
					case int i: w.WriteNumber("int", i); break;
					case float f: w.WriteNumber("float", f); break;
					default: w.WriteString("string", (string)kv.Value); break;
				}
				w.WriteEndObject();
			}
			w.WriteEndObject();
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static bool HasKey(string key) => Values.ContainsKey(key);

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}
}
