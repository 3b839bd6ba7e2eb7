/*
 * Drives an immediate-mode main menu whose buttons slide in from the left, open level-select,
 * settings and reset panels, and write audio, progress and flag values to PlayerPrefs. Update
 * animates positions and OnGUI reads them each frame to place buttons and panels; the booleans
 * play, settings, reset and load pick which panel OnGUI draws. The back, reset and confirm actions
 * put the position fields back to their off-screen start and clear the reached flags, so the next
 * Update frames slide everything in again. One AudioSource on the same object plays both the
 * looping menu music and the one-shot effects.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour {

	public GameObject leaderBoard;
	public GUISkin mainMenuSkin;
	public Texture2D menuBackground;
	public Texture2D menuBackground2;
	public AudioClip selectFX;
	public AudioClip backFX;
	public AudioClip menuMoveFX;
	public AudioClip dialogueMoveFX;
	public AudioClip mainMenuFX;
	public Texture2D levelsDialogue;
	public Texture2D settingsDialogue;
	public Texture2D exitDialogue;
	public Texture2D resetDialogue;

	private float playXPos;
	private float settingsXPos;
	private float moreAppsXPos;
	private float exitXPos;
	private float dialogueXPos;

	/// <summary>
	/// A false reached flag means Update keeps easing that position; the settings, more-apps and
	/// exit flags start true, so they wait until the row above them arrives.
	/// </summary>
	private bool playXPosReached;
	private bool settingsXPosReached;
	private bool moreAppsXPosReached;
	private bool exitXPosReached;
	private bool dialogueXPosReached;

	private bool play;
	private bool settings;
	private bool moreApps;
	private bool exit;
	private bool reset;

	private bool music;
	private bool sound;

	private bool load;
	private bool mainScreen;
	/// <summary>
	/// Set by the back buttons in OnGUI and consumed on the next Update, which stores the flag
	/// value and clears it.
	/// </summary>
	private bool isadds;


	void RequestBanner() {
		Advertisement.Banner.Show("banner");
	}
	
	void Start() {
		RequestBanner ();
		isadds = false;
		playXPos = -Screen.width * 0.3f;
		settingsXPos = -Screen.width * 0.3f;
		moreAppsXPos = -Screen.width * 0.3f;
		exitXPos = -Screen.width * 0.3f;
		dialogueXPos = -Screen.width * 0.4f;
		playXPosReached = false;
		settingsXPosReached = true;
		moreAppsXPosReached = true;
		exitXPosReached = true;
		dialogueXPosReached = false;
		play = false;
		settings = false;
		moreApps = false;
		exit = false;
		reset = false;
		load = false;
		mainScreen = true;
		// Integer arithmetic: a 1000-pixel-wide screen gives a label size of 1000*1/50 = 20 and a
		// warning size of 25.
		mainMenuSkin.label.fontSize = Screen.width * 1/50;
		mainMenuSkin.customStyles [15].fontSize = Screen.width * 1/40;
		GetComponent<AudioSource>().clip = mainMenuFX;
		
		// Anything other than "OFF", including a missing key, counts as on; turning sound off
		// disables the whole AudioSource, which silences the one-shot effects as well as the
		// music.
		if (PlayerPrefs.GetString ("Sound") != "OFF") {
			sound = true;
		} else {
			sound = false;
			GetComponent<AudioSource>().enabled = false;
		}

		if (PlayerPrefs.GetString ("Music") != "OFF") {
			music = true;
			GetComponent<AudioSource>().Play();
		} else {
			music = false;
			GetComponent<AudioSource>().Stop();
		}
	}
	
	void Update () {

		if (isadds) {
			PlayerPrefs.SetInt("heyzapads2", 1);
			isadds = false;
		}

		// Each frame covers 80% of the distance left to 0.1. On a 1000-wide screen the start of
		// -300 goes to -59.92, -11.90, -2.30, -0.38, 0.004, then 0.081, which passes 0.05 on the
		// sixth frame.
		if (!playXPosReached) {
			playXPos = Mathf.Lerp(playXPos, 0.1f, 0.8f);
			if (playXPos>=0.05f) {
				// Finishing this row restarts the next row off-screen, so the rows arrive one
				// after another, each with its own move sound.
				playXPosReached = true;
				settingsXPos = -Screen.width*0.3f;
				settingsXPosReached = false;
				GetComponent<AudioSource>().PlayOneShot(menuMoveFX);
			}
		}

		if (!settingsXPosReached) {
			settingsXPos = Mathf.Lerp(settingsXPos, 0.1f, 0.8f);
			if (settingsXPos>=0.05f) {
				settingsXPosReached = true;
				moreAppsXPos = -Screen.width*0.3f;
				moreAppsXPosReached = false;
				GetComponent<AudioSource>().PlayOneShot(menuMoveFX);
			}
		}

		if (!moreAppsXPosReached) {
			moreAppsXPos = Mathf.Lerp(moreAppsXPos, 0.1f, 0.8f);
			if (moreAppsXPos>=0.05f) {
				moreAppsXPosReached = true;
				exitXPos = -Screen.width*0.3f;
				exitXPosReached = false;
				GetComponent<AudioSource>().PlayOneShot(menuMoveFX);
			}
		}

		if (!exitXPosReached) {
			exitXPos = Mathf.Lerp(exitXPos, 0.1f, 0.8f);
			if (exitXPos>=0.05f) {
				exitXPosReached = true;
				GetComponent<AudioSource>().PlayOneShot(menuMoveFX);
			}
		}

		// The panel eases 20% of the way to 0.05 each frame and stops once it reaches 0 or more,
		// so it comes to rest between 0 and 0.05 times the screen width.
		if (play || settings || exit || reset) {
			if (!dialogueXPosReached) {
				dialogueXPos = Mathf.Lerp(dialogueXPos, 0.05f, 0.2f);
				if (dialogueXPos>=0) {
					dialogueXPosReached = true;
				}
			}
		}


	}
	
	void OnGUI() {
		if (mainScreen) {
				GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), menuBackground);
		} else {
				GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), menuBackground2);
		}

		// With no panel open and no load in progress, only the play and settings buttons are
		// drawn, at the animated row positions; Escape quits only from this screen.
		if (!play && !settings && !moreApps && !exit && !reset && !load) {
			if (GUI.Button(new Rect(Screen.width*playXPos - Screen.width*0.01f, Screen.height*0.17f, Screen.width*0.35f, Screen.height*0.15f), string.Empty, mainMenuSkin.customStyles[0])) {
				play = true;
				mainScreen = false;
				GetComponent<AudioSource>().PlayOneShot(selectFX);
				GetComponent<AudioSource>().PlayOneShot(dialogueMoveFX);
			} else if (GUI.Button(new Rect(Screen.width*settingsXPos - Screen.width*0.0175f, Screen.height*0.4f, Screen.width*0.35f, Screen.height*0.15f), string.Empty, mainMenuSkin.customStyles[1])) {
				settings = true;
				mainScreen = false;
				GetComponent<AudioSource>().PlayOneShot(selectFX);
				GetComponent<AudioSource>().PlayOneShot(dialogueMoveFX);
			}
			if (Input.GetKeyDown (KeyCode.Escape)) {

				Application.Quit();

			}
		} else if (play && !load) {
			// Panel and buttons are placed from dialogueXPos, so they slide in together with the
			// Update animation.
			GUI.DrawTexture (new Rect (Screen.width * dialogueXPos, 0, Screen.width * 0.4f, Screen.height), levelsDialogue);
			if (GUI.Button(new Rect(Screen.width*dialogueXPos + Screen.width*0.05f, Screen.height*0.225f, Screen.width*0.3f, Screen.height*0.1f), string.Empty, mainMenuSkin.customStyles[4])) {
				GetComponent<AudioSource>().PlayOneShot(selectFX);
				load = true;
				Application.LoadLevel(2);
			}
			// The stored unlocked level decides which extra buttons appear. Level 2 or higher
			// shows the second button, and values 3, 4 and 5 each put one button in the same third
			// slot, loading scenes 4, 5 and 6. The first button, for scene 2, is always shown.
			if (PlayerPrefs.GetInt("UnlockedLevel") >= 2) {
				if (GUI.Button(new Rect(Screen.width*dialogueXPos + Screen.width*0.05f, Screen.height*0.375f, Screen.width*0.3f, Screen.height*0.1f), string.Empty, mainMenuSkin.customStyles[5])) {
					GetComponent<AudioSource>().PlayOneShot(selectFX);
					load = true;
					Application.LoadLevel(3);
				}
			}
			if (PlayerPrefs.GetInt("UnlockedLevel") == 3) {
				if (GUI.Button(new Rect(Screen.width*dialogueXPos + Screen.width*0.05f, Screen.height*0.525f, Screen.width*0.3f, Screen.height*0.1f), string.Empty, mainMenuSkin.customStyles[6])) {
					GetComponent<AudioSource>().PlayOneShot(selectFX);
					load = true;
					Application.LoadLevel(4);
				}
			}
			if (PlayerPrefs.GetInt("UnlockedLevel") == 4) {
				if (GUI.Button(new Rect(Screen.width*dialogueXPos + Screen.width*0.05f, Screen.height*0.525f, Screen.width*0.3f, Screen.height*0.1f), string.Empty, mainMenuSkin.customStyles[6])) {
					GetComponent<AudioSource>().PlayOneShot(selectFX);
					load = true;
					Application.LoadLevel(5);
				}
			}
			if (PlayerPrefs.GetInt("UnlockedLevel") == 5) {
				if (GUI.Button(new Rect(Screen.width*dialogueXPos + Screen.width*0.05f, Screen.height*0.525f, Screen.width*0.3f, Screen.height*0.1f), string.Empty, mainMenuSkin.customStyles[6])) {
					GetComponent<AudioSource>().PlayOneShot(selectFX);
					load = true;
					Application.LoadLevel(6);
				}
			}
			// Back returns to the main screen and restarts only the play row; the other rows keep
			// their reached state, but the play row's arrival sets them in motion again.
			if (GUI.Button(new Rect(Screen.width*dialogueXPos + Screen.width*0.05f, Screen.height*0.675f, Screen.width*0.3f, Screen.height*0.1f), string.Empty, mainMenuSkin.customStyles[7])) {
				isadds = true;
				play = false;
				mainScreen = true;
				playXPos = -Screen.width*0.3f;
				playXPosReached = false;
				dialogueXPos = -Screen.width*0.4f;
				dialogueXPosReached = false;
				GetComponent<AudioSource>().PlayOneShot(backFX);
			}
		} else if (settings) {
			GUI.DrawTexture (new Rect (Screen.width * dialogueXPos, 0, Screen.width * 0.4f, Screen.height), settingsDialogue);
			// Music and sound each draw one of two toggle buttons in the same rectangle, chosen by
			// the current value. Each click changes the AudioSource and writes "ON" or "OFF" for
			// Start to read next time.
			if (music) {
				if (GUI.Button(new Rect(Screen.width*dialogueXPos + Screen.width*0.05f, Screen.height*0.225f, Screen.width*0.3f, Screen.height*0.1f), string.Empty, mainMenuSkin.customStyles[9])) {
					GetComponent<AudioSource>().PlayOneShot(selectFX);
					music = false;
					GetComponent<AudioSource>().Stop();
					PlayerPrefs.SetString("Music", "OFF");
				}
			}
			if (!music) {
				if (GUI.Button(new Rect(Screen.width*dialogueXPos + Screen.width*0.05f, Screen.height*0.225f, Screen.width*0.3f, Screen.height*0.1f), string.Empty, mainMenuSkin.customStyles[10])) {
					GetComponent<AudioSource>().PlayOneShot(selectFX);
					music = true;
					GetComponent<AudioSource>().Play();
					PlayerPrefs.SetString("Music", "ON");
				}
			}
			if (sound) {
				if (GUI.Button(new Rect(Screen.width*dialogueXPos + Screen.width*0.05f, Screen.height*0.375f, Screen.width*0.3f, Screen.height*0.1f), string.Empty, mainMenuSkin.customStyles[11])) {
					GetComponent<AudioSource>().PlayOneShot(selectFX);
					sound = false;
					GetComponent<AudioSource>().enabled = false;
					PlayerPrefs.SetString("Sound", "OFF");
				}
			}
			if (!sound) {
				if (GUI.Button(new Rect(Screen.width*dialogueXPos + Screen.width*0.05f, Screen.height*0.375f, Screen.width*0.3f, Screen.height*0.1f), string.Empty, mainMenuSkin.customStyles[12])) {
					GetComponent<AudioSource>().PlayOneShot(selectFX);
					sound = true;
					GetComponent<AudioSource>().enabled = true;
					// Re-enabling the AudioSource does not resume the music on its own, so it is
					// started again here when music is on.
					if (music) {
						GetComponent<AudioSource>().Play();
					}
					PlayerPrefs.SetString("Sound", "ON");
				}
			}

			// Opening reset closes settings and starts the panel further left, at -0.6 of the
			// width, so its slide takes longer than the other panels.
			if (GUI.Button(new Rect(Screen.width*dialogueXPos + Screen.width*0.05f, Screen.height*0.525f, Screen.width*0.3f, Screen.height*0.1f), string.Empty, mainMenuSkin.customStyles[8])) {
				GetComponent<AudioSource>().PlayOneShot(selectFX);
				settings = false;
				dialogueXPos = -Screen.width*0.6f;
				dialogueXPosReached = false;
				reset = true;
			}
			if (GUI.Button(new Rect(Screen.width*dialogueXPos + Screen.width*0.05f, Screen.height*0.675f, Screen.width*0.3f, Screen.height*0.1f), string.Empty, mainMenuSkin.customStyles[7])) {
				settings = false;
				mainScreen = true;
				isadds = true;
				playXPos = -Screen.width*0.3f;
				playXPosReached = false;
				dialogueXPos = -Screen.width*0.4f;
				dialogueXPosReached = false;
				GetComponent<AudioSource>().PlayOneShot(backFX);
			}
		}

		// Drawn after the other panels; its width grows as dialogueXPos rises, and the warning
		// text and buttons appear only once the slide has finished.
		if (reset) {
			GUI.DrawTexture (new Rect (Screen.width * 0.01f, Screen.height * 0.25f, Screen.width * 0.6f + dialogueXPos, Screen.height * 0.5f), resetDialogue);
			if (dialogueXPosReached) {
				GUI.Label(new Rect(Screen.width*0.05f, Screen.height*0.33f, Screen.width*0.5f, Screen.height*0.4f), "Resetting the game will result in losing all your game progress. Proceed ?", mainMenuSkin.label);
				GUI.Label(new Rect(Screen.width*0.075f, Screen.height*0.25f, Screen.width*0.5f, Screen.height*0.4f), "WARNING!", mainMenuSkin.customStyles[15]);
				if (GUI.Button(new Rect(Screen.width*0.3f, Screen.height*0.45f, Screen.width*0.3f, Screen.height*0.1f), string.Empty, mainMenuSkin.customStyles[13])) {
					// Deletes every saved preference, including the unlocked level and the audio
					// settings; the music and sound fields keep their current values until Start
					// runs again.
					PlayerPrefs.DeleteAll();
					GetComponent<AudioSource>().PlayOneShot(selectFX);
					reset = false;
							mainScreen = true;
					playXPos = -Screen.width*0.3f;
					playXPosReached = false;
					dialogueXPos = -Screen.width*0.4f;
					dialogueXPosReached = false;
				}
				// Cancel goes back to the settings panel and restarts its slide instead of
				// returning to the main screen.
				if (GUI.Button(new Rect(Screen.width*0.3f, Screen.height*0.575f, Screen.width*0.3f, Screen.height*0.1f), string.Empty, mainMenuSkin.customStyles[14])) {
					reset = false;
					settings = true;
					dialogueXPos = -Screen.width*0.4f;
					dialogueXPosReached = false;
					GetComponent<AudioSource>().PlayOneShot(backFX);
				}
			}
		}

		// Set just before the level load call; it blocks the menu branches and shows the loading
		// label with a larger font, 1000*1/30 = 33 on a 1000-wide screen.
		if (load) {
			mainMenuSkin.label.fontSize = Screen.width * 1/30;
			GUI.Label(new Rect(Screen.width*0.05f, Screen.height*0.05f, Screen.width*0.5f, Screen.height*0.4f), "Loading...", mainMenuSkin.label);
		}

	}
}
