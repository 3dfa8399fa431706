// The game's scenes, built by the host since the engine's scene files are not part of this code: each holds
// the game's own scripts, and the public fields that the editor would wire are filled with plain objects
// named after the field.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Host only loads these names. Build sends every name without a menu case to Battle, so
	/// Objective1 to Objective5 get the same field.
	/// </summary>
	public static readonly string[] Names = { "MainMenu", "HelpMenu", "FAQMenu", "MoreMenu", "UnlockMenu", "GameOverMenu",
		"PlayMenu", "SettingsMenu", "ScoresMenu", "Objective1", "Objective2", "Objective3", "Objective4", "Objective5" };

	/// <summary>The player's tank in battle; the play menu that would choose it is not part of this code.</summary>
	public static string playerTank = "TigerTank";

	/// <summary>The buttons of the scene, by the method that a tap on each calls.</summary>
	public static readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();

	/// <summary>
	/// Maps a button field's name to the method its tap calls. Part registers only buttons named
	/// here, so Press checks only these.
	/// </summary>
	private static readonly Dictionary<string, string> onClick = new Dictionary<string, string> {
		["missileButton"] = "MissileButtonPressed", ["playButton"] = "PlayButtonPressed", ["pauseButton"] = "PauseButtonPressed",
		["tanksButton"] = "TanksButtonPressed", ["combosButton"] = "CombosButtonPressed", ["retryButton"] = "RetryPressed" };

	/// <summary>Parts that the editor leaves hidden until a script shows them.</summary>
	private static readonly string[] hidden = { "okDialog", "appRaterDialog", "yesNoDialog", "controlsImage", "pausedText", "playButton" };

	// One clip object a track, so that the music manager knows the same track again.
	private static readonly AudioClip menuTrack = new AudioClip("MenuTrack");
	private static readonly AudioClip battleTrack = new AudioClip("BattleTrack");
	/// <summary>
	/// Set by Battle before the turrets are made; Turret copies whatever these hold at that moment,
	/// so the rounds must be built first.
	/// </summary>
	private static GameObject bullet, shell, missile;

	public static void Build(string scene)
	{
		// Cleared on every build so that a button from the previous scene cannot block a press.
		buttons.Clear();
		switch (scene)
		{
		case "MainMenu": Menu<MainMenuScreen>(); Showcase(); break;
		case "HelpMenu": Menu<HelpScreen>(); break;
		case "FAQMenu": Menu<FAQScreen>(); break;
		case "MoreMenu": Menu<MoreScreen>(); break;
		case "UnlockMenu": Menu<UnlockScreen>(); Showcase(); break;
		case "GameOverMenu": Menu<GameOverScreen>(); break;
		// These scenes get no objects, so Wire finds nothing new to fill in them.
		case "PlayMenu": case "SettingsMenu": case "ScoresMenu":
			Console.WriteLine("[scene] " + scene + " is empty: no script of this code fills it");
			break;
		default: Battle(); break;
		}
		// Wire runs after the scene's objects exist, so it can fill every empty reference field
		// they leave.
		Wire();
	}

	private static void Menu<T>() where T : MonoBehaviour
	{
		// The screen first, so that its settings are loaded before the music wakes.
		new GameObject(typeof(T).Name).AddComponent<T>();
		Music(menuTrack);
	}

	private static void Showcase()
	{
		new GameObject("DisplayTank").AddComponent<TankDisplayManager>();
		new GameObject("Logo").AddComponent<ResizeManager>();
	}

	private static void Music(AudioClip track)
	{
		// The source and its clip are in place before the SoundManager is added to the same
		// object.
		GameObject music = new GameObject("Music");
		music.AddComponent<AudioSource>().clip = track;
		music.AddComponent<SoundManager>();
	}

	private static void Battle()
	{
		Music(battleTrack);
		// The templates stay active themselves, and only this parent is turned off.
		// GameObject.Find and Show skip them, while a copy made with no parent is active.
		GameObject prefabs = new GameObject("Prefabs");
		bullet = Round<BulletTracker>(prefabs, "Bullet");
		shell = Round<ShellTracker>(prefabs, "Shell");
		missile = Round<MissileTracker>(prefabs, "Missile");
		prefabs.SetActive(false);

		// The tag lets the game find the HUD with FindGameObjectWithTag.
		GameObject hud = new GameObject("HUDCanvas") { tag = "HUDCanvas" };
		hud.AddComponent<PlayerHUDActions>();
		Slider slider = Child(hud, "HealthSlider").AddComponent<Slider>();
		slider.gameObject.tag = "HealthSlider";
		slider.maxValue = 100F;
		slider.value = 100F;
		GameObject score = Child(hud, "Score");
		score.AddComponent<Text>();
		score.AddComponent<ScoreManager>();

		// The player sits at the origin and takes the name in playerTank, which gives round names
		// such as TigerTankPlayerMissile.
		GameObject player = Tank(playerTank, Vector3.zero);
		player.tag = "Player";
		PlayerHealth health = player.AddComponent<PlayerHealth>();
		health.armourStrength = 1F;
		// The player turret allows 3 bullets, 2 shells and 3 missiles.
		health.playerTurretActions = Turret<PlayerTurretActions>(player, 3, 2, 3);
		player.AddComponent<CameraSwitchManager>();
		Child(player, "Camera1").AddComponent<Camera>();
		Child(player, "Camera2").AddComponent<Camera>();

		// Two enemies at x = -20 and 20, 60 ahead; totalNumOfEnemies below is set to match this
		// count.
		Enemy("LeopardTank", new Vector3(-20F, 0F, 60F));
		Enemy("MagnumTank", new Vector3(20F, 0F, 60F));
		Target("Bunker", new Vector3(-30F, 0F, 40F));
		Target("Tower", new Vector3(30F, 0F, 40F));
		PassiveExplodableEntity barrel = Prop("FuelBarrel", new Vector3(10F, 0F, 20F)).AddComponent<PassiveExplodableEntity>();
		barrel.startingHealth = 20F;
		Prop("Rock", new Vector3(-10F, 0F, 20F)).AddComponent<PassiveNonExplodableEntity>();
	}

	/// <summary>
	/// The Rigidbody makes Host.Describe show a round's position.
	/// </summary>
	private static GameObject Round<T>(GameObject prefabs, string name) where T : AmmunitionTracker
	{
		GameObject round = Child(prefabs, name);
		round.AddComponent<T>();
		round.AddComponent<Rigidbody>();
		return round;
	}

	private static GameObject Prop(string name, Vector3 position)
	{
		GameObject prop = new GameObject(name);
		prop.transform.position = position;
		prop.AddComponent<Collider>();
		return prop;
	}

	private static GameObject Tank(string name, Vector3 position)
	{
		GameObject tank = Prop(name, position);
		tank.AddComponent<Rigidbody>();
		return tank;
	}

	private static T Turret<T>(GameObject tank, int bullets, int shells, int missiles) where T : TurretActions
	{
		T turret = Child(tank, "Turret").AddComponent<T>();
		turret.maxNumOfBulletsAlive = bullets;
		turret.maxNumOfShellsAlive = shells;
		turret.maxNumOfMissilesAvailable = missiles;
		turret.bulletPrefab = bullet;
		turret.shellPrefab = shell;
		turret.missilePrefab = missile;
		return turret;
	}

	private static void Enemy(string name, Vector3 position)
	{
		GameObject tank = Tank(name, position);
		tank.AddComponent<NavMeshAgent>();
		EnemyHealth health = tank.AddComponent<EnemyHealth>();
		health.armourStrength = 1F;
		health.totalNumOfEnemies = 2;

		// The tracks script sits two levels down, on Hull/Tracks.
		EnemyTankActions tracks = Child(Child(tank, "Hull"), "Tracks").AddComponent<EnemyTankActions>();
		tracks.agility = 1F;
		tracks.moveActionProbability = 2;
		tracks.moveInEnemyDirProbability = 2;
		tracks.minPoseActionTimer = tracks.minMoveActionTimer = 1F;
		tracks.maxPoseActionTimer = tracks.maxMoveActionTimer = 3F;

		EnemyTurretActions turret = Turret<EnemyTurretActions>(tank, 2, 1, 1);
		turret.agility = 5F;
		turret.turnActionProbability = 2;
		turret.attackActionProbability = 2;
		turret.minPoseActionTimer = turret.minTurnActionTimer = 0.5F;
		turret.maxPoseActionTimer = turret.maxTurnActionTimer = 2F;
		// Each enemy faces the origin. For LeopardTank at (-20,0,60) the direction is (20,0,-60),
		// a yaw of atan2(20,-60), about 161.6 degrees.
		tank.transform.rotation = Quaternion.LookRotation(Vector3.zero - position);
	}

	private static void Target(string name, Vector3 position)
	{
		EnemyEntityHealth target = Prop(name, position).AddComponent<EnemyEntityHealth>();
		target.startingHealth = 100F;
		// Matches the two targets, Bunker and Tower. A hit counts only from within 80 units.
		target.totalNumOfEntities = 2;
		target.minRequiredDistance = 80F;
	}

	private static GameObject Child(GameObject parent, string name)
	{
		return Attach(new GameObject(name), parent);
	}

	/// <summary>A part sits on its owner, as in the editor: at its owner's place, facing its way.</summary>
	private static GameObject Attach(GameObject part, GameObject owner)
	{
		// The parent setter keeps the world pose, so the local position and rotation must be reset
		// after it to sit on the owner.
		part.transform.parent = owner.transform;
		part.transform.localPosition = Vector3.zero;
		part.transform.localRotation = Quaternion.identity;
		return part;
	}

	/// <summary>Fills each empty public field of the scene's scripts that the editor would wire.</summary>
	private static void Wire()
	{
		// ToList takes a snapshot because each new part adds itself to the object list while the
		// loop runs. Scripts added by Part are not in the snapshot, so their own fields are not
		// filled.
		foreach (MonoBehaviour script in Engine.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
		{
			foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type type = field.FieldType;
				// Only null fields of GameObject or component type are filled. Fields set in
				// Battle, such as the turret's round templates, are left as they are.
				if (field.GetValue(script) == null && (type == typeof(GameObject) || type.IsSubclassOf(typeof(Component))))
				{
					// The dialog's texts sit in the dialog.
					Transform parent = field.Name == "title" || field.Name == "message" ? ((GenericScreen)script).okDialog : script.transform;
					// The part takes the field's name, which is how tests and Press find objects
					// such as missileButton.
					field.SetValue(script, Part(parent.gameObject, field.Name, type));
				}
			}
		}
	}

	private static object Part(GameObject owner, string name, Type type)
	{
		GameObject part = new GameObject(name);
		// Added before anything else, so it replaces the object's plain Transform.
		if (type == typeof(RectTransform))
		{
			part.AddComponent<RectTransform>();
		}
		Attach(part, owner);
		// A name in hidden starts inactive, so its whole subtree is skipped by GameObject.Find and
		// Show.
		part.SetActive(!hidden.Contains(name));
		if (type == typeof(GameObject))
		{
			return part;
		}
		// The sound object gets an AudioSource, which Host.Detail reads through sound.audio.
		if (type == typeof(FXSoundManager))
		{
			part.AddComponent<AudioSource>();
		}
		// Transform fields get the part's own transform. A name ending in Effect also gets a child
		// holding a ParticleSystem, found through GetComponentInChildren.
		if (typeof(Transform).IsAssignableFrom(type))
		{
			if (name.EndsWith("Effect"))
			{
				Child(part, "particles").AddComponent<ParticleSystem>();
			}
			return part.transform;
		}
		Component component = part.AddComponent(type);
		// Registered by the method in onClick, so a later button with the same field name replaces
		// the earlier one.
		if (component is Button button && onClick.ContainsKey(name))
		{
			buttons[onClick[name]] = button;
		}
		return component;
	}
}
