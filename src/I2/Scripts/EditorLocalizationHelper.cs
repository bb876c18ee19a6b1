using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

namespace Alrenix.Framework
{
	// Creates and removes terms that can be accessed by I2 Localize module
	public class EditorLocalizationHelper {

		public static LanguageSource GetLanguageSource ()
		{
			if (LocalizationManager.Sources.Count == 0)
			{	
				LocalizationManager.UpdateSources ();
			}

			return LocalizationManager.Sources[0];
		}

		public static TermData AddTerm (LanguageSource source, string termName, string termText)
		{
			TermData td = source.AddTerm (termName, eTermType.Text, true);
			td.Languages [0] = termText;

			return td;
		}

		public static void RemoveTerm (LanguageSource source, string termName)
		{
			source.RemoveTerm (termName);
		}

		/// <summary>
		/// Gets the term.
		/// </summary>
		/// <returns>The term.</returns>
		/// <param name="source">Language Source for 'termName'.</param>
		/// <param name="termName">Full term name.</param>
		public static TermData GetTerm (LanguageSource source, string termName)
		{
			TermData td = source.GetTermData (termName, false);
			return td;
		}

		/// <summary>
		/// Gets the terms.
		/// </summary>
		/// <returns>A list of term data that start with 'startOfName'.</returns>
		/// <param name="source">Language Source.</param>
		/// <param name="startOfName">Id (start) for the term, e.g, 'TEST_1', 'TEST_2' = 'TEST'.</param>
		public static List<TermData> GetTerms (LanguageSource source, string startOfName)
		{
			List<string> listOfTerms = source.GetTermsList ();
			List<TermData> listOfTermData = new List<TermData> ();

			foreach (string term in listOfTerms) 
			{
				if (term.StartsWith (startOfName))
				{
					TermData td = source.GetTermData (term, false);
					listOfTermData.Add (td);
				}
			}
			return listOfTermData;
		}
	}
}
