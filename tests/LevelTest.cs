using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's level; the helpers do the host's part: frames, keys and trigger messages.
/// </summary>
public abstract class LevelTest
{
	protected readonly GameEngine engine;

	protected LevelTest(bool loadLevel = true)
	{
		Engine.Reset();
		engine = loadLevel ? Level.Load() : null;
	}

	protected static T Find<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}

	/// <summary>
	/// Steps frames of 0.1 s for the given seconds, the keys pressed in the first.
	/// </summary>
	protected static void Step(float seconds, params KeyCode[] keys)
	{
		for (int i = 0; i < Mathf.Max(1, seconds * 10 - 0.01f); i++)
		{
			Engine.Step(0.1f, i == 0 ? keys : new KeyCode[0]);
		}
	}

	protected static void Send(string message, Component receiver, GameObject other)
	{
		receiver.gameObject.SendMessage(message, other.GetComponent<Collider>());
	}

	protected static bool Playing(AudioClip clip)
	{
		return Object.FindObjectsOfType<AudioSource>().Any(s => s.clip == clip && s.isPlaying);
	}

	protected void DismissCutscene()
	{
		Step(0.1f, KeyCode.Space);
		Step(0.1f, KeyCode.Space);
	}

	protected void IntoBeam(GameObject form)
	{
		form.transform.position = new Vector3(15, 1, 10);
		Step(0.1f);
	}
}
