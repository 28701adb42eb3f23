/*
 * Shows a purchase dialog for one goods entry. InitView loads its price and currency, fills the
 * labels and wires the slider, the plus and minus buttons, buy and close. Every count change goes
 * through RefreshData, which rewrites the count and the total cost. BuyGoods checks the player's
 * balance in that currency, deducts the cost, adds the goods and closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BuyGoodsOC : MonoBehaviour
{
    public Image goodsImg;
    public Text goodsNameText;
    public Text needNumText;
    public Text haveNumText;
    public Text buyNumText;
    public Slider buyNumSlider;
    public Button addNumBtn;
    public Button reduceNumBtn;
    public Button buyBtn;
    public Button CloseBtn;

    private int ids;
    private int price;
    /// <summary>
    /// Currency name appended to each amount label.
    /// </summary>
    private string priceTypeString;
    private int numToBuy;
    /// <summary>
    /// Purchase count bounds, kept by addNum and ReduceNum.
    /// </summary>
    private const int minNum = 1;
    private const int maxNum = 100;

    public void InitView(int goodsID)
    {
        ids = goodsID;
        Goods goods = FileC.instance.jsonGoodsArr[ids];
        price = goods.price;
        this.priceTypeString = UtilityFunc.GoodsPriceTypeName(goodsID);
        numToBuy = 1;
        goodsImg.sprite = Resources.Load("Images/Goods/goods" + goodsID + "m", typeof(Sprite)) as Sprite;
        goodsNameText.text = goods.name;
        needNumText.text = (price + this.priceTypeString);
        haveNumText.text = (this.haveNumByType(goods.priceType) + this.priceTypeString);
        buyNumText.text = "1";
        // Slider values are truncated to an int, so 3.7 buys 3.
        buyNumSlider.onValueChanged.AddListener(delegate (float a)
        {
            this.SliderChangeNum();
        });
        this.reduceNumBtn.onClick.AddListener(this.ReduceNum);
        this.addNumBtn.onClick.AddListener(this.addNum);
        this.buyBtn.onClick.AddListener(this.BuyGoods);
        this.CloseBtn.onClick.AddListener(delegate
        {
            UnityEngine.Object.Destroy(base.gameObject);
        });
    }

    private int haveNumByType(PriceType type)
    {
        // Only gold and money are read; any other price type counts as a balance of 0.
        int result = 0;
        switch (type)
        {
            case PriceType.PriceTypeGold:
                result = PlayerPrefs.GetInt("playergold");
                break;
            case PriceType.PriceTypeMoney:
                result = PlayerPrefs.GetInt("playermoney");
                break;
        }
        return result;
    }

    private void SliderChangeNum()
    {
        numToBuy = (int)this.buyNumSlider.value;
        RefreshData();
    }

    private void ReduceNum()
    {
        if (this.numToBuy > minNum)
        {
            this.numToBuy--;
        }
        RefreshData();
    }

    private void addNum()
    {
        if (this.numToBuy < maxNum)
        {
            this.numToBuy++;
        }
        RefreshData();
    }

    private void RefreshData()
    {
        this.buyNumText.text = this.numToBuy.ToString();
        // Total cost text: a price of 20 times 5 gives "100" followed by the currency name. The
        // owned amount label is not refreshed here.
        this.needNumText.text = (this.numToBuy * this.price + this.priceTypeString);
    }

    private void BuyGoods()
    {
        Goods goods = FileC.instance.jsonGoodsArr[ids];
        // The balance is reread at purchase time, so spending since InitView is counted. A price
        // of 20 and a count of 5 cost 100 and need a balance of at least 100; the cost goes in as
        // a negative change.
        int cost = this.price * this.numToBuy;
        int balance = this.haveNumByType(goods.priceType);
        if (balance >= cost)
        {
            switch (goods.priceType)
            {
                case PriceType.PriceTypeGold:
                    UtilityFunc.ChangePointGoods(PointGoodsType.PointGoodsGold, -cost);
                    break;
                case PriceType.PriceTypeMoney:
                    UtilityFunc.ChangePointGoods(PointGoodsType.PointGoodsMoney, -cost);
                    break;
            }
            UtilityFunc.ChangeGoods(this.ids, this.numToBuy);
            UtilityFunc.ShowTipText("购买了" + this.numToBuy + goods.name);
            UnityEngine.Object.Destroy(base.gameObject);
        }
        else
        {
            UtilityFunc.ShowTip("不可购买", this.priceTypeString + "不足", GameObject.Find("View").transform);
        }
    }
}
