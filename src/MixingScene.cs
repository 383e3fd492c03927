/*
 * Runs the cotton-spinning step: Start resets GameManager's two cotton flags, tints the drum and
 * cotton in the selected flavor, spins the drum and starts the machine sound. PinBtnDown and
 * PinBtnUp set b_CottonAction while the pin button is held. Update grows the cotton from that
 * flag. When the cotton is full, Update stops the machine, reveals BtnNext and plays random voice
 * clips. Back or Escape lead to scene 3 and Next to scene 5.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MixingScene : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		GameManager.Instance.b_CottonAction = false;
		GameManager.Instance.b_CottonComplete = false;
		GameManager.Instance.setSpriteColor (GameObject.Find ("MachineBg2").GetComponent<tk2dSprite> (), GameManager.Instance.i_SelectedFlavor);
		GameManager.Instance.setSpriteColor (GameObject.Find ("Cotton").GetComponent<tk2dSprite> (), GameManager.Instance.i_SelectedFlavor);
		
		// The spin loops endlessly; only Update's completion branch stops it with iTween.Stop.
		iTween.RotateBy(GameObject.Find("MachineBg2"), iTween.Hash("z",-10f, "looptype", iTween.LoopType.loop, "easetype",iTween.EaseType.linear ,"time",20f));


		GameObject.Find ("MachineSound").GetComponent<AudioSource> ().Play();
	}
	void PinBtnDown()
	{
		GameManager.Instance.b_CottonAction = true;	
	
	}
	void PinBtnUp()
	{
		GameManager.Instance.b_CottonAction = false;
	}
	// Update is called once per frame
	void Update()
	{
		// Cotton grows only while the button is held and before completion; b_CottonComplete makes the
		// completion branch run only once.
		if (GameManager.Instance.b_CottonAction && GameManager.Instance.b_CottonComplete == false) 
		{

			// Growth is 0.005 per frame rather than per second, so speed follows frame rate; from
			// scale 0.5 it takes 100 held frames to reach 1.
			if (GameObject.Find ("Cotton").transform.localScale.x < 1f || GameObject.Find ("Cotton").transform.localScale.y < 1f)
			{
				GameObject.Find ("Cotton").transform.localScale = new Vector2 (GameObject.Find ("Cotton").transform.localScale.x + 0.005f, GameObject.Find ("Cotton").transform.localScale.y + 0.005f);
			} else 
			{

				if (GameObject.Find ("MachineSound").GetComponent<AudioSource> ().isPlaying)
				{
					GameObject.Find ("MachineSound").GetComponent<AudioSource> ().Stop ();
				}
				// Moves BtnNext into view, since the Next button is only meant to be usable once
				// the cotton is done.
				GameObject.Find ("BtnNext").transform.position = new Vector2 (2.31f, -3.05f);
				iTween.Stop( GameObject.Find("MachineBg2") );
				GameObject.Find ("Arrow").GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0);
				GameManager.Instance.b_CottonComplete = true;
				// Integer Random.Range excludes its upper bound, so these pick Front1–Front9 and
				// Task1–Task5.
				GameObject.Find("Front" + UnityEngine.Random.Range(1,10)).GetComponent<AudioSource>().Play();
				GameObject.Find("Task" + UnityEngine.Random.Range(1,6)).GetComponent<AudioSource>().Play();
			}

		}

		// Escape, which is also the Android back key, leaves for scene 3 just as BackBtnUp does.
		if (UnityEngine.Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel (3);
		}
	
	}

	void BackBtnUp()
	{
		Application.LoadLevel (3);
	}

	void NextBtnUp()
	{
		Application.LoadLevel (5);
	}
}
