/*
 * Shows the splash screen for splashTime seconds, starting a fade out three seconds before the
 * end, then loads the Menu scene. Any key skips straight there.
 */
using UnityEngine;
using UnityEngine.UI;

public class SplashGUI2 : MonoBehaviour 
{
	private const float fadeActivateTime = 3;
	private const float fadeSpeed = 0.35f;
	private const float textFadeActivateTime = 2;
	public Text text;
	public float splashTime;
	public float textFadeTime;
	private float splashTimer;
	private bool activated;
	private SceneTransition fader;
	
	void Awake()
	{
		fader = FindObjectOfType<SceneTransition>();
	}
	
	void Start()
	{
		splashTimer = splashTime;
	}
	
	void Update () 
	{
		splashTimer -= Time.deltaTime;
		textFadeTime -= Time.deltaTime;
		
		if (splashTimer < fadeActivateTime && !activated)
		{
			fader.Fade(false, fadeSpeed);
			activated = true;
		}
		
		if (splashTimer < 0 || Input.anyKeyDown)
		{
			SceneManager.LoadScene("Menu");
		}
		
		Color c = text.color;
		if (textFadeTime < textFadeActivateTime)
		{
			// The text is hidden until textFadeTime drops below 2, then fades in: at 1 its alpha
			// is 0.5, and at 0 it is 1.
			text.color = new Color(c.r, c.g, c.b, 1f - (textFadeTime * 0.5f));
		}
		else
		{
			text.color = new Color(c.r, c.g, c.b, 0f);
		}
	}
}
