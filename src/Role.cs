using UnityEngine;

/// <summary>
/// Record for one role. skillList holds skill ids split by '，', saying holds lines split by '；';
/// friendNeed is what befriending takes (-4 love, -3 a name, -2 gold, -1 money, a goods id, 0 not
/// possible).
/// </summary>
[System.Serializable]
public class Role
{
    public int ids;
    public string name;
    public string des;
    public int sex;
    public int group;
    public int level;
    public int hp;
    public int mp;
    public int attack;
    public int defend;
    public int avoid;
    public int hitOk;
    public int drugOut;
    public int useDrug;
    public int luck;
    public int blood;
    public int rebound;
    public string skillList;
    public int friendNeed;
    public int friendNeedNum;
    public string saying;
}
