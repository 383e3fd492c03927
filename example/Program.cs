// The engine's part, done on the stand-in in stubs/: lays out each scene's named objects, then plays
// the game through as a player would and prints what the player would see after each step.
using System;
using System.Linq;
using UnityEngine;

// Loads level 0, which destroys every object not marked kept, then builds the menu objects. Each
// behaviour's Awake runs as it is added, and its Start runs on the next frame.
Scenes.Menu ();
// Seven seconds is Math.Round(7 / (1/60f)) = 420 frames, and each frame adds 1/60 to Time.time.
Engine.Run (7);
Show ("first menu visit", "Kids", "Fun", "Studio", "MainMenu", "Title", "BtnPlay", "BtnRate", "BgSound");
// Tap sends OnMouseDown and then OnMouseUp at screen centre, with no frame between them.
// Scenes.Menu gives BtnRate no component, so whatever answers the tap was added to it during those
// 420 frames.
Engine.Tap ("BtnRate");
// rateRequests counts RateUs calls, so 1 here means the tap reached it once.
Show ("Rate: " + TsAdsManager.rateRequests + " rating request", "BtnSound");
Engine.Tap ("BtnPlay");
Show ("Play", "BgSound");

// Set before the scene is built, because the scene's behaviours run Awake inside AddComponent and
// Start on the first frame.
GameManager.Instance.i_SelectedFlavor = 7;
Scenes.Pouring ();
Engine.Run (1.5f);
Show ("pouring, flavour 7", "Flavor");
Engine.Tap ("Flavor");
Engine.Run (3);
Show ("bottle tapped", "Flavor", "Pouring7");
Engine.Run (5);
Show ("poured", "Flavor", "Pouring7", "BtnOn");
Engine.Tap ("BtnOn");
Engine.Run (0.25f);
Show ("On", "MachineSound", "MachineUpper", "NextBtn");
Engine.Tap ("NextBtn");
Show ("Next");

Scenes.Mixing ();
Engine.Run (0.5f);
Show ("mixing", "MachineBg2", "Cotton", "MachineSound");
// Mouse sends the press apart from the release, so the pin stays held through the 120 frames of
// Run(2). Tap would release it at once.
Engine.Mouse ("BtnPin", "OnMouseDown");
Engine.Run (2);
Engine.Mouse ("BtnPin", "OnMouseUp");
Show ("pin held until full", "MachineBg2", "Cotton", "MachineSound", "BtnNext", "Arrow");
Engine.Tap ("BtnNext");
Show ("Next");

// If the first BgSound was kept through LoadLevel, Scenes.Menu makes a second one. Find returns
// the earliest in creation order, so Show reports the first.
Scenes.Menu ();
Engine.Run (3);
Show ("later menu visit", "Kids", "MainMenu", "Title", "BgSound");

static void Show (string step, params string[] names)
{
	// Every line ends with the current level, for example "...; level 0".
	Console.WriteLine (step + ": " + string.Join ("; ", names.Select (Describe).Append ("level " + Application.loadedLevel)));
}

static string Describe (string name)
{
	// Find gives null for an absent name, and the next line then throws, so every name passed to
	// Show must exist in the current scene.
	var g = GameObject.Find (name);
	var sprite = g.GetComponent<tk2dSprite> ();
	var sound = g.GetComponent<AudioSource> ();
	var particle = g.GetComponent<ParticleSystem> ();
	// The angle is formatted with the current culture, unlike Vector3 and Color, which print
	// invariantly. && binds tighter than ||, so "playing" appears when either the sound or the
	// particle system plays.
	return name + " at " + g.transform.position + " scale " + g.transform.localScale + " turned " + g.transform.eulerAngles.z.ToString ("0.#")
		+ (sprite == null ? "" : " colour " + sprite.color + " sprite " + sprite.spriteId)
		+ (sound != null && sound.isPlaying || particle != null && particle.isPlaying ? " playing" : "")
		+ (g.GetComponent<tk2dButton> () == null ? "" : " button");
}

// One builder a scene: the named objects that its scripts find, with the components they get from them.
public static class Scenes
{
	static GameObject Obj (string name, float x = 0, float y = 0)
	{
		var g = new GameObject (name);
		g.transform.position = new Vector3 (x, y);
		return g;
	}

	/// <summary>
	/// Reuses any object already found by that name and keeps its position. Obj with coordinates
	/// must therefore come before any Add on the same name, as with Flavor.
	/// </summary>
	static T Add<T> (string name) where T : Component, new()
	{
		return (GameObject.Find (name) ?? Obj (name)).AddComponent<T> ();
	}

	/// <summary>
	/// The target is looked up now, so it must already exist. A null target makes the button send
	/// nothing.
	/// </summary>
	static void Button (string name, string target, string up, string down = "")
	{
		var button = Add<tk2dButton> (name);
		button.targetObject = GameObject.Find (target);
		button.ActionUp = up;
		button.ActionDown = down;
	}

	static void Sounds (params string[] names)
	{
		foreach (var name in names)
			Add<AudioSource> (name);
	}

	static void Camera ()
	{
		// Placed at z -10 with x and y at 0, so ScreenToWorldPoint maps the screen centre (320,
		// 480) to world (0, 0).
		Obj ("Camera").transform.position = new Vector3 (0, 0, -10);
		Add<Camera> ("Camera");
		Add<tk2dCamera> ("Camera");
	}

	public static void Menu ()
	{
		Application.LoadLevel (0);
		Camera ();
		var bgSound = Obj ("BgSound");
		bgSound.AddComponent<AudioSource> ();
		// The AudioSource goes on first, so it is already on the object when the controller's
		// Awake runs inside AddComponent.
		bgSound.AddComponent<BgSoundController> ();
		Sounds ("BtnSound", "WaterSound");
		Add<Logo> ("LogoObject");
		foreach (var name in new[] { "Kids", "Fun", "Studio", "BtnPlay", "BtnRate" })
			Obj (name).transform.localScale = new Vector3 (0, 0);
		Add<tk2dSpriteAnimator> ("HatAnim");
		Obj ("MainMenu", 0, -12).AddComponent<MainMenu> ();
		Obj ("Title", 0, 7);
		Obj ("PlayBtn").transform.localScale = new Vector3 (1, 0);
		Add<tk2dSpriteAnimator> ("Shower");
		Button ("BtnMoreFun", "MainMenu", "MoreFunBtn");
		Button ("Shower", "MainMenu", "PlayShowerAnim");
		Button ("PlayBtn", "MainMenu", "scaleSecond");
		var cloud = Obj ("Cloud", -4, 3).AddComponent<CloudEffect> ();
		// Set after AddComponent, so after Awake but before Start on the next frame.
		cloud.finalx = 4;
		cloud.finaly = 3;
		cloud.time = 10;
		Add<tk2dSprite> ("Star");
		Add<BlinkEffect> ("Star");
		Add<ButtonEffect> ("BtnMoreFun");
	}

	public static void Pouring ()
	{
		Application.LoadLevel (2);
		Camera ();
		Add<PouringScene> ("PouringScene");
		for (int i = 1; i <= 10; i++) {
			Add<Renderer> ("Pouring" + i);
			Add<ParticleSystem> ("Pouring" + i);
		}
		// The names flv1 to flv10 take indexes 0 to 9, so GetSpriteIdByName("flv7") gives 6.
		Obj ("Flavor", 5.33f, 2.38f).AddComponent<tk2dSprite> ().Collection.spriteNames = Enumerable.Range (1, 10).Select (i => "flv" + i).ToArray ();
		Button ("Flavor", "PouringScene", "RotateFlavor");
		Obj ("BtnOn", 0, -3);
		Obj ("MachineUpper");
		Obj ("NextBtn", 9, 9);
		Sounds ("MachineSound");
		Button ("NextBtn", "PouringScene", "NextBtnUp");
		Button ("BtnBack", "PouringScene", "BackBtnUp");
	}

	public static void Mixing ()
	{
		Application.LoadLevel (4);
		Camera ();
		Add<MixingScene> ("MixingScene");
		Add<tk2dSprite> ("MachineBg2");
		Add<tk2dSprite> ("Cotton").transform.localScale = new Vector3 (0.5f, 0.5f);
		Add<tk2dSprite> ("Arrow");
		Add<DownArrowEffect> ("Arrow");
		Obj ("BtnNext", 9, 9);
		Sounds ("MachineSound");
		for (int i = 1; i <= 9; i++)
			Sounds ("Front" + i);
		for (int i = 1; i <= 5; i++)
			Sounds ("Task" + i);
		Button ("BtnPin", "MixingScene", "PinBtnUp", "PinBtnDown");
		Button ("BtnNext", "MixingScene", "NextBtnUp");
		Button ("BtnBack", "MixingScene", "BackBtnUp");
	}
}
