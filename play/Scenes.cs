/*
 * Builds every scene in code for the host loop. Start hands Build to EngineLoop as its scene
 * builder, so each load clears the old objects and calls Build with the new index, including loads
 * the game asks for through Application.LoadLevel. Objects are made with new GameObject and found
 * again by name, so Fill and the typed aim and click commands depend on the names given here.
 * Prefab takes templates out of the scene so only their copies run. Within a scene, order matters,
 * because Fill links GameObject fields only to objects already built.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes in code, as the editor's scene files would hold them: scene 0 is the main
/// menu, scenes 1 to 10 are the levels. Art and sounds are blank placeholders named after the
/// fields they fill.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Loads scene level and runs its first frame.
	/// </summary>
	public static void Start(int level)
	{
		// Set before Load, since Load calls build to create the scene's objects; later loads
		// started from Frame reuse it.
		EngineLoop.build = Build;
		EngineLoop.Load(level);
		// This first frame runs Awake and Start on the new objects, so the game is set up before
		// any typed command.
		EngineLoop.Frame(KeyCode.None, false, null);
	}
	
	/// <summary>
	/// Every index other than 0 builds the same level layout; the game sees the index only through
	/// Application.loadedLevel, which Load sets before calling here.
	/// </summary>
	static void Build(int level)
	{
		if (level == 0)
			MainMenuScene();
		else
			LevelScene();
		Console.WriteLine("scene " + level);
	}
	
	static void MainMenuScene()
	{
		GameObject menu = new GameObject("MainMenu");
		menu.AddComponent<AudioSource>();
		// Skin names the custom styles in order, so customStyles[0] is named play; the click
		// command hits an IMGUI button by that style name.
		Fill(menu.AddComponent<MainMenu>()).mainMenuSkin = Skin("play", "settings", "moreApps", "exit", "level1", "level2", "level3", "back", "reset", "musicOn", "musicOff", "soundOn", "soundOff", "yes", "no", "warning");
		new GameObject("Camera").AddComponent<AudioListener>();
		GameObject canvas = new GameObject("Canvas");
		// Ten uGUI buttons named Level1 to Level10 with no listener of their own; all but Level1
		// also get a LevelLock.
		for (int level = 1; level <= 10; level++)
		{
			GameObject button = UIButton("Level" + level, canvas, null);
			if (level > 1)
				button.AddComponent<LevelLock>();
		}
	}
	
	static void LevelScene()
	{
		// One skin is shared by LevelInfo, GameManager and PlayerManager; its custom style names,
		// in index order, are what clicks and the show output use.
		GUISkin gamePlaySkin = Skin("custom0", "custom1", "custom2", "custom3", "custom4", "health", "timer", "infoHeading", "custom8", "infoText", "custom10", "custom11");
		GameObject manager = new GameObject("GameManager");
		GameManager game = manager.AddComponent<GameManager>();
		Fill(manager.AddComponent<LevelInfo>()).gamePlaySkin = gamePlaySkin;
		manager.AddComponent<AudioSource>();
		manager.AddComponent<AdsCaller>();
		
		// The uGUI panels, each button wired to its GameManager handler as the scene's would be.
		GameObject panel = Node("panel", null);
		// The panel starts inactive, so show lists none of its buttons until the game turns it on.
		panel.SetActive(false);
		UIButton("resumebtn", Node("pause_panel", panel), game.resumebtnfnc);
		GameObject levelclear = Node("levelclear_panel", panel);
		game.gamecompletetext = Node("gamecompletetext", levelclear).AddComponent<Text>();
		UIButton("nextbtn", levelclear, game.nextlevelfnc);
		Node("gameover_panel", panel);
		// Replay and home sit directly under panel, not under a sub-panel, so they are in the
		// hierarchy whenever panel is active.
		UIButton("replaybtn", panel, game.restartbtnfnc);
		UIButton("hmebtn", panel, game.homebtnfnc);
		GameObject sure = Node("Areyousurepanel", panel);
		// The confirm panel stays hidden even when panel is shown.
		sure.SetActive(false);
		UIButton("nextlevelbtnyes", sure, game.nextlevelyesftn);
		UIButton("replayyesbtn", sure, game.replayyes);
		UIButton("menuyesbtn", sure, game.mainmenuyes);
		UIButton("nobtn", sure, game.nobtnftn);
		// Filled only now, after the panel tree exists, so GameManager's GameObject fields named
		// like these nodes find them; filled earlier they would stay null.
		Fill(game).gamePlaySkin = gamePlaySkin;
		game.pauseMenuSkin = Skin("pause");
		
		GameObject player = new GameObject("Player");
		// The camera sits 0.6 above the player's (0, 1, 0); the aim command turns whatever object
		// is named PlayerCamera.
		player.transform.position = new Vector3(0, 1, 0);
		player.AddComponent<FPSInputController>();
		Fill(player.AddComponent<PlayerManager>()).gamePlaySkin = gamePlaySkin;
		GunHanddle handdle = player.AddComponent<GunHanddle>();
		player.AddComponent<AudioSource>();
		GameObject camera = Node("PlayerCamera", player);
		camera.transform.localPosition = new Vector3(0, 0.6f, 0);
		camera.AddComponent<AudioListener>();
		// Bullet templates are taken out of the scene so only copies fly; Gun sets a copy's
		// velocity through its Rigidbody.
		GameObject bullet = Prefab("PlayerBullet");
		bullet.AddComponent<Rigidbody>();
		PlayerBullet flight = bullet.AddComponent<PlayerBullet>();
		flight.headHit = Prefab("HeadHit");
		flight.otherHit = Prefab("BodyHit");
		// Both guns share the bullet template; only M24_Gun, with 5 rounds, starts in hand, and
		// Gun fires only while it is CurrentGun.
		handdle.CurrentGun = AddGun("M24_Gun", camera, 5, bullet);
		AddGun("M24_Semi", camera, 10, bullet);
		GameObject body = Node("PlayerBody", player);
		// The body collider is centred on the player's origin, the point enemy bullets aim at.
		body.AddComponent<SphereCollider>().radius = 1;
		body.AddComponent<PlayerCollider>();
		
		GameObject enemyBullet = Prefab("TerroristBullet");
		enemyBullet.tag = "Terrorist_Bullet";
		enemyBullet.AddComponent<SphereCollider>().isTrigger = true;
		enemyBullet.AddComponent<Rigidbody>();
		GameObject flame = Prefab("MuzzleFlash");
		// The mafia has no waypoints and the boss alone takes no cover; all enemies share one
		// bullet and one flash template.
		Enemy("Mafia", MarineTroopHitDownToRun.Enemies.mafia, true, player.transform, enemyBullet, flame, new Vector3(0, 1, 30));
		Enemy("Terrorist", MarineTroopHitDownToRun.Enemies.terrorist, true, player.transform, enemyBullet, flame, new Vector3(-40, 1, 45), new Vector3(-30, 1, 40), new Vector3(-20, 1, 40), new Vector3(-10, 1, 40));
		Enemy("Boss", MarineTroopHitDownToRun.Enemies.boss, false, player.transform, enemyBullet, flame, new Vector3(0, 1, 60), new Vector3(10, 1, 50), new Vector3(25, 1, 50), new Vector3(40, 1, 50));
	}
	
	/// <summary>
	/// An enemy standing at start, with the waypoints given (the boss takes them as bossPoints too).
	/// </summary>
	static void Enemy(string name, MarineTroopHitDownToRun.Enemies type, bool cover, Transform player, GameObject bullet, GameObject flame, Vector3 start, params Vector3[] points)
	{
		GameObject enemy = new GameObject(name);
		enemy.tag = "Enemy";
		enemy.transform.position = start;
		enemy.AddComponent<SphereCollider>().radius = 1;
		enemy.AddComponent<Rigidbody>();
		enemy.AddComponent<Animation>();
		// The head is tagged Head and sits 2.5 above the enemy's origin.
		GameObject head = Node(name + "Head", enemy);
		head.tag = "Head";
		head.transform.localPosition = new Vector3(0, 2.5f, 0);
		head.AddComponent<SphereCollider>();
		GameObject model = Node(name + "Model", enemy);
		// The model carries its own Animation, the one ActivationCodeHitDown plays the hit-down
		// clip on.
		model.AddComponent<Animation>();
		GameObject muzzle = Node(name + "Muzzle", model);
		// One muzzle node, 1.5 ahead on the model, serves as both the flash point and the bullet
		// spawn.
		muzzle.transform.localPosition = new Vector3(0, 0.5f, 1.5f);
		
		// Fill runs first, so the fields set right after it overwrite anything it found by name.
		MarineTroopHitDownToRun troop = Fill(enemy.AddComponent<MarineTroopHitDownToRun>());
		troop.player = player;
		troop.model = model.transform;
		troop.flame = flame;
		troop.flamePos = muzzle.transform;
		troop.enemyType = type;
		troop.coverBehavior = cover;
		troop.fireRate = 2;
		// Waypoints are root objects named like TerroristPoint0, so they stay put as the enemy
		// moves; ToArray creates them all before their positions are set.
		troop.terroristPoints = points.Select((point, i) => Node(name + "Point" + i, null).transform).ToArray();
		for (int i = 0; i < points.Length; i++)
			troop.terroristPoints[i].position = points[i];
		// Other enemies get an empty array rather than null; the boss shares the very same array
		// as its terroristPoints.
		troop.bossPoints = new Transform[0];
		if (type == MarineTroopHitDownToRun.Enemies.boss)
			troop.bossPoints = troop.terroristPoints;
		BulletFireScript gun = enemy.AddComponent<BulletFireScript>();
		gun.bullet = bullet;
		gun.bulletPos = muzzle.transform;
		// Added last; Fill gives its hit-down clip a placeholder named hitDownAnim.
		Fill(enemy.AddComponent<ActivationCodeHitDown>());
	}
	
	static Gun AddGun(string name, GameObject camera, int ammo, GameObject bullet)
	{
		GameObject holder = Node(name, camera);
		// Each gun's tag is its own name.
		holder.tag = name;
		holder.transform.localPosition = new Vector3(0, 0, 0.5f);
		Gun gun = holder.AddComponent<Gun>();
		gun.ammo = ammo;
		gun.bullet = bullet;
		return gun;
	}
	
	static GameObject Node(string name, GameObject parent)
	{
		GameObject node = new GameObject(name);
		if (parent != null)
			node.transform.parent = parent.transform;
		return node;
	}
	
	static GameObject Prefab(string name)
	{
		// new GameObject puts the object in the scene first; EngineLoop.Prefab then takes it and
		// its children out again.
		return EngineLoop.Prefab(new GameObject(name));
	}
	
	static GameObject UIButton(string name, GameObject parent, Action onClick)
	{
		GameObject button = Node(name, parent);
		button.AddComponent<Image>();
		// The menu's level buttons pass null and get a Button with no listener.
		if (onClick != null)
			button.AddComponent<Button>().onClick.AddListener(onClick);
		else
			button.AddComponent<Button>();
		return button;
	}
	
	static GUISkin Skin(params string[] styles)
	{
		GUISkin skin = new GUISkin();
		skin.label = new GUIStyle { name = "label" };
		skin.verticalSlider = new GUIStyle { name = "verticalSlider" };
		skin.customStyles = styles.Select(style => new GUIStyle { name = style }).ToArray();
		return skin;
	}
	
	/// <summary>
	/// Gives each empty texture, clip and animation field a blank placeholder named after the field,
	/// and each empty GameObject field the scene object of its name, as the inspector would.
	/// </summary>
	static T Fill<T>(T component) where T : Component
	{
		// Only fields still null are touched, and only public ones of the static type T; a
		// GameObject field with no scene object of its name stays null, and fields of other types
		// are left as they are.
		foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.GetValue(component) == null))
		{
			if (field.FieldType == typeof(GameObject))
				field.SetValue(component, EngineLoop.scene.FirstOrDefault(g => g.name == field.Name));
			else if (field.FieldType == typeof(Texture2D) || field.FieldType == typeof(AudioClip) || field.FieldType == typeof(AnimationClip))
			{
				// Works because each of these three placeholder types can be made with no
				// arguments.
				UnityEngine.Object placeholder = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
				placeholder.name = field.Name;
				field.SetValue(component, placeholder);
			}
		}
		return component;
	}
}
