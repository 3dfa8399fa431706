// Stand-in for the Unity engine's player loop and scene loading, driven by the host: lifecycle messages by
// reflection (Awake, Start, Update, OnDestroy, OnCollisionEnter, OnApplicationPause), fixed-step frames,
// Invoke and delayed Destroy in game time, and scenes built by the host's builder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The length of one frame, before Time.timeScale.</summary>
		public const float Step = 0.02F;

		/// <summary>Builds the named scene; the host hands it in, since scene files are not part of the code.</summary>
		public static Action<string> SceneBuilder;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<(float due, GameObject owner, Action action)> timers = new List<(float, GameObject, Action)>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		private static bool loading;

		public static bool quitRequested { get; internal set; }

		/// <summary>The live objects, in the order they were made.</summary>
		public static IReadOnlyList<GameObject> Objects
		{
			get { return objects; }
		}

		/// <summary>Destroys every object not kept by DontDestroyOnLoad, builds the scene, then wakes it.</summary>
		internal static void Load(string level)
		{
			Application.loadedLevelName = level;
			foreach (GameObject go in objects.Where(o => !o.transform.root.gameObject.kept).ToList())
			{
				DestroyNow(go);
			}
			Console.WriteLine("[scene] " + level + " loaded");
			loading = true;
			SceneBuilder(level);
			loading = false;
			foreach (GameObject go in objects.ToList())
			{
				Wake(go);
			}
		}

		/// <summary>Awake, once, for each component of an object that is active, and of its children.</summary>
		internal static void Wake(GameObject go)
		{
			if (loading || go.destroyed || !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in go.components.Where(c => !c.awoken).ToList())
			{
				component.awoken = true;
				Send(component, "Awake");
			}
			foreach (Transform child in go.transform)
			{
				Wake(child.gameObject);
			}
		}

		internal static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			go.destroyed = true;
			foreach (Transform child in go.transform)
			{
				DestroyNow(child.gameObject);
			}
			foreach (Component component in go.components.Where(c => c.awoken))
			{
				Send(component, "OnDestroy");
			}
			go.transform.parent = null;
			objects.Remove(go);
		}

		internal static void Schedule(float delay, GameObject owner, Action action)
		{
			timers.Add((Time.time + delay, owner, action));
		}

		/// <summary>Start for what has not started yet, then what has fallen due (destroys of 0 s among them).</summary>
		public static void Settle()
		{
			foreach (Component component in objects.SelectMany(o => o.components).ToList())
			{
				if (!component.started && Running(component))
				{
					component.started = true;
					Send(component, "Start");
				}
			}
			for (var due = Due(); due.action != null; due = Due())
			{
				timers.Remove(due);
				if (due.owner == null || !due.owner.destroyed)
				{
					due.action();
				}
			}
		}

		private static (float due, GameObject owner, Action action) Due()
		{
			// The tolerance keeps the frames' rounding from holding back what falls due on a whole second.
			return timers.Where(t => t.due <= Time.time + 0.0001F).OrderBy(t => t.due).FirstOrDefault();
		}

		/// <summary>Runs frames for that many seconds: each frame is Step long, times Time.timeScale.</summary>
		public static void Run(float seconds)
		{
			for (int frame = 0; frame < Math.Round(seconds / Step); frame++)
			{
				Time.deltaTime = Step * Time.timeScale;
				Time.time += Time.deltaTime;
				Settle();
				foreach (Component component in objects.SelectMany(o => o.components).ToList())
				{
					if (component.started && Running(component))
					{
						Send(component, "Update");
					}
				}
				Settle();
			}
		}

		private static bool Running(Component component)
		{
			return !component.gameObject.destroyed && component.gameObject.activeInHierarchy
				&& (!(component is Behaviour behaviour) || behaviour.enabled);
		}

		/// <summary>Both objects get OnCollisionEnter with each other, touching at the target's position.</summary>
		public static void Collide(GameObject target, GameObject other)
		{
			Vector3 point = target.transform.position;
			SendTo(target, "OnCollisionEnter", new Collision(other, point));
			SendTo(other, "OnCollisionEnter", new Collision(target, point));
		}

		/// <summary>Sends a message to every component of every active object.</summary>
		public static void Broadcast(string message, params object[] args)
		{
			foreach (GameObject go in objects.Where(o => o.activeInHierarchy).ToList())
			{
				SendTo(go, message, args);
			}
		}

		private static void SendTo(GameObject go, string message, params object[] args)
		{
			foreach (Component component in go.components.ToList())
			{
				Send(component, message, args);
			}
		}

		/// <summary>Calls the component's method of that name, private or inherited, if it has one.</summary>
		internal static void Send(Component component, string message, params object[] args)
		{
			var key = (component.GetType(), message, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type type = component.GetType(); method == null && type != null; type = type.BaseType)
				{
					method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				}
				methods[key] = method;
			}
			method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
