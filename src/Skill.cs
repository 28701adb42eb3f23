using UnityEngine;

/// <summary>
/// Record for one skill: its kinds, its targets and the numbers its effect grows from.
/// </summary>
[System.Serializable]
public class Skill
{
    public int ids;
    public string name;
    public string des;
    public SkillType type;
    public SkillType2 type2;
    public SkillFightType fightType;
    public int baseNum;
    public int addNum;
    public int mpNeed;
    public int star;
    public bool toAll;
    public bool toFriend;
}
