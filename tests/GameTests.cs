/*
 * Runs the game headless through Scenes.Start and Commands.Run and checks what it prints, along
 * with Time.timeScale, saved PlayerPrefs and component fields reached by name or reflection. Each
 * test starts from an empty save because the constructor wipes it. Play resets the static engine
 * state, starts a scene and runs commands, while Run continues the same scene and returns
 * everything printed since that Play. The tests share statics such as the console writer,
 * EngineLoop.scene and PlayerPrefs, which is why the assembly turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives play/'s scene builder and command runner as the program does, from a wiped save.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each one begins with no saved keys; DeleteAll
	/// also rewrites the save file as empty.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
	}
	
	/// <summary>
	/// Play replaces this writer, and Run returns its whole text, so a Run after Play also returns
	/// what Play printed, up to the next Play.
	/// </summary>
	static StringWriter output;
	
	/// <summary>
	/// Starts scene as the program does and runs the commands; returns all that was printed.
	/// </summary>
	static string Play(int scene, params string[] commands)
	{
		// Console output goes to the fresh writer first, so nothing the new scene prints at
		// startup is lost or mixed with an earlier test's output.
		output = new StringWriter();
		Console.SetOut(output);
		// These statics outlive a scene, so a quit, a pause or info box that left timeScale at 0,
		// earlier sounds or a pending interstitial from another test would otherwise carry into
		// this one.
		EngineLoop.quit = false;
		Time.timeScale = 1;
		AudioSource.played.Clear();
		AdsCaller.showInterstitial = false;
		Scenes.Start(scene);
		return Run(commands);
	}
	
	static string Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			// The first command that returns false stops the rest, so any commands after it are
			// skipped.
			if (!Commands.Run(command))
				break;
		}
		return output.ToString();
	}
	
	static int Count(string output, string line)
	{
		// Multiline anchors make this count whole lines only, so "sound menuMoveFX" does not match
		// a longer line, and Regex.Escape keeps quotes and parentheses literal.
		return Regex.Matches(output, "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count;
	}
	
	static T Find<T>(string name)
	{
		// GameObject.Find gives null when no active object has the name, so this throws instead of
		// returning null.
		return GameObject.Find(name).GetComponent<T>();
	}
	
	static object Call(object target, string method, params object[] args)
	{
		// Only non-public instance methods are searched, so a public method name makes GetMethod
		// give null and the Invoke throws.
		return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
	}
	
	static float LevelClearAfter(int level, string wait)
	{
		// The level is cleared by calling LevelClear directly after the wait, and the value read
		// back is the one saved for the following level: for level 1 the key is
		// "Level2SteadyAimTime".
		Play(level, wait);
		Find<GameManager>("GameManager").LevelClear();
		return PlayerPrefs.GetFloat("Level" + (level + 1) + "SteadyAimTime");
	}
	
	[Fact]
	public void MainMenuSlidesInWithASoundEachMusicAndEscapeQuitsFromTheMainScreen()
	{
		// Escape on the play screen must not quit; only on the main screen does it end the run
		// with quit.
		string output = Play(0, "wait 1", "show", "click play", "key Escape");
		Assert.Equal(4, Count(output, "sound menuMoveFX"));
		Assert.Contains("music mainMenuFX", output);
		Assert.DoesNotContain("quit", output);
		Assert.EndsWith("quit\n", Play(0, "key Escape"));
		// Music OFF must silence the menu music, and Sound OFF must also stop the slide-in sounds.
		PlayerPrefs.SetString("Music", "OFF");
		Assert.DoesNotContain("music", Play(0, "show"));
		PlayerPrefs.SetString("Sound", "OFF");
		Assert.DoesNotContain("sound menuMoveFX", Play(0, "wait 1", "show"));
	}
	
	[Fact]
	public void PlayOffersLevelOneWhichLoadsSceneTwoAndBackSaves()
	{
		// After back, the prefs dump must show heyzapads2 saved as 1; level1 then loads scene 2
		// behind a "Loading..." label.
		string output = Play(0, "click play", "show", "click back", "prefs", "click play", "click level1", "show");
		Assert.Equal(2, Count(output, "button level1"));
		Assert.DoesNotContain("button level2", output);
		Assert.Contains("heyzapads2 = 1", output);
		Assert.Contains("label \"Loading...\"", output);
		Assert.Equal(2, Application.loadedLevel);
	}
	
	/// <summary>
	/// For example, unlocked 3 shows level1 to level3, and the last of them, level3, loads scene 4;
	/// values 4 and 5 still show only three buttons, and 0 still offers level1.
	/// </summary>
	[Theory]
	[InlineData(0, "level1", 2)]
	[InlineData(2, "level1 level2", 3)]
	[InlineData(3, "level1 level2 level3", 4)]
	[InlineData(4, "level1 level2 level3", 5)]
	[InlineData(5, "level1 level2 level3", 6)]
	public void LevelButtonsFollowUnlockedLevel(int unlocked, string buttons, int lastScene)
	{
		PlayerPrefs.SetInt("UnlockedLevel", unlocked);
		string output = Play(0, "click play", "show");
		string[] shown = buttons.Split(' ');
		// Distinct keeps the first appearance of each button, so the test compares both which
		// level buttons were shown and their order.
		Assert.Equal(shown, Regex.Matches(output, "button (level\\d)").Select(m => m.Groups[1].Value).Distinct());
		Play(0, "click play", "click " + shown.Last());
		Assert.Equal(lastScene, Application.loadedLevel);
	}
	
	[Fact]
	public void SettingsTurnMusicAndSoundOffAndOnAndSaveThem()
	{
		string output = Play(0, "click settings", "click musicOn", "show", "prefs", "click soundOn", "prefs");
		Assert.DoesNotContain("music mainMenuFX", output);
		Assert.Contains("Music = OFF", output);
		Assert.Contains("Sound = OFF", output);
		output = Play(0, "click settings", "click musicOff", "click soundOff", "show", "prefs", "click back", "show");
		Assert.Contains("music mainMenuFX", output);
		Assert.Contains("Music = ON", output);
		Assert.Contains("Sound = ON", output);
		Assert.Contains("button play", output);
	}
	
	[Fact]
	public void ResetWarnsAndYesWipesEverySavedValueWhileNoReturnsToSettings()
	{
		// The Level2 key is saved so there is something for Yes to wipe.
		PlayerPrefs.SetInt("Level2", 1);
		string output = Play(0, "click settings", "click reset", "wait 1", "show", "click no", "show");
		Assert.Contains("label \"WARNING!\"", output);
		// The text after the last "scene 0" header is the final show, so musicOn there proves that
		// No went back to the settings screen.
		Assert.Contains("button musicOn", output.Substring(output.LastIndexOf("scene 0")));
		Play(0, "click settings", "click reset", "wait 1", "click yes");
		Assert.Empty(PlayerPrefs.All);
	}
	
	/// <summary>
	/// A saved Level3 of 0 keeps its button locked and red, while 1 or more unlocks it; Level2,
	/// never saved here, must stay locked.
	/// </summary>
	[Theory]
	[InlineData(0, "ui Level3 button locked sprite red")]
	[InlineData(1, "ui Level3 button sprite blue")]
	[InlineData(2, "ui Level3 button sprite blue")]
	public void LevelLockFollowsTheSavedLevel(int saved, string shown)
	{
		PlayerPrefs.SetInt("Level3", saved);
		string output = Play(0, "show");
		Assert.Contains(shown, output);
		Assert.Contains("ui Level2 button locked sprite red", output);
	}
	
	[Fact]
	public void LevelStartsFrozenAndAKeyAfterTheInfoBoxStartsPlay()
	{
		string output = Play(1, "key Space", "show", "wait 1", "show");
		// Space is pressed before the info box appears and has no effect; the box appears only by
		// the second show, after a second has been waited, and play stays frozen.
		Assert.DoesNotContain("LEVEL INFO", output.Substring(0, output.LastIndexOf("scene 1")));
		Assert.Contains("label \"LEVEL INFO\"", output);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Find<FPSInputController>("Player").blockInput);
		// Pressing Space once the box is up unfreezes time and input, starts the level music, and
		// after the three further seconds a label reading 4 is expected.
		output = Play(1, "wait 1", "key Space", "wait 3", "show");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Find<FPSInputController>("Player").blockInput);
		Assert.Contains("label \"4\"", output);
		Assert.Contains("music levelFX", output);
		Assert.DoesNotContain("(no listener)", output);
	}
	
	[Theory]
	[InlineData(1, 75, 60)]
	[InlineData(2, 75, 75)]
	[InlineData(2, -1, 0)]
	[InlineData(3, 40, 40)]
	public void SteadyAimTimeIsSixtyOnLevelOneElseTheSavedValue(int level, float saved, float expected)
	{
		// A negative saved value means that nothing is saved for this case.
		if (saved >= 0)
			PlayerPrefs.SetFloat("Level" + level + "SteadyAimTime", saved);
		Play(level);
		Assert.Equal(expected, Find<FPSInputController>("Player").steadyAimTime);
	}
	
	[Fact]
	public void TimerIsNotDrawnOnLevelTenAndSettingsOffSilenceTheLevel()
	{
		// The "0" label is the timer at start; level 10 must not draw it.
		Assert.Contains("label \"0\"", Play(1, "show"));
		Assert.DoesNotContain("label \"0\"", Play(10, "show"));
		PlayerPrefs.SetString("Music", "OFF");
		PlayerPrefs.SetString("Sound", "OFF");
		// With both settings off, there is no level music and "(no listener)" is printed; pause
		// cannot be clicked before the info box is dismissed.
		string output = Play(1, "click pause", "show");
		Assert.DoesNotContain("music levelFX", output);
		Assert.Contains("(no listener)", output);
		Assert.Contains("nothing to click: pause", output);
	}
	
	[Fact]
	public void PauseShowsItsPanelResumeRestoresPlayAndHomeLoadsTheMenu()
	{
		string output = Play(1, "wait 1", "key P", "key Space", "key P", "show");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("ui resumebtn button", output);
		// Only the last show is searched, so the full-health "100" label must be hidden while
		// paused.
		Assert.DoesNotContain("label \"100\"", output.Substring(output.LastIndexOf("scene 1")));
		Play(1, "wait 1", "key Space", "click pause", "click resumebtn");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Find<FPSInputController>("Player").blockInput);
		Play(1, "wait 1", "key Space", "key P", "click hmebtn", "click menuyesbtn");
		Assert.Equal(0, Application.loadedLevel);
	}
	
	[Fact]
	public void ConfirmPanelOnThePauseScreenAsksForItsOwnChoice()
	{
		string output = Play(1, "wait 1", "key Space", "key P", "click replaybtn", "show", "click nobtn", "show", "click hmebtn", "show", "click replayyesbtn");
		// Each show's dump starts with "scene 1  ", so shows[0] is the text before the first show
		// and shows[1] to shows[3] are the three shows in order.
		string[] shows = output.Split("scene 1  ");
		Assert.Contains("ui replayyesbtn button\nui nobtn button\n", shows[1]);
		Assert.DoesNotContain("resumebtn", shows[1]);
		Assert.Contains("ui resumebtn button\nui replaybtn button\nui hmebtn button\n", shows[2]);
		Assert.Contains("ui menuyesbtn button\nui nobtn button\n", shows[3]);
		// The home confirm panel is up at this point, so the replay confirm button must not be
		// clickable.
		Assert.Contains("nothing to click: replayyesbtn", output);
		// After a confirmed replay and one short wait, the reloaded level is frozen again, yet the
		// pause flag is cleared.
		Play(1, "wait 1", "key Space", "key P", "click replaybtn", "click replayyesbtn", "wait 0.02");
		Assert.Equal(0, Time.timeScale);
		Assert.False(GameManager.pause);
	}
	
	[Fact]
	public void EachScreenShowsOneInterstitialPerSceneLoad()
	{
		Assert.Contains("ad: banner shown", Play(0));
		// This covers two loads of level 1 and three pauses; the second pause within the first
		// load must not show a second interstitial, so two are shown while three are loaded.
		string output = Play(1, "wait 1", "key Space", "key P", "wait 2", "click resumebtn", "key P", "wait 2", "click replaybtn", "click replayyesbtn", "wait 1", "key Space", "key P", "wait 1");
		Assert.Equal(2, Count(output, "ad: interstitial shown"));
		Assert.Equal(3, Count(output, "ad: interstitial loaded"));
	}
	
	[Fact]
	public void EnemiesHoldTheirSpotOrRunToTheirWaypointsAndFire()
	{
		Play(1, "wait 1", "key Space", "wait 7");
		// The Mafia must stay exactly on its spot, while the other two must end within one unit of
		// their waypoints and must have shot the player.
		Assert.Equal(0, Vector3.Distance(GameObject.Find("Mafia").transform.position, new Vector3(0, 1, 30)));
		Assert.True(Vector3.Distance(GameObject.Find("Terrorist").transform.position, new Vector3(-30, 1, 40)) <= 1);
		Assert.True(Vector3.Distance(GameObject.Find("Boss").transform.position, new Vector3(10, 1, 50)) <= 1);
		Assert.True(Find<PlayerManager>("Player").playerHealth < 100);
		string output = Play(1, "wait 1", "key Space", "wait 5.5", "where Terrorist", "wait 1", "where Terrorist");
		Assert.Contains("playing runAnimation", output);
		Assert.Contains("playing takeCoverAnim", output);
	}
	
	[Fact]
	public void ATerroristWithoutWaypointsHoldsItsSpotAndABossRunsBetweenItsOwnPoints()
	{
		Play(1);
		// Empty waypoint arrays are set before play starts, so the Terrorist must stay at its
		// start and the Boss must still move, to (25, 1, 50).
		Find<MarineTroopHitDownToRun>("Terrorist").terroristPoints = new Transform[0];
		Find<MarineTroopHitDownToRun>("Boss").terroristPoints = new Transform[0];
		Run("wait 1", "key Space", "wait 16");
		Assert.Equal(0, Vector3.Distance(GameObject.Find("Terrorist").transform.position, new Vector3(-40, 1, 45)));
		Assert.True(Vector3.Distance(GameObject.Find("Boss").transform.position, new Vector3(25, 1, 50)) <= 1);
	}
	
	[Theory]
	[InlineData(3, "1 2 1 0 1 2")]
	[InlineData(2, "1 0 1 0 1 0")]
	[InlineData(1, "0 0 0 0 0 0")]
	public void WaypointsAreVisitedBackAndForth(int points, string order)
	{
		// The runner gets null waypoints on a bare object; only the array's length matters to the
		// index, which moves back and forth: with 3 points it goes 1 2 1 0 1 2, and with 1 point
		// it stays at 0.
		MarineTroopHitDownToRun troop = new GameObject("Runner").AddComponent<MarineTroopHitDownToRun>();
		troop.terroristPoints = new Transform[points];
		Call(troop, "InitialMove");
		string visited = string.Join(" ", Enumerable.Range(0, 6).Select(i =>
		{
			Call(troop, "changePosition");
			return typeof(MarineTroopHitDownToRun).GetField("currentPoint", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(troop);
		}));
		Assert.Equal(order, visited);
	}
	
	[Fact]
	public void AnEnemyFiresOncePerFireRate()
	{
		Play(1, "wait 1", "key Space", "wait 0.5");
		MarineTroopHitDownToRun boss = Find<MarineTroopHitDownToRun>("Boss");
		// The private fire flag is forced on so that Attack shoots; two calls with no time between
		// them must add just one bullet.
		typeof(MarineTroopHitDownToRun).GetField("fire", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(boss, true);
		int before = EngineLoop.scene.Count(g => g.name == "TerroristBullet");
		Call(boss, "Attack");
		Call(boss, "Attack");
		Assert.Equal(before + 1, EngineLoop.scene.Count(g => g.name == "TerroristBullet"));
	}
	
	[Fact]
	public void AnEnemyBulletCostsHealthWithTheHitSoundAndTheHurtFlash()
	{
		string output = Play(1, "wait 1", "key Space", "wait 1.5", "show");
		int health = Find<PlayerManager>("Player").playerHealth;
		// After 1.5 seconds of play the health must have dropped, but not below 5, and the drawn
		// label must match the health field.
		Assert.InRange(health, 5, 95);
		Assert.Contains("label \"" + health + "\"", output);
		Assert.Contains("sound bulletHitFX", output);
		Assert.Contains("music lowHealthFX", output);
		Assert.Contains("texture hurtTex", output);
		Assert.Contains("texture healthTex", output);
	}
	
	[Fact]
	public void HealthBarTurnsCriticalAtThirtyHealthFloorsAtZeroAndOtherTagsDoNothing()
	{
		Play(1);
		PlayerManager player = Find<PlayerManager>("Player");
		// A new GameObject keeps the "Untagged" tag, so the first trigger must leave health at
		// 100.
		SphereCollider stone = new GameObject("Stone").AddComponent<SphereCollider>();
		Call(Find<PlayerCollider>("PlayerBody"), "OnTriggerEnter", stone);
		Assert.Equal(100, player.playerHealth);
		player.playerHealth = 30;
		// One frame's wait lets the health bar redraw and show the critical texture at exactly 30
		// health.
		Assert.Contains("texture criticalHealthTex", Run("wait 0.02", "show"));
		player.playerHealth = 3;
		stone.gameObject.tag = "Terrorist_Bullet";
		// With the bullet tag, 3 health must floor at 0 rather than go negative, and the game must
		// be over.
		Call(Find<PlayerCollider>("PlayerBody"), "OnTriggerEnter", stone);
		Assert.Equal(0, player.playerHealth);
		Assert.True(GameManager.gameOver);
	}
	
	[Fact]
	public void HealthReachingZeroShowsGameOverAndReplayStartsAgain()
	{
		// Forty seconds under fire take health to 0; the game-over dialogue must slide in with a
		// single sound and must not draw textureBG.
		string output = Play(1, "wait 1", "key Space", "wait 40", "show");
		Assert.Equal(0, Find<PlayerManager>("Player").playerHealth);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Count(output, "sound dialogueMoveFX"));
		Assert.Contains("ui replaybtn button\nui hmebtn button\n", output);
		Assert.DoesNotContain("texture textureBG", output.Substring(output.LastIndexOf("scene 1")));
		Run("click replaybtn", "click replayyesbtn", "wait 1");
		Assert.Equal(100, Find<PlayerManager>("Player").playerHealth);
		Assert.False(GameManager.gameOver);
	}
	
	[Fact]
	public void ABulletReachingAnEnemySpawnsItsHitEffectAndTakesItDown()
	{
		// A head shot on the Mafia and a body shot on the Terrorist each spend one of five rounds,
		// leaving 3, and each spawns its own hit effect.
		Play(1, "wait 1", "key Space", "aim MafiaHead", "fire", "wait 0.5", "aim Terrorist", "fire", "wait 1");
		Assert.NotNull(GameObject.Find("HeadHit"));
		Assert.NotNull(GameObject.Find("BodyHit"));
		Assert.False(Find<MarineTroopHitDownToRun>("Mafia").enabled);
		Assert.False(Find<MarineTroopHitDownToRun>("Terrorist").enabled);
		Assert.True(Find<MarineTroopHitDownToRun>("Boss").enabled);
		Assert.Equal(3, Find<Gun>("M24_Gun").ammo);
		// Two more seconds remove the head-hit effect from the scene.
		Run("wait 2");
		Assert.Null(GameObject.Find("HeadHit"));
	}
	
	[Fact]
	public void NoShotBehindTheInfoBoxOrWithoutAmmo()
	{
		// Firing while the info box is up must not spend a round.
		Play(1, "wait 1", "fire");
		Assert.Equal(5, Find<Gun>("M24_Gun").ammo);
		// After Space, six shots go off, yet only the M24_Gun magazine of 5 empties; the M24_Semi
		// keeps its 10 rounds.
		string output = Run("key Space", "aim BossPoint2", "fire", "fire", "fire", "fire", "fire", "fire", "show");
		Assert.Equal(0, Find<Gun>("M24_Gun").ammo);
		Assert.Equal(10, Find<Gun>("M24_Semi").ammo);
		Assert.True(Find<PlayerManager>("Player").m24_Gun_Empty);
		Assert.False(Find<PlayerManager>("Player").m24_Semi_Empty);
		Assert.Contains("label \"0\"", output.Substring(output.LastIndexOf("scene 1")));
	}
	
	[Fact]
	public void TheLastEnemyDownClearsTheLevelAndNextLoadsTheNextLevel()
	{
		// Downing two of the three enemies must not clear the level.
		string output = Play(1, "wait 1", "key Space", "aim MafiaHead", "fire", "wait 1", "aim TerroristHead", "fire", "wait 1", "show");
		Assert.False(GameManager.levelClear);
		output = Run("aim BossHead", "fire", "wait 1", "show", "prefs");
		Assert.True(GameManager.levelClear);
		Assert.Contains("ui nextbtn button\nui replaybtn button\nui hmebtn button\n", output);
		Assert.Contains("Level2 = 1", output);
		// The best time for level 1 is saved as whole seconds under minTime_1.
		Assert.Matches("minTime_1 = \\d+\n", output);
		float steady = PlayerPrefs.GetFloat("Level2SteadyAimTime");
		Assert.InRange(steady, 140, 150);
		// Next plus confirm loads scene 2, where the player starts with the steady aim time saved
		// at the clear.
		Run("click nextbtn", "click nextlevelbtnyes", "wait 0.02");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(steady, Find<FPSInputController>("Player").steadyAimTime);
	}
	
	/// <summary>
	/// With nothing saved, clearing level 1 after waiting 70 gives 80 and after waiting 100 gives
	/// 60; a saved 200 is kept.
	/// </summary>
	[Theory]
	[InlineData("wait 70", 0, 80)]
	[InlineData("wait 100", 0, 60)]
	[InlineData("wait 70", 200, 200)]
	public void SecondsUnderTheTargetCarryIntoTheNextSteadyAimTimeNeverLowered(string wait, float saved, float expected)
	{
		PlayerPrefs.SetFloat("Level2SteadyAimTime", saved);
		Assert.InRange(LevelClearAfter(1, wait), expected - 0.1f, expected + 0.1f);
	}
	
	[Theory]
	[InlineData(1)]
	[InlineData(3)]
	[InlineData(10)]
	public void EachLevelSavesItsTimeUnderItsOwnKey(int level)
	{
		// Only the played level's key may hold a time: 2 is saved first, a slower 3 must not
		// replace it, and a faster 1 must.
		LevelClearAfter(level, "wait 2");
		Assert.Equal(new[] { "minTime_" + level }, PlayerPrefs.All.Keys.Where(k => k.StartsWith("minTime")));
		Assert.Equal(2, PlayerPrefs.GetInt("minTime_" + level));
		LevelClearAfter(level, "wait 3");
		Assert.Equal(2, PlayerPrefs.GetInt("minTime_" + level));
		LevelClearAfter(level, "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("minTime_" + level));
	}
	
	[Fact]
	public void NextFromLevelTenCongratulatesAndLoadsLevelOne()
	{
		// Next after level 10 shows the completion text and loads scene 1 instead of a further
		// level.
		LevelClearAfter(10, "wait 1");
		string output = Run("wait 0.02", "show", "click nextbtn", "click nextlevelbtnyes");
		Assert.Contains("ui gamecompletetext text \"CONGRATULATIONS GAME COMPLETED\"", output);
		Assert.Equal(1, Application.loadedLevel);
	}
}
