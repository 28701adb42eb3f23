using UnityEngine;

/// <summary>
/// Record for one team formation: the value it raises and by how much.
/// </summary>
[System.Serializable]
public class Team
{
    public TeamWorkType workType;
    public int basic;
    public int add;
}
