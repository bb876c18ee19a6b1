/*
 * Asset holding the character roster, categories, special characters, unlock-order data and
 * pricing that CharacterManager and the selection menu read. Its lookups either scan Characters
 * linearly or index Categories directly.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Alrenix.Framework.Stats;
using Alrenix.Framework.Utility;
using Alrenix.Framework;
using Alrenix.Framework.Inventory.Price;

namespace Alrenix.Module.Character
{
	[CreateAssetMenu (fileName = "CharacterSettings1", menuName = "Alrenix Template/Character Settings")]
	public class CharacterSettings : ScriptableObject 
	{
        [Serializable]
        public struct CharacterCategory
        {
            public List<CharacterItem> Characters;

            public string Name;
            public Color Color;
            public bool HideLockedCharacters;
            public bool IncludeInUnlockingMachine;
            public string CategoryTermName;
        }

        public Alrenix.Framework.Stats.StatsData StatsData;

		[Header ("List of characters")]
		public List<CharacterItem> Characters;

		[Header ("Default Character")]
		public CharacterItem DefaultCharacter;

		public Sprite DefaultPreviewImage;
		public GameObject DefaultTrailParticles;
		public GameObject DefaultDeathParticles;

		[Header ("Special Characters")]
		public CharacterItem LikeToUnlockCharacter;
		public Sprite HiddenCharacterPreview;

		[Header ("CharacterCategories")]
        public CharacterCategory[] Categories;

		public int InitialFixedUnlockOrderCount;
		public int[] InitialFixedUnlockOrderInt;
		public string[] InitialFixedUnlockOrder;

        [Header("Progress")]
        public bool IncludeInProgress;
        public int ProgressSortPriority;

        [Header ("Price")]
        public PriceItem PriceItem;

        public CharacterItem GetCharacterFromID (int id)
		{
			for (int i = 0; i < Characters.Count; i++) {
				if (Characters[i].ID == id) {
					return Characters[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Indexes Categories directly, so an ID outside the array throws; the struct is returned
		/// as a copy.
		/// </summary>
		public CharacterCategory GetCategoryFromID (int id)
		{
			return Categories [id];
		}

		public string[] GetCategoryNames ()
		{
			string[] list = new string[Categories.Length];
			for (int i = 0; i < Categories.Length; i++) {
				list [i] = Categories [i].Name;
			}
			return list;
		}

		/// <summary>
		/// Keeps one entry for each category so indexes match Categories. Categories excluded from
		/// the unlocking machine get the "(Do not use)/" prefix.
		/// </summary>
		public string[] GetUnlockCategoryNames ()
		{
			string[] list = new string[Categories.Length];
			for (int i = 0; i < Categories.Length; i++) {
				if (Categories [i].IncludeInUnlockingMachine) {
					list [i] = Categories [i].Name;
				} else {
					list [i] = "(Do not use)/" + Categories [i].Name;
				}
			}
			return list;
		}

		/// <summary>
		/// Returns the smallest positive ID that no character uses. On each match, the scan
		/// restarts from the first character with the next ID. Example: IDs 1, 2 and 4 give 3.
		/// </summary>
		public int GetFreshID ()
		{

			int id = 1;
			for (int i = 0; i < Characters.Count; i++) {
				if (Characters [i].ID == id) {
					i = -1;
					id++;
				}
			}
			return id;
		}
	}
}
