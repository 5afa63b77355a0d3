/*
 * Tracks the active player form each frame on x and z, keeping this object's own height and
 * rotation.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour 
{
	private GameEngine engine;
	
	void Awake() {
		engine = FindObjectOfType<GameEngine>();
	}
	
	void Update() {
		Vector3 playerPos = engine.GetPlayerTransform().position;
		transform.position = new Vector3(playerPos.x, transform.position.y, playerPos.z);
	}
}
