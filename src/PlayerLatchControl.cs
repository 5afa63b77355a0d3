/*
 * Lets the player grab a nearby layer 11 object with Z. The trigger tracks one candidate. Z joins
 * the candidate to this body with a FixedJoint, or removes the joint if something is already held.
 * Each grab and release plays a sound.
 */
using UnityEngine;

public class PlayerLatchControl : MonoBehaviour 
{
	public AudioClip latchSound;
	public AudioClip unlatchSound;
	public GameObject latchedObject;
	public GameObject latchableObject;
	public FixedJoint latchJoint;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 11)
		{
			if (latchableObject == null && latchableObject == null)
			{
				latchableObject = other.gameObject;
			}
		}
	}
	
	void OnTriggerExit(Collider other) 
	{
		if (other.gameObject.layer == 11)
		{
			if (latchableObject == other.gameObject)
			{
				latchableObject = null;
			}
		}
	}

	/// <summary>
	/// Disabling the component, including deactivating its GameObject, drops anything held and
	/// forgets the candidate.
	/// </summary>
	void OnDisable()
	{
		if (latchedObject != null)
		{
			SoundManager.PlaySound(unlatchSound, Camera.main.transform.position, 1, 0);
			latchedObject = null;
			Destroy(latchJoint);
		}
		
		latchableObject = null;
	}

	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Z))
		{
			if (latchedObject != null)
			{
				latchedObject = null;
				Destroy(latchJoint);
				SoundManager.PlaySound(unlatchSound, Camera.main.transform.position, 1, 0);
			}
			else if (latchableObject != null)
			{
				latchedObject = latchableObject;
				Rigidbody body = latchedObject.GetComponentInParent<Rigidbody>();
				// The joint goes on the candidate's nearest parent Rigidbody, so a collider on a
				// child object latches its whole body.
				latchJoint = body.gameObject.AddComponent<FixedJoint>();
				latchJoint.connectedBody = GetComponent<Rigidbody>();
				SoundManager.PlaySound(latchSound, Camera.main.transform.position, 1, 0);
			}
		}
	}
}
