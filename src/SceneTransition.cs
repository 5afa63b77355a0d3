/*
 * Fades a full-screen white image through its alpha. position runs from 0 (clear) to 1 (opaque) at
 * speed per second, and the sign of speed sets the direction. Fade(false, s) moves toward opaque
 * and Fade(true, s) toward clear. completed is set once position reaches its target end.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneTransition : MonoBehaviour 
{
	private const float defaultSpeed = 1f;

	public Image faderImage;
	public bool triggered = false;
	public bool runWhenPaused = false;
	public bool completed = false;
	public float position = 0f;
	public float speed = defaultSpeed;
	private float triggerTime = 0f;

	void Update () 
	{
		if (triggered && !completed) 
		{	
			if (triggerTime == 0)
			{
				triggerTime = Time.realtimeSinceStartup;
			}
			// While time is stopped the fade stalls unless runWhenPaused is set, in which case it
			// advances on unscaled time.
			if (Time.timeScale > 0)
			{
				position = position.AddWithinRange(speed * Time.deltaTime, 0f, 1f);
			}
			else if (runWhenPaused && triggerTime > 0)
			{
				position = position.AddWithinRange(speed * Time.unscaledDeltaTime, 0f, 1f);
			}
			
			if (position >= 1 && speed > 0) 
			{
				position = 1f;
				completed = true;
			}
			
			if (position <= 0 && speed < 0) 
			{
				position = 0f;
				completed = true;
			}
		}
		
		if (position > 0)
		{
			if (!faderImage.enabled)
			{
				faderImage.enabled = true;
			}
			
			faderImage.color = new Color(1, 1, 1, position);
		}
		else
		{
			if (faderImage.enabled) 
			{
				faderImage.enabled = false;
			}
		}
	}
	
	public void Clear()
	{
		triggered = false;
		completed = false;
		triggerTime = 0;
	}
	
	public void Fade(bool fadeIn, float speed)
	{
		Clear();
		// Fading out at speed 0.35 takes about 2.9 seconds to reach 1.
		this.speed = speed * (fadeIn ? -1f : 1f);
		triggered = true;
	}
}
