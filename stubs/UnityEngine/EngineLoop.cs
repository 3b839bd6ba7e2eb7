// Stand-in for the Unity engine's player loop, time, input, screen and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs frames as the engine does. One frame is 0.02 s of real time: Awake, Start, Update, the
	/// physics step, due Invoke and Destroy calls, OnGUI once, then a pending scene load.
	/// </summary>
	public static class EngineLoop
	{
		/// <summary>
		/// Builds scene n's objects; the host (play/) sets it.
		/// </summary>
		public static Action<int> build;
		public static bool quit;
		/// <summary>
		/// How many scenes have been loaded.
		/// </summary>
		public static int loads;
		public static List<GameObject> scene = new List<GameObject>();
		private static List<Call> calls = new List<Call>();
		private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		private class Call
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public float repeat;
			public Object doomed;
		}

		/// <summary>
		/// Destroys every scene object and builds scene level in their place.
		/// </summary>
		public static void Load(int level)
		{
			foreach (GameObject gameObject in scene.ToList())
				Remove(gameObject);
			calls.Clear();
			Application.levelToLoad = -1;
			Application.loadedLevel = level;
			loads++;
			build(level);
		}

		/// <summary>
		/// Keeps a prefab object, with its children, out of the scene, for Instantiate to copy.
		/// </summary>
		public static GameObject Prefab(GameObject original)
		{
			scene.Remove(original);
			foreach (Transform child in original.transform.children)
				Prefab(child.gameObject);
			return original;
		}

		/// <summary>
		/// Runs one frame with key and the mouse button down, and the IMGUI button with style click
		/// clicked; tells whether that button was drawn and clicked.
		/// </summary>
		public static bool Frame(KeyCode key, bool mouse, string click)
		{
			Input.key = key;
			Input.mouse = mouse;
			GUI.click = click;
			Time.deltaTime = 0.02f * Time.timeScale;
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awake && b.gameObject.activeInHierarchy))
			{
				behaviour.awake = true;
				Send(behaviour, "Awake");
			}
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started && b.isActiveAndEnabled))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.started && behaviour.isActiveAndEnabled)
					Send(behaviour, "Update");
			}
			Physics.Step();
			foreach (Call call in calls.Where(c => c.due <= Time.scaledTime).ToList())
			{
				if (call.repeat > 0)
					call.due += call.repeat;
				else
					calls.Remove(call);
				if (call.doomed != null)
					Remove(call.doomed);
				else if (!call.target.destroyed)
					Send(call.target, call.method);
			}
			GUI.drawn.Clear();
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.started && behaviour.isActiveAndEnabled)
					Send(behaviour, "OnGUI");
			}
			bool clicked = click != null && GUI.click == null;
			Input.key = KeyCode.None;
			Input.mouse = false;
			GUI.click = null;
			Time.time += 0.02f;
			Time.scaledTime += Time.deltaTime;
			if (Application.levelToLoad >= 0)
				Load(Application.levelToLoad);
			return clicked;
		}

		internal static void Later(MonoBehaviour target, string method, float delay, float repeat, Object doomed)
		{
			calls.Add(new Call { target = target, method = method, due = Time.scaledTime + delay, repeat = repeat, doomed = doomed });
		}

		/// <summary>
		/// Calls the named message on behaviour, private ones too, when its class has one.
		/// </summary>
		internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			(Type, string) key = (behaviour.GetType(), message);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
		}

		private static List<MonoBehaviour> Behaviours()
		{
			return scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		}

		private static void Remove(Object doomed)
		{
			doomed.destroyed = true;
			Component component = doomed as Component;
			if (component != null)
			{
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject gameObject = (GameObject)doomed;
			scene.Remove(gameObject);
			foreach (Component part in gameObject.components)
				part.destroyed = true;
			foreach (Transform child in gameObject.transform.children.ToList())
				Remove(child.gameObject);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Real seconds since the start; it runs on while timeScale is 0.
		/// </summary>
		public static float time;
		public static float timeScale = 1;
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		internal static float scaledTime;
	}

	public static class Input
	{
		internal static KeyCode key;
		internal static bool mouse;

		public static bool anyKey { get { return key != KeyCode.None || mouse; } }

		public static bool GetKeyDown(KeyCode code)
		{
			return code != KeyCode.None && code == key;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouse;
		}
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6,
		Alpha7, Alpha8, Alpha9, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow
	}

	public static class Application
	{
		public static int loadedLevel;
		internal static int levelToLoad = -1;

		/// <summary>
		/// Loads scene index at the end of this frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			levelToLoad = index;
		}

		public static void Quit()
		{
			EngineLoop.quit = true;
		}
	}

	public static class Screen
	{
		public static int width = 1200;
		public static int height = 800;
	}

	public class HideInInspector : Attribute
	{
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds)
		{
		}
	}
}
