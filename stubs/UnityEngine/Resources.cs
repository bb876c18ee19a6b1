// Stand-in for the Unity engine API (UnityEngine.ScriptableObject, Resources): assets are what the host creates and registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		internal static readonly List<ScriptableObject> all = new List<ScriptableObject>();

		public ScriptableObject() { all.Add(this); }

		public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
	}

	public static class Resources
	{
		internal static readonly List<(string path, Object asset)> registered = new List<(string, Object)>();

		// The assets registered under that folder (or below it).
		public static T[] LoadAll<T>(string path) where T : Object => registered
			.Where(r => r.path == path || r.path.StartsWith(path.TrimEnd('/') + "/")).Select(r => r.asset).OfType<T>().ToArray();

		// Everything loaded: scene objects active or not, prefabs and their components, ScriptableObjects, registered assets.
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			var objects = new List<Object>();
			foreach (var g in GameObject.live.Concat(GameObject.prefabs.SelectMany(p => p.Tree())))
			{
				objects.Add(g);
				objects.AddRange(g.components);
			}
			objects.AddRange(ScriptableObject.all);
			objects.AddRange(registered.Select(r => r.asset));
			return objects.Where(o => !o.destroyed).OfType<T>().Distinct<T>(ReferenceEqualityComparer.Instance).ToArray();
		}
	}
}
