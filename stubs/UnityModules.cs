// Stand-in for Unity's engine modules (UnityEngine, UnityEngine.UI, UnityEngine.Events,
// UnityEngine.SceneManagement, UnityEngine.SocialPlatforms): a perspective camera, box colliders with
// raycasts and trigger events, audio sources whose time advances, rendering data (no renderer),
// animators that record their state, and UI Text/Image/Button. Own code, written from the callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public Rect rect = new Rect (0, 0, 1, 1);
		/// <summary>
		/// Here this is always the screen's width over its height and cannot be set; in Unity,
		/// aspect follows the camera's viewport rect and can be assigned.
		/// </summary>
		public float aspect => (float)Screen.width / Screen.height;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main => UnityHost.Objects.Where (g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled);

		Vector3 ViewDirection (float px, float py)
		{
			float t = (float)Math.Tan (fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3 ((px / Screen.width * 2 - 1) * t * aspect, (py / Screen.height * 2 - 1) * t, 1f);
		}
		public Ray ScreenPointToRay (Vector3 position) => new Ray (transform.position, transform.rotation * ViewDirection (position.x, position.y));
		public Vector3 ScreenToWorldPoint (Vector3 position) => transform.position + transform.rotation * (ViewDirection (position.x, position.y) * position.z);
		public Vector3 ScreenToViewportPoint (Vector3 position) => new Vector3 (position.x / Screen.width, position.y / Screen.height, position.z);
		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 l = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			float t = (float)Math.Tan (fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3 ((l.x / l.z / (t * aspect) + 1) / 2 * Screen.width, (l.y / l.z / t + 1) / 2 * Screen.height, l.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>Distance along the ray to where it enters the box, if it does (a ray starting inside does not hit).</summary>
		internal bool Intersect (Vector3 origin, Vector3 direction, out float distance)
		{
			Vector3 lo = transform.InverseTransformPoint (origin) - center;
			Vector3 ld = transform.InverseTransformPoint (origin + direction) - center - lo;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			float[] o = { lo.x, lo.y, lo.z }, d = { ld.x, ld.y, ld.z }, h = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (d [i]) < 1e-9f) { if (Math.Abs (o [i]) > h [i]) { distance = 0; return false; } continue; }
				float t1 = (-h [i] - o [i]) / d [i], t2 = (h [i] - o [i]) / d [i];
				tmin = Math.Max (tmin, Math.Min (t1, t2));
				tmax = Math.Min (tmax, Math.Max (t1, t2));
			}
			distance = tmin;
			return tmax >= tmin && tmin >= 0;
		}

		internal (Vector3 min, Vector3 max) Bounds ()
		{
			Vector3 min = new Vector3 (float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
			for (int i = 0; i < 8; i++) {
				Vector3 p = transform.TransformPoint (center + new Vector3 ((i & 1) == 0 ? -size.x / 2 : size.x / 2, (i & 2) == 0 ? -size.y / 2 : size.y / 2, (i & 4) == 0 ? -size.z / 2 : size.z / 2));
				min = new Vector3 (Math.Min (min.x, p.x), Math.Min (min.y, p.y), Math.Min (min.z, p.z));
				max = new Vector3 (Math.Max (max.x, p.x), Math.Max (max.y, p.y), Math.Max (max.z, p.z));
			}
			return (min, max);
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	/// <summary>Keeps isKinematic and the forces it is given; there is no simulation.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public List<Vector3> forces = new List<Vector3> ();
		/// <summary>
		/// The mode is ignored and the force is only stored in the list, whereas Unity changes the
		/// body's velocity by it.
		/// </summary>
		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force) => forces.Add (force);
	}

	public static class Physics
	{
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)> ();
		const int IgnoreRaycastLayer = 2;

		static List<BoxCollider> Live () => UnityHost.Objects.Where (g => g.activeInHierarchy)
			.SelectMany (g => g.components.OfType<BoxCollider> ()).Where (c => c.enabled).ToList ();

		static List<RaycastHit> Hits (Vector3 origin, Vector3 direction, float maxDistance)
		{
			var hits = new List<RaycastHit> ();
			Vector3 dir = direction.normalized;
			foreach (BoxCollider c in Live ())
				if (c.gameObject.layer != IgnoreRaycastLayer && c.Intersect (origin, dir, out float t) && t <= maxDistance)
					hits.Add (new RaycastHit { collider = c, distance = t });
			return hits.OrderBy (h => h.distance).ToList ();
		}

		/// <summary>The nearest collider the ray hits.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = Hits (ray.origin, ray.direction, float.PositiveInfinity).FirstOrDefault ();
			return hitInfo.collider != null;
		}

		public static RaycastHit[] RaycastAll (Vector3 origin, Vector3 direction, float maxDistance) =>
			Hits (origin, direction, maxDistance).ToArray ();

		/// <summary>Sends OnTriggerEnter to both objects when a collider newly overlaps a trigger.</summary>
		internal static void Step ()
		{
			List<BoxCollider> live = Live ();
			var bounds = live.Select (c => c.Bounds ()).ToList ();
			var now = new HashSet<(BoxCollider, BoxCollider)> ();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++) {
					BoxCollider a = live [i], b = live [j];
					// No Rigidbody is required here, whereas Unity sends trigger messages only
					// when at least one of the two colliders has a Rigidbody.
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
					var (amin, amax) = bounds [i];
					var (bmin, bmax) = bounds [j];
					// Overlap is tested on the world axis-aligned bounds of each box, so rotated
					// boxes can count as touching here where Unity's exact shapes would not.
					// OnTriggerStay and OnTriggerExit are never sent.
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					now.Add ((a, b));
					if (touching.Contains ((a, b))) continue;
					foreach (MonoBehaviour mb in a.gameObject.components.OfType<MonoBehaviour> ().ToList ()) UnityHost.Call (mb, "OnTriggerEnter", b);
					foreach (MonoBehaviour mb in b.gameObject.components.OfType<MonoBehaviour> ().ToList ()) UnityHost.Call (mb, "OnTriggerEnter", a);
				}
			touching = now;
		}
		internal static void Clear () => touching.Clear ();
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip () { }
		public AudioClip (string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop;
		public float pitch = 1f;
		public float time;
		float _volume = 1f;
		bool paused;
		public float volume { get => _volume; set => _volume = Math.Min (1f, Math.Max (0f, value)); }
		public bool isPlaying { get; private set; }

		/// <summary>Starts the clip from the beginning, or resumes it where Pause left it.</summary>
		public void Play ()
		{
			if (!paused) time = 0;
			paused = false;
			isPlaying = clip != null;
		}
		public void Stop () { isPlaying = paused = false; time = 0; }
		public void Pause () { if (isPlaying) { isPlaying = false; paused = true; } }

		internal void Advance (float seconds)
		{
			if (!isPlaying || clip == null) return;
			// Time advances by the given seconds whatever the pitch; in Unity, a pitch of 2 moves
			// playback twice as fast.
			time += seconds;
			if (time < clip.length) return;
			if (loop && clip.length > 0) time %= clip.length; else Stop ();
		}
	}

	public class Texture : Object { }
	public enum TextureFormat { ARGB32, RGBA32 }
	public class Texture2D : Texture
	{
		readonly Color[,] pixels;
		public Texture2D (int width, int height, TextureFormat format, bool mipChain) { pixels = new Color[width, height]; }
		public void SetPixel (int x, int y, Color color) => pixels [x, y] = color;
		public void Apply () { }
	}
	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material () { name = "Material"; }
		public Material (string name) { this.name = name; }
	}

	public class Renderer : Behaviour
	{
		public Material material;
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	/// <summary>Records the state it is told to play; there are no clips.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public string state = "";
		public string lastTrigger;
		public void Play (string stateName, int layer = -1, float normalizedTime = 0f) => state = stateName;
		public void SetTrigger (string name) => lastTrigger = name;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction> ();
		public void AddListener (UnityAction call) => listeners.Add (call);
		/// <summary>Calls each listener; an exception is logged and the next listener still runs.</summary>
		public void Invoke () { foreach (UnityAction a in listeners.ToList ()) UnityHost.Guard (() => a (), a.Method.DeclaringType?.Name + "." + a.Method.Name); }
		internal void CopyFrom (UnityEvent other) => listeners = new List<UnityAction> (other.listeners);
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}
	public class Text : Graphic
	{
		public string text = "";
	}
	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite, pressedSprite, disabledSprite;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
		public bool interactable = true;
		public SpriteState spriteState;
		/// <summary>
		/// Copies the listeners added with AddListener onto the clone, whereas Unity's Instantiate
		/// keeps only the persistent listeners set in the inspector.
		/// </summary>
		internal override void AfterClone ()
		{
			ButtonClickedEvent e = new ButtonClickedEvent ();
			e.CopyFrom (onClick);
			onClick = e;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Present so that the scripts' using directive resolves; they load scenes through Application.</summary>
	public static class SceneManager { }
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>Present so that the scripts' using directive resolves; nothing of it is called.</summary>
	public interface ILocalUser { }
}
