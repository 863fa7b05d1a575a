// Stand-in of the Unity engine (not Unity's code): sound, animation, text, sprites and drawing.
// Nothing is heard or drawn: each holds its values, and what is drawn is listed in Host.drawn.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Sprite : Object
	{
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true, loop;
		public float volume = 1, pitch = 1;
		public AudioRolloffMode rolloffMode;

		/// <summary>Plays, with a clip, from Play or PlayDelayed until Stop.</summary>
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = clip != null;
		}

		public void PlayDelayed (float delay)
		{
			Play ();
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip)
		{
			Debug.Log ("PlayOneShot " + (clip == null ? "nothing" : clip.name));
		}
	}

	public class Animation : Behaviour
	{
		public string clip;

		public void CrossFade (string animation)
		{
			clip = animation;
		}

		public bool IsPlaying (string animation)
		{
			return clip == animation;
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public bool enabled = true;
	}

	public static class GUI
	{
		public static void DrawTexture (Rect position, Texture image)
		{
			Host.drawn.Add (position);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}
}
