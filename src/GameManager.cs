/*
 * Runs one level's session state. Each scene starts frozen with input blocked, the code tracks
 * elapsed level time, and OnGUI switches between play, pause, game-over and level-clear overlays
 * by toggling UI panels. GameOver and LevelClear are entered from outside. LevelClear also writes
 * progress to PlayerPrefs: it unlocks the next level, keeps a best time and raises the next
 * level's carried-over steady aim time. The three static flags and the replayCheck, mainMenuCheck
 * and nextLevelCheck flags decide which panels and buttons OnGUI shows each frame, and the button
 * handlers only flip those flags or load a scene. Play begins when LevelInfo sets infoStop false
 * and calls UnblockInput.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour
{		
	public GameObject panel;
	public GameObject pause_panel;
	public GameObject levelclear_panel;
	public GameObject gameover_panel;
	public GameObject Areyousurepanel;
	/// <summary>
	/// Confirmation buttons; each is active only while its matching check flag is set.
	/// </summary>
	public GameObject nextlevelbtnyes;
	public GameObject replayyesbtn;
	public GameObject menuyesbtn;
	public GameObject nobtn;
	public GameObject replaybtn;
	public GameObject resumebtn;
	public GameObject hmebtn;
	public GameObject nextbtn;
	public GUISkin pauseMenuSkin;
	public GUISkin gamePlaySkin;
	public Texture2D pauseDialogue;
	public Texture2D gameOverDialogue;
	public Texture2D levelClearDialogue;
	public Texture2D dimScreenTex;
	public AudioClip dialogueMoveFX;
	public AudioClip selectFX;
	public AudioClip backFX;
	public AudioClip levelFX;
	public AudioClip levelClearFX;
	public AudioClip gameWinFX;
	
	private Color transparentColor;
	private Color transparentColor2;
	private Color normalColor;
	private GameObject player;
	[HideInInspector]
	public bool infoStop;
	/// <summary>
	/// Static, so these keep their values across scene loads; Start resets all three so a reloaded
	/// level does not open on an overlay left over from before.
	/// </summary>
	public static bool gameOver;
	public static bool levelClear;
	public static bool pause;
	private bool pauseMenuReached;
	private bool replayCheck;
	private bool mainMenuCheck;
	private bool nextLevelCheck;
	/// <summary>
	/// The time scale to restore on resume; PauseGame captures it just before freezing time.
	/// </summary>
	private float initialTimeScale;
	/// <summary>
	/// Eased by Update from 1 toward 0.58 while an overlay is up, and reset to 1 each time an
	/// overlay opens.
	/// </summary>
	private float pauseXPos;
	/// <summary>
	/// Seconds of target time still unspent; only levels 1 and 2 set it in Start, so on other
	/// levels it starts at 0.
	/// </summary>
	private float nextSteadyTime;
	private float levelStartTime;
	/// <summary>
	/// Seconds of scaled time since Start, refreshed by Update every frame.
	/// </summary>
	private float levelTime;
	private int loadedLevel;

	public float w1;
	public float w2;
	public float w3;
	public float w4;
	
	/// <summary>
	/// Each flag allows one interstitial request per scene for its overlay; the matching Load*Ad
	/// method clears it.
	/// </summary>
	private bool levelClearAD;
	private bool gamePausedAD;
	private bool gameOverAD;

	#region ADS
	public Text gamecompletetext;
	/// <summary>
	/// Asks Unity Ads to load the interstitial placement; this runs at scene start and on every
	/// resume.
	/// </summary>
	private void RequestInterstitial()
	{
		Advertisement.Load("interstitial");
	}		
	#endregion
	
	void Start ()
	{
		RequestInterstitial ();
		levelClearAD = true;
		gamePausedAD = true;
		gameOverAD = true;
		
		// The level opens frozen with input blocked until the info box is dismissed; because
		// timeScale is 0, the physics step also becomes 0.
		Time.timeScale=0;
		Time.fixedDeltaTime =  0.02F * Time.timeScale;
		player.GetComponent<FPSInputController>().blockInput = true;
		
		pauseXPos = 1;
		// Time.time is scaled and stands still while timeScale is 0, so levelTime counts only
		// unfrozen play.
		levelStartTime = Time.time;
		levelTime = 0;
		loadedLevel = Application.loadedLevel;
		
		initialTimeScale = Time.timeScale;
		
		transparentColor = new Color(1,1,1,0.7f);
		transparentColor2 = new Color(1,1,1,0.3f);
		normalColor = new Color(1,1,1,1);
		
		pause = false;
		pauseMenuReached = false;
		replayCheck = false;
		mainMenuCheck = false;
		gameOver = false;
		levelClear = false;
		infoStop = true;
		
		// Font sizes follow screen width using integer division: at 1920 pixels wide the label is
		// 1920*12/300 = 76, and customStyles[6], used for the level timer, is 1920/50 = 38.
		pauseMenuSkin.label.fontSize = ((Screen.width * 12)/300);
		gamePlaySkin.customStyles[6].fontSize = ((Screen.width * 1)/50);
		gamePlaySkin.customStyles[10].fontSize = ((Screen.width * 1)/25);
		gamePlaySkin.customStyles[11].fontSize = ((Screen.width * 1)/25);
		pauseMenuSkin.verticalSlider.fixedWidth = (Screen.width * 0.025f);
		
		GetComponent <AudioSource>().clip = levelFX;
		// Any value other than OFF, including an unset key, plays the level music.
		if (PlayerPrefs.GetString("Music")!="OFF")
			GetComponent <AudioSource>().Play();
		
		// Turning sound off disables the player's AudioListener, which silences everything it
		// would hear rather than individual sources.
		if (PlayerPrefs.GetString("Sound")!="OFF")
			player.GetComponentInChildren<AudioListener>().enabled = true;
		else
			player.GetComponentInChildren<AudioListener>().enabled = false;
		
		
		// Level 1 gets 60 seconds of steady aim and a 90-second target. Levels 2 to 10 read the
		// value LevelClear saved for them, which is 0 if nothing was saved. Only level 2 also sets
		// a target.
		if (Application.loadedLevel == 1)
		{
			player.GetComponent<FPSInputController>().steadyAimTime = 60;
			nextSteadyTime = 90;
		}
		else if (Application.loadedLevel == 2)
		{
			player.GetComponent<FPSInputController>().steadyAimTime = PlayerPrefs.GetFloat("Level2SteadyAimTime");
			nextSteadyTime = 60;
		}
		else if (Application.loadedLevel == 3)
			player.GetComponent<FPSInputController>().steadyAimTime = PlayerPrefs.GetFloat("Level3SteadyAimTime");
		else if (Application.loadedLevel == 4)
			player.GetComponent<FPSInputController>().steadyAimTime = PlayerPrefs.GetFloat("Level4SteadyAimTime");
		else if (Application.loadedLevel == 5)
			player.GetComponent<FPSInputController>().steadyAimTime = PlayerPrefs.GetFloat("Level5SteadyAimTime");
		else if (Application.loadedLevel == 6)
			player.GetComponent<FPSInputController>().steadyAimTime = PlayerPrefs.GetFloat("Level6SteadyAimTime");
		else if (Application.loadedLevel == 7)
			player.GetComponent<FPSInputController>().steadyAimTime = PlayerPrefs.GetFloat("Level7SteadyAimTime");
		else if (Application.loadedLevel == 8)
			player.GetComponent<FPSInputController>().steadyAimTime = PlayerPrefs.GetFloat("Level8SteadyAimTime");
		else if (Application.loadedLevel == 9)
			player.GetComponent<FPSInputController>().steadyAimTime = PlayerPrefs.GetFloat("Level9SteadyAimTime");
		else if (Application.loadedLevel == 10)
			player.GetComponent<FPSInputController>().steadyAimTime = PlayerPrefs.GetFloat("Level10SteadyAimTime");
	}
	
	/// <summary>
	/// Runs before Start, so player is assigned before Start uses it; if no object named Player
	/// exists, Find returns null and Start throws.
	/// </summary>
	void Awake()
	{
		player = GameObject.Find("Player");
	}

	/// <summary>
	/// Freezes play like PauseGame but saves no scale to restore. gameOver is cleared only by
	/// Start, so this overlay stays until a scene loads.
	/// </summary>
	public void GameOver()
	{	
		GetComponent<AudioSource>().Stop();
		
		player.GetComponent<FPSInputController>().blockInput = true;
		
		GetComponent<AudioSource>().PlayOneShot(dialogueMoveFX);

		Time.timeScale = 0;
		Time.fixedDeltaTime = 0;
		pauseXPos = 1;
		
		gameOver=true;
		
		// Clearing the checks makes OnGUI show the replay and home buttons instead of a leftover
		// confirmation.
		replayCheck = false;
		mainMenuCheck = false;
	}
	
	/// <summary>
	/// Scene indices 1 to 9 each unlock the next index, keep a best time and update the next
	/// level's saved aim time; any other index only records minTime_10. levelClearFX plays only in
	/// branches 1 to 9 with music on, while dialogueMoveFX at the end always plays.
	/// </summary>
	public void LevelClear()
	{	
		GetComponent<AudioSource>().Stop();
		
		if (Application.loadedLevel == 1)
		{
			if (PlayerPrefs.GetString("Music")!="OFF")
				GetComponent<AudioSource>().PlayOneShot(levelClearFX);
			
			PlayerPrefs.SetInt("Level2",1);
			// Keeps the fastest clear; a level never cleared has no time to beat.
			if (PlayerPrefs.GetInt("minTime_1", int.MaxValue) > Mathf.FloorToInt(levelTime))
				PlayerPrefs.SetInt("minTime_1", Mathf.FloorToInt(levelTime));
			
			// Time saved against the target, floored at 0: a 70-second clear of level 1 leaves 90
			// - 70 = 20, and a 100-second clear leaves 0.
			nextSteadyTime -= levelTime;
			if (nextSteadyTime <= 0)
			{
				nextSteadyTime = 0;
			}
			
			// The next level's stored aim time only grows. With 20 seconds saved and a current
			// steadyAimTime of 30, it becomes 50 unless 50 or more is already stored.
			if (PlayerPrefs.GetFloat("Level2SteadyAimTime") < (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime))
			{
				PlayerPrefs.SetFloat("Level2SteadyAimTime", (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime));
			}
		}
		else if (Application.loadedLevel == 2)
		{
			if (PlayerPrefs.GetString("Music")!="OFF")
				GetComponent<AudioSource>().PlayOneShot(levelClearFX);
			
			PlayerPrefs.SetInt("Level3",1);
			if (PlayerPrefs.GetInt("minTime_2", int.MaxValue) > Mathf.FloorToInt(levelTime))
				PlayerPrefs.SetInt("minTime_2", Mathf.FloorToInt(levelTime));
			
			nextSteadyTime -= levelTime;
			if (nextSteadyTime <= 0)
			{
				nextSteadyTime = 0;
			}
			
			if (PlayerPrefs.GetFloat("Level3SteadyAimTime") < (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime))
			{
				PlayerPrefs.SetFloat("Level3SteadyAimTime", (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime));
			}
		}
		else if (Application.loadedLevel == 3)
		{
			if (PlayerPrefs.GetString("Music")!="OFF")
				GetComponent<AudioSource>().PlayOneShot(levelClearFX);
			PlayerPrefs.SetInt("Level4",1);
			if (PlayerPrefs.GetInt("minTime_3", int.MaxValue) > Mathf.FloorToInt(levelTime))
				PlayerPrefs.SetInt("minTime_3", Mathf.FloorToInt(levelTime));
			
			// nextSteadyTime started at 0 on this level, so the clamp leaves 0 and only the
			// controller's current steadyAimTime is carried forward.
			nextSteadyTime -= levelTime;
			if (nextSteadyTime <= 0)
			{
				nextSteadyTime = 0;
			}
			
			if (PlayerPrefs.GetFloat("Level4SteadyAimTime") < (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime))
			{
				PlayerPrefs.SetFloat("Level4SteadyAimTime", (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime));
			}
		}
		else if (Application.loadedLevel == 4)
		{
			if (PlayerPrefs.GetString("Music")!="OFF")
				GetComponent<AudioSource>().PlayOneShot(levelClearFX);
			PlayerPrefs.SetInt("Level5",1);
			if (PlayerPrefs.GetInt("minTime_4", int.MaxValue) > Mathf.FloorToInt(levelTime))
				PlayerPrefs.SetInt("minTime_4", Mathf.FloorToInt(levelTime));
			
			nextSteadyTime -= levelTime;
			if (nextSteadyTime <= 0)
			{
				nextSteadyTime = 0;
			}
			
			if (PlayerPrefs.GetFloat("Level5SteadyAimTime") < (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime))
			{
				PlayerPrefs.SetFloat("Level5SteadyAimTime", (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime));
			}
		}
		else if (Application.loadedLevel == 5)
		{
			if (PlayerPrefs.GetString("Music")!="OFF")
				GetComponent<AudioSource>().PlayOneShot(levelClearFX);
			
			PlayerPrefs.SetInt("Level6",1);
			if (PlayerPrefs.GetInt("minTime_5", int.MaxValue) > Mathf.FloorToInt(levelTime))
				PlayerPrefs.SetInt("minTime_5", Mathf.FloorToInt(levelTime));
			
			nextSteadyTime -= levelTime;
			if (nextSteadyTime <= 0)
			{
				nextSteadyTime = 0;
			}
			
			if (PlayerPrefs.GetFloat("Level6SteadyAimTime") < (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime))
			{
				PlayerPrefs.SetFloat("Level6SteadyAimTime", (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime));
			}
		}
		else if (Application.loadedLevel == 6)
		{
			if (PlayerPrefs.GetString("Music")!="OFF")
				GetComponent<AudioSource>().PlayOneShot(levelClearFX);
			
			PlayerPrefs.SetInt("Level7",1);
			if (PlayerPrefs.GetInt("minTime_6", int.MaxValue) > Mathf.FloorToInt(levelTime))
				PlayerPrefs.SetInt("minTime_6", Mathf.FloorToInt(levelTime));
			
			nextSteadyTime -= levelTime;
			if (nextSteadyTime <= 0)
			{
				nextSteadyTime = 0;
			}
			
			if (PlayerPrefs.GetFloat("Level7SteadyAimTime") < (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime))
			{
				PlayerPrefs.SetFloat("Level7SteadyAimTime", (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime));
			}
		}
		else if (Application.loadedLevel == 7)
		{
			if (PlayerPrefs.GetString("Music")!="OFF")
				GetComponent<AudioSource>().PlayOneShot(levelClearFX);
			
			PlayerPrefs.SetInt("Level8",1);
			if (PlayerPrefs.GetInt("minTime_7", int.MaxValue) > Mathf.FloorToInt(levelTime))
				PlayerPrefs.SetInt("minTime_7", Mathf.FloorToInt(levelTime));
			
			nextSteadyTime -= levelTime;
			if (nextSteadyTime <= 0)
			{
				nextSteadyTime = 0;
			}
			
			if (PlayerPrefs.GetFloat("Level8SteadyAimTime") < (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime))
			{
				PlayerPrefs.SetFloat("Level8SteadyAimTime", (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime));
			}
		}
		else if (Application.loadedLevel == 8)
		{
			if (PlayerPrefs.GetString("Music")!="OFF")
				GetComponent<AudioSource>().PlayOneShot(levelClearFX);
			
			PlayerPrefs.SetInt("Level9",1);
			if (PlayerPrefs.GetInt("minTime_8", int.MaxValue) > Mathf.FloorToInt(levelTime))
				PlayerPrefs.SetInt("minTime_8", Mathf.FloorToInt(levelTime));
			
			nextSteadyTime -= levelTime;
			if (nextSteadyTime <= 0)
			{
				nextSteadyTime = 0;
			}
			
			if (PlayerPrefs.GetFloat("Level9SteadyAimTime") < (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime))
			{
				PlayerPrefs.SetFloat("Level9SteadyAimTime", (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime));
			}
		}
		else if (Application.loadedLevel == 9)
		{
			if (PlayerPrefs.GetString("Music")!="OFF")
				GetComponent<AudioSource>().PlayOneShot(levelClearFX);
			
			PlayerPrefs.SetInt("Level10",1);
			if (PlayerPrefs.GetInt("minTime_9", int.MaxValue) > Mathf.FloorToInt(levelTime))
				PlayerPrefs.SetInt("minTime_9", Mathf.FloorToInt(levelTime));
			
			nextSteadyTime -= levelTime;
			if (nextSteadyTime <= 0)
			{
				nextSteadyTime = 0;
			}
			
			if (PlayerPrefs.GetFloat("Level10SteadyAimTime") < (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime))
			{
				PlayerPrefs.SetFloat("Level10SteadyAimTime", (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime));
			}
		}
		else if (PlayerPrefs.GetInt("minTime_10", int.MaxValue) > Mathf.FloorToInt(levelTime))
			PlayerPrefs.SetInt("minTime_10", Mathf.FloorToInt(levelTime));
		
		// This is the same freeze as GameOver. levelClear is set last, and OnGUI shows the clear
		// overlay on its next pass.
		player.GetComponent<FPSInputController>().blockInput = true;
		
		GetComponent<AudioSource>().PlayOneShot(dialogueMoveFX);
		Time.timeScale = 0;
		Time.fixedDeltaTime = 0;
		pauseXPos = 1;
		levelClear=true;
	}
	
	void Update()
	{
		levelTime = Time.time - levelStartTime;
		
		if (pause || gameOver || levelClear)
		{
			if (!pauseMenuReached)
			{
				// Mathf.Lerp with a fixed 0.1 is frame-based, so it keeps moving while timeScale
				// is 0; from 1 it drops past 0.6 after 29 frames (0.58 + 0.42 * 0.9^29 ≈ 0.5998).
				pauseXPos = Mathf.Lerp(pauseXPos,0.58f,0.1f);
				if (pauseXPos <= 0.6f)
					pauseMenuReached = true;
			}
		}
	}
	
	void PauseGame()
	{
		// Saves the running scale first so ResumeGame can restore it.
		initialTimeScale = Time.timeScale;
		player.GetComponent<FPSInputController>().blockInput = true;
		Time.timeScale = 0;
		Time.fixedDeltaTime = 0;
		
		pauseXPos = 1;
		pause=true;
	}
	
	void ResumeGame()
	{
		// The fixed step is rebuilt from the restored scale, so a scale of 1 gives 0.02 seconds.
		// Clearing pauseMenuReached lets the next overlay ease in again.
		RequestInterstitial ();
		pause=false;
		player.GetComponent<FPSInputController>().blockInput = false;
		Time.timeScale = initialTimeScale;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		pauseMenuReached = false;
	}
	
	/// <summary>
	/// Releases only input; the caller restores time.
	/// </summary>
	public void UnblockInput()
	{
		player.GetComponent<FPSInputController>().blockInput = false;
	}
	
	public void resumebtnfnc()
	{
		GetComponent<AudioSource>().PlayOneShot(backFX);
		ResumeGame();
		pause = false;
		replayCheck = false;
		mainMenuCheck = false;
	}
	
	/// <summary>
	/// Only raises the confirmation; nothing reloads until replayyes runs.
	/// </summary>
	public void restartbtnfnc()
	{
		GetComponent<AudioSource>().PlayOneShot(backFX);
		replayCheck = true;
	}
	
	public void homebtnfnc()
	{
		GetComponent<AudioSource>().PlayOneShot(backFX);
		mainMenuCheck = true;
	}
	
	/// <summary>
	/// Reloads the current scene index; the new scene's Start resets time, the static flags and the
	/// ad flags.
	/// </summary>
	public void replayyes()
	{
		GetComponent<AudioSource>().PlayOneShot(selectFX);
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void mainmenuyes()
	{
		GetComponent<AudioSource>().PlayOneShot(selectFX);
		Application.LoadLevel(0);
	}
	
	/// <summary>
	/// Clears all three confirmations, which brings back whichever overlay buttons OnGUI shows for
	/// the current state.
	/// </summary>
	public void nobtnftn()
	{
		GetComponent<AudioSource>().PlayOneShot(backFX);
		replayCheck = false;
		mainMenuCheck = false;
		nextLevelCheck = false;
	}
	
	public void nextlevelfnc()
	{
		GetComponent<AudioSource>().PlayOneShot(backFX);
		nextLevelCheck = true;
	}
	
	/// <summary>
	/// Advances one scene index and wraps from 10 back to 1: from 3 it loads 4, and from 10 it
	/// loads 1.
	/// </summary>
	public void nextlevelyesftn()
	{
		if (Application.loadedLevel != 10)
		{
			Application.LoadLevel(Application.loadedLevel + 1);
		}
		else
		{
			Application.LoadLevel(1);
		}
	}
	
	/// <summary>
	/// Re-applies every panel's active state from the flags on each call, so other methods only
	/// need to set flags.
	/// </summary>
	void OnGUI()
	{
		GUI.skin = gamePlaySkin;
		GUI.depth = -1;
		GUI.color = transparentColor2;
		// The timer shows whole seconds and is hidden on scene 10.
		if (loadedLevel != 10)
		GUI.Label(new Rect(Screen.width * 0.2f, Screen.height * 0.008f, Screen.width * 0.1f, Screen.height * 0.1f)
		          ,"" + Mathf.FloorToInt(levelTime),gamePlaySkin.customStyles[6]);
		
		panel.SetActive(pause||gameOver||levelClear);
		
		if (dimScreenTex)
		{
			if (pause || gameOver || levelClear)
				GUI.color = transparentColor;
		}
		GUI.color = normalColor;
		
		GUI.skin = pauseMenuSkin;
		GUI.depth = -2;
		
		// Pausing works only after the info box is gone and no overlay is up. Once PauseGame sets
		// pause, later OnGUI calls in the same frame skip this block.
		if (!infoStop && !levelClear && !gameOver && !pause)
		{
			if(Input.GetKeyDown (KeyCode.P)|| GUI.Button(new Rect(Screen.width*0.885f, Screen.height*0.01f, Screen.width*0.1f, Screen.height*0.2f),"",pauseMenuSkin.customStyles[0]))
			{			
				PauseGame();
				GetComponent<AudioSource>().PlayOneShot(dialogueMoveFX);
			}
		}

		pause_panel.SetActive(pause);
		levelclear_panel.SetActive(levelClear);
		gameover_panel.SetActive(gameOver);
		// Each branch hides its action buttons while a confirmation is pending, so only the
		// confirmation panel responds. pause takes precedence over gameOver, which takes
		// precedence over levelClear.
		if (pause)
		{
			// Runs on every OnGUI pass, but its flag limits it to one request per scene.
			LoadPauseAd();
			replaybtn.SetActive(!replayCheck && !mainMenuCheck);
			resumebtn.SetActive(!replayCheck && !mainMenuCheck);
			hmebtn.SetActive(!replayCheck && !mainMenuCheck);
		}
		else if (gameOver)
		{
			LoadGameOverAd();
			replaybtn.SetActive(!replayCheck && !mainMenuCheck);
			hmebtn.SetActive(!replayCheck && !mainMenuCheck);
		}
		else if (levelClear)
		{
			LoadLevelClearAd();
			// Scene 10 is the last level; nextlevelyesftn wraps it back to 1.
			if (Application.loadedLevel == 10)
			{
				gamecompletetext.text="CONGRATULATIONS GAME COMPLETED";
			}
			else
			{
				gamecompletetext.text=" ";
			}
			replaybtn.SetActive(!replayCheck && !mainMenuCheck && !nextLevelCheck);
			nextbtn.SetActive(!replayCheck && !mainMenuCheck && !nextLevelCheck);
			hmebtn.SetActive(!replayCheck && !mainMenuCheck && !nextLevelCheck);
		}
		// The confirmation panel and its yes buttons are driven the same way whichever overlay is
		// open.
		Areyousurepanel.SetActive(replayCheck || mainMenuCheck || nextLevelCheck);
		menuyesbtn.SetActive(mainMenuCheck);
		replayyesbtn.SetActive(replayCheck);
		nextlevelbtnyes.SetActive(nextLevelCheck);
	}

	/// <summary>
	/// Sets AdsCaller.showInterstitial on the first game-over pass only; the other two Load*Ad
	/// methods follow the same pattern with their own flags.
	/// </summary>
	private void LoadGameOverAd()
	{
		if (gameOverAD)
		{
			AdsCaller.showInterstitial=true;
			gameOverAD=false;
		}
	}

	private void LoadLevelClearAd()
	{
		if (levelClearAD)
		{
			AdsCaller.showInterstitial=true;
			levelClearAD=false;
		}
	}

	private void LoadPauseAd()
	{
		if (gamePausedAD)
		{
			AdsCaller.showInterstitial=true;
			gamePausedAD=false;
		}
	}
}
