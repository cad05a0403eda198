using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the start does, in a folder of its own, and plays it with typed commands.
public sealed class Player : IDisposable
{
	readonly string dir = Directory.CreateTempSubdirectory("hamster").FullName;
	readonly StringWriter log = new StringWriter();

	public Player(string scene = "Title", params string[] save)
	{
		Engine.Output = log;
		PlayerPrefs.FilePath = Path.Combine(dir, "PlayerPrefs.txt");
		if (save.Length > 0) File.WriteAllLines(PlayerPrefs.FilePath, save);
		Start(scene);
	}

	// A new run of the program on the same save.
	public void Start(string scene = "Title")
	{
		Engine.Reset();
		AppData.LoadFlg = false;
		Host.Start(scene);
	}

	public string Log { get { return log.ToString(); } }
	public string Save { get { return File.ReadAllText(PlayerPrefs.FilePath); } }

	public string SaveValue(string key)
	{
		return Regex.Match(Save, "^\\w+ " + key + "=(.*)$", RegexOptions.Multiline).Groups[1].Value.Trim();
	}

	public void EditSave(string key, string value)
	{
		File.WriteAllText(PlayerPrefs.FilePath, Regex.Replace(Save, "^(\\w+ " + key + ")=.*$", "$1=" + value, RegexOptions.Multiline));
	}

	public Player Do(params string[] commands)
	{
		foreach (string c in commands) Host.Execute(c);
		return this;
	}

	public string Look(string name) { return Host.Look(name); }

	// What a look shows after the position: the sprites, digits joined.
	public string Shows(string name)
	{
		string seen = Look(name);
		return seen == null ? null : seen.Substring(seen.IndexOf(':') + 1).Trim();
	}

	public int Number(string name) { return int.Parse(Shows(name)); }

	public float X(string name) { return Position(name).x; }

	public Vector2 Position(string name)
	{
		Match m = Regex.Match(Look(name), @"\((-?[\d.]+), (-?[\d.]+)\)");
		return new Vector2(float.Parse(m.Groups[1].Value), float.Parse(m.Groups[2].Value));
	}

	// The question box that stands before the camera, read as a player reads it.
	public Match Question()
	{
		float cam = X("Main Camera");
		for (int i = 1; i <= 3; i++)
			if (Math.Abs(X("QueBox" + i) - cam) < 0.01f)
			{
				Match m = Regex.Match(Shows("QueBox" + i), @"(\d+) ([+-]) (\d+) = (\d+)");
				if (m.Success) return m;
			}
		return null;
	}

	public static bool IsRight(Match q)
	{
		int a = int.Parse(q.Groups[1].Value), b = int.Parse(q.Groups[3].Value);
		return (q.Groups[2].Value == "+" ? a + b : a - b) == int.Parse(q.Groups[4].Value);
	}

	// Answers the box before the camera once one stands there and returns it; null once the
	// result board shows.
	public Match Answer(bool right)
	{
		for (int frames = 0; Look("ResultGrp") == null; frames++)
		{
			Assert.True(frames < 20000, "no result board");
			Match q = Question();
			if (q != null)
			{
				// The game takes answers from the frame after a box arrives.
				Do("wait 0.02", "tap " + (IsRight(q) == right ? "Btn_Maru" : "Btn_Batsu"));
				return q;
			}
			Do("wait 0.05");
		}
		return null;
	}

	// Answers each box right, but the one numbered wrongAt, until the result board shows.
	public void RaceToBoard(int wrongAt = -1)
	{
		for (int n = 0; Answer(n != wrongAt) != null; n++) { }
	}

	public void Dispose()
	{
		Engine.Output = Console.Out;
		Directory.Delete(dir, true);
	}
}
