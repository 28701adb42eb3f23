/*
 * One goods cell showing picture, star background, name and count. Clicking it either opens the
 * detail panel or, when it sits inside the picker, passes its id to the BtnGoodsOC and closes the
 * picker.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GoodsOC : MonoBehaviour,IPointerClickHandler {
	public int ids;
	public Image bgImg;
	public Image goodsImg;
	public Text goodsNameText;
	public Text goodsNumText;
	public bool canShowDetail = true;
	//tag是不是选择器里的
	private bool chooseRect = false;

	public void InitView(int goodsID, int goodsNum, bool isChooseRect = false) {
		ids = goodsID;
		chooseRect = isChooseRect;
		Goods gds = FileC.instance.jsonGoodsArr [goodsID];
		goodsImg.sprite = Resources.Load("Images/Goods/goods" + goodsID + "m", typeof(Sprite)) as Sprite;
		bgImg.sprite = Resources.Load("Images/Bg/goods" + gds.star + "bg", typeof(Sprite)) as Sprite;
		goodsNameText.text = gds.name;
		// The count is shown only above 1.
		goodsNumText.text = goodsNum > 1 ? goodsNum.ToString () : "";
	}

	public void OnPointerClick(PointerEventData eventData) {
		// Picker cells never open details, even if canShowDetail is set.
		if (canShowDetail && !chooseRect) {
			ShowGoodsDetail ();
		} else if(chooseRect) {
			//选择器里的
			BtnGoodsOC btn = Object.FindObjectOfType<BtnGoodsOC> ();
			btn.ChangePic (ids);
			// Destroys the ancestor three levels up, which is taken to be the whole picker.
			Destroy (transform.parent.parent.parent.gameObject);
		}
	}

    private void ShowGoodsDetail() {
        Transform root = GameObject.Find("View").transform;
        var go = (GameObject)Resources.Load("Prefabs/GoodsDetail");
        var rect = (Instantiate(go.transform, root) as Transform).GetComponent<GoodsDetailOC>();
        rect.InitView(ids);
    }
}
