/*
 * Drop target for a team slot; it marks whether the pointer is inside and swaps its slot
 * background to the blue sprite while it is.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HitRectOC : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler {
	/// <summary>
	/// Read by FRoleOC when a drag ends to choose the slot, and cleared there when the targets are
	/// hidden.
	/// </summary>
	public bool touch_in = false;
	public int point;

	public void OnPointerEnter(PointerEventData data) {
		touch_in = true;
		ShowTeamPointBg (true);
		Debug.Log ("OnPointerEnter");
	}

	public void OnPointerExit(PointerEventData data) {
		ShowTeamPointBg (false);
		touch_in = false;
		Debug.Log ("OnPointerExit");
	}

	private void ShowTeamPointBg(bool inRect) {
		// The background is found by path from the slot number, for example point 2 uses
		// View/TeamViewBg/Bg2.
		GameObject viewGo = GameObject.Find ("View/TeamViewBg/Bg"+point);
		var img = viewGo.GetComponent<Image>();
		if (inRect)
			img.sprite  = Resources.Load("Images/Bg/team_bg_blue", typeof(Sprite)) as Sprite;
		else
			img.sprite  = Resources.Load("Images/Bg/team_bg", typeof(Sprite)) as Sprite;
	}
}
