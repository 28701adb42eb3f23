/*
 * One row in the equipment-change list. InitView stores the item id, its count and the preference
 * key of the slot, fills the icon, star background, name, count, description and properties from
 * FileC.instance.jsonGoodsArr[goodsID], and hooks the button that equips the item.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EquipCellOC : MonoBehaviour
{
    public int ids;
    public int num;
    public string equipTypeKey;
    public Button putOnBtn;
    public Image image;
    public Image starImg;
    public Text nameText;
    public Text numText;
    public Text desText;
    public Text propText;

    private GameObject FindEquipDoing()
    {
        // The object is looked up twice: this result is only logged, and the second lookup is
        // returned. Both give null if no View/EquipDoing exists.
        GameObject equipDoing = GameObject.Find("View/EquipDoing");//如果找不到为null，不会报错
        Debug.Log(equipDoing == null ? "jiance....null" : "jiance:" + equipDoing.name);
        return GameObject.Find("View/EquipDoing");
    }

    public void InitView(int goodsID, int goodsNum, string equipTypeKeyString)
    {
        ids = goodsID;
        num = goodsNum;
        equipTypeKey = equipTypeKeyString;
        var goods = FileC.instance.jsonGoodsArr[goodsID];

        image.sprite = Resources.Load("Images/Goods/goods" + goodsID + "m", typeof(Sprite)) as Sprite;
        starImg.sprite = Resources.Load("Images/Bg/goods" + goods.star + "bg",
            typeof(Sprite)) as Sprite;
        nameText.text = goods.name;
        numText.text = num.ToString();
        desText.text = goods.des;
        propText.text = UtilityFunc.GoodsProp(ids);

        putOnBtn.onClick.AddListener(PutOnEquip);
    }
    //穿装备
    private void PutOnEquip()
    {
        // Swap: remember the id in the slot, store the new id, take one of the new item out of
        // stock and give the old one back. A stored 0 means the slot was empty, so nothing is
        // returned.
        int onID = PlayerPrefs.GetInt(equipTypeKey);
        PlayerPrefs.SetInt(equipTypeKey, ids);
        PlayerPrefs.Save();
        UtilityFunc.ChangeGoods(ids, -1);
        if (onID > 0)
        {
            UtilityFunc.ChangeGoods(onID, 1);
        }

        Debug.Log("jiance ......1");

        // After the swap, InfoSC on "Controller" reloads, and the whole panel, not just this row,
        // is destroyed.
        InfoSC infoSC = GameObject.Find("Controller").GetComponent<InfoSC>();
        infoSC.ReloadEquips();
        Debug.Log("jiance ......2");
        Destroy(FindEquipDoing());
        Debug.Log("jiance ......3");
    }
}
