// Small working replacement for the 2D Toolkit classes these scripts use, written from their callers.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData
{
	public string[] spriteNames = new string[0];
	public int GetSpriteIdByName(string name) { return Array.IndexOf(spriteNames, name); }
}

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1);
	public tk2dSpriteCollectionData Collection = new tk2dSpriteCollectionData();
	public int spriteId;
	public void SetSprite(int id) { spriteId = id; }
}

public class tk2dSpriteAnimationClip
{
	public int frames = 8;
	public float fps = 8;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip DefaultClip = new tk2dSpriteAnimationClip();
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public bool Playing;
	float left;

	public void Play()
	{
		Playing = true;
		left = DefaultClip.frames / DefaultClip.fps;
	}

	void Update()
	{
		if (Playing && (left -= Time.deltaTime) <= 0) {
			Playing = false;
			if (AnimationCompleted != null)
				AnimationCompleted(this, DefaultClip);
		}
	}
}

// A press on the button's object sends ActionDown, and the release ActionUp, by name to targetObject.
public class tk2dButton : MonoBehaviour
{
	public Camera viewCamera;
	public GameObject targetObject;
	public string ActionDown = "", ActionUp = "";

	void OnMouseDown() { Send(ActionDown); }
	void OnMouseUp() { Send(ActionUp); }

	void Send(string method)
	{
		if (targetObject != null && method != "")
			targetObject.SendMessage(method);
	}
}

public class tk2dCamera : MonoBehaviour
{
	public static tk2dCamera Instance;
	void Awake() { Instance = this; }
}
