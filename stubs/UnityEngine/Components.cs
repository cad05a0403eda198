// Stand-in for Unity's assets and built-in components (Sprite, Texture, Material, renderers,
// Animator, ParticleSystem, audio, Camera). Nothing is drawn or heard: renderers only hold what
// they would show, every animation state is one second long, and audio prints what it plays.
namespace UnityEngine
{
	public class Sprite : Object { }
	public class Texture : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		public readonly float normalizedTime;
		internal AnimatorStateInfo(string state, float normalizedTime) { this.state = state; this.normalizedTime = normalizedTime; }
		public bool IsName(string name) { return state != null && (name == state || name == "Base Layer." + state); }
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		string state;
		float startTime;
		int startFrame;

		// Without a time, a state that is already playing goes on.
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			if (float.IsNegativeInfinity(normalizedTime))
			{
				if (stateName == state) return;
				normalizedTime = 0;
			}
			state = stateName;
			startTime = normalizedTime;
			startFrame = Engine.frame;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(state, startTime + (Engine.frame - startFrame) * Engine.FrameTime);
		}
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public void Play() { Engine.Log("[audio] " + clip.name + (loop ? " (loop)" : "")); }
		public void Stop() { }

		public void PlayOneShot(AudioClip shot) { Engine.Log("[audio] " + shot.name); }
	}

	public static class Screen
	{
		public const int width = 640;
		public const int height = 1136;
	}

	// An orthographic camera over a fixed screen: the screen's height is ten world units.
	public class Camera : Behaviour
	{
		const float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : (Camera)go.GetComponent(typeof(Camera));
			}
		}

		Vector2 Half { get { return new Vector2(orthographicSize * Screen.width / Screen.height, orthographicSize); } }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x * 2 - 1) * Half.x, c.y + (v.y * 2 - 1) * Half.y, c.z + v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / Half.x + 1) / 2 * Screen.width, ((w.y - c.y) / Half.y + 1) / 2 * Screen.height, w.z - c.z);
		}
	}
}
