// Stand-in for the Unity engine: only the UnityEngine members that the scripts and the example call,
// and Engine.Frame, which runs one frame as Unity would.
#pragma warning disable CS0660, CS0661
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		/// <summary>
		/// Any index other than 0 or 1 gives z here, and the indexer is read-only, where Unity
		/// throws for indexes outside 0 to 2 and also allows setting.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static bool operator ==(Vector3 a, Vector3 b) { var d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		Quaternion(N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		N.Quaternion Q => new N.Quaternion(x, y, z, w);
		// Degrees, turned about z, then x, then y, as Unity does
		public static Quaternion Euler(Vector3 e) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(e.y * MathF.PI / 180, e.x * MathF.PI / 180, e.z * MathF.PI / 180));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.Q * b.Q);
		public static Vector3 operator *(Quaternion q, Vector3 v) { var r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q.Q); return new Vector3(r.X, r.Y, r.Z); }
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a.Q, b.Q, Math.Clamp(t, 0f, 1f)));
	}

	public static class Mathf { public static float Abs(float f) => Math.Abs(f); }
	public static class Time { public static float deltaTime; }
	public static class Screen { public static int width, height; }
	public enum TouchPhase { Began, Moved }
	public struct Touch { public TouchPhase phase; public Vector3 position; }
	public static class Input { public static Touch[] touches = { }; }
	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public class Transform {
		public GameObject gameObject;
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(default);
		/// <summary>
		/// Set only here, unlike Unity, whose eulerAngles can also be read.
		/// </summary>
		public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }
		public string name => gameObject.name;
		public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
	}

	public class GameObject {
		public static List<GameObject> all = new List<GameObject>(); // the scene
		public string name;
		public Transform transform = new Transform();
		public List<Component> components = new List<Component>();
		public GameObject(string name) { this.name = name; transform.gameObject = this; all.Add(this); }
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
	}
	public class MonoBehaviour : Component { internal bool started; }
	public class BoxCollider : Component { public Vector3 size = new Vector3(1, 1, 1); }

	// What plays for a time: an AudioSource stops at its clip's end, an Animation after length seconds
	public class Playable : Component {
		public float time, length = 1f;
		public bool isPlaying;
		public void Play() { time = 0; isPlaying = true; }
		public void Stop() => isPlaying = false;
	}
	public class Animation : Playable { }
	/// <summary>
	/// Set only: it copies the clip's length and keeps no clip, unlike Unity's readable clip
	/// property.
	/// </summary>
	public class AudioSource : Playable { public AudioClip clip { set => length = value.length; } }
	public class AudioClip { public float length; } // silent
	public class Texture { public string name; } // blank

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}
	public static class GUI {
		public static List<string> drawn = new List<string>(); // the buttons on screen
		public static bool Button(Rect r, Texture image) {
			drawn.Add(image.name);
			return Input.touches.Any(t => t.phase == TouchPhase.Began && t.position.x >= r.x && t.position.x <= r.x + r.width
				&& Screen.height - t.position.y >= r.y && Screen.height - t.position.y <= r.y + r.height);
		}
	}

	public struct Ray { public Vector3 origin, direction; }
	public struct RaycastHit { public Transform transform; }
	public class Camera : Component {
		public static Camera main;
		// A perspective camera with a vertical field of view of 60 degrees
		public Ray ScreenPointToRay(Vector3 p) {
			float k = MathF.Tan(MathF.PI / 6) * 2 / Screen.height;
			// The direction is left unnormalized here, while Unity's rays carry a unit-length
			// direction.
			return new Ray { origin = transform.position, direction = transform.rotation * new Vector3((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, 1) };
		}
	}
	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = default;
			float nearest = float.MaxValue;
			foreach (var g in GameObject.all) {
				var box = g.GetComponent<BoxCollider>();
				if (box == null) continue;
				float near = 0, far = nearest;
				var o = ray.origin - g.transform.position;
				for (int i = 0; i < 3; i++) {
					// The box is tested axis-aligned around the object's position, ignoring its
					// rotation and any collider center, unlike Unity's BoxCollider.
					float a = (-box.size[i] / 2 - o[i]) / ray.direction[i], b = (box.size[i] / 2 - o[i]) / ray.direction[i];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near <= far) { nearest = near; hit.transform = g.transform; }
			}
			return hit.transform != null;
		}
	}

	public static class Engine {
		// One frame: touches, then Start, Update and OnGUI on each behaviour (OnGUI again to repaint), then the clocks
		public static void Frame(float deltaTime, params Touch[] touches) {
			Time.deltaTime = deltaTime;
			Input.touches = touches;
			var components = GameObject.all.SelectMany(g => g.components).ToList();
			var behaviours = components.OfType<MonoBehaviour>().ToList();
			foreach (var t in touches)
				if (t.phase == TouchPhase.Began && Physics.Raycast(Camera.main.ScreenPointToRay(t.position), out var hit))
					hit.transform.gameObject.components.ForEach(c => Call(c, "OnMouseDown"));
			foreach (var b in behaviours.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
			behaviours.ForEach(b => Call(b, "Update"));
			behaviours.ForEach(b => Call(b, "OnGUI"));
			Input.touches = new Touch[0];
			GUI.drawn.Clear();
			behaviours.ForEach(b => Call(b, "OnGUI"));
			foreach (var p in components.OfType<Playable>())
				if (p.isPlaying && (p.time += deltaTime) >= p.length) p.Stop();
		}
		static void Call(object o, string method) => o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(o, null);
	}
}
