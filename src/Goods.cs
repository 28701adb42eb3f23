using UnityEngine;

/// <summary>
/// Record for one goods item. type2 is the kind inside a type (equipment: 0 weapon, 1 clothes, 2
/// treasure; utility: 1 body medicine); a book's attack is the skill it teaches.
/// </summary>
[System.Serializable]
public class Goods
{
    public int ids;
    public string name;
    public string des;
    public GoodsType type;
    public int type2;
    public int type3;
    public int star;
    public int price;
    public PriceType priceType;
    public int attack;
    public int defend;
    public int avoid;
    public int hitOk;
    public int drugOut;
    public int useDrug;
    public int luck;
    public int blood;
    public int rebound;
}
