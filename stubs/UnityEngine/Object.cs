// Stand-in for the Unity engine: objects, components and the scene lookups that the scripts use.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object exists)
		{
			return exists != null && !exists.destroyed;
		}

		internal Object Copy()
		{
			return (Object)MemberwiseClone();
		}

		/// <summary>
		/// Clones a prefab (or scene) object with its children and components into the scene.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject original is handled: a component passed in reaches Clone as null
			// and throws there, whereas Unity clones that component's GameObject and returns the
			// matching copied component.
			GameObject copy = GameObject.Clone(original as GameObject, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy as T;
		}

		/// <summary>
		/// Removes the object after t seconds of scaled time.
		/// </summary>
		public static void Destroy(Object obj, float t)
		{
			EngineLoop.Later(null, null, t, 0, obj);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return EngineLoop.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		private bool on = true;

		public bool enabled
		{
			get { return on; }
			// Setting false calls Disabled even when already off, while Unity calls OnDisable only
			// when an enabled behaviour on an active object turns off; setting true calls nothing,
			// where Unity calls OnEnable.
			set { on = value; if (!value) Disabled(); }
		}

		public bool isActiveAndEnabled { get { return on && !destroyed && gameObject.activeInHierarchy; } }

		internal virtual void Disabled()
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake;
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			EngineLoop.Later(this, methodName, time, 0, null);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineLoop.Later(this, methodName, time, repeatRate, null);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		private bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			EngineLoop.scene.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only the flag changes here; Unity also calls OnDisable or OnEnable on the object's
			// behaviours.
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>
		/// This object's components, then its active children's, depth first.
		/// </summary>
		public IEnumerable<T> GetComponentsInChildren<T>()
		{
			IEnumerable<T> found = components.OfType<T>();
			foreach (Transform child in transform.children)
			{
				if (child.gameObject.activeInHierarchy)
					found = found.Concat(child.gameObject.GetComponentsInChildren<T>());
			}
			return found;
		}

		public static GameObject Find(string name)
		{
			return EngineLoop.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return EngineLoop.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				// Each component is copied field by field, so references it holds still point at
				// the original's objects, whereas Unity remaps references inside the cloned
				// hierarchy to the copies.
				Component clone = (Component)component.Copy();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in original.transform.children)
				Clone(child.gameObject, copy.transform);
			return copy;
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// Setting the parent keeps the world position and rotation, as in the editor.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		/// <summary>
		/// Moves in local space: Vector3.forward moves along the object's own facing.
		/// </summary>
		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			forward = worldPosition - position;
		}
	}
}
