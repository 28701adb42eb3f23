/*
 * Shows a skill-name banner that fades in, holds, fades out and destroys itself, timed as shares
 * of oneRoundTime; a 1 s round gives 0.2 s in, 0.5 s hold and 0.2 s out, 0.9 s in all.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class FightWordsOC : MonoBehaviour
{
	public Text skillName;
	public Image bgImage;

	public void InitView(int skillID, float oneRoundTime) {
		skillName.text = FileC.instance.jsonSkillArr [skillID].name;
		var step1Time = oneRoundTime * 0.2f;
		var stayedTime = oneRoundTime * 0.5f;
		var endTime = oneRoundTime * 0.2f;

		Sequence seqle = DOTween.Sequence();
		// From() fades in from alpha 0 up to each graphic's current alpha.
		seqle.Append(skillName.DOFade(0, step1Time).From());
		seqle.Join(bgImage.DOFade(0, step1Time).From());
		seqle.AppendInterval(stayedTime);
		seqle.Append(skillName.DOFade(0, endTime));
		seqle.Join(bgImage.DOFade(0, endTime));
		seqle.AppendCallback (()=>{ Destroy(gameObject); });
	}
}
