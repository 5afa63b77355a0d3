/*
 * Makes the player slip on entering this trigger and sets respawnPoint as the respawn spot; only
 * the human form is affected.
 */
using UnityEngine;

public class SlipPoint : MonoBehaviour 
{
	private GameEngine engine;
	public Transform respawnPoint;
	
	void Awake() 
	{
		engine = FindObjectOfType<GameEngine>();
	}

	void OnTriggerEnter(Collider other)
	{
		Debug.Log("Hit!");
		if (other.gameObject.layer == 8)
		{
			engine.SlipAndFall(respawnPoint.transform.position);
		}
	}
}
