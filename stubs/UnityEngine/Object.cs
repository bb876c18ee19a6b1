// Stand-in for the Unity engine API (UnityEngine.Object): identity, destroyed-compares-null, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal readonly int id = ++nextId;
		internal bool destroyed, queued, dying;
		static readonly List<Object> pendingDestroy = new List<Object>();

		public virtual string name { get; set; }

		static bool Dead(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is Object b ? this == b : o is null && destroyed;
		public override int GetHashCode() => id;

		// Always at the end of the frame (a call between frames: at the end of the next one), as Unity defers it.
		public static void Destroy(Object obj)
		{
			if (Dead(obj) || obj.queued) return;
			obj.queued = true;
			pendingDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (Dead(obj)) return;
			if (obj is GameObject g) g.Kill();
			else if (obj is Component c) { if (!(c is Transform)) c.Remove(); }
			else obj.destroyed = true;
		}

		internal static void FlushDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				var batch = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (var o in batch) { o.queued = false; DestroyImmediate(o); }
			}
		}

		internal static void ClearPending() => pendingDestroy.Clear();

		public static void DontDestroyOnLoad(Object target)
		{
			var g = target as GameObject ?? (target as Component)?.gameObject;
			if (g) g.transform.root.gameObject.dontDestroy = true;
		}

		// Live objects: components (and GameObjects) active in the hierarchy; not prefabs or other assets.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (var g in GameObject.live)
			{
				if (!g.activeInHierarchy) continue;
				if (g is T tg) list.Add(tg);
				foreach (var c in g.components) if (c is T t && !c.destroyed) list.Add(t);
			}
			return list.ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		#region Instantiate
		public static Object Instantiate(Object original) => Clone(original, null, false, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, false, (position, rotation));
		public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, null);
		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) => Clone(original, parent, worldPositionStays, null);
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, false, (position, rotation));
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays, null);

		// Copies as Unity serializes: the hierarchy with every component, references into it remapped to the copy.
		static Object Clone(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? place)
		{
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo is null)
			{
				var asset = (Object)Activator.CreateInstance(original.GetType(), true);
				map[original] = asset;
				CopyFields(original, asset, map, 0);
				asset.name = original.name + "(Clone)";
				return asset;
			}
			var copy = CopyTree(srcGo, map);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);
			copy.name = srcGo.name + "(Clone)";
			var t = copy.transform;
			if (parent is null) t.localPosition = srcGo.transform.position;
			else t.SetParent(parent, false);
			if (worldStays) t.position = srcGo.transform.position;
			if (place != null) { t.position = place.Value.pos; t.rotation = place.Value.rot; }
			foreach (var g in copy.Tree()) { g.isAsset = false; GameObject.live.Add(g); }
			GameObject.Refresh(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = GameObject.MakeAsset(src.name, src.transform.GetType());
			g.tag = src.tag;
			g.layer = src.layer;
			g.activeSelf = src.activeSelf;
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var d = (Component)Activator.CreateInstance(c.GetType(), true);
				d.go = g;
				g.components.Add(d);
				map[c] = d;
			}
			foreach (var child in src.transform.children)
			{
				var cg = CopyTree(child.gameObject, map);
				cg.transform.parentT = g.transform;
				g.transform.children.Add(cg.transform);
			}
			return g;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			for (var t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serializable(f.FieldType))
						f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System") && !t.IsAbstract && !t.IsInterface;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case Delegate d:
					Delegate result = null;
					foreach (var part in d.GetInvocationList())
						result = Delegate.Combine(result, part.Target is Object target && map.TryGetValue(target, out var nt)
							? Delegate.CreateDelegate(part.GetType(), nt, part.Method) : part);
					return result;
				case string _: return v;
			}
			var type = v.GetType();
			if (type.IsValueType) return v;
			if (depth > 10) return null;
			if (v is Array a)
			{
				var na = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (v is IList list && type.IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(type);
				foreach (var e in list) nl.Add(CopyValue(e, map, depth + 1));
				return nl;
			}
			var n = Activator.CreateInstance(type, true);
			CopyFields(v, n, map, depth + 1);
			return n;
		}
		#endregion
	}
}
