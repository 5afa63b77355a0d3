/*
 * Plays a clip once on a new GameObject with its own AudioSource at the given location, then
 * destroys that object shortly after the clip ends.
 */
using UnityEngine;

public class SoundManager 
{
	private const float lengthBufferBeforeDestroy = 0.05f;
	
	public static void PlaySound(AudioClip sound, Vector3 location, float volume, float spatialBlend)
	{
		CreateAudioSourceAndPlay("one shot sound", sound, location, volume, spatialBlend);
	}
	
	private static void CreateAudioSourceAndPlay(string name, AudioClip sound, Vector3 location, float volume, float spatialBlend)
	{
		GameObject play = new GameObject(name);
		play.transform.position = location;
		AudioSource s = play.AddComponent<AudioSource>();
		s.playOnAwake = true;
		s.volume = volume;
		s.spatialBlend = spatialBlend;
		s.clip = sound;
		s.Play();
		// Outlives the clip by 0.05 seconds: a 1.2 second clip is removed after 1.25 seconds.
		GameObject.Destroy(play, sound.length + lengthBufferBeforeDestroy);
	}
}
