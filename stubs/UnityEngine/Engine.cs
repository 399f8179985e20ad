// Stand-in for Unity's player loop and its static services (UnityEngine): the frame step, level
// loading through builders that the host registers, the input device, time, screen, PlayerPrefs in a
// small text file, and the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: levels, the frame step and the objects of the running level.</summary>
	public static class Engine
	{
		/// <summary>The builder of each level, by number, as the host registers them.</summary>
		public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
		static SphereCollider pointed;
		internal static bool loading;
		internal static int pendingLevel = -1;
		public static bool quit;

		/// <summary>The objects of the running level, in creation order.</summary>
		public static IReadOnlyList<GameObject> Objects => objects;

		sealed class Routine
		{
			internal MonoBehaviour owner;
			internal string name;
			internal IEnumerator body;
			internal int frame;
			internal float wake;
			internal bool stopped;
		}

		/// <summary>Destroys every object and builds the level; then its active behaviours get Awake and OnEnable.</summary>
		public static void Load(int level)
		{
			foreach (GameObject o in objects.ToArray()) Remove(o);
			routines.Clear();
			touching.Clear();
			pointed = null;
			loading = true;
			try
			{
				levels[level]();
			}
			finally
			{
				loading = false;
			}
			foreach (MonoBehaviour behaviour in behaviours.ToArray()) behaviour.Activate();
		}

		/// <summary>One frame, 1/60 s.</summary>
		public static void Step()
		{
			Time.frameCount++;
			Triggers();
			Pointer();
			MonoBehaviour[] live = behaviours.Where(b => b.gameObject.activeInHierarchy).ToArray();
			foreach (MonoBehaviour behaviour in live)
			{
				if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach (MonoBehaviour behaviour in live)
			{
				if (behaviour.gameObject.activeInHierarchy) behaviour.Call("Update");
			}
			foreach (Routine routine in routines.ToArray())
			{
				if (!routine.stopped && routine.frame < Time.frameCount && Time.time >= routine.wake) Advance(routine);
			}
			routines.RemoveAll(r => r.stopped);
			foreach (MonoBehaviour behaviour in live)
			{
				if (behaviour.gameObject.activeInHierarchy) behaviour.Call("LateUpdate");
			}
			Input.pressed.Clear();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				Load(level);
			}
		}

		static List<SphereCollider> Colliders() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<SphereCollider>()).ToList();

		/// <summary>Pairs that overlap now and did not last frame, one of them with a Rigidbody, get OnTriggerEnter.</summary>
		static void Triggers()
		{
			List<SphereCollider> colliders = Colliders();
			var now = new HashSet<(SphereCollider, SphereCollider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					SphereCollider a = colliders[i], b = colliders[j];
					float reach = a.radius + b.radius;
					if (a.GetComponent(typeof(Rigidbody)) == null && b.GetComponent(typeof(Rigidbody)) == null) continue;
					if ((a.transform.position - b.transform.position).sqrMagnitude >= reach * reach) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					a.gameObject.Send("OnTriggerEnter", null, false, false);
					b.gameObject.Send("OnTriggerEnter", null, false, false);
				}
			}
			touching = now;
		}

		/// <summary>The nearest collider on the main camera's ray through the pointer gets OnMouseEnter; the one before, OnMouseExit.</summary>
		static void Pointer()
		{
			Camera camera = Camera.main;
			SphereCollider nearest = null;
			float nearestDistance = float.MaxValue;
			if (camera)
			{
				Ray ray = camera.ScreenPointToRay(Input.mousePosition);
				foreach (SphereCollider collider in Colliders())
				{
					Vector3 toCentre = collider.transform.position - ray.origin;
					float along = Vector3.Dot(toCentre, ray.direction);
					if (along < 0 || along >= nearestDistance || (toCentre - ray.direction * along).sqrMagnitude > collider.radius * collider.radius) continue;
					nearest = collider;
					nearestDistance = along;
				}
			}
			if (nearest == pointed) return;
			if (pointed) pointed.gameObject.Send("OnMouseExit", null, false, false);
			pointed = nearest;
			if (nearest) nearest.gameObject.Send("OnMouseEnter", null, false, false);
		}

		/// <summary>Runs the body to its first yield at once.</summary>
		internal static void Run(MonoBehaviour owner, string name, IEnumerator body)
		{
			var routine = new Routine { owner = owner, name = name, body = body };
			routines.Add(routine);
			Advance(routine);
		}

		static void Advance(Routine routine)
		{
			routine.frame = Time.frameCount;
			if (routine.owner.destroyed || !routine.body.MoveNext()) routine.stopped = true;
			else routine.wake = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}

		/// <summary>The owner's coroutines; with a name, those started by that name.</summary>
		internal static void Stop(MonoBehaviour owner, string name = null)
		{
			foreach (Routine routine in routines)
			{
				if (routine.owner == owner && (name == null || routine.name == name)) routine.stopped = true;
			}
		}

		/// <summary>Each behaviour of the object and of its active children: activated, or its coroutines stopped.</summary>
		internal static void Activation(GameObject gameObject, bool active)
		{
			foreach (Component component in gameObject.components.ToArray())
			{
				if (!(component is MonoBehaviour behaviour)) continue;
				if (active) behaviour.Activate();
				else Stop(behaviour);
			}
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf) Activation(child.gameObject, active);
			}
		}

		internal static void Remove(GameObject gameObject)
		{
			gameObject.destroyed = true;
			objects.Remove(gameObject);
			foreach (Component component in gameObject.components)
			{
				component.destroyed = true;
				if (component is MonoBehaviour behaviour) behaviours.Remove(behaviour);
			}
			foreach (Transform child in gameObject.transform.children.ToArray()) Remove(child.gameObject);
		}
	}

	public static class Time
	{
		public static int frameCount { get; internal set; }
		public static float deltaTime => 1f / 60;
		public static float time => frameCount / 60f;
	}

	/// <summary>The input device: the host sets the pointer and the axes and presses buttons.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> pressed = new HashSet<string>();

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

		public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

		/// <summary>The axis holds the value until it is set again.</summary>
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;

		/// <summary>The button is down on the next frame.</summary>
		public static void Press(string buttonName) => pressed.Add(buttonName);
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static bool lockCursor, showCursor = true;
	}

	/// <summary>Kept in PlayerPrefs.txt in the working directory, a "key=value" line each.</summary>
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";

		static Dictionary<string, string> Read() => File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

		public static bool HasKey(string key) => Read().ContainsKey(key);

		public static int GetInt(string key) => Read().TryGetValue(key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : 0;

		public static float GetFloat(string key, float defaultValue) => Read().TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;

		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value.ToString(CultureInfo.InvariantCulture);
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static bool isWebPlayer => false;

		/// <summary>The level is built at the end of the frame.</summary>
		public static void LoadLevel(int index) => Engine.pendingLevel = index;

		public static void Quit() => Engine.quit = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}
}
