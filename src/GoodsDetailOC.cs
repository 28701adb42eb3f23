/*
 * Detail panel for one goods item. InitView fills in the name, text and sell price and wires only
 * the actions that apply: study for books, use and use-all for utility goods of type2 1, and sell
 * buttons for priced goods or equipment. Every action first asks for confirmation through SureTip;
 * the confirmed sell or use then changes the player's currency, skills or body stat, removes the
 * goods and calls ClearAddThing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GoodsDetailOC : MonoBehaviour
{
	public int ids;
	public Image image;
	public Text nameText;
	public Text desText;
	public Text propText;
	public Text priceText;

	public Button sellBtn;
	public Button sellAllBtn;
	public Button useBtn;
	public Button useAllBtn;
	public Button closeBtn;

	public void InitView(int goodsID) {
		ids = goodsID;
		image.sprite = Resources.Load("Images/Goods/goods" + goodsID + "m", typeof(Sprite)) as Sprite;
		Goods gds = FileC.instance.jsonGoodsArr [goodsID];
		nameText.text = gds.name;
		desText.text = gds.des;
		propText.text = UtilityFunc.GoodsProp (ids);
		int sellPrice = UtilityFunc.GoodsSellPrice (goodsID);
		// Shows the price with its currency word, or nothing when the sell price is 0 or less.
		priceText.text = sellPrice > 0 ? "" + sellPrice + ((gds.priceType == PriceType.PriceTypeGold) ? "元宝":"铜币") : "";
		// Books are studied one at a time, so the use-all button is hidden.
		if (gds.type == GoodsType.GoodsTypeBook) {
			useBtn.GetComponentInChildren<Text> ().text = "学习";
			useBtn.onClick.AddListener (() => {
				SureUseGoods (false);
			});
			useAllBtn.gameObject.SetActive (false);
		} else if (gds.type == GoodsType.GoodsTypeUtility && gds.type2 == 1) {
			//是Utility里的头痛药
			useBtn.onClick.AddListener (() => {
				SureUseGoods (false);
			});
			useAllBtn.onClick.AddListener (() => {
				SureUseGoods (true);
			});
		} else {
			useBtn.gameObject.SetActive (false);
			useAllBtn.gameObject.SetActive (false);
		}
		// Equipment (type 0) stays sellable even when its listed price is 0.
		if (gds.price > 0 || gds.type == GoodsType.GoodsTypeEquip) {
			sellBtn.onClick.AddListener (() => {
				SureSellGoods (false);
			});
			sellAllBtn.onClick.AddListener (() => {
				SureSellGoods (true);
			});
		} else {
			sellBtn.gameObject.SetActive (false);
			sellAllBtn.gameObject.SetActive (false);
		}

		closeBtn.onClick.AddListener (() => {
			Destroy (gameObject);
		});
	}

	private void SellGoods(bool isAll) {
		Goods gds = FileC.instance.jsonGoodsArr [ids];
		// The sell-all and use-all paths act on the whole stock from GoodsAmount; otherwise on one
		// piece.
		int amount = isAll ? UtilityFunc.GoodsAmount (ids) : 1;
		int unitPrice = UtilityFunc.GoodsSellPrice (ids);
		// Proceeds go to money or gold by the goods' price type; any other price type credits
		// nothing.
		if (gds.priceType == PriceType.PriceTypeMoney)
			UtilityFunc.ChangePointGoods (PointGoodsType.PointGoodsMoney, amount * unitPrice);
		if (gds.priceType == PriceType.PriceTypeGold)
			UtilityFunc.ChangePointGoods (PointGoodsType.PointGoodsGold, amount * unitPrice);
		UtilityFunc.ChangeGoods(ids, -amount);
		UtilityFunc.ShowTipText(UtilityFunc.GoodsPriceTypeName(ids) + " +"+(amount * unitPrice));
		UtilityFunc.ClearAddThing ();
	}

	private void UseGoods(bool isAll) {
		Goods gds = FileC.instance.jsonGoodsArr [ids];
		int amount = isAll ? UtilityFunc.GoodsAmount (ids) : 1;
		if (gds.type == GoodsType.GoodsTypeBook) {
			int skillID = gds.attack;
			// The skill is raised only when its level is 0.
			if (UtilityFunc.PlayerSkillLevel (skillID) == 0) {
				// With an empty skill list the player is prompted to open the Skill scene;
				// otherwise a short tip is shown.
				if (UtilityFunc.SkillList () == null) {
					UtilityFunc.UpSkillLevel (skillID);
					UtilityFunc.SureTip(GameObject.Find("View").transform,"恭喜习得", "现在去装备使用武学", ()=> {
						SceneManager.LoadScene("Skill");
					});
				} else {
					UtilityFunc.UpSkillLevel (skillID);
					UtilityFunc.ShowTipText ("习得" + gds.name);
				}
			}
		} else if (gds.type == GoodsType.GoodsTypeUtility && gds.type2 == 1) {
			// Body experience is amount times the goods' attack value.
			UtilityFunc.AddBodyExp(amount * gds.attack);
			UtilityFunc.ShowTipText ("体质+" + (amount * gds.attack));
		}
		UtilityFunc.ChangeGoods(ids, -amount);
		UtilityFunc.ClearAddThing ();
	}

	private void SureSellGoods(bool isAll) {
		Goods gds = FileC.instance.jsonGoodsArr [ids];
		// Same price formula as SellGoods, so the confirmation shows the amount that will be
		// credited.
		int totalPrice = UtilityFunc.GoodsSellPrice (ids) * (isAll ? UtilityFunc.GoodsAmount (ids) : 1);
		string priceStr = "铜钱" ;
		if (gds.priceType == PriceType.PriceTypeGold) {
			priceStr = "元宝";
		}
		UtilityFunc.SureTip(GameObject.Find("View").transform,"确定卖出" + (isAll ? "全部" : "一个")+ gds.name + "?","卖出可得 " + totalPrice.ToString() + priceStr,() => {
			SellGoods(isAll);
		});
	}

	private void SureUseGoods(bool isAll) {
		// Goods 72 is refused with a tip when the stored playersex preference is 1.
		if (ids == 72 && PlayerPrefs.GetInt ("playersex") == 1) {
			UtilityFunc.ShowTipText ("女子不可习！");
			return;
		}
		Goods gds = FileC.instance.jsonGoodsArr [ids];
		string method = "确定使用";
		if (gds.type == GoodsType.GoodsTypeBook) {
			method = "确定学习";
		}
		UtilityFunc.SureTip(GameObject.Find("View").transform,method + (isAll ? "全部" : "一个")+ gds.name,"",() => {
			UseGoods(isAll);
		});
	}
}
