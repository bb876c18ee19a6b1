using UnityEngine;

namespace Alrenix.Module.Character
{
	[CreateAssetMenu (fileName = "CharacterItem1", menuName = "Alrenix Template/Character Item")]
	public class CharacterItem : ScriptableObject
	{
		public int ID;
		public string Name;
		public GameObject Model;

		[Header ("Category")]
		public string Category;
		public int CategoryInt;

		public string DescriptionTermData = "";

		[Header ("Unlock")]
		public bool UnlockRequirement;
		public int Value;

		public Sprite PreviewImage;

		public Sprite GetPreviewImage ()
		{
			return PreviewImage;
		}
	}
}
