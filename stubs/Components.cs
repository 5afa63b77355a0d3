// Stand-in for the Unity engine: sound, camera, line and UI components, holding their state with no
// audio output or rendering; and for Standard Assets' ThirdPersonUserControl.
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float spatialBlend;
		public bool playOnAwake = true;
		private float playTime = float.NegativeInfinity;

		public bool isPlaying
		{
			get { return clip != null && Time.time - playTime < clip.length; }
		}

		public void Play()
		{
			playTime = Time.time;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return FindObjectOfType<Camera>(); }
		}
	}

	public class LineRenderer : Component
	{
		private Vector3[] positions = new Vector3[0];

		public int positionCount
		{
			get { return positions.Length; }
		}

		public void SetVertexCount(int count)
		{
			System.Array.Resize(ref positions, count);
		}

		public void SetPositions(Vector3[] newPositions)
		{
			newPositions.Take(positions.Length).ToArray().CopyTo(positions, 0);
		}

		public Vector3 GetPosition(int index)
		{
			return positions[index];
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class Image : Graphic
	{
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class ThirdPersonUserControl : UnityEngine.MonoBehaviour
	{
		public bool allowControl = true;
	}
}
