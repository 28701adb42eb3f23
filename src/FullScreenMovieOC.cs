/*
 * Loads a full-screen image, plays a sound and pulses the image ten times between scale 1.4 and 1,
 * 0.18 s per half, before destroying the object after about 3.6 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class FullScreenMovieOC : MonoBehaviour
{
	public Image movingImg;

	public void InitView(string imgString, string gameSoundString) {
		movingImg.sprite = Resources.Load<Sprite> ("Images/Utility/" + imgString);
		UtilityFunc.PlayGameSound (gameSoundString);

		float playTime = 0.18f; //闪烁间隔时间
		Sequence seqle = DOTween.Sequence();
		for (int i = 0; i < 10; i++) {
			seqle.Append (movingImg.transform.DOScale (new Vector3 (1.4f, 1.4f), playTime));
			seqle.Append (movingImg.transform.DOScale (new Vector3 (1f, 1f), playTime));
		}
		// Join ties the fade to the last shrink step, so the image fades out only during the final
		// 0.18 s.
		seqle.Join (movingImg.DOFade(0,playTime));
		seqle.AppendCallback (()=>{ Destroy(gameObject); });
	}
}
