/*
 * xUnit tests build the example scene through Program, step it frame by frame, and check each
 * script's effect on bodies, transforms, audio, screen settings, GUI output and level loads. All
 * state lives in static fields of Program and the engine stub. So parallel runs are turned off,
 * and each test's constructor resets that state before rebuilding.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Program;
using static UnityEngine.GameObject;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a freshly loaded level, with the engine's settings away from what the scripts set.
public class Tests
{
	/// <summary>
	/// Screen, GUI and tilt values are set away from what the scripts set, so the assertions show
	/// the scripts changed them. Frame(false) clears the held button, so a test's first Frame(true)
	/// counts as a press. LoadLevel(9) destroys the previous test's objects and coroutines.
	/// </summary>
	public Tests()
	{
		Screen.showCursor = true;
		Screen.sleepTimeout = 5;
		Screen.SetResolution(1, 1, false);
		GUI.depth = 5;
		Input.acceleration = Vector3.zero;
		Frame(false);
		Application.LoadLevel(9);
		Scene();
		// The centre of the 400×768 screen that the scene's scripts set.
		Input.mousePosition = new Vector3(200, 384, 0);
	}

	[Fact]
	public void CombineDragSteersTheBoxOnlyFromAPressOverBounds()
	{
		var box = Find("box").rigidbody;
		var drag = box.GetComponent(typeof(CombineDrag)) as CombineDrag;
		Frame(true);
		// Zeroing the velocity leaves only what CombineDrag sets in the second frame: a tenth of
		// the way to moveTo.
		box.velocity = Vector3.zero;
		var expected = (drag.moveTo - box.transform.position) * 0.1f;
		Frame(true);
		Assert.False(box.useGravity);
		Assert.Equal(expected.x, box.velocity.x, 4);
		Assert.Equal(expected.y, box.velocity.y, 4);
		Frame(false);
		Assert.True(box.useGravity);
		// Far off screen, so the press misses the box and no drag starts.
		Input.mousePosition = new Vector3(-9999, 0, 0);
		Frame(true);
		Assert.False(drag.isDragging);
	}

	[Fact]
	public void MouseDragtinderDragsTheHeadAndFlingsTheBody()
	{
		var drag = Find("controls").GetComponent<MouseDragtinder>();
		Frame(true);
		Input.mousePosition += new Vector3(50, 0, 0);
		Frame(true);
		var head = Find("head").transform.position;
		Assert.True(head.x > 0);
		Assert.Equal(new Vector3(head.x, 1, 0), head);
		// With the chest 2 units left of the head, the release should fling the body at (20, 0,
		// 0).
		Find("chest").transform.position = head - new Vector3(2, 0, 0);
		Frame(true);
		Frame(false);
		Assert.Equal(new Vector3(20, 0, 0), Find("body").rigidbody.velocity);
		Frame(true);
		Frame(true);
		Input.mousePosition = new Vector3(-9999, 0, 0);
		Frame(true);
		Assert.False(drag.grabbed || drag.dragged);
	}

	[Fact]
	public void SixtySecondsWithoutAPressReturnToLevel0()
	{
		// The press at 59 s restarts the minute. 59 s later the level is unchanged; 2 s more pass
		// the minute and level 0 loads.
		Run(59);
		Frame(true);
		Run(59);
		Assert.Equal(9, Application.loadedLevel);
		Run(2);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Null(Find("controls"));
	}

	[Fact]
	public void FingerubPlaysWhileTheDragHolds()
	{
		var audio = Find("controls").GetComponent<AudioSource>();
		Run(0.06f, true);
		Assert.True(audio.isPlaying);
		Assert.Equal(0.4f, audio.volume);
		Assert.Contains(audio.clip, Find("controls").GetComponent<fingerub>().sounds);
		// A cleared clip shows when a new sound gets picked: not within the next 0.2 s, but within
		// the 0.12 s after that.
		audio.clip = null;
		Run(0.2f, true);
		Assert.Null(audio.clip);
		Run(0.12f, true);
		Assert.NotNull(audio.clip);
		Run(0.4f);
		Assert.False(audio.isPlaying);
	}

	[Fact]
	public void TheQueueKeepsFifteenHeadsAndBurnsTheOldestDoll()
	{
		var queue = Find("controls").GetComponent<MeshDestroyQueue>();
		var heads = new DollHeadScript[17];
		for (int i = 0; i < heads.Length; i++)
		{
			// After i + 1 appends, only the newest 15 dolls should still have head and body.
			queue.AppendKeep(heads[i] = Doll(Vector3.zero));
			for (int j = 0; j <= i; j++)
				Assert.Equal(j > i - 15, heads[j] && heads[j].parent);
		}
	}

	[Fact]
	public void NamesComeFromTheirOwnArray()
	{
		var plate = Find("nameplate");
		var names = plate.GetComponent<NameChangerScript>();
		plate.SendMessage("selectRandomMaleName");
		Assert.Contains(plate.GetComponent<Renderer>().material, names.maleNames);
		plate.SendMessage("selectRandomFemaleName");
		Assert.Contains(plate.GetComponent<Renderer>().material, names.femaleNames);
	}

	[Fact]
	public void NopeHidesHalfASecondAfterStart()
	{
		var nope = Find("nope").GetComponent<GUITexture>();
		// 0.46 s and 0.52 s bracket the half-second wait.
		Run(0.46f);
		Assert.True(nope.enabled);
		Run(0.06f);
		Assert.False(nope.enabled);
	}

	[Fact]
	public void ButtonsLoadTheirLevels()
	{
		Find("tinder button").SendMessage("OnMouseDown");
		Assert.Equal(2, Application.loadedLevel);
		Scene();
		Find("refresh button").SendMessage("OnMouseDown");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void CameraScriptsSetTheScreenAndDrawTheCursor()
	{
		Assert.Equal((0, 400, 768, true, false), (Screen.sleepTimeout, Screen.width, Screen.height, Screen.fullScreen, Screen.showCursor));
		var drawn = new StringWriter();
		Console.SetOut(drawn);
		Input.mousePosition = new Vector3(10, 700, 0);
		Frame(false);
		Assert.Equal(-1, GUI.depth);
		// GUI y runs down from the top: 768 − 700 = 68. The 32×32 size comes from the cursor
		// texture.
		Assert.Contains("cursor at (10, 68) 32x32", drawn.ToString());
	}

	[Fact]
	public void FollowTransformTakesForwardOnlyWithFaceForward()
	{
		var ball = Find("ball").transform;
		var follower = Find("follower").transform;
		ball.position = new Vector3(1, 2, 3);
		ball.forward = new Vector3(1, 0, 0);
		Frame(false);
		Assert.Equal(new Vector3(1, 2, 3), follower.position);
		Assert.Equal(1, follower.forward.x, 4);
		follower.gameObject.GetComponent<FollowTransform>().faceForward = false;
		ball.forward = new Vector3(0, 1, 0);
		Frame(false);
		Assert.Equal(1, follower.forward.x, 4);
	}

	[Fact]
	public void RollABallTurnsWithTheRollAndIsPushedByTheTilt()
	{
		var ball = Find("ball").rigidbody;
		ball.transform.position += new Vector3(0, 0, Mathf.PI / 4);
		Frame(false);
		Assert.Equal(-1, ball.transform.forward.y, 4);
		Input.acceleration = new Vector3(1, 2, 0);
		Frame(false);
		// The stub's AddForce scales by deltaTime 0.02, so these velocities come from forces of -4
		// on x and 2 on z.
		Assert.Equal(-0.08, ball.velocity.x, 4);
		Assert.Equal(0.04, ball.velocity.z, 4);
	}

	[Fact]
	public void ObliqueNearPutsTheWaterOnTheNearPlane()
	{
		Find("water").transform.position = new Vector3(0, 0.5f, 0);
		Frame(false);
		var camera = Camera.main;
		var clip = camera.projectionMatrix * (camera.worldToCameraMatrix * new Vector4(3, 0.5f, 5, 1));
		// A point on the water plane (y 0.5) should land exactly on the near clip plane, where NDC
		// z is -1.
		Assert.Equal(-1, clip.z / clip.w, 4);
	}

	[Fact]
	public void OnlyRightCubeDestroysTheCube()
	{
		var cube = Find("cube");
		var cloth = Find("Rowan").GetComponent<InteractiveCloth>();
		// Any collider other than RightCube should leave the cloth and the cube untouched.
		cube.SendMessage("OnCollisionEnter", new Collision { gameObject = Find("box") });
		Assert.Equal(0, cloth.pressure);
		cube.SendMessage("OnCollisionEnter", new Collision { gameObject = Find("RightCube") });
		Assert.Equal(7, cloth.pressure);
		Assert.Null(Find("cube"));
	}
}
