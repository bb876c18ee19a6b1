using UnityEngine;

namespace Alrenix.Framework.Utility
{
	public class Singleton<T> : MonoBehaviour where T : Singleton<T>
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if ( _instance == null ) {
					_instance = FindObjectOfType<T>();

					if ( _instance == null ) {
						_instance = new GameObject( typeof( T ).Name ).AddComponent<T>();
					}
				}

				return _instance;
			}
		}

		public static bool InstanceExists()
		{
			return _instance != null;
		}

		protected virtual void Awake()
		{
			if ( _instance == null || _instance == this ) {
				_instance = (T)this;
				AwakeSingleton();
			} else {
				Destroy( this );
			}
		}

		protected virtual void AwakeSingleton()
		{
		}
	}
}
