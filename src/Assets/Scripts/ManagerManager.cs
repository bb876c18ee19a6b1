/*
 * Keeps one instance alive across scene loads; any later copy destroys itself immediately in
 * Awake.
 */
using UnityEngine;

public class ManagerManager : MonoBehaviour
{
	public static ManagerManager _;

	void Awake ()
	{
		if( _ == null ) {
			DontDestroyOnLoad(gameObject);
			_ = this;
		} else {
			DestroyImmediate(gameObject);
		}
	}
}
