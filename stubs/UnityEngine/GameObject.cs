// Stand-in for the Unity engine API (UnityEngine.GameObject): hierarchy, activation, components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		// Scene objects (compacted each frame) and the host's prefab roots.
		internal static readonly List<GameObject> live = new List<GameObject>(), prefabs = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset, dontDestroy;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; private set; }
		public bool activeInHierarchy => !isAsset && !destroyed && !dying && ActiveChain;
		internal bool ActiveChain => activeSelf && (transform.parentT is null || transform.parentT.gameObject.ActiveChain);

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			SetTransform(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			live.Add(this);
			foreach (var t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		GameObject(string name, Type transformType, bool asset)
		{
			this.name = name;
			isAsset = asset;
			SetTransform(transformType);
		}

		// Out of the scene: never awakes (prefabs, and copies while Instantiate builds them).
		internal static GameObject MakeAsset(string name, Type transformType) => new GameObject(name, transformType, true);

		void SetTransform(Type type)
		{
			var old = transform;
			transform = (Transform)Activator.CreateInstance(type, true);
			transform.go = this;
			if (old is null) components.Add(transform);
			else
			{
				components[components.FindIndex(c => ReferenceEquals(c, old))] = transform;
				transform.TakeOver(old);
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			Refresh(this);
		}

		// Delivers Awake/OnEnable/OnDisable after a change of activation, parents first.
		internal static void Refresh(GameObject g)
		{
			if (g.destroyed) return;
			foreach (var c in g.components.ToArray()) (c as Behaviour)?.Refresh();
			foreach (var child in g.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal List<GameObject> Tree()
		{
			var list = new List<GameObject> { this };
			foreach (var c in transform.children) list.AddRange(c.gameObject.Tree());
			return list;
		}

		internal void MarkAsset()
		{
			foreach (var g in Tree()) g.isAsset = true;
			Refresh(this);
		}

		internal void Kill()
		{
			if (dying || destroyed) return;
			var tree = Tree();
			foreach (var g in tree) g.dying = true;
			transform.parentT?.children.RemoveAll(t => ReferenceEquals(t, transform));
			foreach (var g in tree)
				foreach (var c in g.components.ToArray()) c.Die();
			foreach (var g in tree) g.destroyed = true;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (transform.GetType() != type) SetTransform(type);
				return transform;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			(c as Behaviour)?.Refresh();
			return c;
		}

		public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed);
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			if (includeInactive || ActiveChain) Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive)
		{
			list.AddRange(GetComponents<T>());
			foreach (var child in transform.children)
				if (includeInactive || child.gameObject.activeSelf) child.gameObject.Collect(list, includeInactive);
		}

		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			for (var t = transform; t is not null; t = t.parentT)
				if (includeInactive || t.gameObject.ActiveChain) list.AddRange(t.gameObject.GetComponents<T>());
			return list.ToArray();
		}
	}
}
