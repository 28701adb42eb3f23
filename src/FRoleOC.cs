/*
 * A team-member card that a player either taps, holds and drags, or scrolls past. A short tap
 * opens the role detail panel. A press held longer than longPressDuration picks the card up and
 * shows the team-slot drop targets. A drag without that long press is handed to the friends scroll
 * view, so the list still scrolls. After a pick-up, releasing without dragging undoes it through
 * CancelLongPressWork; ending a drag goes through EndDragHandler, which reads the HitRectOC slot
 * under the pointer to move, swap, remove or return the card, and ReSortAll then rebuilds both
 * lists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;

public class FRoleOC : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler,IPointerDownHandler,IPointerClickHandler,IPointerExitHandler,IPointerUpHandler {
	/// <summary>
	/// World position saved when the card is picked up; BackToRest tweens the card back to it.
	/// </summary>
	public Vector3 oldPosition;

	/// <summary>
	/// Team slot the card occupies, starting at 1; 0 means the card sits in the resting friends
	/// list.
	/// </summary>
	public int inTeamPoint;
	public int ids;
	public Image bgImg;
	public Image jailImg;
	public Image ChooseImg;

	private bool isLongPress = false;
	private bool isTouchDown = false;
	private bool isDraging = false;
	private float timePressStart;
	private float longPressDuration = 0.6f;

	private Transform hitView() {
		Transform viewTrans = GameObject.Find("View").transform;
		return viewTrans.Find("TeamHitPlace");
	}

	void Update() {
		// Time is checked only while the pointer is held and before the long press has fired, so
		// LongPressWork runs at most once per press.
		if (!isTouchDown || isLongPress) return;

		if (Time.time - timePressStart > longPressDuration) {
			isLongPress = true;
			LongPressWork ();
		}
	}

	#region touch

	public void OnPointerDown(PointerEventData eventData) {
		timePressStart = Time.time;
		isTouchDown = true;
		isLongPress = false;
	}

	public void OnPointerUp(PointerEventData eventData) {
		isTouchDown = false;
		// Only a long press released without a drag is cancelled here; after a drag, OnEndDrag has
		// already restored the card.
		if(isDraging == false && isLongPress) {
			CancelLongPressWork();
		 } 
	}

	public void OnPointerExit(PointerEventData eventData) {
		// Leaving the card stops the timer, but a long press that already fired stays set.
		isTouchDown = false;
	}

	public void OnPointerClick(PointerEventData eventData) {
		// A click that ends a long press is ignored, so picking a card up never opens its detail
		// panel.
		if (!isLongPress)
			ShowRoleDetail ();
	}
		

	public void OnBeginDrag(PointerEventData eventData) {
		// Dragging moves the card only after a long press; otherwise the same event goes to the
		// scroll view.
		if (isLongPress) {
			isDraging = true;
			SetDraggedPosition (eventData);
		} else {
			PassEvent (eventData, ExecuteEvents.beginDragHandler);
		}
	}

	public void OnDrag(PointerEventData eventData) {
		if (isLongPress) {
			SetDraggedPosition (eventData);
		} else {
			PassEvent (eventData, ExecuteEvents.dragHandler);
		}
	}

	public void OnEndDrag(PointerEventData eventData) {
		if (isLongPress) {
			SetDraggedPosition (eventData);
			isDraging = false;
			EndDragHandler ();
		} else {
			PassEvent (eventData, ExecuteEvents.endDragHandler);
		}
	}

	/// <summary>
	/// If the screen point does not map onto the card's plane, the card keeps its position for that
	/// event.
	/// </summary>
	private void SetDraggedPosition(PointerEventData eventData) {
		RectTransform rt = gameObject.GetComponent<RectTransform>();
		Vector3 globalMousePos1;
		if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt
			, eventData.position
			, eventData.pressEventCamera, out globalMousePos1))
		{
			rt.position = globalMousePos1;
		}
	}

	public void PassEvent<T> (PointerEventData data, ExecuteEvents.EventFunction<T> function)
		where T : IEventSystemHandler
	{
		GameObject scrollRect = GameObject.Find(friendsSVPath);
		ExecuteEvents.Execute(scrollRect, data, function);
	}

	#endregion

	private void ShowRoleDetail() {
		// A role whose FriendState is 1 only gets a tip, and a negative id opens nothing.
		if (UtilityFunc.FriendState (ids) == 1) {
			UtilityFunc.ShowTipText ("已被抓走！");
			return;
		}
		//进入RoleDetail
		Debug.Log($"ShowRoleDetail");
		if (ids < 0) {
			return;
		}
		var go = (GameObject)Resources.Load ("Prefabs/RoleDetail");
		var rect = (Instantiate (go.transform, GameObject.Find ("View").transform) as Transform).GetComponent<RoleDetailOC> ();
		rect.InitView (ids);
	}

	private const string TeamViewBgPath = "View/TeamViewBg";
	private const string teamViewPath = "View/TeamView";
	private const string friendsSVPath = "View/FriendsSV";
	private const string friendsRectPath = "View/FriendsSV/FriendsRect";
	private const string controllerPath = "Controller";
	private void LongPressWork() {
		bgImg.gameObject.SetActive (false);
		ChooseImg.gameObject.SetActive (true);
		transform.SetSiblingIndex (11);

		// Read before reparenting; world position does not change when the parent changes.
		oldPosition = gameObject.transform.position;
		Debug.Log($"一开始：oldPPPPX:{oldPosition.x} oldPPPPY:{oldPosition.y}");
		// Resting cards move under the team view for the drag and are put back under the friends
		// list on cancel or return.
		if (inTeamPoint == 0)
			gameObject.transform.SetParent (GameObject.Find(teamViewPath).transform);

		ChangeHitRectState (true);
	}

	/// <summary>
	/// Runs when a long press is released without dragging; it undoes the picked-up look, the
	/// reparenting and the sibling order, and hides the drop targets again.
	/// </summary>
	private void CancelLongPressWork() {
		Debug.Log("cancel long");
		// The card's own Image is made fully transparent while the background child is shown
		// again.
		var img = gameObject.GetComponent<Image>();
		Color newColor = Color.white;
		newColor.a = 0;
		img.color = newColor;

		if (inTeamPoint == 0)
			gameObject.transform.SetParent (GameObject.Find(friendsRectPath).transform);

		bgImg.gameObject.SetActive (true);
		ChooseImg.gameObject.SetActive (false);
		transform.SetSiblingIndex (0);
		ChangeHitRectState (false);
	}

	private void EndDragHandler() {
		int hitPoint = 0;
		GameObject hitRectGo = hitView ().gameObject;
		// The first slot whose touch_in flag is set wins; if none is set, hitPoint stays 0 and the
		// drop counts as outside every slot.
		HitRectOC[] childHits = hitRectGo.GetComponentsInChildren<HitRectOC>();
		for (int i = 0; i < childHits.Length; i++) {
			if (childHits [i].touch_in) {
				hitPoint = childHits [i].point;
				break;
			}
		}
		Debug.Log ("hitPoint:" + hitPoint);

		int fromPoint = inTeamPoint;
		// For example, a card from slot 2 dropped on slot 3 moves there, and dropped outside every
		// slot it leaves the team; a resting card dropped outside goes back to rest.
		if (fromPoint > 0) {
			//移动的人从队伍场景
			if (hitPoint > 0)
				MoveToNewPoint (fromPoint, hitPoint);
			else
				RemoveFromTeam (fromPoint);
		} else {
			//移动的人从休息场景
			if (hitPoint > 0)
				MoveToNewPoint (0, hitPoint);
			else
				BackToRest ();
		}

		// Cleanup runs on every drop path, so the next press starts with no pick-up and hidden
		// targets.
		bgImg.gameObject.SetActive (true);
		ChooseImg.gameObject.SetActive (false);
		transform.SetSiblingIndex (0);
		ChangeHitRectState (false);
		isLongPress = false;
		isTouchDown = false;
		timePressStart = 0;
	}

	private void MoveToNewPoint(int fromPoint,int toPoint) {
		GameObject toBg = GameObject.Find (TeamViewBgPath + "/Bg" + toPoint);
		var img = toBg.GetComponent<Image>();
		img.color = Color.white;
		//交换位置代码
		int toPointRoleID = UtilityC.instance.playerTeam [toPoint - 1];
		Debug.Log ($"toPoint:{toPoint} roleID{toPointRoleID}");
		if (toPointRoleID == -1 && fromPoint == 0) {
			BackToRest ();
			return;
		}

		// Dropping a card on its own slot changes no data but still re-sorts the lists.
		if (fromPoint != toPoint) {
			// An occupant other than 0 is moved first: dropping a card from slot 2 onto slot 3,
			// held by role 5, puts role 5 into slot 2 and then this card into slot 3. When the
			// card came from rest, the occupant goes to the friends list.
			if (toPointRoleID != 0) {
				//有人交换(就是先交换，再设置友方位置)
				UtilityFunc.PutRoleToTeam (toPointRoleID, fromPoint);
				GameObject teamContent = GameObject.Find (teamViewPath);
				FRoleOC[] teamRoles = teamContent.GetComponentsInChildren<FRoleOC> ();
				foreach (var fRole in teamRoles) {
					if (fRole.ids == toPointRoleID) {
						fRole.inTeamPoint = fromPoint;
						if (fromPoint == 0)
							fRole.gameObject.transform.SetParent (GameObject.Find(friendsRectPath).transform);
						break;
					}
				}
			}

			Debug.Log ($"who:{ids} from:{fromPoint} to:{toPoint}");
			UtilityFunc.PutRoleToTeam (ids, toPoint);
			inTeamPoint = toPoint;
		}
			
		ReSortAll ();
	}

	private void RemoveFromTeam(int oldTeamPostion) {
		// A card with id -1 leaves no team data behind; only the lists are rebuilt.
		if (ids == -1) {
			ReSortAll ();
			return;
		}
		
		inTeamPoint = 0;
		UtilityFunc.PutRoleToTeam (ids, 0);
		gameObject.transform.SetParent (GameObject.Find(friendsRectPath).transform);
		ReSortAll ();

		Debug.Log ($"RemoveFromTeam:{oldTeamPostion}");
	}

	private void BackToRest() {
		gameObject.transform.SetParent (GameObject.Find(friendsRectPath).transform);
		Transform roeTrans = gameObject.GetComponent<Transform>();
		Debug.Log($"oldPPPPX:{oldPosition.x} oldPPPPY:{oldPosition.y}objPX:{roeTrans.position.x} objPY:{roeTrans.position.y}");
		// Half-second DOTween move back to the spot where the press began.
		roeTrans.DOMove(oldPosition,0.5f);

		Debug.Log ("BackToRest");
	}

	private void ReSortAll() {
		// Team data is refreshed first so both re-sorted lists read the new slots.
		UtilityC.instance.UpdatePlayerTeam ();

		//重排友方列表
		GameObject go = GameObject.Find (controllerPath);
		FriendsSC fsc = go.GetComponent<FriendsSC> ();
		fsc.ReSortRestFriendsView ();
		fsc.ReSortTeamFriendsView ();
	}

	private void ChangeHitRectState(bool enable) {
		GameObject hitView1 = hitView().gameObject;

		// Flags are cleared before hiding, so a stale touch_in cannot steer the next drop.
		if (!enable) {
			var childRects = hitView1.GetComponentsInChildren<HitRectOC> ();
			for (int i = 0; i < childRects.Length; i++) {
				childRects [i].touch_in = false;
			}
		}
		hitView1.SetActive (enable);
	}
}
