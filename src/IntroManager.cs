/*
 * Runs the opening sequence: panels of text lines fade in one at a time, advancing on a key press
 * or every two seconds, as in CutsceneManager. Player control is left untouched, and a key press
 * after the last line of the last panel loads nextScene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One screen of the sequence: the object shown while it is current and the text lines revealed in
/// order. CutsceneManager uses it too.
/// </summary>
[System.Serializable]
public class IntroPanel
{
	public GameObject panel;
	public Text[] texts;
}

public class IntroManager : MonoBehaviour 
{
	public IntroPanel[] panels;
	public string nextScene;
	
	public int currentPanel;
	public int currentText;
	public float currentTime;

	void Start () 
	{
		currentPanel = 0;
		currentText = 0;
		currentTime = 2;
	}

	void Update () 
	{
		if (currentPanel <= panels.Length) 
		{
			currentTime -= Time.deltaTime;
			
			if (Input.anyKeyDown) 
			{				
				if (currentText == panels[currentPanel].texts.Length - 1) 
				{
					if (currentPanel < panels.Length - 1) 
					{						
						currentPanel ++;
						currentText = 0;
						currentTime = 2f;
					}
					else 
					{
						SceneManager.LoadScene(nextScene);
					}
				}
				else 
				{
					currentText ++;
					currentTime = 2f;
				}
			}
			
			if (currentTime < 0 && currentText < panels[currentPanel].texts.Length - 1) 
			{
				currentText ++;
				currentTime = 2f;
			}	
			
			for (int i = 0; i < panels.Length; i++) 
			{
				panels[i].panel.SetActive(currentPanel == i);
				
				for (int j = 0; j < panels[currentPanel].texts.Length; j++) 
				{
					// The current line's alpha is 1 - currentTime/2, rising from 0 at a reset to 1
					// two seconds later.
					float alpha = j < currentText ? 1f : j == currentText ? 1f - (currentTime * 0.5f) : 0f;
					Color color = panels[currentPanel].texts[j].color;
					panels[currentPanel].texts[j].color = new Color(color.r, color.g, color.b, alpha);
				}
			}
		}
	}
}
