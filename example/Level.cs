using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Builds one level in code, each part wired as the inspector would, in the order their Awake
/// needs. Prefabs are kept as inactive objects.
/// </summary>
public static class Level
{
	public static GameEngine Load()
	{
		GameEngine engine = Make("GameEngine", Vector3.zero).AddComponent<GameEngine>();
		engine.transformSound = Clip("Transform");
		engine.slipSound = Clip("Slip");
		engine.slipJokes = new[] { Clip("Slip joke 1"), Clip("Slip joke 2") };
		engine.penguinJokes = new[] { Clip("Penguin joke 1"), Clip("Penguin joke 2") };
		engine.humanJokes = new[] { Clip("Human joke 1"), Clip("Human joke 2") };
		engine.transformParticlesPrefab = Make("TransformParticles", Vector3.zero, 0, null, false);
		engine.slipFallPrefab = Make("SlipFall", Vector3.zero, 0, null, false).AddComponent<SlipFall>();
		engine.slipFallPrefab.slipPoints = new[]
		{
			Make("Body", Vector3.zero, 0, engine.slipFallPrefab.transform).AddComponent<Rigidbody>(),
			Make("Legs", Vector3.zero, 0, engine.slipFallPrefab.transform).AddComponent<Rigidbody>()
		};
		engine.humanForm = Make("Human", new Vector3(0, 1, 0), 8);
		engine.penguinForm = Make("Penguin", new Vector3(0, 1, 0), 8, null, false);
		engine.humanControl = Form(engine.humanForm);
		engine.penguinControl = Form(engine.penguinForm);

		GameObject camera = Make("Main Camera", new Vector3(0, 10, -5));
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraManager>();

		Make("HintView", Vector3.zero).AddComponent<HintView>().hintText = Make("HintText", Vector3.zero).AddComponent<Text>();
		Make("PauseMenuView", Vector3.zero).AddComponent<PauseMenuView>().pauseMenuObject = Make("PauseMenu", Vector3.zero, 0, null, false);
		Make("SceneTransition", Vector3.zero).AddComponent<SceneTransition>().faderImage = Make("Fader", Vector3.zero).AddComponent<Image>();
		SceneManager sceneManager = Make("SceneManager", Vector3.zero).AddComponent<SceneManager>();
		sceneManager.loadingStatusGui = Make("Loading", Vector3.zero, 0, null, false);
		sceneManager.loadingProgressSlider = Make("LoadingSlider", Vector3.zero, 0, sceneManager.loadingStatusGui.transform).AddComponent<Slider>();

		// The beam runs along +x, bounces off the reflector towards -z and ends on the door button.
		GameObject moonbeam = Make("Moonbeam", new Vector3(10, 1, 10));
		moonbeam.transform.rotation = Quaternion.Euler(0, 90, 0);
		moonbeam.AddComponent<Moonbeam>().lineRenderer = moonbeam.AddComponent<LineRenderer>();
		Zone<Collider>("Reflector", new Vector3(20, 1, 10), 10).transform.rotation = Quaternion.Euler(0, 225, 0);
		Zone<Collider>("Blocker", new Vector3(-10, 1, 0), 9);
		DoorButton button = Zone<DoorButton>("DoorButton", new Vector3(19.5f, 1, 0), 12);
		button.door = Make("Door", new Vector3(19.5f, 1, -2));
		button.doorSound = Sound(button.gameObject, "Door");

		Zone<SilverCoin>("SilverCoin", new Vector3(5, 1, -5)).gameObject.AddComponent<Rotator>();
		Zone<SlipPoint>("SlipPoint", new Vector3(-5, 1, -5)).respawnPoint = Make("RespawnPoint", new Vector3(-5, 1, -8)).transform;
		LiftTrigger lift = Zone<LiftTrigger>("LiftTrigger", new Vector3(0, 1, -10));
		lift.nextLevel = Make("NextLevel", new Vector3(0, 1, -50)).transform;
		lift.nextLevel.rotation = Quaternion.Euler(0, 180, 0);
		lift.teleportAudio = Sound(lift.gameObject, "Teleport");
		lift.cutscenePrefab = Make("LiftCutscene", Vector3.zero, 0, null, false);
		Cutscene(lift.cutscenePrefab, "Next level");
		Zone<HintGiver>("HintGiver", new Vector3(-5, 1, 5)).hint = "Stand in the moonbeam.";
		Pushable block = Zone<Pushable>("Block", new Vector3(5, 1, 5), 11);
		block.gameObject.AddComponent<Rigidbody>();
		block.audio = Sound(block.gameObject, "Scrape");

		Cutscene(Make("OpeningCutscene", Vector3.zero), "The moon rises.", "Moonlight changes you.");
		return engine;
	}

	private static GameObject Make(string name, Vector3 position, int layer = 0, Transform parent = null, bool active = true)
	{
		var gameObject = new GameObject(name) { layer = layer };
		gameObject.SetActive(active);
		gameObject.transform.SetParent(parent, false);
		gameObject.transform.position = position;
		return gameObject;
	}

	private static T Zone<T>(string name, Vector3 position, int layer = 0) where T : Component, new()
	{
		GameObject zone = Make(name, position, layer);
		return zone.AddComponent<SphereCollider>() as T ?? zone.AddComponent<T>();
	}

	private static ThirdPersonUserControl Form(GameObject form)
	{
		form.AddComponent<SphereCollider>();
		form.AddComponent<Rigidbody>();
		PlayerLatchControl latch = form.AddComponent<PlayerLatchControl>();
		latch.latchSound = Clip("Latch");
		latch.unlatchSound = Clip("Unlatch");
		return form.AddComponent<ThirdPersonUserControl>();
	}

	private static void Cutscene(GameObject cutscene, params string[] texts)
	{
		GameObject panel = Make("Panel", Vector3.zero, 0, cutscene.transform);
		var introPanel = new IntroPanel { panel = panel, texts = new Text[texts.Length] };
		for (int i = 0; i < texts.Length; i++)
		{
			introPanel.texts[i] = Make("Text", Vector3.zero, 0, panel.transform).AddComponent<Text>();
			introPanel.texts[i].text = texts[i];
		}
		cutscene.AddComponent<CutsceneManager>().panels = new[] { introPanel };
	}

	private static AudioSource Sound(GameObject gameObject, string clip)
	{
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = Clip(clip);
		return source;
	}

	private static AudioClip Clip(string name)
	{
		return AudioClip.Create(name, 44100, 1, 44100, false);
	}
}
