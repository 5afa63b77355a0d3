/*
 * Turns the player back into a human on touch, when the transform cooldown allows.
 */
using UnityEngine;

public class SilverCoin : MonoBehaviour 
{
	private GameEngine engine;
	
	void Awake() 
	{
		engine = FindObjectOfType<GameEngine>();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 8) {
			engine.ChangeToHuman();
		}
	}
}
