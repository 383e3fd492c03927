/*
 * Drives the title screen: it starts the shared background sound if it is silent and runs the logo
 * intro only on the first visit. It then drops in the title, scales in the Play and Rate buttons,
 * and only after that makes them clickable tk2dButtons. Those buttons send their ActionUp messages
 * by name back to MainMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

		Screen.fullScreen = false;

		// The BgSound object outlives scene loads, so checking isPlaying keeps a return visit from
		// restarting the music.
		if (GameObject.Find ("BgSound").GetComponent<AudioSource>().isPlaying == false) {
			GameObject.Find ("BgSound").GetComponent<AudioSource> ().Play ();
		}

		// The logo runs only while GameManager's flag is still false; setting it here makes later
		// visits skip straight to the menu.
		if(!GameManager.Instance.b_IsFirstTime)
		{
			GameManager.Instance.b_IsFirstTime = true;
			GameObject.Find("LogoObject").GetComponent<Logo>().StartLogo();
		}
		else
		{
			// Places MainMenu where the logo's final tween would have left it, so the menu
			// animations start from the same layout.
			GameObject.Find("MainMenu").transform.position = new Vector2(0, 0);
			StartMenuObjects();
		}

	}

	public void StartMenuObjects()
	{
		// The title drops to (0, 2.29) after a 0.5 s delay; its completion starts the button
		// reveal.
		iTween.MoveTo( GameObject.Find("Title") , iTween.Hash("position" , new Vector3(0 , 2.29f) , "easeType" , iTween.EaseType.easeOutElastic , "time" , 0.5f , "delay" , 0.5f , "oncomplete" , "ShowPlayBtn" , "oncompletetarget" , gameObject));
	}
	void ShowPlayBtn()
	{
		

		// Only the Play tween calls AddBtn; both tweens last one second, so both buttons have
		// finished scaling when it runs.
		iTween.ScaleTo( GameObject.Find("BtnPlay") , iTween.Hash("scale" , new Vector3(1,1,0) , "easeType" , iTween.EaseType.easeOutElastic , "time" , 1f , "oncomplete" , "AddBtn" , "oncompletetarget" , gameObject ));
		iTween.ScaleTo( GameObject.Find("BtnRate") , iTween.Hash("scale" , new Vector3(1,1,0) , "easeType" , iTween.EaseType.easeOutElastic , "time" , 1f));
	}
	void AddBtn()
	{
		GameObject.Find("BtnRate").AddComponent<DownArrowEffect>();
		GameObject.Find("BtnPlay").AddComponent<ScaleBtnEffect>();
		// Buttons are added only after the reveal, so nothing can be pressed mid-animation; each
		// release sends its ActionUp name to MainMenu.
		GameObject.Find("BtnPlay").AddComponent<tk2dButton>();
		GameObject.Find("BtnPlay").GetComponent<tk2dButton>().viewCamera = tk2dCamera.Instance.GetComponent<Camera>();
		GameObject.Find("BtnPlay").GetComponent<tk2dButton>().targetObject = GameObject.Find("MainMenu");
		GameObject.Find("BtnPlay").GetComponent<tk2dButton>().ActionUp = "LoadNextLevel";


		GameObject.Find("BtnRate").AddComponent<tk2dButton>();
		GameObject.Find("BtnRate").GetComponent<tk2dButton>().viewCamera = tk2dCamera.Instance.GetComponent<Camera>();
		GameObject.Find("BtnRate").GetComponent<tk2dButton>().targetObject = GameObject.Find("MainMenu");
		GameObject.Find("BtnRate").GetComponent<tk2dButton>().ActionUp = "RateUsBtn";

	}
	void scaleSecond()
	{

		iTween.ScaleTo (GameObject.Find ("PlayBtn"), iTween.Hash ("y", 1f, "oncomplete", "LoadNextLevel","oncompletetarget", gameObject));

	}
	void LoadNextLevel()
	{
		// Presses are ignored while GameManager reports the exit dialog open.
		if (!GameManager.Instance.b_ExitDialogEnable)
		{
			GameObject.Find("BtnSound").GetComponent<AudioSource>().Play();
			Application.LoadLevel(1);
		}
	}
	void PlayShowerAnim()
	{
		GameObject.Find ("WaterSound").GetComponent<AudioSource> ().Play();
		GameObject.Find ("Shower").GetComponent<tk2dSpriteAnimator> ().Play ();
	}
	void RateUsBtn()
	{
		if (!GameManager.Instance.b_ExitDialogEnable)
		{
			GameObject.Find("BtnSound").GetComponent<AudioSource>().Play();
			TsAdsManager.RateUs();
		}
	}
	void MoreFunBtn()
	{
		if (!GameManager.Instance.b_ExitDialogEnable)
		{
			GameObject.Find ("BtnSound").GetComponent<AudioSource> ().Play ();
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Set every frame, so portrait stays enforced for as long as this scene runs.
		Screen.orientation = ScreenOrientation.Portrait;
	}
}
