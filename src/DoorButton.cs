/*
 * Sinks a door by half a unit per second once triggered, plays a sound, and destroys the door five
 * seconds after the trigger.
 */
using UnityEngine;

public class DoorButton : MonoBehaviour 
{
	public GameObject door;
	public AudioSource doorSound;
	
	private bool triggered;
	
	public void Trigger() 
	{
		triggered = true;
		doorSound.Play();
		GameObject.Destroy(door, 5);
	}

	void Update () 
	{
		if (triggered && door != null) 
		{
			door.transform.position += Vector3.down * Time.deltaTime * 0.5f;
		}
	}
}
