// Stand-in for the Unity engine API (UnityEngine): Animator and ParticleSystem, plain — state only, no animation.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		// Parameters that are on (bools set true, triggers set); GetBool reads both, as Unity's does.
		[SerializeField] List<string> m_On = new List<string>();

		public void SetBool(string name, bool value)
		{
			m_On.Remove(name);
			if (value) m_On.Add(name);
		}

		public bool GetBool(string name) => m_On.Contains(name);
		public void SetTrigger(string name) => SetBool(name, true);
	}

	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public int maxParticles = 1000;
		[SerializeField] bool m_Playing;

		public bool isPlaying => m_Playing;
		public void Play(bool withChildren = true) => Set(withChildren, true);
		public void Stop(bool withChildren = true) => Set(withChildren, false);
		public void Clear(bool withChildren = true) { } // no particles are simulated, so none to clear

		void Set(bool withChildren, bool playing)
		{
			foreach (var p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
				p.m_Playing = playing;
		}
	}
}
