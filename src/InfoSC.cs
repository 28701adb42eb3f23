/*
 * Shows the player's character sheet. It reads name, level, reputation, sect, group and combat
 * stats from PlayerPrefs, and it shows four equipment slots with item icons and star-based
 * backgrounds. Clicking a slot opens the EquipDoing prefab for that slot key. ReloadEquips only
 * swaps the slot images, recomputes fight data through UtilityFunc, and then re-renders the stats,
 * so the click listeners added once in Start are not duplicated.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Events;

public class InfoSC : MonoBehaviour {
	
	public Text hpText;
	public Text mpText;
	public Text attackText;
	public Text defendText;
	public Text avoidText;
	public Text hitOkText;
	public Text drugOutText;
	public Text useDrugText;
	public Text luckText;
	public Text bloodText;
	public Text reboundText;
	
	public Text nameText;
	public Text levelText;
	public Text honorText;
	public Text menpaiText;
	public Text groupText;
	public Button mapBtn;
	public Button JHBtn;
	public Button skillBtn;
	public Button infoBtn;
	public Button friendsBtn;
	public Button toHomeBtn;

	/// <summary>
	/// Prefix for the slot backgrounds. EquipBgImage appends the index 0 to 3.
	/// </summary>
	private string equipBgDownPath = "View/EquipBg/Down";

	// Use this for initialization
	void Start () {
		UtilityWork();
		MenuBtnWork();
		ShowProp();
		
	}

	void UtilityWork() {
		nameText.text = PlayerPrefs.GetString("playername");
		EquipBtnSet("playerWeapon", "View/Equip/Weapon");
		EquipBtnSet("playerClothes", "View/Equip/Clothes");
		EquipBtnSet("playerTreasure1", "View/Equip/Treasure1");
		EquipBtnSet("playerTreasure2", "View/Equip/Treasure2");
	}

	void MenuBtnWork() {
		mapBtn.onClick.AddListener(()=>{
			SceneManager.LoadScene("Map");
		});
		JHBtn.onClick.AddListener(()=>{
			SceneManager.LoadScene("JiangHu");
		});
		skillBtn.onClick.AddListener(()=>{
			SceneManager.LoadScene("Skill");
		});
		friendsBtn.onClick.AddListener(()=>{
			SceneManager.LoadScene("Friends");
		});
		toHomeBtn.onClick.AddListener(()=>{
			SceneManager.LoadScene("Main");
		});
	}

	void ShowProp() {
		int level = PlayerPrefs.GetInt("playerlevel");
		int menpaiId = PlayerPrefs.GetInt("playermenpai");
		// At level 500 or above a fixed capped message is shown. Otherwise the text shows current
		// experience over the amount needed for the next level.
		levelText.text = level >= 500 ? "等级：500 (已至顶级，你还想再活500年？！）" : "等级: "+level+" ("+PlayerPrefs.GetInt("playerexp")+"/"+UtilityFunc.UpLevelNeedExp(level)+")";
		int honor = PlayerPrefs.GetInt("playerhonor");
		honorText.text = "声望: "+UtilityFunc.HonorName( UtilityFunc.HonorLevel(honor) )+" ("+honor+")";
		// A sect id of 0 means none, and any other id is looked up in jsonPlaceArr.
		menpaiText.text = "门派: "+(menpaiId == 0 ? "无" : FileC.instance.jsonPlaceArr[menpaiId].name);
		groupText.text = "势力："+UtilityFunc.GroupName( PlayerPrefs.GetInt("playergroup") );
		hpText.text = "气血: "+PlayerPrefs.GetInt("playerhp");
		mpText.text = "内力: "+PlayerPrefs.GetInt("playermp");
		attackText.text = "伤害: "+PlayerPrefs.GetInt("playerattack");
		defendText.text = "防护: "+PlayerPrefs.GetInt("playerdefend");
		avoidText.text = "身法: "+PlayerPrefs.GetInt("playeravoid");
		hitOkText.text = "精准: "+PlayerPrefs.GetInt("playerhitOk");
		drugOutText.text = "御毒: "+PlayerPrefs.GetInt("playerdrugOut");
		useDrugText.text = "带毒: "+PlayerPrefs.GetInt("playeruseDrug");
		luckText.text = "运气: "+PlayerPrefs.GetInt("playerluck");
		bloodText.text = "嗜血: "+PlayerPrefs.GetInt("playerblood");
		reboundText.text = "反伤: "+PlayerPrefs.GetInt("playerrebound");
	}

	void EquipBtnSet(string equipTypeKey, string btnPath) {
		int equipID = PlayerPrefs.GetInt(equipTypeKey);
		Button btn = GameObject.Find(btnPath).GetComponent<Button>();
		Image img = GameObject.Find(btnPath).GetComponent<Image>();
		// For an empty slot the prefab's default sprite and background are left untouched, because
		// EquipBgImage is not called here.
		if (equipID != 0) {
			img.sprite = Resources.Load("Images/Goods/goods"+equipID+"m", typeof(Sprite)) as Sprite;
			EquipBgImage(equipTypeKey, equipID);
		}
		
		// The lambda captures equipTypeKey, so each slot button opens the dialog for its own slot.
		btn.onClick.AddListener(()=>{
            AddEquipDoing(equipTypeKey);
		});
	}

	void EquipBtnChangeImage(string equipTypeKey, string btnPath) {
		int equipID = PlayerPrefs.GetInt(equipTypeKey);
		Image img = GameObject.Find(btnPath).GetComponent<Image>();
		if (equipID != 0) {
			img.sprite = Resources.Load("Images/Goods/goods"+equipID+"m", typeof(Sprite)) as Sprite;
		} else {
			// An empty slot resets to its placeholder button image, and both treasure slots share
			// the same one.
			string btnImgName = string.Empty;
			switch(equipTypeKey) {
			case "playerWeapon":
				btnImgName = "btn_weapon";
				break;
			case "playerClothes":
				btnImgName = "btn_clothes";
				break;
			case "playerTreasure1":
				btnImgName = "btn_treasure";
				break;
			case "playerTreasure2":
				btnImgName = "btn_treasure";
				break;
			}
			img.sprite = Resources.Load("Images/Btn/"+btnImgName, typeof(Sprite)) as Sprite;
		}
		EquipBgImage(equipTypeKey, equipID);
	}

	void EquipBgImage(string equipTypeKey, int equipID) {
		int bgIndex = 0;
		// Weapon, clothes, treasure1 and treasure2 map to backgrounds Down0 to Down3, and an
		// unmatched key falls back to 0.
		switch(equipTypeKey) {
		case "playerWeapon":
			bgIndex = 0;
			break;
		case "playerClothes":
			bgIndex = 1;
			break;
		case "playerTreasure1":
			bgIndex = 2;
			break;
		case "playerTreasure2":
			bgIndex = 3;
			break;
		}
		Image bgImg = GameObject.Find(equipBgDownPath+bgIndex).GetComponent<Image>();
		if (equipID > 0) {
			// The background is chosen by the item's star value from jsonGoodsArr. Ids of 0 or
			// below get goodsNone.
			bgImg.sprite = Resources.Load("Images/Bg/goods"+FileC.instance.jsonGoodsArr[equipID].star+"bg", typeof(Sprite)) as Sprite;
		} else {
			bgImg.sprite = Resources.Load("Images/Bg/goodsNone", typeof(Sprite)) as Sprite;
		}
	}

	public void ReloadEquips() {
		EquipBtnChangeImage("playerWeapon", "View/Equip/Weapon");
		EquipBtnChangeImage("playerTreasure1", "View/Equip/Treasure1");
		EquipBtnChangeImage("playerTreasure2", "View/Equip/Treasure2");
		EquipBtnChangeImage("playerClothes", "View/Equip/Clothes");
		// Fight data is refreshed before ShowProp so the displayed stats include the new
		// equipment.
		UtilityFunc.FightDataRefresh();
		ShowProp();
	}
	
	void AddEquipDoing(string equipTypeKey) {
		Transform parentTrans = GameObject.Find("View").transform;
		GameObject go = (GameObject)Resources.Load("Prefabs/EquipDoing");
		Transform trans = Instantiate(go.transform, parentTrans);
		EquipDoingOC bdoc = trans.GetComponent<EquipDoingOC>();
		bdoc.InitView(equipTypeKey);
	}
}
