/*
 * Opens a picker listing the player's utility goods as GoodsRect cells, enlarging the content area
 * when the rows exceed its base height; the close button destroys the picker.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GoodsChooseOC : MonoBehaviour
{
	public Transform content;
	public Button closeBtn;
	private float goodsH = 80;
	private float goodsGap = 10;
	private float contentBasicH = 370;

	void Start () 
	{
		var goodsArr= UtilityFunc.GoodsByType (GoodsType.GoodsTypeUtility, 0);
		int goodsAmount = goodsArr?.Count ?? 0;
		closeBtn.onClick.AddListener (() => {
			Destroy (gameObject);
		});
		if (goodsAmount == 0)
			return;
		
		// Rows of four plus one extra, so 8 goods give 3 rows; at 90 units a row, content only
		// grows from 5 rows (450 units) upward.
		int numLine = goodsAmount / 4 + 1;
		float conH = (goodsH + goodsGap) * numLine;
		if (conH > contentBasicH) {
			//修改列表区域大小
			RectTransform conRT = content.GetComponent<RectTransform>();
			// Shifting by half the extra height keeps the top edge in place: 450 units of rows
			// move the content down by 40.
			conRT.anchoredPosition = new Vector2 (0, (contentBasicH - conH) / 2);
			conRT.sizeDelta = new Vector2 (conRT.rect.width, conH);
		}

		foreach (var eachGoods in goodsArr) {
			AddGoods (eachGoods.ids, eachGoods.num);
		}
	}

	private void AddGoods(int goodsID, int goodsNum) {
		var toGo = (GameObject)Resources.Load ("Prefabs/GoodsRect");
		var rect = (Instantiate (toGo.transform, content) as Transform).GetComponent<GoodsOC> ();
		rect.InitView (goodsID, goodsNum, true);
	}
}
