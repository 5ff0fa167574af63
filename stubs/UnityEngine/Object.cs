// Stands in for the Unity engine: objects, game objects, components and transforms, as EGUI's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// True when alive: false for null or destroyed
		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		public static Object FindObjectOfType(Type type)
		{
			return GameObject.all.Where(go => go.activeInHierarchy).SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
		}

		// Clones a game object with its components' serialized fields and its children
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			// Only a GameObject can be cloned: passing a component throws InvalidCastException
			// here. Unity instead clones the component's object and returns the copy's component.
			GameObject clone = GameObject.Copy((GameObject)original, null, map);
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			if (clone.activeInHierarchy)
			{
				GameObject.Activate(clone);
			}
			return clone;
		}

		// Copies a serialized value as Unity's serializer does: references into the cloned hierarchy point at the clones
		static object Copy(object value, Dictionary<object, object> map)
		{
			if (value is Object)
			{
				return map.TryGetValue(value, out object clone) ? clone : value;
			}
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(Copy(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value == null || !value.GetType().IsClass || value is string)
			{
				return value;
			}
			object instance = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, instance, map);
			return instance;
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			// Copies every public instance field, [NonSerialized] ones included, and no private
			// [SerializeField] field, unlike Unity's serializer.
			foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				field.SetValue(target, Copy(field.GetValue(source), map));
			}
		}

		public static void DestroyObject(Object obj)
		{
			// Destroys at once and calls neither OnDisable nor OnDestroy. Unity calls both and
			// destroys the object only after the current update loop.
			if (obj is GameObject go)
			{
				go.transform.parent = null;
				GameObject.Destroy(go);
			}
			else
			{
				((Component)obj).gameObject.components.Remove((Component)obj);
				obj.destroyed = true;
			}
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();

		// A prefab: an asset outside the scene, never active itself, whose clones are
		internal bool asset;

		public int layer;

		/// <summary>
		/// Any string can be set here, unlike Unity, which throws for a tag not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";

		public bool activeSelf { get; private set; } = true;

		public Transform transform { get; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(typeof(Transform));
			all.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// Calls OnEnable on the components of every object that becomes active: the object first, then its children
		public void SetActive(bool value)
		{
			if (activeSelf == value)
			{
				return;
			}
			activeSelf = value;
			if (!value)
			{
				Deactivate(this);
			}
			else if (activeInHierarchy)
			{
				Activate(this);
			}
		}

		internal static void Activate(GameObject go)
		{
			foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
			{
				Wake(behaviour);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					Activate(child.gameObject);
				}
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>())
			{
				// No OnDisable is called here, unlike Unity, which calls it on each enabled
				// behaviour that goes inactive.
				behaviour.live = false;
			}
			foreach (Transform child in go.transform.children)
			{
				Deactivate(child.gameObject);
			}
		}

		static void Wake(MonoBehaviour behaviour)
		{
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				behaviour.Call("Awake");
			}
			if (behaviour.enabled && !behaviour.live)
			{
				behaviour.live = true;
				behaviour.Call("OnEnable");
			}
		}

		internal static void Destroy(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
			{
				Destroy(child.gameObject);
			}
			foreach (Component component in go.components)
			{
				component.destroyed = true;
			}
			go.destroyed = true;
			all.Remove(go);
		}

		internal static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name) { layer = source.layer, tag = source.tag, activeSelf = source.activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component component in source.components.Skip(1))
			{
				map[component] = copy.Attach(component.GetType());
			}
			foreach (Transform child in source.transform.children)
			{
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		Component Attach(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Adds the required components first; fills the serialized fields as Unity's serializer does, then wakes the component
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(require.requiredType) == null)
				{
					AddComponent(require.requiredType);
				}
			}
			Component component = Attach(type);
			Fill(component);
			if (component is MonoBehaviour behaviour && activeInHierarchy)
			{
				Wake(behaviour);
			}
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Null strings become empty, null arrays empty and null [Serializable] classes new instances
		static void Fill(object target)
		{
			foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type type = field.FieldType;
				if (field.GetValue(target) != null)
				{
					continue;
				}
				if (type == typeof(string))
				{
					field.SetValue(target, "");
				}
				else if (type.IsArray)
				{
					field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
				}
				else if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type))
				{
					object value = Activator.CreateInstance(type, true);
					Fill(value);
					field.SetValue(target, value);
				}
			}
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		// Looks at the object itself first, then its active children
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy)
			{
				return null;
			}
			return GetComponent(type) ?? transform.children.Select(child => child.gameObject.GetComponentInChildren(type)).FirstOrDefault(found => found != null);
		}

		// Calls the named method on the object's MonoBehaviours
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo method = behaviour.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
				if (method != null)
				{
					received = true;
					method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponentInChildren(Type type)
		{
			return gameObject.GetComponentInChildren(type);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			gameObject.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;

		// OnEnable has been called and the object has not been deactivated since
		internal bool live;

		internal bool started;

		internal void Call(string methodName)
		{
			GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		// Calls the named method after the given seconds of game time
		public void Invoke(string methodName, float time)
		{
			Host.Schedule(this, time, () => Call(methodName));
		}

		// Runs the routine up to its first yield, then on the host's frame steps
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// The routine keeps running while its object is inactive and stops only when the
			// object is destroyed, unlike Unity, which stops coroutines on deactivation. Any
			// yielded value other than WaitForSeconds resumes on the next step, including a
			// yielded Coroutine, which Unity waits on until it finishes.
			Host.Resume(this, routine);
			return new Coroutine();
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		Transform parentTransform;

		public Vector3 localPosition;

		public Vector3 localEulerAngles;

		public Vector3 localScale = Vector3.one;

		// Keeps the world position, rotation and scale, as Unity does
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
				localScale = value == null ? worldScale : Vector3.Scale(worldScale, Inverse(value.lossyScale));
			}
		}

		static Vector3 Inverse(Vector3 scale)
		{
			return new Vector3(1 / scale.x, 1 / scale.y, 1 / scale.z);
		}

		public Quaternion rotation
		{
			get { return parent == null ? Quaternion.Euler(localEulerAngles) : parent.rotation * Quaternion.Euler(localEulerAngles); }
			set { localEulerAngles = (parent == null ? value : Quaternion.Inverse(parent.rotation) * value).eulerAngles; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
		}

		public Vector3 lossyScale
		{
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				if (parent == null)
				{
					localPosition = value;
					return;
				}
				localPosition = Vector3.Scale(Inverse(parent.lossyScale), Quaternion.Inverse(parent.rotation) * (value - parent.position));
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void DetachChildren()
		{
			foreach (Transform child in children.ToArray())
			{
				child.parent = null;
			}
		}

		// Turns the forward axis towards the target, keeping the world's up
		public void LookAt(Transform target)
		{
			Vector3 direction = target.position - position;
			float pitch = -Mathf.Atan2(direction.y, Mathf.Sqrt(direction.x * direction.x + direction.z * direction.z)) * Mathf.Rad2Deg;
			rotation = Quaternion.Euler(new Vector3(pitch, Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg, 0));
		}
	}
}
