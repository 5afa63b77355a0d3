/*
 * Loads scenes with a fade. The static methods find the scene's SceneManager or create one, and
 * LoadScene only records the target. Update waits until the scene can be loaded, then fades the
 * screen to opaque through the SceneTransition found in Awake. Once that fade completes, or at
 * once if there is no fader, it starts an asynchronous load while a slider shows progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneManager : MonoBehaviour 
{
	private bool isLoading;
	private bool fading;
	private string nextScene;
	private SceneTransition fader;

	public GameObject loadingStatusGui;
	public Slider loadingProgressSlider;
	public float faderSpeed = 1f;

	private bool _isLoadingLevel = false; //Tracks whether we're loading a level or not

	public static void LoadScene(string scene)
	{
		var sceneManager = EnsureManager();
		if (sceneManager != null)
		{
			sceneManager.LoadSceneInternal(scene);
		}
	}	
	
	public static void SetLoadingProgress(float fraction)
	{
		var sceneManager = EnsureManager();
		sceneManager.SetLoadingProgressInternal(fraction);
	}
	
	public static void ClearLoadingProgress()
	{
		var sceneManager = EnsureManager();
		sceneManager.ClearLoadingProgressInternal();
	}

	private static SceneManager EnsureManager()
	{
		// A newly created manager has no loading GUI or slider assigned; Update and
		// SetLoadingProgressInternal skip them through their null checks.
		var sceneManager = FindObjectOfType<SceneManager>();
		if (sceneManager == null)
		{
			Debug.Log("Creating new SceneManager");
			var managerObject = new GameObject("SceneManager");
			sceneManager = managerObject.AddComponent<SceneManager>();
		}	

		return sceneManager;
	}

	void Awake() 
	{
		fader = FindObjectOfType<SceneTransition>();
	}

	void Update () 
	{
		if (isLoading) 
		{
			if (!fading && IsLevelReady(nextScene)) 
			{
				FadeOut();
			}
			else if (loadingStatusGui != null)
			{
				loadingStatusGui.SetActive(true);
				// Streaming progress is a 0 to 1 fraction shown as a percentage: 0.45 sets the
				// slider to 45.
				loadingProgressSlider.value = Application.GetStreamProgressForLevel(nextScene) * 100;
			}
			
			if (fading)
			{
				// With no SceneTransition, this runs on the same frame FadeOut is called, so the
				// load starts without a fade.
				if (fader == null || fader.completed)
				{
					LoadLevel(nextScene);
					isLoading = false;
				}
			}
		}
	}
	
	public void LoadSceneInternal(string scene)
	{
		nextScene = scene;
		isLoading = true;
	}
	
	public void Exit() 
	{
		Application.Quit();
	}
	
	void FadeOut() 
	{
		fading = true;
		if (fader != null) 
		{
			fader.Fade(false, faderSpeed);
		}
	}
	
	void SetLoadingProgressInternal(float fraction)
	{
		if (loadingProgressSlider != null)
		{
			loadingProgressSlider.value = fraction * 100;
		}

		if (loadingStatusGui != null && !loadingStatusGui.activeSelf)
		{
			loadingStatusGui.SetActive(true);
		}
	}
	
	void ClearLoadingProgressInternal()
	{
		if (loadingStatusGui != null)
		{
			loadingStatusGui.SetActive(false);
		}
	}

	// This assists us in loading a level asynchronously
	private void LoadLevel(string sceneName)
	{
		// _isLoadingLevel stays set until the coroutine sees the load finish, so a request in the
		// meantime is ignored.
		if (Application.CanStreamedLevelBeLoaded(sceneName) && !_isLoadingLevel)
		{
			_isLoadingLevel = true; 
			// Fully qualified because this class's own name hides Unity's SceneManager.
			AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
			
			// Set up progress bar
			if (loadingStatusGui != null)
			{
				loadingStatusGui.SetActive(true);
				loadingProgressSlider.value = 0;
			}
			
			// Kick off the async load
			StartCoroutine(loadLevelAsync(async));
		}
	}
	
	private IEnumerator loadLevelAsync(AsyncOperation async)
	{
		while (!async.isDone)
		{
			if (loadingProgressSlider != null)
			{
				loadingProgressSlider.value = async.progress * 100;
			}

			yield return null;
		}

		_isLoadingLevel = false;
	}
		
	public static bool IsLevelReady(string sceneName)
	{
		return Application.CanStreamedLevelBeLoaded(sceneName);	
	}
}
