// Stand-in for the Unity engine API (UnityEngine, UnityEngine.Audio): audio, plain — no sound, the state is kept.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		[SerializeField] float m_Length;
		public float length => m_Length;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, m_Length = (float)lengthSamples / frequency };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float pitch = 1f, volume = 1f, time;
		[SerializeField] bool m_Playing;

		public bool isPlaying => m_Playing;
		public void Play() => m_Playing = clip != null;
		public void Stop() { m_Playing = false; time = 0f; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
	}

	public class AudioMixer : Object
	{
		[SerializeField] List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();
		[SerializeField] List<string> m_Names = new List<string>();
		[SerializeField] List<float> m_Values = new List<float>();

		// For the host: a mixer with groups of these names (e.g. "Master", "Master/Music").
		public AudioMixer(params string[] groupNames)
		{
			foreach (string n in groupNames)
				m_Groups.Add(new AudioMixerGroup { name = n });
		}

		public AudioMixerGroup[] FindMatchingGroups(string subPath) => m_Groups.Where(g => g.name.Contains(subPath)).ToArray();

		public bool SetFloat(string name, float value)
		{
			int i = m_Names.IndexOf(name);
			if (i >= 0) m_Values[i] = value;
			else { m_Names.Add(name); m_Values.Add(value); }
			return true;
		}

		public bool GetFloat(string name, out float value)
		{
			int i = m_Names.IndexOf(name);
			value = i >= 0 ? m_Values[i] : 0f;
			return i >= 0;
		}
	}
}
