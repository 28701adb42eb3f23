using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A fight number or word over a role: floats up, fades out, then destroys itself.
/// </summary>
public class RoleAddTextOC : MonoBehaviour {

	public void initView (string textString, Color textColor) {
		Text addText = GetComponent<Text> ();
		addText.text = textString;
		addText.color = textColor;

		Sequence addSequence = DOTween.Sequence ();
		addSequence.Append (transform.DOMoveY (transform.position.y + 0.5f, 1f));
		addSequence.Join (addText.DOFade (0, 1f));
		addSequence.AppendCallback (delegate {
			Destroy (gameObject);
		});
	}
}
