/*
 * Sets the shared hint while the player (layer 8) is inside this trigger. On exit it clears the
 * hint only if no other zone has replaced it.
 */
using UnityEngine;

public class HintGiver : MonoBehaviour 
{
	public string hint;
	private GameEngine engine;

	void Awake() 
	{
		engine = FindObjectOfType<GameEngine>();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 8)
		{
			engine.hint = hint;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == 8 && engine.hint == hint)
		{
			engine.hint = string.Empty;
		}
	}
}
