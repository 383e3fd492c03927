/*
 * Keeps one background-sound object alive across scene loads: the first to wake becomes the static
 * instance, and later duplicates destroy their own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class BgSoundController : MonoBehaviour
{
	public BgSoundController()
	{

	}


	public static BgSoundController Instance {
		get 
		{
			return instance;
		}
	}
	static BgSoundController instance = null;
	void Awake()
	{
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad (gameObject);
		Debug.Log ("ON AWAKE SOUND CONTROLER");
	}
}
