/*
 * Builds and maintains the horizontal strip of character cards in the selection menu. Reload
 * creates one card for each entry in CharacterSettings.Characters, with a divider between
 * categories. It hands the matching snap positions to CharacterSelectScroll, so index i of the
 * snap list is index i of Characters. Each frame, Update asks the scroll which snap point the
 * strip sits nearest. If that character is unlocked, it becomes CharacterSelect's
 * SelectedCharacter, and the tag, description and selection indicator are updated to match.
 */
using UnityEngine;
using Alrenix.Framework.Utility;
using UnityEngine.UI;
using I2.Loc;

namespace Alrenix.Module.Character
{
	public class CharacterSelectPanel : Singleton<CharacterSelectPanel>
	{

		public GameObject scrollBar;
		public GameObject characterPrefab;
		public GameObject dividerPrefab;

        public Text unlockRateText;
        public Text characterTag;

        public Image selectionIndicator;

        public Material unlockedCharacterMaterial;
        public Material lockedCharacterMaterial;

		public Localize tempDescriptionText;

		/// <summary>
		/// Cached from CharacterSelect._ in Start. OnEnable reloads only once it is set, so the
		/// first build happens in Start.
		/// </summary>
		private CharacterSelect menuCharacter;


		void Start ()
		{
			menuCharacter = CharacterSelect._;
			Reload ();
		}

		protected override void AwakeSingleton ()
		{
			
		}

		public bool IsAvailable () 
		{
			return gameObject.activeInHierarchy;
		}

		void OnEnable ()
		{
			if (menuCharacter)
				Reload ();
		}

		void Update ()
		{
            if (GetCurrentCharacterItem() != null)
            {
                // If the centered character is locked, SelectedCharacter keeps its earlier value
                // and still differs from it. This block therefore runs again on each frame while
                // that card stays centered.
                if (menuCharacter.SelectedCharacter != GetCurrentCharacterItem())
                {
                    if (CharacterManager.InstanceExists() && GetCurrentCharacterItem() != null && CharacterManager.Instance.CharactersUnlocked[GetCurrentCharacterItem().ID])
                        menuCharacter.SelectedCharacter = GetCurrentCharacterItem();

                    characterTag.text = menuCharacter.SelectedCharacter.Category;

                    if (tempDescriptionText != null)
                    {
                        tempDescriptionText.SetTerm(menuCharacter.SelectedCharacter.DescriptionTermData);
                    }

                    // The indicator takes the category color but keeps its own alpha.
                    Color newCol = CharacterManager.Instance.CharacterSettings.GetCategoryFromID(menuCharacter.SelectedCharacter.CategoryInt).Color;
                    newCol.a = selectionIndicator.color.a;
                    selectionIndicator.color = newCol;
                }
            }
		}

		public void Reload ()
		{
			CharacterItem[] characters = CharacterManager.Instance.CharacterSettings.Characters.ToArray ();
			// Existing cards and dividers are destroyed before the strip is rebuilt.
			foreach (Transform child in scrollBar.transform)
				Destroy (child.gameObject);

			// xPos advances 400 for each card and 100 for each divider, and a card's snap point is
			// xPos before its own advance. Example: categories 0, 0 and 1 give snap points 0, 400
			// and 900, because the divider before the third card adds 100 to 800.
			int lastCategory = -1;
			float xPos = 0;

			System.Collections.Generic.List<float> snapPointArray = new System.Collections.Generic.List<float> ();

			for (int i = 0; i < characters.Length; i++) {

				CharacterItem cItem = characters [i];

				// lastCategory starts at -1 so no divider comes before the first card.
				if (lastCategory >= 0 && cItem.CategoryInt != lastCategory) {
					GameObject divider = Instantiate (dividerPrefab, scrollBar.transform);
					divider.transform.localScale = Vector3.one;
					divider.transform.localPosition = new Vector3 (divider.transform.localPosition.x, divider.transform.localPosition.y, 0);
					xPos += 100;
				}

				GameObject character = Instantiate (characterPrefab, scrollBar.transform);
				character.SetActive (true);
				character.transform.localScale = Vector3.one;
				character.transform.localPosition = new Vector3 (character.transform.localPosition.x, character.transform.localPosition.y, 0);

				snapPointArray.Add (xPos);
				xPos += 400;

				CharacterPanelItem characterPanelItem = character.GetComponent <CharacterPanelItem> ();

				if (CharacterManager.Instance.CharactersUnlocked[cItem.ID]) {
					characterPanelItem.charName = cItem.Name;
					characterPanelItem.Name.text = cItem.Name;
					characterPanelItem.Image.sprite = cItem.GetPreviewImage ();

					characterPanelItem.Lock.SetActive (false);
                    characterPanelItem.LikePanel.SetActive(false);
					characterPanelItem.description.gameObject.SetActive (false);

                    if (unlockedCharacterMaterial != null)
                    {
                        characterPanelItem.Image.material = unlockedCharacterMaterial;
                    }
				} else {
                    // Locked cards get a blank name and a black tint. They also get the hidden
                    // preview when their category hides locked characters, and the locked material
                    // if one is set.
                    if (cItem.UnlockRequirement == true)
                    {
                        characterPanelItem.unlockValue = cItem.Value;
                    }
					characterPanelItem.charName = cItem.Name;
					characterPanelItem.Name.text = string.Empty;

					if (CharacterManager.Instance.CharacterSettings.GetCategoryFromID (cItem.CategoryInt).HideLockedCharacters) {
						characterPanelItem.Image.sprite = CharacterManager.Instance.CharacterSettings.HiddenCharacterPreview;
					} else {
						characterPanelItem.Image.sprite = cItem.GetPreviewImage ();
					}

                    // The like-to-unlock character shows its like panel instead of the lock. Other
                    // locked cards show the lock, and show the description only when both the
                    // prefab's description text and the character's description term are
                    // non-empty.
                    bool isLikeCharacter = (CharacterManager.Instance.CharacterSettings.LikeToUnlockCharacter == cItem);
                    string descCheck = characterPanelItem.description.text;
                    if (isLikeCharacter)
                    {
                        characterPanelItem.description.gameObject.SetActive(false);
                        characterPanelItem.Lock.SetActive(false);
                        characterPanelItem.LikePanel.SetActive(true);

                    }
                    else if (descCheck.Length > 0 && cItem.DescriptionTermData.Length > 0)
                    {
						characterPanelItem.Lock.SetActive (true);
						characterPanelItem.description.gameObject.SetActive (true);
                        characterPanelItem.LikePanel.SetActive(false);
					} else {
						characterPanelItem.description.gameObject.SetActive (false);
						characterPanelItem.Lock.SetActive (true);
                        characterPanelItem.LikePanel.SetActive(false);
					}

                    if (lockedCharacterMaterial != null)
                    {
                        characterPanelItem.Image.material = lockedCharacterMaterial;
                    }
                    characterPanelItem.Image.color = Color.black;
				}
				lastCategory = cItem.CategoryInt;

				characterPanelItem.Init ();
			}
			// The snap points must be assigned before GoToCharacterID, which indexes this list;
			// the strip then jumps straight to the saved selection.
			menuCharacter.scroll.SnapPoints = snapPointArray;

			unlockRateText.text = GetUnlockRateText ();

			if (CharacterSelect._.SelectedCharacter != null) {
				CharacterSelect._.scroll.GoToCharacterID (GetCharacterArrayPos (CharacterSelect._.SelectedCharacter), true);
			}
		}

		public CharacterItem GetCurrentCharacterItem ()
		{
			if (menuCharacter == null || menuCharacter.scroll == null)
				return null;
			
			// The strip's offsetMin.x is the negated scroll position, which GetNearestID compares
			// against negated snap points. The clamp turns the -1 returned for an empty snap list
			// into index 0.
			int index = menuCharacter.scroll.GetNearestID (scrollBar.GetComponent <RectTransform> ().offsetMin.x);
			index = Mathf.Clamp (index, 0, CharacterManager.Instance.CharacterSettings.Characters.Count - 1);
			return CharacterManager.Instance.CharacterSettings.Characters [index];
		}

		/// <summary>
		/// Linear search by ID; returns -1 when the character is not in the list.
		/// </summary>
		public int GetCharacterArrayPos (CharacterItem ci)
		{
			for (int i = 0; i < CharacterManager.Instance.CharacterSettings.Characters.Count; i++) {
				if (CharacterManager.Instance.CharacterSettings.Characters[i].ID == ci.ID) {
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Formats the counts as "unlocked/total", for example "3/12".
		/// </summary>
		public string GetUnlockRateText ()
		{
			int unlocked = CharacterManager.Instance.GetUnlockedCount (true);
			int total = CharacterManager.Instance.GetUnlockableTotal (true);
			return unlocked.ToString () + "/" + total.ToString (); 
		}
	}

}
