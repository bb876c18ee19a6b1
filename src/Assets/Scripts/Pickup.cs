using UnityEngine;

public abstract class Pickup : MonoBehaviour
{
	public MeshRenderer meshRenderer;
	public SphereCollider sphereCollider;
	protected WorldCreator creator;

	void Awake()
	{
		if (meshRenderer == null)
			meshRenderer = GetComponentInChildren<MeshRenderer>();
		if (sphereCollider == null)
			sphereCollider = GetComponent<SphereCollider>();
	}

	public void SetCreator(WorldCreator creator)
	{
		this.creator = creator;
	}

	public abstract void PickUp();

	public virtual void Reset()
	{
	}

	protected virtual void Disable()
	{
	}

	// PickUp switches the collider off, so a contact picks up once.
	void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent<PlayerController>())
			PickUp();
	}
}
