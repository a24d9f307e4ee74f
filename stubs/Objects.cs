// Stand-in for the engine (UnityEngine), which no registry serves and which is not rebuilt:
// its objects and components, with only the members that the scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !(o is Component c ? c.gameObject : o).destroyed;

		public static void Destroy(Object o)
		{
			o.destroyed = true;
			GameObject.scene.Remove(o as GameObject);
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		List<Component> components = new List<Component>();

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
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => GetComponent(typeof(T)) as T;
		internal Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToArray())
			{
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
		public Component GetComponent(string type) => gameObject.GetComponent(type);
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

		/// <summary>A mass of 1: the force acts for one Time.deltaTime.</summary>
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

		public static Camera main
		{
			get
			{
				foreach (var g in GameObject.scene)
					if (g.GetComponent<Camera>() is Camera c) return c;
				return null;
			}
		}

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
}
