/*
 * Shows a single reward popup: id -2 shows gold, -1 shows money, and any id from 0 up shows that
 * item's picture on a background matched to its star level. The close button destroys it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GoodsGetOC : MonoBehaviour {
	public Image goodsBg;
	public Image goodsImg;
	public Text goodsText;
	public Button closeBtn;

	public void InitView(int goodsID,int GoodsNum) {
		if (goodsID == -2) {
			goodsBg.sprite = Resources.Load<Sprite> ("Images/Bg/goods3bg");
			goodsImg.sprite = Resources.Load<Sprite> ("Images/Utility/gold");
		} else if (goodsID == -1) {
			goodsBg.sprite = Resources.Load<Sprite> ("Images/Bg/goods3bg");
			goodsImg.sprite = Resources.Load<Sprite> ("Images/Utility/money");
		} else if (goodsID >= 0) {
			Goods gds = FileC.instance.jsonGoodsArr [goodsID];
			goodsBg.sprite = Resources.Load<Sprite> ("Images/Bg/goods" + gds.star + "bg");
			goodsImg.sprite = Resources.Load<Sprite> ("Images/Goods/goods" + goodsID + "m");
		}
		// A count of 3 reads as name +3; zero or a negative count gets only a space, so -2 reads
		// as name -2.
		goodsText.text = UtilityFunc.GoodsName (goodsID) + (GoodsNum > 0 ? " +" : " ") + GoodsNum.ToString ();

		closeBtn.onClick.AddListener (() => {
			Destroy (gameObject);
		});
	}
}
