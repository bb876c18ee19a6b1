/*
 * MonoBehaviour with no members; attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Alrenix.Module.Character
{
	public class CharacterUnlockMenu : MonoBehaviour {
		

	}
}
