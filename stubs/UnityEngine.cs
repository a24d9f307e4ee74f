// Stand-in for the engine (UnityEngine), which no registry serves and which is not rebuilt: only the
// members that the scripts and the host call. It draws and plays nothing; Time and Input hold what the host sets.
using System;
using System.Collections;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine;

public class Object
{
	public string name;
	internal bool destroyed;

	public static implicit operator bool(Object o) => o != null && !(o is Component c ? c.gameObject : o).destroyed;

	public static void Destroy(Object o)
	{
		// The object is marked dead and leaves the scene at once. Unity only destroys it after the
		// current frame's updates, so here messages and Find stop reaching it immediately.
		o.destroyed = true;
		GameObject.scene.Remove(o as GameObject);
	}
}

public sealed class GameObject : Object
{
	internal static List<GameObject> scene = new List<GameObject>();
	internal List<Component> components = new List<Component>();

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		scene.Add(this);
	}

	public Transform transform { get; }
	public Rigidbody rigidbody => GetComponent<Rigidbody>();

	public static GameObject Find(string name) => scene.Find(g => g.name == name);

	public T AddComponent<T>() where T : Component, new()
	{
		// No Awake is sent here, unlike Unity, which calls Awake on a component added to an active
		// object.
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}

	public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
	public T GetComponent<T>() where T : Component => GetComponent(typeof(T)) as T;

	public void SendMessage(string methodName, object value = null)
	{
		foreach (var c in components.ToArray())
		{
			// GetMethod finds public methods only, where Unity's SendMessage also reaches private
			// ones. A message no component takes is skipped silently, while Unity by default logs
			// an error.
			var m = c.GetType().GetMethod(methodName);
			if (destroyed || m == null) continue;
			if (m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator routine)
				((MonoBehaviour)c).StartCoroutine(routine);
		}
	}
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public Rigidbody rigidbody => gameObject.rigidbody;
	public Collider collider => gameObject.GetComponent<Collider>();
	public Renderer renderer => gameObject.GetComponent<Renderer>();
	public Camera camera => gameObject.GetComponent<Camera>();
	public AudioSource audio => gameObject.GetComponent<AudioSource>();
	public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();

	public Component GetComponent(Type type) => gameObject.GetComponent(type);
	public Component GetComponent(string type) => gameObject.components.Find(c => c.GetType().Name == type);
}

public class Behaviour : Component
{
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
	internal static List<(IEnumerator routine, float at, int frame)> routines = new List<(IEnumerator, float, int)>();
	static int frame;

	public void StartCoroutine(IEnumerator routine) => Step(routine);

	static void Step(IEnumerator routine)
	{
		if (routine.MoveNext())
			routines.Add((routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0), frame + 1));
	}

	/// <summary>Resumes, once a frame, each routine whose wait is over; none resumes in the frame it yielded.</summary>
	public static void ResumeCoroutines()
	{
		var due = routines.FindAll(r => r.frame <= frame && r.at <= Time.time);
		routines.RemoveAll(due.Contains);
		foreach (var r in due)
			Step(r.routine);
		frame++;
	}
}

public class WaitForSeconds
{
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class Transform : Component
{
	public Vector3 position;
	internal N.Quaternion rotation = N.Quaternion.Identity;

	public Vector3 forward
	{
		get => Vector3.From(N.Vector3.Transform(N.Vector3.UnitZ, rotation));
		set
		{
			var v = N.Vector3.Normalize(value.n);
			rotation = v.Z < -0.999999f ? new N.Quaternion(0, 1, 0, 0) : N.Quaternion.Normalize(new N.Quaternion(N.Vector3.Cross(N.Vector3.UnitZ, v), 1 + v.Z));
		}
	}

	/// <summary>Turns by the Euler angles in degrees, about z, then x, then y, in world space.</summary>
	public void Rotate(Vector3 eulers, Space relativeTo)
	{
		const float deg = MathF.PI / 180;
		rotation = N.Quaternion.CreateFromYawPitchRoll(eulers.y * deg, eulers.x * deg, eulers.z * deg) * rotation;
	}
}

public class Rigidbody : Component
{
	public Vector3 velocity;
	public bool useGravity = true;

	/// <summary>
	/// The mode is ignored, mass is taken as 1, and the velocity changes at once. Unity's Force
	/// mode divides by mass and applies at the next physics step.
	/// </summary>
	public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += force * Time.deltaTime;
}

public class Collider : Component
{
	public Vector3 size;
	public Bounds bounds => new Bounds { center = transform.position, extents = size / 2 };
}

public class Camera : Behaviour
{
	const float tan = 0.57735026f; // of half the 60° field of view
	Matrix4x4? projection;

	public static Camera main => GameObject.scene.Find(g => g.GetComponent<Camera>() != null)?.GetComponent<Camera>();

	static float aspect => (float)Screen.width / Screen.height;

	public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, Vector3.From(N.Vector3.Transform(
		new N.Vector3((2 * p.x / Screen.width - 1) * tan * aspect, (2 * p.y / Screen.height - 1) * tan, 1), transform.rotation)));

	public Matrix4x4 projectionMatrix
	{
		get
		{
			if (projection != null) return projection.Value;
			var m = new Matrix4x4();
			m[0] = 1 / tan / aspect;
			m[5] = 1 / tan;
			m[10] = -1000.3f / 999.7f;
			m[11] = -1;
			m[14] = -600 / 999.7f;
			return m;
		}
		set => projection = value;
	}

	public Matrix4x4 worldToCameraMatrix
	{
		get
		{
			N.Matrix4x4.Invert(N.Matrix4x4.CreateScale(1, 1, -1) * N.Matrix4x4.CreateFromQuaternion(transform.rotation)
				* N.Matrix4x4.CreateTranslation(transform.position.n), out var m);
			return new Matrix4x4 { m = N.Matrix4x4.Transpose(m) };
		}
	}
}

public class Renderer : Component
{
	public Material material;
}

public class AudioSource : Behaviour
{
	public AudioClip clip;
	public float volume = 1;
	public bool isPlaying;

	/// <summary>
	/// isPlaying stays true until Pause, whatever the clip; in Unity it turns false when the clip
	/// ends.
	/// </summary>
	public void Play() => isPlaying = true;
	public void Pause() => isPlaying = false;
}

public class InteractiveCloth : Component
{
	public float pressure;
}

public class GUITexture : Behaviour {}
public class Material : Object {}
public class AudioClip : Object {}

public class Texture : Object
{
	public int width, height;
}

public struct Collision
{
	public GameObject gameObject;
}

public struct RaycastHit
{
	public Collider collider;
}

public enum ForceMode { Force }
public enum Space { World }

public class RequireComponentAttribute : Attribute
{
	public RequireComponentAttribute(Type requiredComponent) {}
}

public struct Vector2
{
	public float x, y;
	public static Vector2 zero => new Vector2();
}

public struct Vector3
{
	public float x, y, z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero => new Vector3();
	public static Vector3 up => new Vector3(0, 1, 0);

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
	public static Vector3 operator -(Vector3 a) => a * -1;
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt(Dot(a - b, a - b));
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	/// <summary>
	/// A zero vector becomes NaN here; Unity sets a vector too small to normalize to zero.
	/// </summary>
	public void Normalize() => this = this / MathF.Sqrt(Dot(this, this));

	internal N.Vector3 n => new N.Vector3(x, y, z);
	internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
}

public struct Vector4
{
	public float x, y, z, w;

	public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Vector4 operator *(Vector4 a, float d) => new Vector4(a.x * d, a.y * d, a.z * d, a.w * d);
	public static float Dot(Vector4 a, Vector4 b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
	public static implicit operator Vector4(Vector3 v) => new Vector4(v.x, v.y, v.z, 0);
}

/// <summary>Column vectors: this[row + 4 * column].</summary>
public struct Matrix4x4
{
	internal N.Matrix4x4 m; // m[row, column]

	public float this[int index]
	{
		get => m[index % 4, index / 4];
		set => m[index % 4, index / 4] = value;
	}

	public Matrix4x4 inverse
	{
		get
		{
			N.Matrix4x4.Invert(m, out var r);
			return new Matrix4x4 { m = r };
		}
	}

	float Row(int r, Vector4 v) => m[r, 0] * v.x + m[r, 1] * v.y + m[r, 2] * v.z + m[r, 3] * v.w;

	public static Vector4 operator *(Matrix4x4 a, Vector4 v) => new Vector4(a.Row(0, v), a.Row(1, v), a.Row(2, v), a.Row(3, v));

	public Vector3 MultiplyPoint(Vector3 p)
	{
		var v = this * new Vector4(p.x, p.y, p.z, 1);
		return new Vector3(v.x, v.y, v.z) / v.w;
	}

	public Vector3 MultiplyVector(Vector3 d)
	{
		var v = this * d;
		return new Vector3(v.x, v.y, v.z);
	}
}

public struct Ray
{
	public Vector3 origin, direction;

	public Ray(Vector3 origin, Vector3 direction)
	{
		this.origin = origin;
		direction.Normalize();
		this.direction = direction;
	}

	public Vector3 GetPoint(float distance) => origin + direction * distance;
}

public struct Plane
{
	Vector3 normal;
	float distance;

	public Plane(Vector3 inNormal, Vector3 inPoint)
	{
		inNormal.Normalize();
		normal = inNormal;
		distance = -Vector3.Dot(inNormal, inPoint);
	}

	/// <summary>False for a ray parallel to the plane or pointing away from it.</summary>
	public bool Raycast(Ray ray, out float enter)
	{
		float a = Vector3.Dot(ray.direction, normal);
		enter = a == 0 ? 0 : -(Vector3.Dot(normal, ray.origin) + distance) / a;
		return enter > 0;
	}
}

public struct Bounds
{
	internal Vector3 center;
	public Vector3 extents;
}

public static class Mathf
{
	public const float PI = MathF.PI;
	public static float Sign(float f) => f >= 0 ? 1 : -1;
}

public static class Random
{
	static System.Random random = new System.Random();

	public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
	public static float time, deltaTime;
}

public static class Input
{
	public static Vector3 mousePosition, acceleration;
	public static bool mouseButton, mouseButtonDown, mouseButtonUp;

	/// <summary>
	/// The button index is ignored, so every button reads alike; Unity reads each button
	/// separately.
	/// </summary>
	public static bool GetMouseButton(int button) => mouseButton;
	public static bool GetMouseButtonDown(int button) => mouseButtonDown;
	public static bool GetMouseButtonUp(int button) => mouseButtonUp;
}

public static class Screen
{
	public static int width, height, sleepTimeout;
	public static bool showCursor = true, fullScreen;

	public static void SetResolution(int width, int height, bool fullscreen)
	{
		// The new size holds at once; Unity applies a resolution change only when the current
		// frame ends.
		Screen.width = width;
		Screen.height = height;
		fullScreen = fullscreen;
	}
}

public static class Application
{
	public static int loadedLevel;

	/// <summary>There are no scene files: loading unloads every object and coroutine.</summary>
	public static void LoadLevel(int index)
	{
		loadedLevel = index;
		foreach (var g in GameObject.scene)
			g.destroyed = true;
		GameObject.scene.Clear();
		MonoBehaviour.routines.Clear();
	}
}

public static class Physics
{
	public static Vector3 gravity = new Vector3(0, -9.81f, 0);

	/// <summary>The nearest live collider box that the ray enters within maxDistance.</summary>
	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
	{
		hitInfo = new RaycastHit();
		foreach (var g in GameObject.scene)
		{
			if (!(g.GetComponent<Collider>() is Collider c)) continue;
			var b = c.bounds;
			var t1 = (b.center - b.extents - ray.origin).n / ray.direction.n;
			var t2 = (b.center + b.extents - ray.origin).n / ray.direction.n;
			var near = N.Vector3.Min(t1, t2);
			var far = N.Vector3.Max(t1, t2);
			float enter = MathF.Max(MathF.Max(near.X, near.Y), MathF.Max(near.Z, 0));
			if (enter <= MathF.Min(MathF.Min(far.X, far.Y), MathF.Min(far.Z, maxDistance)))
			{
				maxDistance = enter;
				hitInfo.collider = c;
			}
		}
		return hitInfo.collider != null;
	}

	/// <summary>Gravity and velocity move each live body; nothing collides.</summary>
	public static void Simulate(float step)
	{
		foreach (var g in GameObject.scene)
		{
			if (!(g.rigidbody is Rigidbody r)) continue;
			if (r.useGravity) r.velocity += gravity * step;
			r.transform.position += r.velocity * step;
		}
	}
}

public struct Rect
{
	public float x, y, width, height;

	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public static class GUI
{
	public static int depth;

	/// <summary>The renderer is not rebuilt: one line tells what would be drawn.</summary>
	public static void Label(Rect position, Texture image) =>
		Console.WriteLine($"GUI.Label {image.name} at ({position.x}, {position.y}) {position.width}x{position.height}");
}

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);
}
