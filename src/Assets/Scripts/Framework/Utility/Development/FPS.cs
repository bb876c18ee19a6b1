using UnityEngine;

namespace Alrenix.Framework.Utility.Development
{
	public class FPS : MonoBehaviour
	{
		public float updateInterval = 0.5f;

		public float fps;

		private int frames;
		private float elapsed;

		void Update()
		{
			frames++;
			elapsed += Time.deltaTime;

			if ( elapsed >= updateInterval ) {
				fps = frames / elapsed;
				frames = 0;
				elapsed = 0;
			}
		}
	}
}
