/*
 * Copies the shared hint text into the UI label every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintView : MonoBehaviour 
{
	public Text hintText;
	private GameEngine engine;

	void Awake() 
	{
		engine = FindObjectOfType<GameEngine>();
	}

	void Update () 
	{
		hintText.text = engine.hint;
	}
}
