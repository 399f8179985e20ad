// The start: builds a level (0 unless a number is given) and plays it from commands on standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Levels.Register();
		Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			string rest = string.Join(" ", words, 1, words.Length - 1);
			switch (words[0])
			{
				case "mouse":
					Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
					break;
				case "axis":
					Input.SetAxis(words[1], float.Parse(words[2]));
					break;
				case "press":
					Input.Press(rest);
					break;
				case "wait":
					for (int frames = (int)Math.Round(float.Parse(words[1]) * 60); frames > 0 && !Engine.quit; frames--) Engine.Step();
					break;
				case "show":
					Show(rest);
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					break;
			}
		}
	}

	/// <summary>Each active object whose name holds the word: name, position, rotation, and its text or sprite name.</summary>
	static void Show(string word)
	{
		foreach (GameObject o in Engine.Objects)
		{
			if (!o.activeInHierarchy || !o.name.Contains(word)) continue;
			string text = (o.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh)?.text ?? (o.GetComponent(typeof(tk2dSprite)) as tk2dSprite)?.spriteName;
			Console.WriteLine(o.name + " " + o.transform.position + " " + o.transform.eulerAngles + (text == null ? "" : " " + text));
		}
	}
}
