/*
 * Plays a sound when the object moves. Reset puts the object back where it started, and
 * ResetPuzzle calls Reset on every Pushable.
 */
using UnityEngine;

public class Pushable : MonoBehaviour 
{
	public AudioSource audio;
	private Vector3 lastPosition;
	private Vector3 originalPosition;
	
	public void Reset()
	{
		transform.position = originalPosition;
	}
	
	void Start()
	{
		originalPosition = transform.position;
		lastPosition = transform.position;
	}
	
	void Update()
	{	
		if (transform.position != lastPosition && !audio.isPlaying)
		{
			if (Time.timeSinceLevelLoad > 1) {
				audio.Play();
			}
			// Updated only when the sound is not playing, so movement during a clip triggers it
			// again afterwards.
			lastPosition = transform.position;
		}
	}
}
