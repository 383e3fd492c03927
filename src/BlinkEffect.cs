/*
 * Makes a tk2d sprite blink forever: a coroutine hides it, waits a random 0–1 second, shows it,
 * waits again, then starts a fresh copy of itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlinkEffect : MonoBehaviour
{
	/// <summary>
	/// Reused by both waits; each random draw overwrites it.
	/// </summary>
	private float time;

	// Use this for initialization
	void Start()
	{
		StartCoroutine (blinkEffect ());
	}
	IEnumerator blinkEffect()
	{
		gameObject.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0);
		time = UnityEngine.Random.Range (0f,1f);
		yield return new WaitForSeconds (time);
		gameObject.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);
		time = UnityEngine.Random.Range (0f,1f);
		yield return new WaitForSeconds (time);
		StartCoroutine (blinkEffect ());
	}
	// Update is called once per frame
	void Update()
	{
	}
}
