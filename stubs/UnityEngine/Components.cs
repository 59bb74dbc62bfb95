// Stand-in for the Unity engine (not Unity's code): the built-in components the scripts use. Nothing is drawn or heard;
// each keeps what was asked of it so that the host can print it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A 2D trigger box of size around its object's world position plus offset.</summary>
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(0.2f, 0.2f);
		public Vector2 offset;

		internal Vector2 center { get { return (Vector2)transform.position + offset; } }
		internal bool Contains(Vector2 p) { return System.Math.Abs(p.x - center.x) <= size.x / 2 && System.Math.Abs(p.y - center.y) <= size.y / 2; }
		internal bool Overlaps(Collider2D o)
		{
			return System.Math.Abs(center.x - o.center.x) * 2 <= size.x + o.size.x && System.Math.Abs(center.y - o.center.y) * 2 <= size.y + o.size.y;
		}
	}

	/// <summary>No gravity; a force gives a speed that the drag wears down, unless the body is kinematic.</summary>
	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public float drag = 6;
		public Vector2 velocity;
		public void AddForce(Vector2 force) { velocity += force * 0.02f; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		/// <summary>The collider under the origin point, nearest the camera first; the direction is along the view.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			return new RaycastHit2D { collider = Engine.Colliders().Where(c => c.Contains(origin)).OrderBy(c => c.transform.position.z).FirstOrDefault() };
		}

		internal static void Step()
		{
			foreach (Rigidbody2D body in Engine.Scene().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null && !b.isKinematic).ToList())
			{
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
				body.velocity = body.velocity * System.Math.Max(0, 1 - body.drag * Time.deltaTime);
			}
			Engine.Touch(Engine.Colliders().ToList());
		}
	}

	/// <summary>An orthographic camera: orthographicSize world units from the screen's centre to its top.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 1;
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
		float unit { get { return Screen.height / 2f / orthographicSize; } }
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (p.x - Screen.width / 2f) / unit, c.y + (p.y - Screen.height / 2f) / unit, c.z), Vector3.forward);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (w.x - c.x) * unit, Screen.height / 2f + (w.y - c.y) * unit, w.z - c.z);
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public AudioClip clip;
		/// <summary>Not Unity's: the names of what was played, in order.</summary>
		public readonly List<string> played = new List<string>();
		public void Play() { played.Add(clip == null ? "(no clip)" : clip.name); }
		public void PlayOneShot(AudioClip clip) { played.Add(clip.name); }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>Not Unity's: the triggers set, in order.</summary>
		public readonly List<string> triggers = new List<string>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class TextAsset : Object
	{
		public readonly string text;
		public TextAsset(string text) { this.text = text; }
	}

	public class Texture2D : Object
	{
	}
}
