using UnityEngine;
using UnityEngine.UI;

public class ScaleBtnEffect : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		// Grows a tenth above its present scale and back, every half second, forever.
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", gameObject.transform.localScale * 1.1f, "easeType", iTween.EaseType.easeOutSine, "time", 0.5f, "loopType", iTween.LoopType.pingPong));
	}
}
