/*
 * Tracks a group of localization terms whose names share a prefix, and creates or deletes numbered
 * terms in a LanguageSource. The constructor loads every existing term starting with termName.
 * AddAnother probes the source for the first free number and creates termName plus that number.
 * The remove methods look up the TermData, drop it from the list and delete it from the source.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

namespace Alrenix.Framework
{
	public class TermList {

		const string fillerText = "...filler text...";

		public List<TermData> listOfTerms = new List<TermData> ();

		public LanguageSource source;
		public string termName;

		int termNameCounter;
		TermData toBeAdded;
		TermData tempData;
		TermData toBeRemoved;

		string name;

		public TermList (LanguageSource source, string termName)
		{
			this.source = source;
			this.termNameCounter = 1;
			this.termName = termName;
			// Matching uses StartsWith, so a prefix like "TEST" also picks up "TEST1" and
			// "TESTING".
			listOfTerms = EditorLocalizationHelper.GetTerms (source, termName);
		}

		public TermData AddAnother (string description = fillerText)
		{
			if (listOfTerms.Count < 1)
			{
				// The counter carries over between calls and returns to 1 only when the list is
				// empty, so numbering restarts after everything is removed.
				termNameCounter = 1;
			}

			// With termName "TEST" and TEST1 and TEST2 already in the source, the counter moves to
			// 3 and "TEST3" is created.
			IncreaseCounter ();

			Debug.Log ("Adding another term '" + termName + "' , '" + termNameCounter + "'");

			toBeAdded = EditorLocalizationHelper.AddTerm (source, termName + termNameCounter.ToString(), description);

			// Skips the list insert if AddTerm handed back a TermData already tracked.
			if (!listOfTerms.Contains (toBeAdded))
			{
				listOfTerms.Add (toBeAdded);

				PrintTerms();
			}

			return toBeAdded;
		}

		public void RemoveTerm (string term)
		{
			Debug.Log ("Removing term '" + term + "'");

			toBeRemoved = EditorLocalizationHelper.GetTerm (source, term);
			listOfTerms.Remove (toBeRemoved);

			EditorLocalizationHelper.RemoveTerm (source, term);
		}

		public void RemoveLast ()
		{
			// Assumes at least one tracked term; on an empty list the index is -1 and the List
			// indexer throws.
			string nameToRemove = listOfTerms [listOfTerms.Count - 1].Term;

			Debug.Log ("Removing term '" + nameToRemove + "'");
			
			toBeRemoved = EditorLocalizationHelper.GetTerm (source, nameToRemove);
			listOfTerms.Remove (toBeRemoved);
			
			EditorLocalizationHelper.RemoveTerm (source, nameToRemove);
		}

		public void RemoveAt (int index)
		{
			// The index must be within listOfTerms; it is resolved to a term name before lookup.
			string nameToRemove = listOfTerms [index].Term;
			
			Debug.Log ("Removing term '" + nameToRemove + "'");
			
			toBeRemoved = EditorLocalizationHelper.GetTerm (source, nameToRemove);
			listOfTerms.Remove (toBeRemoved);
			
			EditorLocalizationHelper.RemoveTerm (source, nameToRemove);
		}

		bool CheckNameExists (string termName)
		{
			tempData = source.GetTermData (termName, false);

			if (tempData != null)
			{
				Debug.Log ("Term Data was found for '" + termName + "'");

				return true;
			}

			return false;
		}

		void IncreaseCounter ()
		{
			string nameToCheck = termName + termNameCounter;

			tempData = source.GetTermData (nameToCheck, false);
			
			// Checks 1, 2, 3 and so on until the source has no term with that name; each check
			// overwrites the shared tempData field.
			while (tempData != null)
			{
				termNameCounter++;
				nameToCheck = termName + termNameCounter;
				tempData = source.GetTermData (nameToCheck, false);
			}
		}

		void PrintTerms ()
		{
			for (int i = 0; i < listOfTerms.Count; i++)
			{
				Debug.Log ("Terms from '" + termName + "' : " + listOfTerms [i].Term);
			}
		}
	}
}
