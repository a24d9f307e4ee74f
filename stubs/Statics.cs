// Stand-in for the engine (UnityEngine), which no registry serves and which is not rebuilt:
// its static services, holding the state that the host sets each frame. It draws nothing.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime;
	}

	public static class Input
	{
		public static Vector3 mousePosition, acceleration;
		public static bool mouseButton, mouseButtonDown, mouseButtonUp;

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
				var near = System.Numerics.Vector3.Min(t1, t2);
				var far = System.Numerics.Vector3.Max(t1, t2);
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

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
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
}
