// Stand-in for the Unity engine's uGUI: texts, images and buttons whose clicks call their listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			private List<Action> calls = new List<Action>();

			public void AddListener(Action call)
			{
				calls.Add(call);
			}

			public void Invoke()
			{
				foreach (Action call in calls)
					call();
			}
		}
	}
}
