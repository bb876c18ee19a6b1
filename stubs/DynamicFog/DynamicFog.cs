// Stand-in for Dynamic Fog & Mist (DynamicFogAndMist): plain, the fog component keeps its values.
using UnityEngine;

namespace DynamicFogAndMist
{
	public enum FOG_TYPE { DesktopFogPlusWithSkyHaze, MobileFogSimple, MobileFogBasic }

	public class DynamicFog : MonoBehaviour
	{
		public float alpha = 1f;
	}
}
