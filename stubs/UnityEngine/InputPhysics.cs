// Stand-in for Unity's Input, Physics2D and PlayerPrefs. Input holds the one touch the host sets;
// a collider is a box round its object's world position; PlayerPrefs keeps its values in a plain
// text file, one "type key=value" a line.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended, Canceled }
	public enum KeyCode { Escape }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		internal static bool touching;
		internal static Vector2 position;
		public static int touchCount { get { return touching ? 1 : 0; } }
		/// <summary>
		/// The index is ignored, so this gives the set position even when touchCount is 0, whereas
		/// Unity returns the touch at that index.
		/// </summary>
		public static Touch GetTouch(int index) { return new Touch { position = position }; }
		public static Vector3 mousePosition { get { return position; } }
		/// <summary>
		/// GetKey always answers false in this stub, whatever the key, unlike Unity, which reports
		/// whether the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return false; }
	}

	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);

		/// <summary>
		/// The box is the size field alone, centred on the position: the object's scale and any
		/// offset, which Unity's BoxCollider2D applies, count for nothing here.
		/// </summary>
		internal bool OverlapPoint(Vector2 p)
		{
			Vector3 c = transform.position;
			return System.Math.Abs(p.x - c.x) <= size.x / 2 && System.Math.Abs(p.y - c.y) <= size.y / 2;
		}

		internal bool Overlaps(Collider2D o)
		{
			Vector3 a = transform.position, b = o.transform.position;
			return System.Math.Abs(a.x - b.x) <= (size.x + o.size.x) / 2 && System.Math.Abs(a.y - b.y) <= (size.y + o.size.y) / 2;
		}
	}

	public class BoxCollider2D : Collider2D { }

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		internal static List<Collider2D> ActiveColliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject go in Engine.SceneObjects())
				foreach (Component c in go.components)
					if (c is Collider2D col && col.enabled) list.Add(col);
			return list;
		}

		// The collider at the point; where several are, the one nearest the camera (lowest z).
		public static Collider2D OverlapPoint(Vector2 point)
		{
			Collider2D found = null;
			foreach (Collider2D c in ActiveColliders())
				if (c.OverlapPoint(point) && (found == null || c.transform.position.z < found.transform.position.z))
					found = c;
			return found;
		}

		/// <summary>
		/// Direction is ignored and nothing is cast: only a collider under the origin point is hit,
		/// unlike Unity, which casts a ray along the direction.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			return new RaycastHit2D { collider = OverlapPoint(origin) };
		}
	}

	public static class PlayerPrefs
	{
		public static string FilePath = "PlayerPrefs.txt";
		static Dictionary<string, KeyValuePair<string, string>> values;

		static Dictionary<string, KeyValuePair<string, string>> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, KeyValuePair<string, string>>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int space = line.IndexOf(' '), eq = line.IndexOf('=');
							if (space > 0 && eq > space)
								values[line.Substring(space + 1, eq - space - 1)] = new KeyValuePair<string, string>(line.Substring(0, space), line.Substring(eq + 1));
						}
				}
				return values;
			}
		}

		internal static void Reload() { values = null; }

		static void Set(string type, string key, string value) { Values[key] = new KeyValuePair<string, string>(type, value); }

		static string Get(string type, string key)
		{
			KeyValuePair<string, string> v;
			return Values.TryGetValue(key, out v) && v.Key == type ? v.Value : null;
		}

		public static void SetInt(string key, int value) { Set("int", key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set("float", key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set("string", key, value); }

		public static int GetInt(string key, int defaultValue)
		{
			string v = Get("int", key);
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string v = Get("float", key);
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue) { return Get("string", key) ?? defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, KeyValuePair<string, string>> v in Values)
				lines.Add(v.Value.Key + " " + v.Key + "=" + v.Value.Value);
			File.WriteAllLines(FilePath, lines);
		}
	}
}
