/*
 * One tile in a goods or role grid. InitView uses ThingType to decide whether thingID indexes the
 * goods table or the role table. It then sets the button icon and name and attaches a click
 * handler that opens a BuyGoods or RoleDetail panel under "View" for the same id.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThingOC : MonoBehaviour
{
    public enum ThingType
    {
        ThingTypeBuyGoods,
        ThingTypeRoleDetail,
    }

    public Button thingBtn;
    public Text thingNameText;

    int ids;

    public void InitView(int thingID, ThingType type)
    {
        ids = thingID;
        string thingURL = string.Empty;
        string thingName = string.Empty;
        switch (type)
        {
            case ThingType.ThingTypeBuyGoods:

                Goods goods = FileC.instance.jsonGoodsArr[ids];
                thingName = goods.name;
                // The table is looked up by thingID, but the icon path uses the record's own ids
                // field.
                thingURL = "Images/Goods/goods" + goods.ids + "m";
                thingBtn.onClick.AddListener(BuyThing);
                break;
            case ThingType.ThingTypeRoleDetail:
                Role curRole = FileC.instance.jsonRoleArr[ids];
                thingName = curRole.name;
                thingURL = "Images/Role/role" + curRole.ids + "m";
                thingBtn.onClick.AddListener(ShowRoleDetail);
                break;
        }


        Image btnImage = thingBtn.GetComponent<Image>();
        btnImage.sprite = Resources.Load(thingURL, typeof(Sprite)) as Sprite;
        thingNameText.text = thingName;

    }

    /// <summary>
    /// Each click creates a new buy panel; the prefab is loaded from Resources on every click.
    /// </summary>
    void BuyThing()
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/BuyGoods");

        Transform buyView = Instantiate(prefab.transform, GameObject.Find("View").transform);

        BuyGoodsOC buyGoodsOC = buyView.GetComponent<BuyGoodsOC>();

        buyGoodsOC.InitView(ids);
    }

    void ShowRoleDetail()
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/RoleDetail");

        Transform roleView = Instantiate(prefab.transform, GameObject.Find("View").transform);

        RoleDetailOC roleDetailOC = roleView.GetComponent<RoleDetailOC>();

        roleDetailOC.InitView(ids);
    }



}
