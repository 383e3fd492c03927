/*
 * Runs the flavor-pouring step as a chain of tween callbacks. The bottle, showing the selected
 * flavor, slides in and starts pulsing. A RotateFlavor message then tilts it and plays that
 * flavor's particle stream for three seconds. The bottle then tilts back and slides away, and
 * BtnOn becomes a button. Pressing it shakes the machine and reveals NextBtn. Each callback is
 * named in an oncomplete or ActionUp string sent to this object, so the method names are part of
 * the flow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PouringScene : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

		// All ten streams get sorting order 3, so whichever flavor pours is drawn above sprites
		// with a lower order.
		GameObject.Find("Pouring1").GetComponent<Renderer>().sortingOrder = 3;
		GameObject.Find("Pouring2").GetComponent<Renderer>().sortingOrder = 3;
		GameObject.Find("Pouring3").GetComponent<Renderer>().sortingOrder = 3;
		GameObject.Find("Pouring4").GetComponent<Renderer>().sortingOrder = 3;
		GameObject.Find("Pouring5").GetComponent<Renderer>().sortingOrder = 3;
		GameObject.Find("Pouring6").GetComponent<Renderer>().sortingOrder = 3;
		GameObject.Find("Pouring7").GetComponent<Renderer>().sortingOrder = 3;
		GameObject.Find("Pouring8").GetComponent<Renderer>().sortingOrder = 3;
		GameObject.Find("Pouring9").GetComponent<Renderer>().sortingOrder = 3;
		GameObject.Find("Pouring10").GetComponent<Renderer>().sortingOrder = 3;


		// Slides the bottle in over 0.5 s after a 0.5 s delay; AddEffect runs once it lands.
		iTween.MoveTo (GameObject.Find ("Flavor"), iTween.Hash ("position", new Vector3 (0.8211504f,2.376505f,0), "easeType", iTween.EaseType.easeOutQuad, "time", 0.5f, "delay", 0.5f, "oncomplete", "AddEffect" , "oncompletetarget" ,gameObject));
		// The sprite name comes from the flavor number, so flavor 4 shows "flv4".
		GameObject.Find ("Flavor").GetComponent<tk2dSprite> ().SetSprite (GameObject.Find ("Flavor").GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("flv"+GameManager.Instance.i_SelectedFlavor));
	}
	void AddEffect()
	{
		GameObject.Find ("Flavor").AddComponent<ScaleBtnEffect> ();
	}
	void RotateFlavor()
	{
		// Removing the bottle's button first stops it from starting the pour sequence a second
		// time.
		Destroy(GameObject.Find ("Flavor").GetComponent<tk2dButton> ());
		// Stops any tween on the bottle, so the tilt does not compete with it.
		iTween.Stop (GameObject.Find ("Flavor"));
		// Speed-based: tilting from 0 to 110.46 degrees at 70 degrees per second takes about 1.58
		// s.
		iTween.RotateTo( GameObject.Find("Flavor") , iTween.Hash("z" , 110.46f ,"speed" , 70f , "easeType" , iTween.EaseType.linear , "oncomplete" , "StartParticle" , "oncompletetarget" , gameObject));
	}


	void StartParticle()
	{
		// The stream shares the flavor number, so flavor 4 pours from Pouring4; only
		// Pouring1–Pouring10 are set up in Start.
		EnableParticle ("Pouring"+GameManager.Instance.i_SelectedFlavor);
		StartCoroutine (TimeCheck ());
	}
	IEnumerator TimeCheck()
	{
		// The pour lasts a fixed three seconds before the stream stops.
		yield return new WaitForSeconds( 3);
		DisableParticle( "Pouring"+GameManager.Instance.i_SelectedFlavor);
		iTween.RotateTo( GameObject.Find("Flavor") , iTween.Hash("z" , 0f ,"speed" , 70f , "easeType" , iTween.EaseType.linear , "oncomplete" , "MoveBottleBack" , "oncompletetarget" , gameObject));
	}
	void MoveBottleBack()
	{
		// Sends the bottle off to x = 5.33; the machine button becomes active only after it has
		// gone.
		iTween.MoveTo (GameObject.Find ("Flavor"), iTween.Hash ("position", new Vector3 (5.33f,2.376505f,0), "easeType", iTween.EaseType.easeOutQuad, "time", 0.5f, "delay", 0.5f, "oncomplete" , "AddBtn" , "oncompletetarget" ,gameObject));

	}
	void AddBtn()
	{
		GameObject.Find ("BtnOn").AddComponent<ScaleBtnEffect>();
		GameObject.Find("BtnOn").AddComponent<tk2dButton>();

		GameObject.Find("BtnOn").GetComponent<tk2dButton>().viewCamera = tk2dCamera.Instance.GetComponent<Camera>();
		// On release the button sends "BtnOn" to PouringScene, which runs the BtnOn method below.
		GameObject.Find("BtnOn").GetComponent<tk2dButton>().targetObject = GameObject.Find("PouringScene");
		GameObject.Find("BtnOn").GetComponent<tk2dButton>().ActionUp = "BtnOn";
	}


	void EnableParticle(string pName)
	{
		GameObject.Find (pName).GetComponent<ParticleSystem> ().Play ();
	}
	void DisableParticle(string pName)
	{
		GameObject.Find (pName).GetComponent<ParticleSystem> ().Stop ();
	}
	void BtnOn()
	{
		GameObject.Find ("MachineSound").GetComponent<AudioSource> ().Play ();
		// Dropping the button makes the machine start only once.
		Destroy (GameObject.Find ("BtnOn").GetComponent<tk2dButton> ());
		iTween.Stop (GameObject.Find ("BtnOn"));
		// A 0.01 s ping-pong to x = 0.05 keeps the upper part vibrating until the scene changes.
		iTween.MoveTo (GameObject.Find ("MachineUpper"), iTween.Hash ("x", 0.05f, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong, "time", 0.01f));
		// NextBtn appears only after the machine is running.
		GameObject.Find ("NextBtn").transform.position = new Vector2 (2.488094f, -2.72f);
	}

	void NextBtnUp()
	{

		Application.LoadLevel (3);
	}
	void BackBtnUp()
	{

		Application.LoadLevel (1);
	}
	// Update is called once per frame
	void Update()
	{
		// Escape, the Android back key, returns to scene 1 just as BackBtnUp does.
		if (UnityEngine.Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel (1);
		}
	}
}
