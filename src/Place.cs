using UnityEngine;

/// <summary>
/// Record for one place. typeList, typeNumList and goods hold '；' or '，' lists read as the place
/// type's case says; the literal "null" means none.
/// </summary>
[System.Serializable]
public class Place
{
    public int ids;
    public string name;
    public string des;
    public PlaceType type;
    public string typeList;
    public string typeNumList;
    public string goods;
    public int up;
    public int hide;
    public int need;
    public int needNum;
}
