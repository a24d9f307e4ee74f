// Does the engine's part for one scene built in code: makes the objects, sets their fields, sends
// their messages frame by frame and plays a fixed script of input, printing what each step changed.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using static UnityEngine.GameObject;

public static class Program
{
	/// <summary>
	/// Every object Make creates, in creation order. Send walks this list, not GameObject.scene.
	/// Destroyed objects stay listed until Scene clears it, but SendMessage skips them.
	/// </summary>
	static List<GameObject> objects = new List<GameObject>();
	/// <summary>
	/// Button state from the previous Frame, used to find the one-frame press and release edges.
	/// </summary>
	static bool held;
	/// <summary>
	/// Never reset, so Time.time keeps rising across Scene rebuilds: 50 frames add 1 s.
	/// </summary>
	static int frame;

	static GameObject Make(string name, Vector3 position = default)
	{
		var g = new GameObject(name);
		g.transform.position = position;
		objects.Add(g);
		return g;
	}

	static void Send(params string[] messages)
	{
		// Each message reaches every object before the next message goes out. So in Send("Awake",
		// "Start") every Awake runs before any Start. ToArray snapshots the list, so objects made
		// while a message runs don't get that message.
		foreach (var message in messages)
			foreach (var g in objects.ToArray())
				g.SendMessage(message);
	}

	static Material[] Materials(string kind)
	{
		// Ten materials, named from "kind 0" to "kind 9".
		var materials = new Material[10];
		for (int i = 0; i < materials.Length; i++)
			materials[i] = new Material { name = kind + " " + i };
		return materials;
	}

	public static DollHeadScript Doll(Vector3 at)
	{
		var body = Make("body", at);
		body.AddComponent<Rigidbody>().useGravity = false; // it would rest on the floor; nothing collides here
		body.AddComponent<SpringReconnector>();
		var head = Make("head", at + Vector3.up).AddComponent<DollHeadScript>();
		// BurnAndDestroy destroys this body along with the head.
		head.parent = body.transform;
		head.chest = Make("chest", at + Vector3.up * 0.5f).transform;
		return head;
	}

	/// <summary>Builds the scene and sends Awake and Start.</summary>
	public static void Scene()
	{
		// Only the host's list is forgotten. Objects from an earlier build stay in
		// GameObject.scene, and Find returns the first match, unless a level load has cleared the
		// scene.
		objects.Clear();
		var camera = Make("Main Camera", new Vector3(0, 1, -10));
		camera.AddComponent<Camera>();
		camera.AddComponent<ObliqueNear>().plane = Make("water").transform;
		camera.AddComponent<GUIdepth>().guiDepth = -1;
		camera.AddComponent<cursor>().cursorImage = new Texture { name = "cursor", width = 32, height = 32 };
		camera.AddComponent<resolution>();
		camera.AddComponent<ScreenSleepStop>();
		// Centre (0, 1, -1) with extents (10, 10, 0.05): a thin box covering x -10..10 and y
		// -9..11 just in front of the doll, where Physics.Raycast can hit it.
		Make("bounds", new Vector3(0, 1, -1)).AddComponent<Collider>().size = new Vector3(20, 20, 0.1f);
		Doll(Vector3.zero);
		var controls = Make("controls");
		var drag = controls.AddComponent<MouseDragtinder>();
		drag.tograb = "head";
		var rub = controls.AddComponent<fingerub>();
		rub.mouseDrag = drag;
		rub.sounds = new[] { new AudioClip { name = "rub 0" }, new AudioClip { name = "rub 1" }, new AudioClip { name = "rub 2" } };
		controls.AddComponent<AudioSource>();
		controls.AddComponent<MeshDestroyQueue>();
		var plate = Make("nameplate");
		plate.AddComponent<Renderer>();
		var names = plate.AddComponent<NameChangerScript>();
		names.maleNames = Materials("male");
		names.femaleNames = Materials("female");
		var nope = Make("nope");
		nope.AddComponent<NopeAndLikedWait>().texture = nope.AddComponent<GUITexture>();
		var ball = Make("ball", new Vector3(10, 0, 0));
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.AddComponent<Collider>().size = new Vector3(1, 1, 1);
		ball.AddComponent<RollABall>().speed = 100;
		var follower = Make("follower").AddComponent<FollowTransform>();
		follower.targetTransform = ball.transform;
		follower.faceForward = true;
		var box = Make("box", new Vector3(-3, 1, 0));
		box.AddComponent<Rigidbody>();
		box.AddComponent<CombineDrag>();
		Make("tinder button").AddComponent<TinderButton>();
		Make("refresh button").AddComponent<refreshbuttongrindr>();
		Make("cube").AddComponent<CollisionDestroy>();
		Make("RightCube");
		Make("Rowan").AddComponent<InteractiveCloth>();
		Send("Awake", "Start");
	}

	/// <summary>One frame of 0.02 s with the mouse button held or not.</summary>
	public static void Frame(bool press)
	{
		// Press after release: mouseButtonDown is true for that frame only. Release after press:
		// mouseButtonUp is true once.
		Time.deltaTime = 0.02f;
		Time.time = ++frame * 0.02f;
		Input.mouseButtonDown = press && !held;
		Input.mouseButtonUp = held && !press;
		Input.mouseButton = held = press;
		// Order inside a frame: Update, FixedUpdate, one physics step, LateUpdate, OnPreCull,
		// OnGUI, then due coroutines.
		Send("Update", "FixedUpdate");
		Physics.Simulate(0.02f);
		Send("LateUpdate", "OnPreCull", "OnGUI");
		MonoBehaviour.ResumeCoroutines();
	}

	public static void Run(float seconds, bool press = false, float mouseStep = 0)
	{
		// Runs while i < seconds × 50, so Run(1) is 50 frames, Run(61) is 3050 frames, and a
		// fractional product rounds up.
		for (int i = 0; i < seconds * 50; i++)
		{
			// The mouse moves before each frame, so Run(0.5f, true, 4) drags 100 px to the right
			// over 25 frames.
			Input.mousePosition += new Vector3(mouseStep, 0, 0);
			Frame(press);
		}
	}

	static string V(Vector3 v) => $"({v.x:0.00}, {v.y:0.00}, {v.z:0.00})";

	public static void Main()
	{
		// Host lines go to the saved console. The engine's output is collected in log and isn't
		// restored afterwards.
		var output = Console.Out;
		var log = new StringWriter(); // what the engine writes: GUI labels and Debug.Log
		Console.SetOut(log);
		Scene();
		// Uses the screen size left by Scene's Awake and Start.
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		var nope = Find("nope").GetComponent<GUITexture>();
		Run(1);
		// The last line the engine wrote, after trailing blank lines are trimmed: the latest GUI
		// label or Debug.Log.
		output.WriteLine($"1. 1 s idle at {Screen.width}x{Screen.height}: nope shown {nope.enabled}, system cursor {Screen.showCursor}, last drawn: {log.ToString().TrimEnd().Split('\n')[^1]}");

		var plate = Find("nameplate");
		plate.SendMessage("selectRandomMaleName");
		var male = plate.GetComponent<Renderer>().material.name;
		plate.SendMessage("selectRandomFemaleName");
		output.WriteLine($"2. names: {male}, then {plate.GetComponent<Renderer>().material.name}");

		var head = Find("head").transform;
		var body = Find("body").rigidbody;
		var box = Find("box").rigidbody;
		var audio = Find("controls").GetComponent<AudioSource>();
		// Half a second with the button held and the mouse moving, followed by 0.4 s released, so
		// both phases get reported.
		Run(0.5f, true, 4);
		var during = $"head at {V(head.position)}, {audio.clip.name} playing {audio.isPlaying} at {audio.volume}, box velocity {V(box.velocity)} gravity {box.useGravity}";
		Run(0.4f);
		output.WriteLine($"3. drag: {during}; released: playing {audio.isPlaying}, body velocity {V(body.velocity)}, box velocity {V(box.velocity)} gravity {box.useGravity}");

		var ball = Find("ball").transform;
		// Tilt is held for 50 frames, then cleared so later steps roll nothing.
		Input.acceleration = new Vector3(1, 0, 0);
		Run(1);
		Input.acceleration = Vector3.zero;
		output.WriteLine($"4. tilt: ball at {V(ball.position)} facing {V(ball.forward)}, follower at {V(Find("follower").transform.position)}");

		var queue = Find("controls").GetComponent<MeshDestroyQueue>();
		var heads = new DollHeadScript[16];
		int whole = 0;
		// Each new doll is queued as soon as it is built.
		for (int i = 0; i < heads.Length; i++)
			queue.AppendKeep(heads[i] = Doll(new Vector3(i - 8, 0, 5)));
		foreach (var h in heads)
			whole += h && h.parent ? 1 : 0;
		output.WriteLine($"5. 16 heads appended: first doll kept {(bool)heads[0].parent}, {whole} whole dolls");

		var cloth = Find("Rowan").GetComponent<InteractiveCloth>();
		// The Collision is passed as the message's one argument.
		Find("cube").SendMessage("OnCollisionEnter", new Collision { gameObject = Find("RightCube") });
		output.WriteLine($"6. cube hits RightCube: Rowan pressure {cloth.pressure}, cube left {Find("cube") != null}");

		// A minute without a press, long enough for the idle timeout to load another level.
		Run(61);
		var idle = $"level {Application.loadedLevel}, controls left {Find("controls") != null}";
		// Each level load empties the scene, so it is rebuilt before each button is pressed.
		Scene();
		Find("tinder button").SendMessage("OnMouseDown");
		var tinder = Application.loadedLevel;
		Scene();
		Find("refresh button").SendMessage("OnMouseDown");
		output.WriteLine($"7. 61 s idle: {idle}; TinderButton: level {tinder}; refresh: level {Application.loadedLevel}");
		Scene();
	}
}
