/*
 * Shows the bag panel. On Start it wires the buttons, renames the object, shows both currency
 * balances from PlayerPrefs and fills the scroll content with one GoodsRect cell per stored goods
 * entry. Each filter button calls ShowGoodsByType, which destroys the old cells, resets the
 * content rect, fetches the filtered list and moves the selection marker; AddGoods then grows the
 * content to fit the rows. preGoodsType holds the shown filter, so a repeated filter is skipped
 * unless forced, and ReloadBag uses it to rebuild the current view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;

public class BagOC : MonoBehaviour
{
    public Button closeBtn;
    public Button sellBtn;
    public Text goldText;
    public Text moneyText;
    public Button typeAllBtn;
    public Button typeEquipBtn;
    public Button typeUtilityBtn;
    public Button typeBookBtn;
    public Transform choosedImage;

    private string contentPath;
    /// <summary>
    /// Visible height of the content area; the content is only resized when the grid rows need more
    /// than this.
    /// </summary>
    private float bagContentH;
    private string gameObjectName;
    /// <summary>
    /// Last filter shown. Its starting -1 matches the "all" view built by InitView, so the first
    /// press on the all button does nothing.
    /// </summary>
    private int preGoodsType;

    public BagOC()
    {
        this.contentPath = "GoodsSV/Content";
        this.bagContentH = 440f;
        this.gameObjectName = "BagView";
        this.preGoodsType = -1;
    }

    private void Start()
    {
        this.InitView();
    }

    private void InitView()
    {
        this.UtilityWork();
        List<DbGoods> goodsList = UtilityFunc.GoodsAll();
        this.AddGoods(goodsList);
    }

    private void AddGoods(List<DbGoods> goodsList)
    {
        if (goodsList == null)
        {
            return;
        }
        // Rows of four cells at 110 each, rounding up. 10 goods give 2 full rows plus 1 partial,
        // so 330; 18 goods give 5 rows, so 550.
        float height = ((int)(goodsList.Count / 4f) + ((goodsList.Count % 4 != 0) ? 1 : 0)) * 110;
        Debug.Log("height:" + height);
        // Only a grid taller than the visible area resizes the content. With 550 the content
        // becomes 550 tall and is moved by (440 - 550) / 2 = -55, half the extra height.
        if (height > this.bagContentH)
        {
            Debug.Log("height:" + height);
            RectTransform content = base.gameObject.transform.Find(this.contentPath).GetComponent<RectTransform>();
            content.anchoredPosition = new Vector2(0f, (this.bagContentH - height) / 2f);
            content.sizeDelta = new Vector2(content.rect.width, height);
            Debug.Log("anchoredPositionX:" + content.anchoredPosition.x + " content.anchoredPositionY:" + content.anchoredPosition.y);
        }
        for (int i = 0; i < goodsList.Count; i++)
        {
            DbGoods dbGoods = goodsList[i];
            // Each entry becomes its own cell; the code sets no cell positions.
            this.InitGoods(dbGoods.ids, dbGoods.num);
        }
    }

    private void InitGoods(int goodsID, int num)
    {
        Transform content = base.gameObject.transform.Find(this.contentPath);
        GameObject prefab = (GameObject)Resources.Load("Prefabs/GoodsRect");
        Transform cell = UnityEngine.Object.Instantiate<Transform>(prefab.transform, content);
        GoodsOC goodsOC = cell.GetComponent<GoodsOC>();
        goodsOC.InitView(goodsID, num, false);
    }

    private void UtilityWork()
    {
        base.gameObject.name = this.gameObjectName;
        // The close button destroys the whole panel, including every cell under it.
        this.closeBtn.onClick.AddListener(delegate
        {
            UnityEngine.Object.Destroy(base.gameObject);
        });
        this.moneyText.text = PlayerPrefs.GetInt("playermoney").ToString();
        this.goldText.text = PlayerPrefs.GetInt("playergold").ToString();
        this.sellBtn.onClick.AddListener(this.ShowSellMany);
        this.typeAllBtn.onClick.AddListener(delegate
        {
            this.ShowGoodsByType(-1, false);
        });
        this.typeEquipBtn.onClick.AddListener(delegate
        {
            this.ShowGoodsByType(0, false);
        });
        this.typeBookBtn.onClick.AddListener(delegate
        {
            this.ShowGoodsByType(1, false);
        });
        this.typeUtilityBtn.onClick.AddListener(delegate
        {
            this.ShowGoodsByType(2, false);
        });
    }

    private void ShowSellMany()
    {
        Transform parent = GameObject.Find("View").transform;
        GameObject prefab = (GameObject)Resources.Load("Prefabs/SellMany");
        UnityEngine.Object.Instantiate<Transform>(prefab.transform, parent);
    }

    private void ShowGoodsByType(int type, bool mustDo)
    {
        if (type == this.preGoodsType && !mustDo)
        {
            return;
        }
        this.preGoodsType = type;
        // Old cells are collected before new ones are added, so only previous cells are destroyed;
        // Unity removes them at the end of the frame.
        GoodsOC[] oldCells = base.gameObject.transform.Find(this.contentPath).GetComponentsInChildren<GoodsOC>();
        for (int i = 0; i < oldCells.Length; i++)
        {
            UnityEngine.Object.Destroy(oldCells[i].gameObject);
        }
        // The content goes back to the 440 visible height; AddGoods grows it again for a long list.
        RectTransform content = base.gameObject.transform.Find(this.contentPath).GetComponent<RectTransform>();
        content.anchoredPosition = new Vector2(0f, 0f);
        content.sizeDelta = new Vector2(content.rect.width, this.bagContentH);
        // A type outside -1 to 2 leaves the list null, so AddGoods adds nothing and the marker
        // stays where it was.
        List<DbGoods> goodsList = null;
        switch (type)
        {
            case -1:
                goodsList = UtilityFunc.GoodsAll();
                this.choosedImage.position = this.typeAllBtn.transform.position;
                break;
            case 0:
                goodsList = UtilityFunc.GoodsByType(GoodsType.GoodsTypeEquip);
                this.choosedImage.position = this.typeEquipBtn.transform.position;
                break;
            case 1:
                goodsList = UtilityFunc.GoodsByType(GoodsType.GoodsTypeBook);
                this.choosedImage.position = this.typeBookBtn.transform.position;
                break;
            case 2:
                goodsList = UtilityFunc.GoodsByType(GoodsType.GoodsTypeUtility);
                this.choosedImage.position = this.typeUtilityBtn.transform.position;
                break;
        }
        this.AddGoods(goodsList);
    }

    /// <summary>
    /// Rebuilds the current filter by forcing past the repeat check, then rereads both balances
    /// from PlayerPrefs.
    /// </summary>
    public void ReloadBag()
    {
        ShowGoodsByType(this.preGoodsType, true);
        this.moneyText.text = PlayerPrefs.GetInt("playermoney").ToString();
        this.goldText.text = PlayerPrefs.GetInt("playergold").ToString();
    }
}
