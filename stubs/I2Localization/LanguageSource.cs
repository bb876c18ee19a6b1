// Stand-in for I2 Localization (I2.Loc): real term storage; a LanguageSource component holds the terms,
// each with its text in the one language the game ships.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public enum eTermType { Text }

	[Serializable]
	public class TermData
	{
		public string Term;
		public eTermType TermType;
		public string[] Languages = new string[1];
	}

	public class LanguageSource : MonoBehaviour
	{
		public List<TermData> mTerms = new List<TermData>();

		// The term's data, made when it is new.
		public TermData AddTerm(string term, eTermType termType, bool saveSource)
		{
			TermData data = GetTermData(term, false);
			if (data == null)
			{
				data = new TermData { Term = term, TermType = termType };
				mTerms.Add(data);
			}
			return data;
		}

		public TermData GetTermData(string term, bool allowCategoryMistmatch) => mTerms.Find(data => data.Term == term);

		public void RemoveTerm(string term) => mTerms.RemoveAll(data => data.Term == term);

		public List<string> GetTermsList() => mTerms.ConvertAll(data => data.Term);
	}
}
