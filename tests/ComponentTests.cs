/*
 * xUnit tests that build small scenes by hand, drive the engine frame by frame through
 * Host.SetPointer, Host.Frame and Host.Run, and check the game components by position, rotation,
 * stored settings and the lines logged. Recorder sits beside the objects under test so that the
 * messages components send show up in the log as text, which the tests search for order and count.
 * Pointer positions are given in world units and turned into screen pixels through the main
 * camera, so the tests that move the pointer call MainCamera first.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;
using static Build;

/// <summary>Logs the messages the components send, as "object message [value]".</summary>
public class Recorder : MonoBehaviour
{
	void Note(string m, object v) { Debug.Log(name + " " + m + (v == null ? "" : " " + v)); }
	void OnDragStart() { Note("OnDragStart", null); }
	void OnDrag() { Note("OnDrag", null); }
	void OnDragEnd() { Note("OnDragEnd", null); }
	void PrepareStep() { Note("PrepareStep", null); }
	void StartStep() { Note("StartStep", null); }
	void OnStepsCompleted() { Note("OnStepsCompleted", null); }
	void OnDone() { Note("OnDone", null); }
	/// <summary>
	/// Host.Call passes a value only to a method that has one parameter, so this is the one handler
	/// that receives it; the value is logged through string concatenation, so a float 10 shows as
	/// "10".
	/// </summary>
	void OnValue(object v) { Note("OnValue", v); }
}

public class ComponentTests : GameTest
{
	/// <summary>
	/// Stays null until MainCamera runs, and Pointer reads it.
	/// </summary>
	Camera cam;

	/// <summary>The main camera at (0, 0, -10), half height 5.</summary>
	void MainCamera()
	{
		cam = Cam("Main Camera", null, 0, 0, -10);
	}

	/// <summary>A square object taking touches, at depth 0.</summary>
	GameObject Touchable(string name, float x, float y, float size)
	{
		return Build.Touchable(name, null, x, y, 0, size, size);
	}

	/// <summary>The pointer to that world point, pressed or not, and one frame.</summary>
	void Pointer(float x, float y, bool down)
	{
		// The camera maps world x and y linearly around its own position, so with it at (0, 0,
		// -10) the world origin lands at the middle of the screen; the frame that follows is the
		// first to see the new pointer.
		Host.SetPointer(cam.WorldToScreenPoint(new Vector3(x, y, 0)), down);
		Host.Frame();
	}

	/// <summary>The pointer to the world point at that angle (degrees) and distance 2 from the origin, held.</summary>
	void PointerAt(float degrees, bool down = true)
	{
		double r = degrees * Math.PI / 180;
		// For example, 90 degrees gives a point very close to (0, 2), and -15 degrees gives about
		// (1.93, -0.52).
		Pointer((float)(2 * Math.Cos(r)), (float)(2 * Math.Sin(r)), down);
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// A tolerance of 0.001 in distance; the failure message prints only x and y of the actual
		// value.
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", got " + actual.x + "," + actual.y);
	}

	GameStepInfo Step(int id, float x, bool transition)
	{
		GameObject go = new GameObject("step" + id);
		go.AddComponent<Recorder>();
		GameStepInfo step = go.AddComponent<GameStepInfo>();
		step.id = id;
		step.doTransition = transition;
		// The step's camera is placed at (x, 1, -10) under the step object, and that is the
		// position the tests expect the manager to reach for that step.
		step.camera = Obj("camera" + id, go.transform, x, 1, -10).AddComponent<Camera>();
		return step;
	}

	AudioPool Pool(int size)
	{
		AudioPool pool = new GameObject("pool").AddComponent<AudioPool>();
		pool.clip = Clip("beep");
		pool.maxPlaying = size;
		// One frame, so the pool's pending Start has run before a test plays a sound.
		Host.Frame();
		return pool;
	}

	[Fact]
	public void SoundSettingIsKeptAndMutesThePooledSounds()
	{
		AudioPool pool = Pool(6);
		// Save writes the setting to PlayerPrefs under "soundenabled", and the frame after it lets
		// the pool's sources pick up the mute before Play.
		PersistentData.Get().soundEnabled = false;
		PersistentData.Get().Save();
		Assert.Equal(0, PlayerPrefs.GetInt("soundenabled", 1));
		Host.Frame();
		pool.Play();
		Assert.DoesNotContain("[sound] beep", log);
		Assert.Equal(6, pool.GetComponentsInChildren<AudioVolumeControl>().Length);
		Assert.All(pool.GetComponentsInChildren<AudioSource>(), s => Assert.True(s.mute));

		PersistentData.Get().soundEnabled = true;
		Host.Frame();
		pool.Play();
		Assert.Equal(1, Count("[sound] beep"));
		// The source started while muted at the first Play is still playing, so two sources play
		// though only one beep is logged.
		Assert.Equal(2, Array.FindAll(pool.GetComponentsInChildren<AudioSource>(), s => s.isPlaying).Length);
	}

	[Fact]
	public void XRayShowsTheFullBodyOnLayer11ThenRestoresTheView()
	{
		MainCamera();
		new GameObject("loader").AddComponent<SM2TextureLoader>();
		Host.RegisterAsset("MiniGameFullBody/Cat", () => Sprite(new GameObject("Cat"), 3, 5).gameObject);
		DataStore.GetInstance().AnimalType = MiniGameAnimal.Cat;
		GameObject xray = Obj("xray", null, 0, 0, 0);
		Obj("staticbg", xray.transform, 0, 0, 0).AddComponent<MeshRenderer>();
		Obj("animalMarker", xray.transform, 1, 0, 0);
		Sound(xray, null);
		Anim(xray, true, "scan", 1, 0.5f, "playBeamSound");
		XRayScript script = xray.AddComponent<XRayScript>();
		script.beamClip = Clip("beam");
		Host.Frame();
		Assert.False(GameObject.Find("staticbg").renderer.enabled);

		script.play();
		// Instantiate names the live copy after the prefab with "(Clone)" appended.
		GameObject body = GameObject.Find("Cat(Clone)");
		Assert.Equal("animalMarker", body.transform.parent.name);
		Assert.Equal(11, body.layer);
		// 1 << 11 is 2048, so the camera shows only layer 11; after the scan it goes back to -1,
		// every layer.
		Assert.Equal(1 << 11, cam.cullingMask);
		Assert.True(script.isPlaying());
		// Each 0.6 s run rounds 0.6 / 0.02 to 30 frames; the beam sound is checked after the first
		// run and the end of the scan after the second, 1.2 s in.
		Host.Run(0.6f);
		AssertLogged("[sound] beam");
		Host.Run(0.6f);
		Assert.False(script.isPlaying());
		Assert.Equal(-1, cam.cullingMask);
		Assert.Null(GameObject.Find("Cat(Clone)"));
	}

	[Fact]
	public void ShowEyeLidShowsTheEyelidsThatExist()
	{
		GameObject face = new GameObject("face");
		GameObject lid = Obj("EyelidLeft", face.transform, 0, 0, 0);
		lid.AddComponent<MeshRenderer>().enabled = false;
		// No frame runs before this call, so Start has not run on the script.
		face.AddComponent<AnimationScript>().ShowEyeLid();
		Assert.True(lid.renderer.enabled);
	}

	[Fact]
	public void StepsRunInIdOrderWithTheCameraMovingToEach()
	{
		GameStepManager manager = new GameObject("manager").AddComponent<GameStepManager>();
		manager.gameObject.AddComponent<Recorder>();
		// Made in the order 2 then 1, so the order of the steps can only come from their ids.
		Step(2, 20, true);
		Step(1, 10, true);
		manager.Initialize(0);
		Host.Frame();
		AssertLogged("step1 PrepareStep");
		// With a transition the step starts only once the camera move has run, not in the same
		// frame.
		Assert.DoesNotContain("step1 StartStep", log);
		Assert.Same(manager.camera, Camera.main);

		// 1.1 s is 55 frames, enough for the manager to reach step 1's camera at (10, 1, -10).
		Host.Run(1.1f);
		Near(new Vector3(10, 1, -10), manager.transform.position);
		AssertLogged("step1 StartStep");
		Assert.DoesNotContain("step2 PrepareStep", log);

		manager.StepComplete();
		Host.Run(1.1f);
		Near(new Vector3(20, 1, -10), manager.transform.position);
		Assert.True(log.IndexOf("step1 StartStep") < log.IndexOf("step2 PrepareStep"));
		AssertLogged("step2 StartStep");
		Assert.DoesNotContain("manager OnStepsCompleted", log);
		manager.StepComplete();
		AssertLogged("manager OnStepsCompleted");
	}

	[Fact]
	public void DragComponentsFollowThePointer()
	{
		MainCamera();
		GameObject listener = new GameObject("listener");
		listener.AddComponent<Recorder>();
		GameObject dragged = Touchable("dragged", 1, 1, 2);
		dragged.AddComponent<Drag>().AddEventListener(listener);
		Pointer(1.5f, 1, true);
		Pointer(3, 2, true);
		// Pressed at 1.5 on an object centred at 1, so the grab keeps a 0.5 offset: moving the
		// pointer to (3, 2) puts the object at (2.5, 2).
		Near(new Vector3(2.5f, 2, 0), dragged.transform.position);
		Pointer(3, 2, false);
		var events = log.FindAll(l => l.StartsWith("listener"));
		Assert.Equal("listener OnDragStart", events[0]);
		Assert.Contains("listener OnDrag", events);
		Assert.Equal("listener OnDragEnd", events[events.Count - 1]);
		// Once released, moving the pointer no longer moves the object.
		Pointer(5, 5, false);
		Near(new Vector3(2.5f, 2, 0), dragged.transform.position);

		GameObject wheel = Touchable("wheel", -3, 0, 3);
		DragRotate rotate = wheel.AddComponent<DragRotate>();
		rotate.idleRollToAngle = 10;
		Pointer(-2, 0, true);
		Pointer(-3, 1, true);
		// From the wheel's centre (-3, 0), the point (-2, 0) lies at 0 degrees and (-3, 1) at 90,
		// so the wheel turns 90.
		Assert.Equal(90, wheel.transform.eulerAngles.z, 2);
		Pointer(-3, 1, false);
		Host.Run(1);
		Assert.InRange(wheel.transform.eulerAngles.z, 86.9, 87);

		GameObject ball = Touchable("ball", 0, -3, 1);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<PhysicDrag>();
		Pointer(0.2f, -3, true);
		Pointer(1.2f, -2, true);
		Host.Run(1);
		// The ball keeps the 0.2 offset it was grabbed with: pointer at (1.2, -2) gives the ball
		// at (1, -2).
		Near(new Vector3(1, -2, 0), ball.transform.position);
		Pointer(1.2f, -2, false);
		Pointer(3, 3, false);
		Host.Run(1);
		Near(new Vector3(1, -2, 0), ball.transform.position);
	}

	[Fact]
	public void TexturePlaneSizesToItsTextureAndGradientTintsTwoBands()
	{
		GameObject plane = new GameObject("plane");
		plane.AddComponent<MeshFilter>();
		plane.AddComponent<MeshRenderer>().sharedMaterial.mainTexture = new Texture2D(256, 128);
		plane.AddComponent<TexturePlane>();
		Host.Frame();
		Vector3[] v = plane.GetComponent<MeshFilter>().mesh.vertices;
		// 256 by 128 pixels come out as 256 * 2 / 768 by 128 * 2 / 768, about 0.667 by 0.333
		// units, with vertex 0 at the origin; at 768 by 384 the far corner is (2, 1).
		Near(new Vector3(256 * 2f / 768, 128 * 2f / 768, 0), v[2]);
		Near(Vector3.zero, v[0]);
		plane.renderer.sharedMaterial.mainTexture = new Texture2D(768, 384);
		// The texture is swapped after the first build, and the next frame resizes the mesh to it.
		Host.Frame();
		Near(new Vector3(2, 1, 0), plane.GetComponent<MeshFilter>().mesh.vertices[2]);

		GameObject head = new GameObject("head");
		Sprite(head, 2, 2);
		SM2SpriteGradient gradient = head.AddComponent<SM2SpriteGradient>();
		Color red = new Color(1, 0, 0), blue = new Color(0, 0, 1);
		gradient.topColor = red;
		gradient.bottomColor = blue;
		Host.Frame();
		// The expected order puts topColor on vertices 0 and 3 and bottomColor on 1 and 2; Color
		// equality here is exact.
		Assert.Equal(new[] { red, blue, blue, red }, head.GetComponent<MeshFilter>().sharedMesh.colors);
	}

	[Fact]
	public void ITweenParamsDriveMoveToAndValueTo()
	{
		GameObject mover = new GameObject("mover");
		GameObject listener = new GameObject("listener");
		listener.AddComponent<Recorder>();
		iTween.MoveTo(mover, new iTweenParams { position = new Vector3(3, 1, 0), time = 0.5f, onComplete = "OnDone", onCompleteTarget = listener }.ToHash());
		iTween.ValueTo(mover, new iTweenParams { from = 0f, to = 10f, time = 0.5f, delay = 0.2f, onUpdate = "OnValue", onUpdateTarget = listener }.ToHash());
		Host.Run(0.4f);
		// 0.4 s of a 0.5 s move is 0.8 of the way to (3, 1, 0), that is (2.4, 0.8, 0).
		Near(new Vector3(3 * 0.4f / 0.5f, 0.8f, 0), mover.transform.position);
		Assert.DoesNotContain("listener OnDone", log);
		Host.Run(0.2f);
		Near(new Vector3(3, 1, 0), mover.transform.position);
		AssertLogged("listener OnDone");
		Host.Run(0.2f);
		// The value tween waits 0.2 s and lasts 0.5 s, so it has ended by 0.8 s and its last
		// update carries 10.
		Assert.Equal("listener OnValue 10", log.FindLast(l => l.StartsWith("listener OnValue")));
	}

	[Fact]
	public void IsMinigameTakesAnyCaseOfMinigame()
	{
		MinigameStatistics s = MinigameStatistics.GetInstance();
		Assert.True(s.IsMinigame("miniGame12"));
		Assert.True(s.IsMinigame("MINIGAME"));
		Assert.True(s.IsMinigame("the_minigame_2"));
		Assert.False(s.IsMinigame("free_version_main"));
		// Any case of "minigame" anywhere in the name counts, but a space between the words does
		// not.
		Assert.False(s.IsMinigame("mini game"));
	}

	[Fact]
	public void DragRotateKeepsWithinItsLimits()
	{
		MainCamera();
		GameObject wheel = Touchable("wheel", 0, 0, 6);
		DragRotate rotate = wheel.AddComponent<DragRotate>();
		rotate.minAngle = -45;
		rotate.maxAngle = 45;
		rotate.rollOnIdle = false;
		PointerAt(0);
		PointerAt(90);
		// The 90 degree turn is held at maxAngle 45, and the share rotated is (45 + 45) / 90 = 1.
		Assert.Equal(45, wheel.transform.eulerAngles.z, 2);
		Assert.Equal(1, rotate.GetPercentageRotated(), 3);
		PointerAt(0);
		PointerAt(-90);
		// -45 reads back as 315 because eulerAngles gives 0..360; the share is (-45 + 45) / 90 =
		// 0.
		Assert.Equal(315, wheel.transform.eulerAngles.z, 2);
		Assert.Equal(0, rotate.GetPercentageRotated(), 3);
		PointerAt(-15);
		// Turning from -90 to -15 adds 75 to -45, giving 30, and a share of (30 + 45) / 90 = 75 /
		// 90.
		Assert.Equal(30, wheel.transform.eulerAngles.z, 2);
		Assert.Equal(75f / 90, rotate.GetPercentageRotated(), 3);

		// Let go and take it again without moving: it stays where it was.
		PointerAt(-15, false);
		PointerAt(-15);
		Assert.Equal(30, wheel.transform.eulerAngles.z, 2);
		Assert.Equal(75f / 90, rotate.GetPercentageRotated(), 3);
	}

	[Fact]
	public void PhysicDragCapsItsSpeedAtMaxPower()
	{
		MainCamera();
		GameObject ball = Touchable("ball", 0, 0, 1);
		ball.AddComponent<Rigidbody>();
		PhysicDrag drag = ball.AddComponent<PhysicDrag>();
		Pointer(0, 0, true);
		Pointer(0.04f, 0, true);
		// A small step is followed exactly: 0.04 units in one frame.
		Near(new Vector3(0.04f, 0, 0), ball.transform.position);
		Pointer(0.04f, 2, true);
		// A jump of 2 moves the ball only 0.06 in one 0.02 s frame, 3 units a second.
		Near(new Vector3(0.04f, 0.06f, 0), ball.transform.position);
		drag.maxPower = 10;
		Host.Frame();
		// With maxPower 10 one frame moves it 10 * 0.02 = 0.2 more, from 0.06 to 0.26.
		Near(new Vector3(0.04f, 0.26f, 0), ball.transform.position);
	}

	[Fact]
	public void StepsRunInIdOrderFromStartStep()
	{
		GameStepManager manager = new GameObject("manager").AddComponent<GameStepManager>();
		manager.gameObject.AddComponent<Recorder>();
		Step(3, 30, false);
		Step(1, 10, false);
		Step(2, 20, false);
		Host.Frame();
		Assert.False(manager.IsAtLastStep());
		// Initialize(1) starts at index 1 of the steps sorted by id, id 2; without a transition it
		// prepares and starts it at once, with the manager moved to x = 20.
		manager.Initialize(1);
		Assert.Equal(new[] { "step2 PrepareStep", "step2 StartStep" }, log.FindAll(l => l.StartsWith("step")).ToArray());
		Assert.Equal(20, manager.transform.position.x, 3);
		Assert.False(manager.IsAtLastStep());
		manager.StepComplete();
		Assert.Equal(new[] { "step2 PrepareStep", "step2 StartStep", "step3 PrepareStep", "step3 StartStep" }, log.FindAll(l => l.StartsWith("step")).ToArray());
		Assert.True(manager.IsAtLastStep());
		Assert.DoesNotContain("manager OnStepsCompleted", log);
		manager.StepComplete();
		AssertLogged("manager OnStepsCompleted");
	}

	[Fact]
	public void PersistentDataDefaultsAndRoundTrip()
	{
		PersistentData data = PersistentData.Get();
		Assert.True(data.soundEnabled && data.musicEnabled && data.showPromotion);
		Assert.Equal("", data.collectionData);
		Assert.Equal("", data.airportMinigamesData);
		data.soundEnabled = false;
		data.showPromotion = false;
		data.collectionData = "Cat=1\tDog=2";
		data.airportMinigamesData = "gate 3";
		data.Save();

		string path = Host.DataPath;
		// Reset drops PlayerPrefs' cached values and puts the script statics back to their first
		// values, so Get below builds a new instance from what Save wrote.
		Host.Reset();
		Host.DataPath = path;
		PersistentData loaded = PersistentData.Get();
		Assert.NotSame(data, loaded);
		Assert.False(loaded.soundEnabled);
		Assert.True(loaded.musicEnabled);
		Assert.False(loaded.showPromotion);
		Assert.Equal("Cat=1\tDog=2", loaded.collectionData);
		Assert.Equal("gate 3", loaded.airportMinigamesData);
	}

	[Fact]
	public void ITweenParamsPairs()
	{
		string[] always = { "delay", "time", "easetype", "islocal", "amount", "position", "scale", "rotation" };
		Hashtable h = new iTweenParams().ToHash();
		// With nothing set, exactly these eight keys are present.
		Assert.Equal(always.Length, h.Count);
		Assert.All(always, k => Assert.True(h.ContainsKey(k), k));

		GameObject target = new GameObject("target");
		h = new iTweenParams { onComplete = "A", onUpdate = "B", onUpdateTarget = target, from = 1f, time = 2, easeType = iTween.EaseType.easeInQuad }.ToHash();
		Assert.Equal("A", h["onComplete"]);
		// Setting onComplete adds onCompleteTarget too, null when no target is given.
		Assert.True(h.ContainsKey("onCompleteTarget") && h["onCompleteTarget"] == null);
		Assert.Equal("B", h["onUpdate"]);
		Assert.Same(target, h["onUpdateTarget"]);
		// from and to go in only as a pair: either one alone adds neither.
		Assert.False(h.ContainsKey("from") || h.ContainsKey("to"));
		Assert.Equal(2f, h["time"]);
		Assert.Equal(iTween.EaseType.easeInQuad, h["easetype"]);

		h = new iTweenParams { to = 1f, name = "n" }.ToHash();
		Assert.False(h.ContainsKey("from") || h.ContainsKey("to"));
		Assert.Equal("n", h["name"]);
		h = new iTweenParams { from = 0f, to = 1f }.ToHash();
		Assert.Equal(0f, h["from"]);
		Assert.Equal(1f, h["to"]);
		// The pair adds two keys to the eight.
		Assert.Equal(always.Length + 2, h.Count);
	}

	[Fact]
	public void AudioPoolDropsARequestWhenEverySourceIsBusy()
	{
		AudioPool pool = Pool(2);
		pool.Play();
		pool.Play();
		pool.Play();
		// With both sources busy the third request is dropped and logs nothing.
		Assert.Equal(2, Count("[sound] beep"));
		Host.Run(1.1f);
		pool.Play();
		// After 55 frames a source is free again, so the next request plays.
		Assert.Equal(3, Count("[sound] beep"));
	}
}
