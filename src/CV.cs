using UnityEngine;

/// <summary>
/// Record for one line of the voice cast list.
/// </summary>
[System.Serializable]
public class CV
{
    public int ids;
    public string name;
    public string cv;
}
