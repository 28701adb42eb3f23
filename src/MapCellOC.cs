/*
 * One selectable map cell; clicking it reports its id and position to the MapSC controller.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MapCellOC : MonoBehaviour,IPointerClickHandler {
	public int ids;
	public Image placeImg;
	public Text nameText;

	public void InitView(int placeID) {
		ids = placeID;

		// The player's current place, stored in the playerpreplace preference, decides the cell
		// style: NPC maps show role pictures and names, and other maps show place pictures and
		// names.
		if (FileC.instance.jsonPlaceArr [PlayerPrefs.GetInt ("playerpreplace")].type == PlaceType.PlaceTypeNPCMap) {
			placeImg.sprite = Resources.Load("Images/Role/role" + ids+"m", typeof(Sprite)) as Sprite;
			nameText.text = FileC.instance.jsonRoleArr [ids].name;
		} else {
			placeImg.sprite = Resources.Load("Images/Place/place" + ids+"m", typeof(Sprite)) as Sprite;
			nameText.text = FileC.instance.jsonPlaceArr [ids].name;
		}
	}

	public void OnPointerClick(PointerEventData eventData) {
		BeSelected ();
	}

	private void BeSelected() {
		var ms = GameObject.Find ("Controller").GetComponent<MapSC> ();
		// The cell's world position goes with the id.
		ms.OnCellSelected (ids, transform.position);
	}
}
