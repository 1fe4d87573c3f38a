// Stand-in for the Unity engine's scene objects: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and the inspector attributes, written from what the game's scripts and
// the example call. Every GameObject made is in the scene that Engine runs, unless made a prefab.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// True while the object exists.
		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		// Copies the prefab's object, children, components and their field values into the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : (GameObject)original;
			GameObject copy = source.Clone(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if(component == null)
				return copy;
			return copy.components[source.components.IndexOf(component)];
		}

		// Takes effect at the end of the frame, as in the engine.
		public static void Destroy(Object obj)
		{
			Engine.toDestroy.Add(obj);
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.Live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool prefab;
		internal readonly List<Component> components = new List<Component>();
		private readonly Transform ownTransform;

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			Attach(ownTransform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }

		// The object's own switch; it runs only while its parents are on too.
		public bool active { get; set; } = true;

		public bool activeInHierarchy
		{
			get { return active && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach(Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Attach(new T());
		}

		private Component Attach(Component component)
		{
			component.owner = this;
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Live().Where(g => g.tag == tag).ToArray();
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach(Component component in components.Skip(1))
			{
				Component made = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
				for(Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
					foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						field.SetValue(made, field.GetValue(component));
			}
			foreach(Transform child in transform.children)
				child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	// The engine calls its messages (Awake, Start, FixedUpdate, Update, OnGUI, OnCollisionEnter, ...)
	// by name; see Engine.
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Keeps the local values; a parent's scale is not applied to its children.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if(parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if(value != null)
					value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		// The rotation as the degrees that Quaternion.Euler takes, each from -180 to 180.
		public Vector3 eulerAngles
		{
			get
			{
				Quaternion q = rotation;
				return new Vector3(
					(float)Math.Asin(Math.Max(-1, Math.Min(1, 2 * (q.w * q.x - q.y * q.z)))) * Mathf.Rad2Deg,
					Mathf.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y)) * Mathf.Rad2Deg,
					Mathf.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z)) * Mathf.Rad2Deg);
			}
		}

		// Moves along the object's own axes.
		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		// Degrees about the object's own axes.
		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		public void Rotate(float x, float y, float z)
		{
			Rotate(new Vector3(x, y, z));
		}

		// Radians about an axis in the object's own space.
		public void RotateAroundLocal(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
		}

		// A direct child by name, whether active or not.
		public Transform Find(string name)
		{
			return children.FirstOrDefault(c => c.name == name);
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public int GetChildCount()
		{
			return children.Count;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
