// Stand-in for the Unity engine API (UnityEngine): JsonUtility.FromJsonOverwrite over System.Text.Json, for the game's data files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
	// Fills the fields Unity serializes (public or [SerializeField], not static/readonly/[NonSerialized]) of
	// obj and its base classes from the JSON object's members of the same name; fields the JSON lacks keep
	// their values. UnityEngine.Object references are left alone (the host wires them).
	public static class JsonUtility
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			using JsonDocument doc = JsonDocument.Parse(json);
			Fill(objectToOverwrite, doc.RootElement);
		}

		static void Fill(object obj, JsonElement json)
		{
			if (json.ValueKind != JsonValueKind.Object)
				return;
			for (Type t = obj.GetType(); t != null && t != typeof(object) && !IsEngineObjectType(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						|| !json.TryGetProperty(f.Name, out JsonElement value) || !IsSupported(f.FieldType))
						continue;
					f.SetValue(obj, Read(f.FieldType, value, f.GetValue(obj)));
				}
		}

		// Unity's own object classes (Object, ScriptableObject, MonoBehaviour ...) hold no data of the file.
		static bool IsEngineObjectType(Type t) => t.Assembly == typeof(Object).Assembly && typeof(Object).IsAssignableFrom(t);

		static bool IsSupported(Type t)
		{
			if (typeof(Object).IsAssignableFrom(t))
				return false;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSupported(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSupported(t.GetGenericArguments()[0]);
			return t == typeof(string) || t.IsPrimitive || t.IsEnum || (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface
				&& !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t));
		}

		static object Read(Type t, JsonElement json, object existing)
		{
			if (json.ValueKind == JsonValueKind.Null)
				return t.IsValueType ? existing : null;
			if (t == typeof(string))
				return json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
			if (t == typeof(bool))
				return json.ValueKind == JsonValueKind.Number ? json.GetDouble() != 0 : json.GetBoolean();
			if (t.IsEnum)
				return json.ValueKind == JsonValueKind.String ? Enum.Parse(t, json.GetString()) : Enum.ToObject(t, json.GetInt64());
			if (t.IsPrimitive)
			{
				object number = json.ValueKind == JsonValueKind.String ? json.GetString()
					: t != typeof(float) && t != typeof(double) && json.TryGetInt64(out long l) ? l : json.GetDouble();
				return Convert.ChangeType(number, t, CultureInfo.InvariantCulture);
			}
			if (t.IsArray)
			{
				Type e = t.GetElementType();
				Array array = Array.CreateInstance(e, json.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in json.EnumerateArray())
					array.SetValue(Read(e, item, null), i++);
				return array;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type e = t.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(t);
				foreach (JsonElement item in json.EnumerateArray())
					list.Add(Read(e, item, null));
				return list;
			}
			object obj = existing ?? New(t);
			Fill(obj, json);
			return obj;
		}

		static object New(Type t)
		{
			if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
				return Activator.CreateInstance(t, true);
			return RuntimeHelpers.GetUninitializedObject(t);
		}
	}
}
