using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The typed commands: wait, key, click, aim, fire, show, where, prefs and quit, one a line.
/// </summary>
public static class Commands
{
	/// <summary>
	/// Runs one command line; false once the program should end.
	/// </summary>
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string name = words.Length > 1 ? words[1].Trim() : "";
		KeyCode key;
		switch (words[0])
		{
		case "":
			break;
		case "wait":
			for (int frames = (int)Math.Round(double.Parse(name, CultureInfo.InvariantCulture) * 50); frames > 0 && !EngineLoop.quit; frames--)
				EngineLoop.Frame(KeyCode.None, false, null);
			break;
		case "key":
			if (Enum.TryParse(name, out key))
				Press(key, false, null);
			else
				Console.WriteLine("no such key: " + name);
			break;
		case "fire":
			Press(KeyCode.None, true, null);
			break;
		case "click":
			Click(name);
			break;
		case "aim":
			GameObject target = Named(name);
			GameObject camera = GameObject.Find("PlayerCamera");
			if (target != null && camera != null)
				camera.transform.LookAt(target.transform.position);
			break;
		case "show":
			Show();
			break;
		case "where":
			Where(name);
			break;
		case "prefs":
			foreach (var pair in PlayerPrefs.All)
				Console.WriteLine(pair.Key + " = " + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("no such command: " + words[0]);
			break;
		}
		if (EngineLoop.quit)
			Console.WriteLine("quit");
		return !EngineLoop.quit;
	}
	
	/// <summary>
	/// Clicks the active, interactable uGUI button of that name, else the IMGUI button drawn with
	/// that style, for one frame.
	/// </summary>
	static void Click(string name)
	{
		Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name && b.interactable);
		if (button != null)
		{
			button.onClick.Invoke();
			Press(KeyCode.None, false, null);
		}
		else if (!Press(KeyCode.None, false, name))
			Console.WriteLine("nothing to click: " + name);
	}
	
	/// <summary>
	/// Runs the frame that takes the input, then one more for the game to answer it, unless the
	/// game loaded a scene or quit; tells whether the IMGUI click hit a button.
	/// </summary>
	static bool Press(KeyCode key, bool mouse, string click)
	{
		int loads = EngineLoop.loads;
		bool clicked = EngineLoop.Frame(key, mouse, click);
		if (loads == EngineLoop.loads && !EngineLoop.quit)
			EngineLoop.Frame(KeyCode.None, false, null);
		return clicked;
	}
	
	/// <summary>
	/// The scene object of that name, active or not; says so when there is none.
	/// </summary>
	static GameObject Named(string name)
	{
		GameObject found = EngineLoop.scene.FirstOrDefault(g => g.name == name);
		if (found == null)
			Console.WriteLine("no such object: " + name);
		return found;
	}
	
	static void Show()
	{
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "scene {0}  timeScale {1}  time {2:0.00}", Application.loadedLevel, Time.timeScale, Time.time));
		foreach (string item in GUI.drawn)
			Console.WriteLine(item.Replace("\n", "\\n"));
		foreach (GameObject item in EngineLoop.scene.Where(g => g.activeInHierarchy))
		{
			Button button = item.GetComponent<Button>();
			Text text = item.GetComponent<Text>();
			Image image = item.GetComponent<Image>();
			if (button == null && text == null && image == null)
				continue;
			Console.WriteLine("ui " + item.name + (button == null ? "" : button.interactable ? " button" : " button locked")
				+ (text == null ? "" : " text \"" + text.text + "\"") + (image != null && image.sprite ? " sprite " + image.sprite.name : ""));
		}
		foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying))
			Console.WriteLine("music " + source.clip.name);
		foreach (string sound in AudioSource.played)
			Console.WriteLine("sound " + sound);
		AudioSource.played.Clear();
		if (!UnityEngine.Object.FindObjectsOfType<AudioListener>().Any(l => l.enabled))
			Console.WriteLine("(no listener)");
	}
	
	static void Where(string name)
	{
		GameObject found = Named(name);
		if (found == null)
			return;
		Vector3 at = found.transform.position;
		Animation playing = found.GetComponentsInChildren<Animation>().Where(a => a.playing != null).OrderBy(a => a.started).LastOrDefault();
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} at ({1:0.0}, {2:0.0}, {3:0.0}) facing {4:0} {5}{6}", name,
			Math.Round(at.x, 1) + 0.0, Math.Round(at.y, 1) + 0.0, Math.Round(at.z, 1) + 0.0, Math.Round(found.transform.eulerAngles.y) % 360 + 0.0,
			found.activeInHierarchy ? "active" : "inactive", playing == null ? "" : " playing " + playing.playing));
	}
}
