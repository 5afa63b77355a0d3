/*
 * When the player enters, moves them to nextLevel and plays the teleport sound. TeleportPlayer
 * records that spot as the point ResetPuzzle returns to. Spawns the cutscene prefab if one is set.
 */
using UnityEngine;

public class LiftTrigger : MonoBehaviour 
{
	public Transform nextLevel;
	public AudioSource teleportAudio;
	public GameObject cutscenePrefab;
	private GameEngine engine;

	void Awake() 
	{
		engine = FindObjectOfType<GameEngine>();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 8)
		{
			engine.TeleportPlayer(nextLevel.transform.position, nextLevel.transform.rotation);
			teleportAudio.Play();

			if (cutscenePrefab != null) 
			{
				GameObject.Instantiate(cutscenePrefab);
			}
		}
	}
}
