using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace FloorIsLava.Play
{
	// Small helpers that build scene objects the way a scene file holds them: placeholder art, inspector values set in code.
	public static class Build
	{
		// A new object under parent (a root when null). Roots are made inactive, so their components
		// awake only when the builder activates them after setting their values.
		public static GameObject Obj(string name, Transform parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent == null)
				go.SetActive(false);
			else
				go.transform.SetParent(parent, false);
			return go;
		}

		public static T Add<T>(string name, Transform parent = null) where T : Component
		{
			return Obj(name, parent).AddComponent<T>();
		}

		// An asset copied by Instantiate only (never awake).
		public static GameObject Prefab(string name)
		{
			return Host.MakePrefab(new GameObject(name));
		}

		public static Text Text(string name, Transform parent, string text = "")
		{
			Text t = Add<Text>(name, parent);
			t.text = text;
			return t;
		}

		public static Button Button(string name, Transform parent, UnityAction onClick)
		{
			Button b = Add<Button>(name, parent);
			b.gameObject.AddComponent<Image>();
			if (onClick != null)
				b.onClick.AddListener(onClick);
			return b;
		}

		// Sets a private [SerializeField] field (or any instance field) of a component or asset, as the inspector would.
		public static void Set(object target, string field, object value)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				System.Reflection.FieldInfo f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
				if (f != null)
				{
					f.SetValue(target, value);
					return;
				}
			}
			throw new MissingFieldException(target.GetType().Name, field);
		}

		public static Toggle Toggle(string name, Transform parent, UnityAction<bool> onValueChanged)
		{
			Toggle t = Add<Toggle>(name, parent);
			t.onValueChanged.AddListener(onValueChanged);
			return t;
		}
	}
}
