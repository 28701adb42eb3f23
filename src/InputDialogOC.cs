/*
 * Text-entry dialog: cancel destroys it, while confirm only runs the caller's callback, which must
 * close the dialog itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InputDialogOC : MonoBehaviour
{
	public Text tipText;
	public InputField inputText;
	public Button cancelBtn;
	public Button sureBtn;

    public delegate void BtnWork();

	public void InitView(string tipString, BtnWork sureBtnDoing) {
		tipText.text = tipString;

		cancelBtn.onClick.AddListener (() => {
			Destroy(gameObject);
		});
		sureBtn.onClick.AddListener (() => {
			//逻辑需要根据是什么时候点击反馈，所以放到caller内执行
			sureBtnDoing();
		});
	}
}
