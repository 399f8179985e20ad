// Stand-in for Unity's objects (UnityEngine): game objects, components, the transform hierarchy and
// script behaviours, with the messages and coroutines that the engine runs for them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// No == operator is defined here, so a destroyed object still compares unequal to null and
	/// only the bool conversion sees it as gone, unlike Unity, where == with null is true after
	/// Destroy.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>False when null or destroyed.</summary>
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		/// <summary>Clones the object and its children; references inside it point at the clones.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var clones = new Dictionary<Object, Object>();
			GameObject clone = Clone((GameObject)original, null, clones);
			foreach (var pair in clones)
			{
				if (pair.Key is Transform || !(pair.Key is Component)) continue;
				foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					// Only public, non-readonly fields are copied into the clone, so private
					// fields marked SerializeField keep their defaults, unlike in Unity.
					if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false)) field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), clones));
				}
			}
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Activation(clone, true);
			return clone;
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> clones)
		{
			var clone = new GameObject(original.name) { tag = original.tag };
			// The root clone is always active here, while Unity's clone keeps the original's
			// activeSelf, so an inactive original gives an inactive clone there.
			clone.active = parent == null || original.active;
			clone.transform.Attach(parent, original.transform.localPosition, original.transform.localRotation);
			clones[original] = clone;
			clones[original.transform] = clone.transform;
			foreach (Component component in original.components)
			{
				if (!(component is Transform)) clones[component] = clone.Attach(component.GetType());
			}
			foreach (Transform child in original.transform.children) Clone(child.gameObject, clone.transform, clones);
			return clone;
		}

		static object Remap(object value, Dictionary<Object, Object> clones)
		{
			if (value is Object o) return clones.TryGetValue(o, out Object clone) ? clone : o;
			if (!(value is Array array)) return value;
			var copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), clones), i);
			return copy;
		}

		/// <summary>Destroys a game object and its children.</summary>
		public static void Destroy(Object obj)
		{
			// Destroy removes the object at once, and a component argument makes this cast throw.
			// Unity delays destruction to the end of the frame and can destroy a single component.
			var gameObject = (GameObject)obj;
			gameObject.transform.Attach(null, gameObject.transform.localPosition, gameObject.transform.localRotation);
			Engine.Remove(gameObject);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(typeof(Transform));
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>Behaviours that become active get Awake (the first time) and OnEnable; those that become inactive lose their coroutines.</summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy && !Engine.loading) Engine.Activation(this, value);
		}

		public Component AddComponent(Type type)
		{
			Component component = Attach(type);
			if (component is MonoBehaviour behaviour && activeInHierarchy && !Engine.loading) behaviour.Activate();
			return component;
		}

		internal Component Attach(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
			return component;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public void SendMessage(string methodName) => Send(methodName, null, false, true);

		public void SendMessage(string methodName, object value) => Send(methodName, value, true, true);

		public void SendMessage(string methodName, SendMessageOptions options) => Send(methodName, null, false, options == SendMessageOptions.RequireReceiver);

		internal void Send(string methodName, object value, bool hasValue, bool requireReceiver)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				if (component is MonoBehaviour behaviour && behaviour.Call(methodName, value, hasValue)) received = true;
			}
			if (!received && requireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
		public ParticleSystem particleSystem => (ParticleSystem)GetComponent(typeof(ParticleSystem));

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
	}

	/// <summary>A pose relative to the parent; a child follows its parent's position and rotation. No scale.</summary>
	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		internal void Attach(Transform parent, Vector3 position, Quaternion rotation)
		{
			parentTransform?.children.Remove(this);
			parentTransform = parent;
			parent?.children.Add(this);
			localPosition = position;
			localRotation = rotation;
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Attach(value, localPosition, localRotation);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 localEulerAngles
		{
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler(value);
		}

		public Vector3 forward => rotation * Vector3.forward;

		/// <summary>About the local axes.</summary>
		public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);

		/// <summary>Along its own rotation.</summary>
		public void Translate(Vector3 translation) => position = position + rotation * translation;

		public void Translate(Vector3 translation, Space relativeTo) => position = position + (relativeTo == Space.World ? translation : rotation * translation);
	}

	/// <summary>Messages are found by name, public or not; one that returns IEnumerator is started as a coroutine.</summary>
	public class MonoBehaviour : Component
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		bool awoken;
		internal bool started;

		internal void Activate()
		{
			if (!gameObject.activeInHierarchy) return;
			if (!awoken)
			{
				awoken = true;
				Call("Awake");
			}
			Call("OnEnable");
		}

		/// <summary>Calls the overload that takes the value, else the one without parameters; false when there is neither.</summary>
		internal bool Call(string methodName, object value = null, bool hasValue = false)
		{
			if (!methods.TryGetValue((GetType(), methodName), out MethodInfo[] found))
			{
				found = Array.FindAll(GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance), m => m.Name == methodName);
				methods[(GetType(), methodName)] = found;
			}
			MethodInfo method = hasValue ? Array.Find(found, m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) : null;
			method ??= Array.Find(found, m => m.GetParameters().Length == 0);
			if (method == null) return false;
			object result = method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 1 ? new[] { value } : null, null);
			if (result is IEnumerator routine) Engine.Run(this, null, routine);
			return true;
		}

		public void StartCoroutine(IEnumerator routine) => Engine.Run(this, null, routine);

		public void StartCoroutine(string methodName) => Engine.Run(this, methodName, (IEnumerator)GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes).Invoke(this, null));

		/// <summary>Stops the coroutines that were started by that name.</summary>
		public void StopCoroutine(string methodName) => Engine.Stop(this, methodName);

		public static void print(object message) => Debug.Log(message);
	}
}
