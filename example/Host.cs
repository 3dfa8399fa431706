// The start: the host plays the engine's part for the game's scripts. It opens the main menu, then reads one
// command a line from standard input until end of input or quit, and prints what a person would notice.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Each form is the command word followed by one placeholder per argument. Execute matches the
	/// first word and requires the line to have as many words as the form, so move needs exactly
	/// five.
	/// </summary>
	private static readonly string[] commands = { "press METHOD", "hit TARGET ROUND", "wait SECONDS", "pause", "resume",
		"load SCENE", "move NAME X Y Z", "show", "quit" };

	public static void Main()
	{
		// Invariant culture makes float.TryParse accept "0.1" and makes numbers print with a dot
		// on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Scenes.Build is handed to the engine before the first load is issued.
		Engine.SceneBuilder = Scenes.Build;
		Execute("load MainMenu");
		// The condition is checked before each read, so a quit requested by the previous command
		// ends the loop without reading another line. A line reading quit never reaches Execute.
		for (string line; !Engine.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit"; )
		{
			Execute(line);
		}
	}

	/// <summary>Carries out one command, then settles the scene as the end of a frame does.</summary>
	public static void Execute(string line)
	{
		// RemoveEmptyEntries keeps repeated spaces from adding empty words that would fail the
		// count check.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		string form = commands.FirstOrDefault(c => c.Split(' ')[0] == words[0]);
		// Numbers start after the command word, or after the name for move. A word that does not
		// parse becomes NaN, so "move Rock 1 x 3" gives [1, NaN, 3] and is refused.
		float[] numbers = words.Skip(words[0] == "move" ? 2 : 1).Select(w => float.TryParse(w, out float n) ? n : float.NaN).ToArray();
		// Refused: an unknown word, a wrong word count, or a non-number for wait or move. A blank
		// line returns earlier, and neither case reaches Settle.
		if (form == null || form.Split(' ').Length != words.Length || (words[0] == "wait" || words[0] == "move") && numbers.Any(float.IsNaN))
		{
			Console.WriteLine("commands: " + string.Join(", ", commands));
			return;
		}
		switch (words[0])
		{
		case "press": Press(words[1]); break;
		case "hit": Hit(words[1], words[2]); break;
		case "wait": Engine.Run(numbers[0]); break;
		// Pause and resume send OnApplicationPause with true or false to the scripts, as the
		// platform does when the app leaves or returns.
		case "pause": Engine.Broadcast("OnApplicationPause", true); break;
		case "resume": Engine.Broadcast("OnApplicationPause", false); break;
		case "load":
			// Only listed names reach LoadLevel; any other name prints the valid list instead.
			if (Scenes.Names.Contains(words[1]))
			{
				Application.LoadLevel(words[1]);
			}
			else
			{
				Console.WriteLine("no scene " + words[1] + "; scenes: " + string.Join(", ", Scenes.Names));
			}
			break;
		case "move":
			// Find prints its own message when no active object has the name, and then nothing
			// moves.
			if (Find(words[1]) is GameObject go)
			{
				go.transform.position = new Vector3(numbers[0], numbers[1], numbers[2]);
			}
			break;
		case "show": Show(); break;
		}
		// Runs after every accepted command, including a failed load or move, but not after the
		// usage message.
		Engine.Settle();
	}

	private static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			Console.WriteLine("no " + name + " in " + Application.loadedLevelName);
		}
		return go;
	}

	/// <summary>Calls the method as a tap on the button wired to it would: not while that button is hidden or greyed.</summary>
	private static void Press(string method)
	{
		// Only a method registered with a button can be blocked. It is refused when that button is
		// greyed or any ancestor is inactive. Methods with no button are always tried.
		if (Scenes.buttons.TryGetValue(method, out Button button) && !(button.interactable && button.gameObject.activeInHierarchy))
		{
			Console.WriteLine(button.name + " can't be tapped now");
			return;
		}
		// Scripts on active objects are tried in object order, and only the first enabled match is
		// called. A disabled script with the method is skipped in favour of a later one.
		foreach (MonoBehaviour script in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
		{
			// Type.EmptyTypes limits the match to the parameterless overload, as a button tap
			// would call it.
			MethodInfo target = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
			if (target != null && script.enabled)
			{
				// DoNotWrapExceptions lets a script's exception surface as itself instead of
				// wrapped in TargetInvocationException.
				target.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
				return;
			}
		}
		Console.WriteLine("nothing in " + Application.loadedLevelName + " answers to " + method);
	}

	/// <summary>The round is a live object of that name, else a new one that is gone after the hit.</summary>
	private static void Hit(string targetName, string roundName)
	{
		GameObject target = Find(targetName);
		if (target == null)
		{
			return;
		}
		// A live round (such as a fired TigerTankPlayerMissile) is used as it stands. Otherwise a
		// bare object with only a Transform is made, collided, then destroyed at the end of the
		// frame.
		GameObject round = GameObject.Find(roundName);
		bool made = round == null;
		if (made)
		{
			round = new GameObject(roundName);
		}
		Engine.Collide(target, round);
		if (made)
		{
			UnityEngine.Object.Destroy(round);
		}
	}

	private static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + (Time.timeScale == 0F ? ", game paused" : ""));
		// Only active root objects are listed; Describe walks their children.
		foreach (GameObject go in Engine.Objects.Where(o => o.transform.parent == null && o.activeInHierarchy))
		{
			Console.Write(Describe(go.transform, "  "));
		}
		if (SoundManager.instance != null)
		{
			AudioSource music = SoundManager.instance.audio;
			// The music line expects the source to have a clip.
			Console.WriteLine("music: " + music.clip.name + (music.isPlaying ? " playing" : " not playing") + ", volume " + music.volume);
		}
		PlayerProfile profile = ProfileManager.GetPlayerProfile();
		// The profile line lists available tanks, ranks with a nonzero value, scores above zero
		// and the ads flag.
		Console.WriteLine("profile: tanks " + Keys(profile.GetTanks(), v => v == ProfileManager.ENTITY_AVAILABLE)
			+ "; objective " + profile.GetCurrentObjective()
			+ "; ranks " + Keys(profile.GetAchievements(), v => v != 0)
			+ "; best scores " + string.Join(" ", profile.GetScores().Where(s => s.Value > 0).Select(s => s.Key + "=" + s.Value))
			+ "; ads " + (profile.GetShowAds() ? "on" : "off"));
	}

	private static string Keys(Dictionary<string, int> map, Func<int, bool> wanted)
	{
		// Keys come out in the dictionary's enumeration order, space separated.
		return string.Join(" ", map.Where(p => wanted(p.Value)).Select(p => p.Key));
	}

	/// <summary>The object and its active children that have something to show, one a line.</summary>
	private static string Describe(Transform t, string indent)
	{
		// Children are described first, so an empty result can drop this object. They are printed
		// after its own line, two spaces deeper. Inactive children drop with their whole subtree.
		string children = string.Concat(t.Where(c => c.gameObject.activeSelf).Select(c => Describe(c, indent + "  ")));
		string details = string.Join(", ", t.gameObject.GetComponents<Component>().Select(Detail).Where(d => d != null));
		// A plain part of a screen, such as a panel or a dialog, shows by being there.
		bool plain = t.gameObject.GetComponents<Component>().Length == 1 && !t.Any() && t.root.GetComponent<Collider>() == null;
		// A child line is kept when it has details, kept children, or is plain. Root lines are
		// always kept. For example, a bare panel in a menu is plain, but the same bare part on a
		// tank is dropped because the tank root has a Collider.
		if (details == "" && children == "" && !plain && t.parent != null)
		{
			return "";
		}
		// Only objects with a Collider or Rigidbody, such as tanks, props and rounds, show a world
		// position.
		string place = t.GetComponent<Collider>() != null || t.GetComponent<Rigidbody>() != null ? " at " + t.position : "";
		return indent + t.name + place + (details == "" ? "" : ": " + details) + "\n" + children;
	}

	private static string Detail(Component c)
	{
		switch (c)
		{
		// A disabled Text reads hidden, an empty one reads shown, and otherwise its text is quoted
		// with line breaks turned into "/".
		case Text text: return !text.enabled ? "hidden" : text.text == "" ? "shown" : "\"" + text.text.Replace("\n", "/") + "\"";
		case Button button: return "button" + (button.interactable ? "" : " greyed") + " " + button.colors.normalColor;
		case Slider slider: return "bar " + slider.value + "/" + slider.maxValue;
		case Image: return "picture";
		case Camera camera: return camera.enabled ? "camera on" : "camera off";
		// A null result adds nothing, so an idle effect or sound and any unlisted component are
		// left out.
		case ParticleSystem effect: return effect.isPlaying ? "effect playing" : null;
		case FXSoundManager sound: return sound.audio.isPlaying ? "sound playing" : null;
		case PlayerHUDActions hud: return hud.enabled ? null : "HUD off";
		case PlayerHealth health: return "health " + health.currentHealth;
		// Cases are tried top to bottom, and the first type that matches decides the text.
		case EnemyHealth health: return health.GetIsDead() ? "wreck" : "health " + health.currentHealth;
		case EnemyEntityHealth health: return health.GetIsDead() ? "destroyed" : "health " + health.currentHealth;
		case PassiveExplodableEntity health: return health.GetIsDead() ? "exploded" : "health " + health.currentHealth;
		case NavMeshAgent agent: return !agent.enabled ? "AI off" : agent.hasPath && !agent.isStopped ? "driving to " + agent.destination : "standing";
		case TurretActions turret: return (turret.enabled ? "" : "off, ") + Facing(turret.transform);
		case TankDisplayManager tank: return Facing(tank.transform);
		case ResizeManager logo: return "scale " + logo.transform.localScale;
		}
		return null;
	}

	private static string Facing(Transform t)
	{
		// The heading comes from forward's x and z: 0 along +z, 90 along +x, rounded to whole
		// degrees. For example, forward (1,0,1) gives atan2(1,1) = 45.
		return "facing " + Math.Round(Math.Atan2(t.forward.x, t.forward.z) * 180.0 / Math.PI) + " deg";
	}
}
