// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform): plain C#, no editor and no rendering. Engine.cs runs their lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0F);
		}

		/// <summary>Falls due in game time; a destroy of 0 s takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj, float t)
		{
			// The cast throws for a component in this stub, while Unity's Destroy removes just
			// that component.
			Engine.Schedule(t, null, () => Engine.DestroyNow((GameObject)obj));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}

		/// <summary>Makes a live copy of a GameObject, its components and its children.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, destroyed;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = Attach((Component)Activator.CreateInstance(type));
			Engine.Wake(this);
			return component;
		}

		/// <summary>A Transform given here replaces the object's own, as a RectTransform does in the engine.</summary>
		internal Component Attach(Component component)
		{
			if (component is Transform t)
			{
				components.Remove(transform);
				transform = t;
			}
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components.Where(c => !(c is Transform)))
			{
				copy.Attach(component.Copy());
			}
			foreach (Transform child in transform)
			{
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			// Inactive children are included here, unlike Unity, whose default
			// GetComponentsInChildren skips inactive objects.
			return components.OfType<T>().Concat(transform.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public static GameObject Find(string name)
		{
			// Only an exact name matches here, while Unity also reads a name containing "/" as a
			// path.
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		internal Component Copy()
		{
			// MemberwiseClone keeps references to the original's objects, while Unity's
			// Instantiate remaps references within the copied hierarchy.
			Component copy = (Component)MemberwiseClone();
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the method after time seconds of game time, unless the object is gone by then.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(time, gameObject, () => Engine.Send(this, methodName));
		}
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable<Transform>
	{
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1F, 1F, 1F);

		/// <summary>Setting it keeps the world position and rotation, as in the engine.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root
		{
			get { return parent == null ? this : parent.root; }
		}

		public Vector3 position
		{
			// A parent's localScale is ignored here, unlike Unity, where it scales the child's
			// world position.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self)
			{
				localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
			}
			else
			{
				rotation = Quaternion.AngleAxis(angle, axis) * rotation;
			}
		}

		public IEnumerator<Transform> GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class RectTransform : Transform
	{
	}
}
