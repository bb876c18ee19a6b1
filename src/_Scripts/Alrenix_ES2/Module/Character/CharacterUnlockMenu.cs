using Alrenix.Framework.Events.EventArgs;
using Alrenix.Framework.Language;
using Alrenix.Module.Data;
using Alrenix.Module.MapScreens.Scroller;
using UnityEngine;
using UnityEngine.UI;

namespace Alrenix.Module.Character
{
	public class CharacterUnlockMenu : MonoBehaviour {
		

	}
}
