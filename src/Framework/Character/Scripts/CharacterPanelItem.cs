using UnityEngine;
using UnityEngine.UI;

namespace Alrenix.Module.Character
{
	public class CharacterPanelItem : MonoBehaviour
	{
		public string charName;
		public Text Name;
		public Image Image;
		public GameObject Lock;
		public GameObject LikePanel;
		public Text description;
		public int unlockValue;

		public void Init ()
		{
			gameObject.name = charName;
			if (unlockValue > 0) {
				description.text = unlockValue.ToString ();
			}
		}
	}
}
