// The host's part of the start: runs frames and the typed commands (tap, swipe, wait, look).
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Start(string scene)
	{
		Scenes.Register();
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	public static void Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		float number;
		switch (words[0])
		{
			case "": break;
			case "tap": Tap(arg); break;
			case "look": string seen = Look(arg); if (seen != null) Engine.Log(seen); break;
			case "swipe" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number): Swipe(number); break;
			case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number): Engine.Run(number); break;
			default: Engine.Log("commands: tap NAME, swipe DY, wait SECONDS, look NAME"); break;
		}
	}

	static GameObject Find(string name)
	{
		GameObject go = Engine.SceneObjects().Find(o => o.name == name);
		if (go == null) Engine.Log("no active object named " + name);
		return go;
	}

	// A touch on the object for one frame, released on the next; a UI button is clicked instead.
	public static void Tap(string name)
	{
		GameObject go = Find(name);
		if (go == null) return;
		Button button = go.GetComponent<Button>();
		if (button != null) button.onClick.Invoke();
		else Engine.SetTouch(Camera.main.WorldToScreenPoint(go.transform.position));
		Engine.Frame();
		Engine.SetTouch(null);
		Engine.Frame();
	}

	// A drag of dy screen pixels up, over five frames, from the left edge of the screen.
	public static void Swipe(float dy)
	{
		Vector2 p = new Vector2(Screen.width * 0.05f, Screen.height * 0.5f);
		Engine.SetTouch(p);
		Engine.Frame();
		for (int i = 0; i < 5; i++)
		{
			p.y += dy / 5;
			Engine.SetTouch(p);
			Engine.Frame();
		}
		Engine.SetTouch(null);
		Engine.Frame();
	}

	// The object's position and, in order, the sprites (and textures) that its active, enabled
	// renderers show; the digits of one number stand together.
	public static string Look(string name)
	{
		GameObject go = Find(name);
		if (go == null) return null;
		string text = name + " " + (Vector2)go.transform.position;
		Vector3 s = go.transform.localScale;
		if (s.x != 1 || s.y != 1) text += " scale " + (Vector2)s;
		List<string> shown = new List<string>();
		Transform digitsOf = null;
		Shown(go, shown, ref digitsOf);
		return text + ":" + string.Concat(shown);
	}

	static void Shown(GameObject go, List<string> shown, ref Transform digitsOf)
	{
		if (!go.activeSelf) return;
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		if (sr != null && sr.enabled && sr.sprite != null)
		{
			string n = sr.sprite.name;
			bool digit = n.Length == 1 && char.IsDigit(n[0]);
			shown.Add((digit && digitsOf == go.transform.parent ? "" : " ") + n + (sr.color == Color.white ? "" : "(" + sr.color + ")"));
			digitsOf = digit ? go.transform.parent : null;
		}
		MeshRenderer mr = go.GetComponent<MeshRenderer>();
		if (mr != null && mr.enabled && mr.material.mainTexture != null)
			shown.Add(" " + mr.material.mainTexture.name + " offset " + mr.material.mainTextureOffset);
		for (int i = 0; i < go.transform.childCount; i++) Shown(go.transform.GetChild(i).gameObject, shown, ref digitsOf);
	}
}
