// Stand-in for I2 Localization (I2.Loc): the live language sources and the term lookup through them.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		static readonly List<LanguageSource> sources = new List<LanguageSource>();

		// The sources found by the last UpdateSources that are still alive.
		public static List<LanguageSource> Sources
		{
			get
			{
				sources.RemoveAll(source => source == null);
				return sources;
			}
		}

		public static void UpdateSources()
		{
			sources.Clear();
			sources.AddRange(Object.FindObjectsOfType<LanguageSource>());
		}

		public static TermData GetTermData(string term)
		{
			if (Sources.Count == 0)
				UpdateSources();
			foreach (LanguageSource source in sources)
			{
				TermData data = source.GetTermData(term, false);
				if (data != null)
					return data;
			}
			return null;
		}
	}
}
