using UnityEngine;

/// <summary>
/// Record for one birth (PlayerPrefs "playerborn" indexes it): the player's base fight values.
/// </summary>
[System.Serializable]
public class Born
{
    public int hp;
    public int mp;
    public int attack;
    public int defend;
}
