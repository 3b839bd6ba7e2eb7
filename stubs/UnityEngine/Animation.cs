// Stand-in for the Unity engine's legacy animation: states are stored, and the clip started last is
// what the component plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Once = 1, Loop = 2
	}

	public enum PlayMode
	{
		StopSameLayer = 0, StopAll = 4
	}

	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public float speed = 1;
		public float length = 1;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		private static int starts;
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>
		/// The clip now playing, or null, and a count that orders starts across components.
		/// </summary>
		public string playing;
		public int started;

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name))
					states[name] = new AnimationState();
				return states[name];
			}
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		public bool Play(string animation, PlayMode mode)
		{
			playing = animation;
			started = ++starts;
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			Play(animation, mode);
		}

		public void Stop(string name)
		{
			if (playing == name)
				playing = null;
		}
	}
}
