/*
 * Tests the cutscenes, intro, splash screen, fader and scene manager. CutsceneTests and
 * SceneLoadingTests load the level. SceneTests passes false to LevelTest and builds each object by
 * hand, setting the fields those components read. Scene loads are checked through the active
 * scene's name after stepping frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class CutsceneTests : LevelTest
{
	[Fact]
	public void OpeningCutsceneFadesInItsTextsThenGivesControlBack()
	{
		CutsceneManager cutscene = Find<CutsceneManager>();
		Text[] texts = cutscene.panels[0].texts;
		Step(1);
		Assert.False(engine.allowControl);
		// After one second the first text is half faded in while the second has not started, so
		// the texts fade one after another.
		Assert.Equal(0.5f, texts[0].color.a, 3);
		Assert.Equal(0, texts[1].color.a);

		Step(1.1f);
		Assert.Equal(1, cutscene.currentText);
		Assert.Equal(1, texts[0].color.a);

		// Space after the last text hands control back and destroys the cutscene.
		Step(0.1f, KeyCode.Space);
		Assert.True(engine.allowControl);
		Assert.True(cutscene == null);
	}

	[Fact]
	public void CutsceneWithANextSceneLoadsIt()
	{
		Find<CutsceneManager>().nextScene = "Menu";
		DismissCutscene();
		Step(2);

		Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}
}

public class SceneTests : LevelTest
{
	/// <summary>
	/// No level is loaded, so engine stays null and each test builds only what it needs.
	/// </summary>
	public SceneTests() : base(false)
	{
	}

	private static IntroPanel Panel()
	{
		return new IntroPanel { panel = new GameObject("Panel"), texts = new[] { new GameObject("Text").AddComponent<Text>() } };
	}

	private static SceneTransition Fader()
	{
		SceneTransition fader = new GameObject("Fader").AddComponent<SceneTransition>();
		fader.faderImage = fader.gameObject.AddComponent<Image>();
		return fader;
	}

	private static SplashGUI2 Splash()
	{
		SplashGUI2 splash = new GameObject("Splash").AddComponent<SplashGUI2>();
		splash.text = splash.gameObject.AddComponent<Text>();
		splash.splashTime = 5;
		return splash;
	}

	private static string ActiveScene()
	{
		return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
	}

	[Fact]
	public void IntroStepsThroughItsPanelsThenLoadsTheNextScene()
	{
		IntroManager intro = new GameObject("Intro").AddComponent<IntroManager>();
		intro.panels = new[] { Panel(), Panel() };
		intro.nextScene = "Menu";
		// Space moves from the first panel to the second; Space on the last panel loads nextScene.
		Step(0.1f, KeyCode.Space);
		Assert.False(intro.panels[0].panel.activeSelf);
		Assert.True(intro.panels[1].panel.activeSelf);

		Step(0.5f, KeyCode.Space);
		Assert.Equal("Menu", ActiveScene());
	}

	[Fact]
	public void SplashFadesItsTextAndTheScreenThenLoadsTheMenu()
	{
		SceneTransition fader = Fader();
		SplashGUI2 splash = Splash();
		splash.textFadeTime = 3;
		Step(1.5f);
		// At 1.5 s of a 3 s text fade the alpha reads 0.25, and the fader is triggered between 1.5
		// s and 2.1 s.
		Assert.Equal(0.25f, splash.text.color.a, 3);
		Assert.False(fader.triggered);

		Step(0.6f);
		Assert.True(fader.triggered);
		Step(4);
		Assert.Equal("Menu", ActiveScene());
	}

	[Fact]
	public void AnyKeyEndsTheSplash()
	{
		Splash();
		Step(0.5f, KeyCode.Space);

		Assert.Equal("Menu", ActiveScene());
	}

	[Fact]
	public void FaderFadesTheOverlayInAndOut()
	{
		SceneTransition fader = Fader();
		fader.Fade(false, 2);
		Step(0.2f);
		// With a second argument of 2 the alpha moves 0.4 in 0.2 s, so the fade completes by 0.5
		// s; fading back for 0.6 s returns position to 0 and disables the image.
		Assert.Equal(0.4f, fader.faderImage.color.a, 3);
		Assert.True(fader.faderImage.enabled);

		Step(0.3f);
		Assert.True(fader.completed);
		fader.Fade(true, 2);
		Step(0.6f);
		Assert.True(fader.completed);
		Assert.Equal(0, fader.position);
		Assert.False(fader.faderImage.enabled);
	}

	[Fact]
	public void FaderMovesWhilePausedOnlyWithRunWhenPaused()
	{
		SceneTransition fader = Fader();
		// With timeScale 0 the fader stays at 0 until runWhenPaused is set.
		Time.timeScale = 0;
		fader.Fade(false, 1);
		Step(0.3f);
		Assert.Equal(0, fader.position);

		fader.runWhenPaused = true;
		Step(0.3f);
		Assert.True(fader.position > 0);
	}

	[Fact]
	public void WithoutAManagerOrFaderASceneLoadsAtOnce()
	{
		// The static call creates a SceneManager when none exists, and without a fader the scene
		// loads within four frames.
		SceneManager.LoadScene("Menu");
		Assert.NotNull(Find<SceneManager>());

		Engine.Step(0.01f);
		Engine.Step(0.01f);
		Engine.Step(0.01f);
		Engine.Step(0.01f);
		Assert.Equal("Menu", ActiveScene());
	}

	[Fact]
	public void ACreatedManagerHasNoLoadingGuiToShowOrClear()
	{
		// These static calls also create a manager, and they do not throw while its loading GUI is
		// null.
		SceneManager.SetLoadingProgress(0.5f);
		SceneManager.ClearLoadingProgress();

		Assert.Null(Find<SceneManager>().loadingStatusGui);
	}
}

public class SceneLoadingTests : LevelTest
{
	[Fact]
	public void LoadSceneFadesOutThenLoadsShowingProgress()
	{
		SceneManager manager = Find<SceneManager>();
		SceneManager.LoadScene("Menu");
		Step(0.5f);
		// Half a second after the call the fader is triggered and the slider shows 100; it shows
		// 25 at 1.2 s, and by 1.6 s the new scene has replaced the level.
		Assert.True(Find<SceneTransition>().triggered);
		Assert.True(manager.loadingStatusGui.activeSelf);
		Assert.Equal(100, manager.loadingProgressSlider.value);

		Step(0.7f);
		Assert.Equal(25, manager.loadingProgressSlider.value);
		Step(0.4f);
		Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Null(Find<GameEngine>());
	}

	[Fact]
	public void SceneNotInTheBuildIsIgnored()
	{
		SceneManager.LoadScene("Nowhere");
		Step(2);

		// A scene missing from the build leaves the active scene and the level's GameEngine in
		// place.
		Assert.Equal("", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.NotNull(Find<GameEngine>());
	}

	[Fact]
	public void LoadingProgressShowsAndClearsAndExitQuits()
	{
		SceneManager manager = Find<SceneManager>();
		SceneManager.SetLoadingProgress(0.25f);
		Assert.Equal(25, manager.loadingProgressSlider.value);
		Assert.True(manager.loadingStatusGui.activeSelf);

		SceneManager.ClearLoadingProgress();
		Assert.False(manager.loadingStatusGui.activeSelf);

		// Exit is checked through Application.quitting, which the handler records in quit.
		bool quit = false;
		Application.quitting += () => quit = true;
		manager.Exit();
		Assert.True(quit);
	}
}
