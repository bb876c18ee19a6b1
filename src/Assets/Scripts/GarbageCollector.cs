/*
 * Passes every collider entering this trigger to the world creator's DisableObject.
 */
using UnityEngine;

public class GarbageCollector : MonoBehaviour
{
	public WorldCreator worldCreator;

	void OnTriggerEnter (Collider c) {
		worldCreator.DisableObject(c.gameObject);
	}
}
