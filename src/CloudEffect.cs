/*
 * Slides the object once, in a linear tween, from where it stands to the inspector-set
 * finalx/finaly over time seconds, then calls reposition.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloudEffect : MonoBehaviour
{

	public float initialx;
	public float initialy;
	public float finalx;
	public float finaly;
	public float time;
	private bool twist = false;
	private float newPosX;
	private float newPosY;
	// Use this for initialization
	void Start()
	{
		moveLeft();
	}
	void moveLeft()
	{
		// iTween delivers onComplete as a message by name to the target, so reposition must keep
		// that exact name.
		iTween.MoveTo(gameObject, iTween.Hash("x", finalx, "y", finaly, "time", time ,"easeType",iTween.EaseType.linear, "onComplete", "reposition", "onCompleteTarget",gameObject));
	}

	void reposition()
	{
	}
	// Update is called once per frame
	void Update()
	{
	}
}
