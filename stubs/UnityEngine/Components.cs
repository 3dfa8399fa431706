// Stand-in for the Unity engine's built-in components (Rigidbody, Collider, Collision, NavMeshAgent,
// ParticleSystem, AudioSource, AudioClip, Camera): no physics solver, no sound and no rendering. A body
// moves by its velocity, an agent drives straight to its destination, sources and effects keep their state.
namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	/// <summary>What one object learns of the other when the two touch.</summary>
	public class Collision
	{
		public readonly GameObject gameObject;
		public readonly Collider collider;
		public readonly ContactPoint[] contacts;

		public Collision(GameObject other, Vector3 point)
		{
			gameObject = other;
			collider = other.GetComponent<Collider>() ?? other.AddComponent<Collider>();
			contacts = new ContactPoint[] { new ContactPoint { point = point } };
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool freezeRotation;

		private void Update()
		{
			transform.position = transform.position + velocity * Time.deltaTime;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5F;
		public float angularSpeed = 120F;

		public bool hasPath { get; private set; }
		public Vector3 destination { get; private set; }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}

		public bool isStopped { get; private set; }

		/// <summary>Holds the agent where it is, on its path, until Resume.</summary>
		public void Stop()
		{
			isStopped = true;
		}

		public void Stop(bool stopUpdates)
		{
			isStopped = true;
		}

		public void Resume()
		{
			isStopped = false;
		}

		/// <summary>Faces the destination and drives there at speed; it stands once there.</summary>
		private void Update()
		{
			if (!hasPath || isStopped)
			{
				return;
			}
			Vector3 way = destination - transform.position;
			float step = speed * Time.deltaTime;
			if (way.magnitude <= step)
			{
				transform.position = destination;
				hasPath = false;
				return;
			}
			transform.rotation = Quaternion.LookRotation(way);
			transform.position = transform.position + way / way.magnitude * step;
		}
	}

	public class ParticleSystem : Component
	{
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Clear()
		{
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1F;
		private bool playing, paused;

		public bool isPlaying
		{
			get { return playing && !paused; }
		}

		public void Play()
		{
			playing = true;
			paused = false;
		}

		public void Stop()
		{
			playing = paused = false;
		}

		public void Pause()
		{
			paused = playing;
		}
	}

	public class Camera : Behaviour
	{
	}
}
