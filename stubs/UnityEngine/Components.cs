// Stand-in for the Unity engine, not Unity: the components, assets and static services the scripts
// use. Physics is plain: no gravity and no collision detection (the host hands collisions on); each
// body moves by its velocity every frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// This is only a field: the child keeps its own world position and does not follow the
		/// parent, unlike Unity.
		/// </summary>
		public Transform parent;
		public Vector3 TransformDirection(Vector3 v) => rotation * v;
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public static class RectTransformUtility
	{
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			// Ignores the camera and the rect's rotation and scale and always returns true,
			// whereas Unity projects the point through the camera onto the rect's plane and can
			// return false.
			localPoint = screenPoint - (Vector2)rect.position;
			return true;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1;
		public float gravityScale = 1;
		public bool isKinematic;

		public void AddForce(Vector2 force)
		{
			if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime;
		}

		public void AddTorque(float torque)
		{
			if (!isKinematic) angularVelocity += torque / mass * Time.fixedDeltaTime;
		}

		/// <summary>
		/// angularVelocity never turns the body, unlike Unity.
		/// </summary>
		internal void Step() => transform.position += (Vector3)(velocity * Time.fixedDeltaTime);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float drag;
		public float mass = 1;

		public void AddForce(Vector3 force) => velocity += force / mass * Time.fixedDeltaTime;
		public void AddTorque(Vector3 torque) => angularVelocity += torque / mass * Time.fixedDeltaTime;

		internal void Step()
		{
			transform.position += velocity * Time.fixedDeltaTime;
			velocity *= Math.Max(0, 1 - drag * Time.fixedDeltaTime);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Vector2 relativeVelocity;
		public Transform transform => gameObject.transform;
	}

	public struct ContactPoint
	{
		public Vector3 normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		// Hits an enabled collider on a layer in the mask that lies ahead on the ray, within 1 unit of it.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var d = direction.normalized;
			foreach (var g in Engine.objects.ToArray())
			{
				var c = g.GetComponent<Collider2D>();
				if (!g.activeSelf || c == null || !c.enabled || (layerMask & (1 << g.layer)) == 0) continue;
				var to = (Vector2)g.transform.position - origin;
				float along = to.x * d.x + to.y * d.y;
				if (along >= 0 && along <= distance && (to - d * along).sqrMagnitude <= 1) return new RaycastHit2D { collider = c };
			}
			return new RaycastHit2D();
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		// The stand-in's own: the line's points, to read them back.
		public readonly List<Vector3> points = new List<Vector3>();

		[Obsolete("use positionCount")]
		public void SetVertexCount(int count)
		{
			while (points.Count > count) points.RemoveAt(points.Count - 1);
			while (points.Count < count) points.Add(Vector3.zero);
		}

		public void SetPosition(int index, Vector3 position) => points[index] = position;
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		// Orthographic: the screen's centre is at the camera and its height is 2 x orthographicSize.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Treats every camera as orthographic, even with orthographic false, whereas Unity
			// uses a perspective projection then.
			float unit = 2 * orthographicSize / Screen.height;
			var c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
	}

	public class Sprite : Object
	{
		// A blank placeholder with a name.
		public Sprite(string name) { this.name = name; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material(string name) { this.name = name; }
		public void SetFloat(string property, float value) => floats[property] = value;
		public float GetFloat(string property) => floats.TryGetValue(property, out var v) ? v : 0;
		public override string ToString() => name + string.Concat(floats.Select(f => $" {f.Key}={f.Value}"));
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		float start = float.NaN;

		/// <summary>
		/// pitch is ignored, so the clip always plays for its full length in seconds, unlike Unity.
		/// </summary>
		public bool isPlaying => clip != null && Time.time >= start && Time.time < start + clip.length;
		public void Play() => start = Time.time;
		public void PlayDelayed(float delay) => start = Time.time + delay;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed and not scaled by timeScale, whereas Unity's deltaTime scales with it.
		/// </summary>
		public static float deltaTime => 1 / 60f;
		public static float fixedDeltaTime => 1 / 60f;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class Application
	{
		public static int targetFrameRate;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None, Space, Return, Escape, UpArrow, DownArrow, RightArrow, LeftArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.heldBefore.Contains(key);
		public static bool anyKeyDown => Engine.held.Any(k => !Engine.heldBefore.Contains(k));
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs are kept only in memory and cleared by Engine.Reset, whereas Unity keeps them
		/// between runs.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static void DeleteAll() => prefs.Clear();
		public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
		public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static float GetFloat(string key) => prefs.TryGetValue(key, out var v) && v is float f ? f : 0;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}
}
