// Stand-in for the Unity engine's audio: nothing is heard; what plays is kept for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Names of the one-shot sounds played since the host last cleared the list.
		/// </summary>
		public static List<string> played = new List<string>();
		public AudioClip clip;
		public float volume = 1;
		private bool playing;

		public bool isPlaying { get { return playing; } }

		/// <summary>
		/// Plays clip until Stop; a disabled source plays nothing.
		/// </summary>
		public void Play()
		{
			if (enabled && clip)
				playing = true;
		}

		public void Stop()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (enabled && clip)
				played.Add(clip.name);
		}

		internal override void Disabled()
		{
			playing = false;
		}
	}
}
