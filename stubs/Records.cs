// Stand-in of the Unity engine (UnityEngine): plain records of what a renderer, the animation system, particles,
// text and the sound device would do. Playing or stopping a sound prints the clip's name on the console.
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class Renderer : Component
	{
		public string sortingLayerName;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Animator : Component
	{
		public string state { get; private set; }

		public void Play(string stateName) => state = stateName;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Camera : Behaviour
	{
		public static Camera main => Host.Live().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;

		public void Play() => System.Console.Error.WriteLine("sound: play " + clip?.name + (loop ? " (loop)" : ""));
		public void Stop() => System.Console.Error.WriteLine("sound: stop " + clip?.name);
		public void PlayOneShot(AudioClip oneShot) => System.Console.Error.WriteLine("sound: play " + oneShot?.name);
	}
}
