using UnityEngine;

/// <summary>
/// Record for one friendship tier (ten companion levels each): the words for the relation by the
/// sexes of player and companion.
/// </summary>
[System.Serializable]
public class Relative
{
    public string man;
    public string woman;
    public string manSex;
    public string womanSex;
}
