/*
 * Plays a frame animation from sprites named Images/Gif/ plus prefix plus index, showing each one
 * for playTime divided by imageAmount seconds, then either loops or destroys itself. An optional
 * sound starts with it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class FullScreenGifOC : MonoBehaviour
{
	public Image gifImage;
	private float insistTimePerRound;
	private bool isLoop;

	public void InitView(string imagePreString, int imageAmount, float playTime, string playSoundName = null
		, bool loop = false) {
		insistTimePerRound = playTime;
		isLoop = loop;
		StartCoroutine(ChangeImage(gifImage, 0, imageAmount, imagePreString));
		if (playSoundName != null) {
			UtilityFunc.PlayGameSound (playSoundName);
		}
	}

	/// <summary>
	/// Each frame starts a new coroutine for the next one; with playTime 1 and 5 frames, indices 0
	/// to 4 each show for 0.2 s.
	/// </summary>
	IEnumerator ChangeImage(Image image, int picIndex, int picAmount,string preString) {
		image.sprite = Resources.Load("Images/Gif/" + preString + picIndex, typeof(Sprite)) as Sprite;
		yield return new WaitForSeconds(insistTimePerRound / picAmount);
		if (picIndex == picAmount - 1) {
			if (isLoop) {
				StartCoroutine (ChangeImage (image, 0, picAmount, preString));
			} else {
				Destroy (gameObject);
			}
		} else {
			StartCoroutine(ChangeImage(image, picIndex + 1, picAmount, preString));
		}
	}
}
