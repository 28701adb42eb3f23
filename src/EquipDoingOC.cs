/*
 * An equipment-change panel for one slot, named by its preference key. InitView shows the item in
 * that slot, or hides that area when the stored id is 0. It then maps the key to an equipment
 * kind, gets that kind's goods from UtilityFunc.GoodsByType and adds one EquipCell row per entry.
 * Equipping from a row or unequipping here both refresh InfoSC and close the panel. Start renames
 * the object "EquipDoing" so EquipCellOC can reach it at View/EquipDoing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//更换装备界面
public class EquipDoingOC : MonoBehaviour
{
    public Button closeBtn;
    public Transform content;
    public Transform oldEquip;
    public Image oldEquipImage;
    public Text oldEquipName;
    public Text oldEquipDes;
    public Text oldEquipProp;
    public Image starImg;
    public Button downBtn;

    float equipCellH = 150; //item高度
    float oldContentH = 550; //content高度

    string myName = "EquipDoing";

    void Start()
    {
        gameObject.name = myName;
    }

    public void InitView(string equipTypeKey)
    {
        int oldID = PlayerPrefs.GetInt(equipTypeKey);

        if (oldID == 0)
        {
            oldEquip.gameObject.SetActive(false);
        }
        else
        {
            OldEquipSetting(oldID, equipTypeKey);
        }

        closeBtn.onClick.AddListener(() => { Destroy(gameObject); });

        // Weapon maps to 0, clothes to 1 and both treasure slots to 2. Any other key keeps 0, the
        // same as weapon.
        int kind = 0;
        switch (equipTypeKey)
        {
            case "playerWeapon":
                kind = 0;
                break;
            case "playerClothes":
                kind = 1;
                break;
            case "playerTreasure1":
                kind = 2;
                break;
            case "playerTreasure2":
                kind = 2;
                break;
        }
        List<DbGoods> equipArray = UtilityFunc.GoodsByType(GoodsType.GoodsTypeEquip, kind);

        // On null no rows are added, but the close button and the current-item area are already
        // set up.
        if (equipArray == null)
            return;

        // For example, 5 items need 750 > 550, so the content gets height 750 and y = (550 - 750)
        // / 2 = -100. Three items need 450 and keep the prefab size.
        float currentContentH = equipArray.Count * equipCellH;
        if (currentContentH > oldContentH)
        {
            var rtContent = content.GetComponent<RectTransform>();
            rtContent.anchoredPosition = new Vector2(0, (oldContentH - currentContentH) / 2);
            rtContent.sizeDelta = new Vector2(rtContent.rect.width, currentContentH);
        }

        foreach (var equip in equipArray)
        {
            AddCells(equip.ids, equip.num, equipTypeKey);
        }

    }

    private void AddCells(int equipID, int goodsNum, string equipTypeKey)
    {
        GameObject cellPre = Resources.Load<GameObject>("Prefabs/EquipCell");
        Transform cell = Instantiate(cellPre.transform, content);
        EquipCellOC cellOC = cell.GetComponent<EquipCellOC>();
        cellOC.InitView(equipID, goodsNum, equipTypeKey);
    }

    private void OldEquipSetting(int goodsID, string equipTypeKeyString)
    {
        var goods = FileC.instance.jsonGoodsArr[goodsID];
       
        oldEquipImage.sprite = Resources.Load("Images/Goods/goods" + goodsID + "m", typeof(Sprite)) as Sprite;
        oldEquipName.text = goods.name;
        oldEquipDes.text = goods.des;
        oldEquipProp.text = UtilityFunc.GoodsProp(goodsID);
        starImg.sprite = Resources.Load("Images/Bg/goods" + goods.star + "bg",
            typeof(Sprite)) as Sprite;

        downBtn.onClick.AddListener(() =>
        {
            PutDown(equipTypeKeyString);
        });
    }

    private void PutDown(string equipTypeKey)
    {
        // The slot key is read again rather than using the shown id. A positive id goes back into
        // stock before the slot is cleared to 0.
        int oldID = PlayerPrefs.GetInt(equipTypeKey);
        if (oldID > 0)
        {
            UtilityFunc.ChangeGoods(oldID, 1);
        }
        PlayerPrefs.SetInt(equipTypeKey, 0);
        PlayerPrefs.Save();

        InfoSC infoSC = GameObject.Find("Controller").GetComponent<InfoSC>();
        infoSC.ReloadEquips();

        Destroy(gameObject);
    }
}
