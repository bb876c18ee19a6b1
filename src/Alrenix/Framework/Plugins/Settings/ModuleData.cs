/*
 * A ScriptableObject asset, created from the editor's "Module Data" menu, that holds a module's
 * name, version string and activated flag. Only the flag has a setter; the name and version come
 * from the serialized fields.
 */
using UnityEngine;

namespace Alrenix.Framework.Settings {
	[CreateAssetMenu(fileName = "ModuleData", menuName = "Module Data")]
	public class ModuleData : ScriptableObject {

		[SerializeField] private bool activated = false;
		[SerializeField] private string moduleName = "Module";
		[SerializeField] private string version = "v0.1";

		public string GetModuleName()
		{
			return moduleName;
		}

		public string GetVersion()
		{
			return version;
		}

		public bool GetActivated()
		{
			return activated;
		}

		public void SetActivated(bool value)
		{
			activated = value;
		}
	}
}
