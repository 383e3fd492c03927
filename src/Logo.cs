/*
 * Plays the studio intro as a chain of callbacks: StartLogo pops in Kids, then Fun, then Studio,
 * each over 0.5 s. Then it plays the HatAnim clip, slides MainMenu to the origin over one second,
 * and hands control to MainMenu.StartMenuObjects. Each step starts the next through an iTween
 * oncomplete message sent by name to this object, so the method names must not change.
 */
using UnityEngine;
using UnityEngine.UI;

public class Logo : MonoBehaviour
{


	// Use this for initialization
	void Start()
	{
	}


	public void StartLogo()
	{
		iTween.ScaleTo (GameObject.Find ("Kids"), iTween.Hash ("x", 1f, "y", 1f , "time", 0.5f , "easetype" , iTween.EaseType.easeOutElastic ,"oncomplete", "ScaleFun" , "oncompletetarget" ,gameObject));
	}
	void ScaleFun()
	{	
		iTween.ScaleTo (GameObject.Find ("Fun"), iTween.Hash ("x", 1f, "y", 1f , "time", 0.5f , "easetype" , iTween.EaseType.easeOutElastic , "oncomplete", "ScaleStudio" , "oncompletetarget" ,gameObject));
	}
	void ScaleStudio()
	{
		iTween.ScaleTo (GameObject.Find ("Studio"), iTween.Hash ("x", 1f, "y", 1f, "time", 0.5f, "easetype" , iTween.EaseType.easeOutElastic , "oncomplete", "AnimHat" , "oncompletetarget" ,gameObject));


	}
	void AnimHat()
	{
		GameObject.Find ("HatAnim").GetComponent<tk2dSpriteAnimator> ().Play ();
		// Assignment replaces any handler already on the animator rather than adding one; the
		// completion event fires later, after this line has run.
		GameObject.Find ("HatAnim").GetComponent<tk2dSpriteAnimator> ().AnimationCompleted = LoadNextObject;
	}


	void LoadNextObject(tk2dSpriteAnimator animator , tk2dSpriteAnimationClip clip)
	{
		iTween.MoveTo (GameObject.Find ("MainMenu"), iTween.Hash ("position", new Vector3 (0, 0, 0), "easeType", iTween.EaseType.linear, "time", 1f, "oncomplete", "StartMenuAnimations", "oncompletetarget", gameObject));
	}

	void StartMenuAnimations()
	{
		GameObject.Find ("MainMenu").GetComponent<MainMenu> ().StartMenuObjects ();
	}




}
