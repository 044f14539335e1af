// The start: it does the engine's part. It registers the scenes, starts at the first one and reads typed
// commands from standard input, one a line, running frames of simulated time for each.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
		string line;
		while ((line = Console.ReadLine()) != null && Do(line)) { }
	}

	// A new run at the first scene, "Logo"; the seed is Random.Range's.
	public static void Start(int seed)
	{
		Scenes.Register();
		Engine.Start("Logo", seed);
		Engine.Frame();
	}

	// One command; false once the run is over.
	public static bool Do(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words.Length == 0 ? "" : words[0])
		{
			case "":
				break;
			case "load":
				Application.LoadLevel(rest);
				Engine.Frame();
				Engine.Frame();
				break;
			case "click":
				Click(rest);
				break;
			case "key":
				Engine.Key(rest);
				Engine.Frame();
				break;
			case "wait":
				float seconds;
				if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Engine.Run(seconds);
				else Console.WriteLine("wait takes seconds, such as: wait 1.5");
				break;
			case "show":
				Show(rest);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("unknown command " + words[0] + "; the commands: load SCENE, click NAME [N], key K, wait SECONDS, show [NAME], quit");
				break;
		}
		return !Engine.Quitting;
	}

	// click NAME [N]: the Nth active object of that name, counted from 0, left to right.
	static void Click(string rest)
	{
		int n = 0;
		int space = rest.LastIndexOf(' ');
		if (space > 0 && int.TryParse(rest.Substring(space + 1), out n)) rest = rest.Substring(0, space);
		List<GameObject> found = Named(rest);
		if (n >= found.Count)
		{
			Console.WriteLine("no active object " + rest + (n > 0 ? " " + n : ""));
			return;
		}
		Engine.Click(found[n]);
		Engine.Frame();
	}

	static List<GameObject> Named(string name)
	{
		List<GameObject> found = Engine.ActiveObjects().FindAll(go => go.name == name);
		found.Sort(ReadingOrder);
		return found;
	}

	// Top to bottom, then left to right.
	static int ReadingOrder(GameObject a, GameObject b)
	{
		Vector3 p = a.transform.position, q = b.transform.position;
		return Math.Abs(p.y - q.y) > 0.001f ? q.y.CompareTo(p.y) : p.x.CompareTo(q.x);
	}

	// The screen: the active objects under NAME, or all of them.
	static void Show(string name)
	{
		if (name == "") Console.WriteLine("scene " + Engine.Scene);
		List<GameObject> tops = name == "" ? new List<GameObject>(Engine.Roots) : Named(name);
		if (tops.Count == 0) Console.WriteLine("no active object " + name);
		foreach (GameObject go in tops) Print(go, "");
	}

	static void Print(GameObject go, string indent)
	{
		// An empty label draws nothing.
		if (!go.activeSelf || go.GetComponent<UILabel>() != null && go.GetComponent<UILabel>().text == "" && go.transform.childCount == 0) return;
		Vector3 p = go.transform.position, s = go.transform.localScale;
		string line = indent + go.name + string.Format(CultureInfo.InvariantCulture, " at ({0:0.###}, {1:0.###})", p.x, p.y);
		if (s.x != 1 || s.y != 1) line += string.Format(CultureInfo.InvariantCulture, " scale ({0:0.###}, {1:0.###})", s.x, s.y);
		if (go.GetComponent<UILabel>() != null) line += " \"" + go.GetComponent<UILabel>().text + "\"";
		if (go.GetComponent<TextMesh>() != null) line += " \"" + go.GetComponent<TextMesh>().text + "\"";
		if (go.GetComponent<UISprite>() != null) line += string.Format(CultureInfo.InvariantCulture, " fill {0:0.###}", go.GetComponent<UISprite>().fillAmount);
		if (go.GetComponent<Camera>() != null) line += string.Format(CultureInfo.InvariantCulture, " size {0:0.###}", go.GetComponent<Camera>().orthographicSize);
		if (go.renderer != null && go.renderer.material.GetTexture("_MainTex") != null) line += " texture " + go.renderer.material.GetTexture("_MainTex").name;
		if (go.collider != null) line += go.collider.enabled ? " collider on" : " collider off";
		Console.WriteLine(line);
		List<GameObject> children = new List<GameObject>();
		for (int i = 0; i < go.transform.childCount; i++) children.Add(go.transform.GetChild(i).gameObject);
		children.Sort(ReadingOrder);
		foreach (GameObject child in children) Print(child, indent + "  ");
	}
}
