using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a level as the example does and plays it as a player would.</summary>
static class Play
{
	public static void Start(int level, ControlMethod? control = ControlMethod.Mouse)
	{
		File.Delete("PlayerPrefs.txt");
		File.Delete("scores.tsv");
		if (control != null) PlayerPrefs.SetInt("controlMethod", (int)control);
		Input.mousePosition = new Vector3(640, 360, 0);
		Input.SetAxis("Horizontal", 0);
		Input.SetAxis("Vertical", 0);
		Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
		Engine.quit = false;
		Levels.Register();
		Engine.Load(level);
	}

	public static void Wait(float seconds)
	{
		for (int frames = (int)Math.Round(seconds * 60); frames > 0; frames--) Engine.Step();
	}

	/// <summary>Steps until done, for at most the given time; whether it is done.</summary>
	public static bool Until(Func<bool> done, float seconds)
	{
		for (int frames = (int)(seconds * 60); frames > 0 && !done(); frames--) Engine.Step();
		return done();
	}

	public static void Press(string button)
	{
		Input.Press(button);
		Engine.Step();
	}

	public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

	public static GameObject[] All(string name) => Engine.Objects.Where(o => o.name == name && o.activeInHierarchy).ToArray();

	/// <summary>The prefab of that name: built inactive, never updated.</summary>
	public static GameObject Prefab(string name) => Engine.Objects.First(o => o.name == name && !o.activeSelf);

	public static T Get<T>(string name) where T : Component => Levels.Get<T>(Find(name));

	public static void PointAt(GameObject target) => Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);

	public static GameObject Spawn(string prefab, float x, float y, float z) => CacheManager.Instantiate(Prefab(prefab), new Vector3(x, y, z), Quaternion.identity);

	/// <summary>How far the craft's model has turned in a roll, in degrees.</summary>
	public static float Rolled() => Vector3.Angle(Get<PlayerController>("Player").model.forward, Find("Player").transform.rotation * Vector3.up);

	public static string Score => Get<tk2dTextMesh>("Score").text;
}
