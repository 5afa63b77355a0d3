/*
 * Plays an in-game cutscene of panels whose text lines fade in one by one, with player control
 * turned off while it runs. A key press shows the next line, or the next panel after a panel's
 * last line. Each line also appears by itself two seconds after the previous one. After the final
 * panel it loads nextScene if one is set; otherwise it gives control back and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutsceneManager : MonoBehaviour 
{
	public IntroPanel[] panels;
	public string nextScene;
	
	public int currentPanel;
	public int currentText;
	public float currentTime;
	
	private GameEngine engine;
	
	void Start () 
	{
		currentPanel = 0;
		currentText = 0;
		currentTime = 2;
		
		engine = FindObjectOfType<GameEngine>();
		engine.AllowControl(false);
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
					else if (!string.IsNullOrEmpty(nextScene))
					{
						SceneManager.LoadScene(nextScene);
					}
					else
					{
						engine.AllowControl(true);
						GameObject.Destroy(gameObject);
						return;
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
					// Earlier lines are opaque and later ones hidden. The current line's alpha
					// rises as currentTime falls from 2: one second in, currentTime is 1 and alpha
					// is 0.5.
					float alpha = j < currentText ? 1f : j == currentText ? 1f - (currentTime * 0.5f) : 0f;
					Color color = panels[currentPanel].texts[j].color;
					panels[currentPanel].texts[j].color = new Color(color.r, color.g, color.b, alpha);
				}
			}
		}
	}
}
