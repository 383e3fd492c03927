/*
 * Tests that build each scene with the Scenes builders, drive it frame by frame and by pointer
 * through Engine, and assert positions, scales, colours, sounds and the loaded level. xUnit makes
 * a new GameTests for every test, so the constructor resets the engine, the rating counter and two
 * singleton fields before each one. Helpers compare only x and y to two decimals and fetch the
 * fourteen voice sources in a fixed order. Frame counts follow from the 1/60 s step; for example,
 * Run(1.2f) is 72 frames.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	public GameTests ()
	{
		// Reset empties the object list outright, kept objects included, and sets Time.time back
		// to 0, so no scene and no WaitForSeconds deadline carries over.
		Engine.Reset ();
		foreach (var type in new[] { typeof (GameManager), typeof (BgSoundController) })
			type.GetField ("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		TsAdsManager.rateRequests = 0;
	}

	static GameObject Find (string name) { return GameObject.Find (name); }
	static bool Playing (string name) { return Find (name).GetComponent<AudioSource> ().isPlaying; }

	static void At (float x, float y, Vector3 v)
	{
		// The precision argument rounds both values to two decimals, so 2.294 passes for 2.29. z
		// is never compared.
		Assert.Equal (x, v.x, 2);
		Assert.Equal (y, v.y, 2);
	}

	static AudioSource[] Voices ()
	{
		// Front1 to Front9 come first and Task1 to Task5 after, so Take(9) and Skip(9) split the
		// fourteen. This needs the mixing scene, because Find gives null otherwise.
		return Enumerable.Range (1, 9).Select (i => "Front" + i).Concat (Enumerable.Range (1, 5).Select (i => "Task" + i))
			.Select (name => Find (name).GetComponent<AudioSource> ()).ToArray ();
	}

	[Fact]
	public void FirstMenuVisitPlaysTheLogoThenShowsTheMenu ()
	{
		Scenes.Menu ();
		// This is 96 frames, and with the 330 frames of Run(5.5f) below, the menu has run 426
		// frames.
		Engine.Run (1.6f);
		foreach (var name in new[] { "Kids", "Fun", "Studio" })
			At (1, 1, Find (name).transform.localScale);
		Assert.True (Find ("HatAnim").GetComponent<tk2dSpriteAnimator> ().Playing);
		Engine.Run (5.5f);
		At (0, 0, Find ("MainMenu").transform.position);
		At (0, 2.29f, Find ("Title").transform.position);
		At (1, 1, Find ("BtnRate").transform.localScale);
		Assert.True (Find ("BtnPlay").transform.localScale.x >= 1);
		foreach (var (name, action) in new[] { ("BtnPlay", "LoadNextLevel"), ("BtnRate", "RateUsBtn") }) {
			var button = Find (name).GetComponent<tk2dButton> ();
			Assert.Equal (action, button.ActionUp);
			Assert.Same (Find ("MainMenu"), button.targetObject);
		}
		Assert.True (Playing ("BgSound"));
		Assert.Equal (ScreenOrientation.Portrait, Screen.orientation);
		Assert.False (Screen.fullScreen);
	}

	[Fact]
	public void LaterMenuVisitSkipsTheLogoAndKeepsTheFirstBackgroundSound ()
	{
		Scenes.Menu ();
		Engine.Run (7);
		var bgSound = Find ("BgSound");
		Engine.Tap ("BtnPlay");
		Scenes.Menu ();
		// One frame is enough to run Start, so MainMenu at (0, 0) here means there is no slide-in
		// on a later visit.
		Engine.Frame ();
		At (0, 0, Find ("MainMenu").transform.position);
		Engine.Run (2);
		At (0, 0, Find ("Kids").transform.localScale);
		// Find returns the earliest object with that name, so this holds when the first BgSound
		// was kept and the scene's new one comes after it.
		Assert.Same (bgSound, Find ("BgSound"));
		Assert.True (Playing ("BgSound"));
		Object.Destroy (bgSound);
		// Destroy takes effect at once here, so Find already misses the object.
		Assert.Null (Find ("BgSound"));
	}

	[Fact]
	public void MenuButtonsClickThenAct ()
	{
		Scenes.Menu ();
		Engine.Run (7);
		var click = Find ("BtnSound").GetComponent<AudioSource> ();
		Engine.Tap ("BtnRate");
		Assert.True (click.isPlaying);
		Assert.Equal (1, TsAdsManager.rateRequests);
		click.Stop ();
		Engine.Tap ("BtnMoreFun");
		Assert.True (click.isPlaying);
		Engine.Tap ("Shower");
		Assert.True (Playing ("WaterSound"));
		Assert.True (Find ("Shower").GetComponent<tk2dSpriteAnimator> ().Playing);
		click.Stop ();
		Engine.Tap ("BtnPlay");
		Assert.True (click.isPlaying);
		Assert.Equal (1, Application.loadedLevel);

		Scenes.Menu ();
		Engine.Tap ("PlayBtn");
		// After 30 frames the button is part way through its squash and the level is unchanged.
		// The further 36 frames (66 in all, 1.1 s) reach the load.
		Engine.Run (0.5f);
		Assert.InRange (Find ("PlayBtn").transform.localScale.y, 0.1f, 0.9f);
		Assert.Equal (0, Application.loadedLevel);
		Engine.Run (0.6f);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void MenuButtonsDoNothingWhileTheExitDialogIsShown ()
	{
		Scenes.Menu ();
		Engine.Run (7);
		GameManager.Instance.b_ExitDialogEnable = true;
		foreach (var name in new[] { "BtnPlay", "BtnRate", "BtnMoreFun" })
			Engine.Tap (name);
		Assert.False (Playing ("BtnSound"));
		Assert.Equal (0, TsAdsManager.rateRequests);
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void PouringTipsTheChosenFlavourIntoTheMachine ()
	{
		GameManager.Instance.i_SelectedFlavor = 7;
		Scenes.Pouring ();
		Engine.Run (1.2f);
		var bottle = Find ("Flavor");
		var sprite = bottle.GetComponent<tk2dSprite> ();
		Assert.Equal ("flv7", sprite.Collection.spriteNames[sprite.spriteId]);
		At (0.82f, 2.38f, bottle.transform.position);
		Assert.NotEqual (1f, bottle.transform.localScale.x);
		Assert.Equal (3, Find ("Pouring10").GetComponent<Renderer> ().sortingOrder);

		Engine.Tap ("Flavor");
		Engine.Run (2);
		// The angle is compared as stored, since Rotate and the tweens here never wrap it into 0
		// to 360.
		Assert.Equal (110.46f, bottle.transform.eulerAngles.z, 2);
		Assert.True (Find ("Pouring7").GetComponent<ParticleSystem> ().isPlaying);
		Assert.False (Find ("Pouring4").GetComponent<ParticleSystem> ().isPlaying);
		Engine.Run (2.4f);
		Assert.True (Find ("Pouring7").GetComponent<ParticleSystem> ().isPlaying);
		Engine.Run (0.4f);
		Assert.False (Find ("Pouring7").GetComponent<ParticleSystem> ().isPlaying);
		Engine.Run (3.5f);
		Assert.Equal (0f, bottle.transform.eulerAngles.z, 2);
		At (5.33f, 2.38f, bottle.transform.position);
		Assert.Equal ("BtnOn", Find ("BtnOn").GetComponent<tk2dButton> ().ActionUp);

		Engine.Tap ("BtnOn");
		Engine.Frame ();
		Assert.True (Playing ("MachineSound"));
		Assert.NotEqual (0f, Find ("MachineUpper").transform.position.x);
		At (2.49f, -2.72f, Find ("NextBtn").transform.position);
	}

	[Fact]
	public void MixingGrowsTheCottonWhileThePinIsHeld ()
	{
		GameManager.Instance.i_SelectedFlavor = 3;
		Scenes.Mixing ();
		Engine.Run (0.5f);
		foreach (var name in new[] { "MachineBg2", "Cotton" })
			Assert.Equal (new Color (122 / 255f, 253 / 255f, 71 / 255f), Find (name).GetComponent<tk2dSprite> ().color);
		var machine = Find ("MachineBg2").transform;
		// A nonzero angle after 30 frames shows the machine is turning.
		Assert.NotEqual (0f, machine.eulerAngles.z);

		Engine.Mouse ("BtnPin", "OnMouseDown");
		Engine.Run (1);
		Assert.InRange (Find ("Cotton").transform.localScale.x, 0.7f, 0.99f);
		Engine.Run (1);
		Assert.False (Playing ("MachineSound"));
		At (2.31f, -3.05f, Find ("BtnNext").transform.position);
		var turn = machine.eulerAngles.z;
		Engine.Run (0.5f);
		// Half a second later the angle is unchanged, so the turning ended once the cotton was
		// full.
		Assert.Equal (turn, machine.eulerAngles.z);
		Assert.Equal (0f, Find ("Arrow").GetComponent<tk2dSprite> ().color.a);
		Assert.Equal (1, Voices ().Take (9).Count (v => v.isPlaying));
		Assert.Equal (1, Voices ().Skip (9).Count (v => v.isPlaying));
	}

	[Fact]
	public void CottonStopsGrowingOnReleaseAndCompletesOnce ()
	{
		Scenes.Mixing ();
		var cotton = Find ("Cotton").transform;
		Engine.Mouse ("BtnPin", "OnMouseDown");
		Engine.Run (0.5f);
		Engine.Mouse ("BtnPin", "OnMouseUp");
		var scale = cotton.localScale.x;
		Engine.Run (0.5f);
		// After the release, 30 more frames leave the scale exactly equal, so growth stops on
		// OnMouseUp rather than only slowing.
		Assert.Equal (scale, cotton.localScale.x);

		Engine.Mouse ("BtnPin", "OnMouseDown");
		Engine.Run (2);
		foreach (var voice in Voices ())
			voice.Stop ();
		// Every voice is stopped after completion, and 60 more frames must start none again, so
		// completion fires only once.
		Engine.Run (1);
		Assert.DoesNotContain (Voices (), v => v.isPlaying);
	}

	[Fact]
	public void LeavingASceneLoadsItsLevel ()
	{
		var cases = new (System.Action scene, string button, int level)[] {
			(Scenes.Pouring, "NextBtn", 3), (Scenes.Pouring, "BtnBack", 1), (Scenes.Pouring, null, 1),
			(Scenes.Mixing, "BtnNext", 5), (Scenes.Mixing, "BtnBack", 3), (Scenes.Mixing, null, 3),
		};
		foreach (var (scene, button, level) in cases) {
			// Each case builds its scene anew, and LoadLevel inside the builder destroys the
			// previous case's objects.
			scene ();
			// Six frames, so every Start has run before the scene is left.
			Engine.Run (0.1f);
			if (button == null)
				Engine.Keys.Add (KeyCode.Escape);
			else
				Engine.Tap (button);
			Engine.Frame ();
			Engine.Keys.Clear ();
			Assert.Equal (level, Application.loadedLevel);
		}
	}

	[Fact]
	public void EffectsBlinkWobbleDriftAndBob ()
	{
		Scenes.Menu ();
		var star = Find ("Star").GetComponent<tk2dSprite> ();
		var wobble = Find ("BtnMoreFun").transform;
		var arrow = Find ("BtnRate").transform;
		var alphas = new List<float> ();
		var turns = new List<float> ();
		var heights = new List<float> ();
		// 700 frames is about 11.7 s, and heights.Skip(600) covers the last 100 of them.
		for (int i = 0; i < 700; i++) {
			Engine.Frame ();
			alphas.Add (star.color.a);
			turns.Add (wobble.eulerAngles.z);
			heights.Add (arrow.position.y);
		}
		Assert.True (alphas.Zip (alphas.Skip (1), (a, b) => a != b).Count (changed => changed) > 5);
		Assert.Equal (-5f, turns.Min (), 2);
		Assert.Equal (5f, turns.Max (), 2);
		Assert.Equal (-0.2f, heights.Min (), 2);
		Assert.Equal (0f, heights.Skip (600).Max (), 2);
		// The cloud sits at its final (4, 3), and another 60 frames leave it there.
		At (4, 3, Find ("Cloud").transform.position);
		Engine.Run (1);
		At (4, 3, Find ("Cloud").transform.position);
	}

	[Fact]
	public void DragFollowsThePointerKeepingTheGrabOffset ()
	{
		Scenes.Menu ();
		var candy = new GameObject ("Candy");
		candy.transform.position = new Vector3 (1, 1);
		var drag = candy.AddComponent<Drag> ();
		var events = "";
		drag.ActionDownEvent += () => events += "down ";
		drag.ActionMoveEvent += () => events += "move ";
		drag.ActionUpEvent += () => events += "up";
		Cursor.visible = false;
		Engine.Mouse ("Candy", "OnMouseDown", 320, 480);
		// The menu's camera is at (0, 0, -10), so (416, 288) maps to world ((416-320)/96,
		// (288-480)/96) = (1, -2), compared with (0, 0) for the press. The candy at (1, 1) moves
		// by the same (1, -2) to (2, -1).
		Engine.Mouse ("Candy", "OnMouseDrag", 416, 288);
		At (2, -1, candy.transform.position);
		Engine.Mouse ("Candy", "OnMouseUp", 416, 288);
		Assert.Equal ("down move up", events);
		Assert.True (Cursor.visible);
	}

	[Fact]
	public void SetSpriteColorTintsOneToTenAndLeavesOtherNumbers ()
	{
		var sprite = new GameObject ("Sprite").AddComponent<tk2dSprite> ();
		var tint = new Color (116 / 255f, 60 / 255f, 70 / 255f);
		GameManager.Instance.setSpriteColor (sprite, 1);
		Assert.Equal (tint, sprite.color);
		// 0 and 11 leave the colour set by the call with 1, so numbers outside 1 to 10 change
		// nothing.
		foreach (var number in new[] { 0, 11 }) {
			GameManager.Instance.setSpriteColor (sprite, number);
			Assert.Equal (tint, sprite.color);
		}
	}
}
