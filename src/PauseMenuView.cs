/*
 * Shows the pause menu object exactly while the engine reports the game as paused.
 */
using UnityEngine;

public class PauseMenuView : MonoBehaviour 
{
	public GameObject pauseMenuObject;
	private GameEngine engine;
	
	void Awake()
	{
		engine = FindObjectOfType<GameEngine>();
	}
	
	void  Update()
	{
		pauseMenuObject.SetActive(engine.isPaused);
	}
}
