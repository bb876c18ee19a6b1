using UnityEngine;
using System.Collections.Generic;
using Alrenix.Framework.Utility;

namespace Alrenix.Module.Character
{
	public class CharacterManager : Singleton<CharacterManager>
	{
		public CharacterSettings CharacterSettings;

		[HideInInspector]
		public CharacterItem UnlockedCharacter;

		public Dictionary<int, bool> CharactersUnlocked = new Dictionary<int, bool> ();

		private const string buyCostKey = "CharacterBuyCost";
		private const string unlockedKey = "CharacterUnlocked";

		private int characterBuyCost;

		public int CharacterBuyCost {
			get { return characterBuyCost; }
			set {
				characterBuyCost = value;
				ES2.Save (characterBuyCost, buyCostKey);
			}
		}

		protected override void AwakeSingleton ()
		{
			characterBuyCost = ES2.Exists (buyCostKey) ? ES2.Load<int> (buyCostKey) : CharacterSettings.PriceItem.GetPrice ("StartPrice");
			foreach (CharacterItem character in CharacterSettings.Characters) {
				CharactersUnlocked[character.ID] = character == CharacterSettings.DefaultCharacter || ES2.Exists (unlockedKey + character.ID);
			}
		}

		private List<CharacterItem> GetLockedCharacters (int category)
		{
			List<CharacterItem> locked = new List<CharacterItem> ();
			foreach (CharacterItem character in CharacterSettings.Characters) {
				if (!CharactersUnlocked[character.ID] && CharacterSettings.Categories[character.CategoryInt].IncludeInUnlockingMachine
					&& (category < 0 || character.CategoryInt == category)) {
					locked.Add (character);
				}
			}
			return locked;
		}

		public bool CanUnlockRandomCharacter ()
		{
			return GetLockedCharacters (-1).Count > 0;
		}

		public CharacterItem UnlockRandomCharacter (int category, bool animate)
		{
			List<CharacterItem> locked = GetLockedCharacters (category);
			if (locked.Count == 0) {
				return null;
			}

			CharacterItem character = null;
			foreach (int id in CharacterSettings.InitialFixedUnlockOrderInt) {
				CharacterItem fixedCharacter = CharacterSettings.GetCharacterFromID (id);
				if (locked.Contains (fixedCharacter)) {
					character = fixedCharacter;
					break;
				}
			}
			if (character == null) {
				character = locked[Random.Range (0, locked.Count)];
			}

			CharactersUnlocked[character.ID] = true;
			ES2.Save (true, unlockedKey + character.ID);
			UnlockedCharacter = character;

			if (animate) {
				CharacterUnlockMachine.Instance.OpenMenu ();
				CharacterUnlockMachine.Instance.DoUnlockAnimation (character.CategoryInt);
			}
			return character;
		}

		public int GetUnlockedCount (bool unlockableOnly)
		{
			int count = 0;
			foreach (CharacterItem character in CharacterSettings.Characters) {
				if (CharactersUnlocked[character.ID] && (!unlockableOnly || CharacterSettings.Categories[character.CategoryInt].IncludeInUnlockingMachine)) {
					count++;
				}
			}
			return count;
		}

		public int GetUnlockableTotal (bool unlockableOnly)
		{
			int count = 0;
			foreach (CharacterItem character in CharacterSettings.Characters) {
				if (!unlockableOnly || CharacterSettings.Categories[character.CategoryInt].IncludeInUnlockingMachine) {
					count++;
				}
			}
			return count;
		}

		public int GetTotalUnlocksForCategory (int category)
		{
			return GetLockedCharacters (category).Count;
		}
	}
}
