namespace Alrenix.Framework {
	using UnityEngine;

	/// <summary>
	/// Reads and writes a material's colour by property id, its main colour when it has no such property.
	/// </summary>
	public static class MaterialColorHelper {
		public static Color GetColor (Material material, string id) {
			return material.HasProperty (id) ? material.GetColor (id) : material.color;
		}

		public static void SetColor (this Material material, Color color, string id) {
			if (material.HasProperty (id)) {
				material.SetColor (id, color);
			} else {
				material.color = color;
			}
		}
	}
}
