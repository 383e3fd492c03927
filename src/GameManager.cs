/*
 * Holds game-wide selection and progress state in one lazily created instance, and tints
 * tk2dSprite objects from a numbered palette. The fields are plain public values that scripts read
 * or write through Instance, and nothing here saves them.
 */
using UnityEngine;

public class GameManager {

	private static GameManager instance;

    public string s_DialogObjectName = string.Empty;

	public bool b_FirstTimeGame = false;
	public bool b_IsFirstTime = false;

    public bool b_ratingDialogShown = false;

	public bool b_ExitDialogEnable = false;

	public int i_SelectedSticker = 0;
	public int i_SelectedFlavor = 4;
	public int i_SelectedStick = 1;

	public int i_SelectedCandy = 0;
	public int i_SelectedToy = 0;
	public int i_SelectedWrapper = 0;

	public bool b_CottonAction = false;
	public bool b_CottonComplete = false;

	public float f_StickerX = 0f;
	public float f_StickerY = 0f;

	private GameManager (){
	}
	/// <summary>
	/// Created on first read and then reused, so every read returns the same object.
	/// </summary>
	public static GameManager Instance {
		get {
			if (instance == null) {
				instance = new GameManager ();
			}

			return instance;
		}
	}

	/// <summary>
	/// Maps colorNum 1 to 10 onto fixed 0-255 RGB triples; any other number leaves the sprite's
	/// color unchanged.
	/// </summary>
	public void setSpriteColor(tk2dSprite sprite, int colorNum){
		if (colorNum == 1) {
			GameManager.changeSpriteColor (sprite, 116f, 60f, 70f);
		} else if (colorNum == 2) {
			GameManager.changeSpriteColor (sprite, 76f, 116f, 60f);
		} else if (colorNum == 3) {
			GameManager.changeSpriteColor (sprite, 122f, 253f, 71f);
		} else if (colorNum == 4) {
			GameManager.changeSpriteColor (sprite, 233f, 255f, 24f);
		} else if (colorNum == 5) {
			GameManager.changeSpriteColor (sprite, 255f, 62f, 234f);
		} else if (colorNum == 6) {
			GameManager.changeSpriteColor (sprite, 149f, 37f, 167f);
		} else if (colorNum == 7) {
			GameManager.changeSpriteColor (sprite, 255f, 51f, 72f);
		} else if (colorNum == 8) {
			GameManager.changeSpriteColor (sprite, 229f, 111f, 20f);
		} else if (colorNum == 9) {
			GameManager.changeSpriteColor (sprite, 3f, 150f, 41f);
		} else if (colorNum == 10) {
			GameManager.changeSpriteColor (sprite, 183f, 117f, 181f);
		}
	}

	/// <summary>
	/// Converts 0-255 channels to Unity's 0-1 range, so 255 becomes 1 and 116 about 0.455; the
	/// three-argument Color constructor sets alpha to 1.
	/// </summary>
	public static void changeSpriteColor(tk2dSprite sprite, float rValue, float gValue, float bValue){
		float r = rValue / 255f;
		float g = gValue / 255f;
		float b = bValue / 255f;

		Color candyColor = new Color (r, g, b);
		sprite.color = candyColor;
	}
}
