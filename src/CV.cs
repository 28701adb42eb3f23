using UnityEngine;

/// <summary>
/// Record for one line of the voice cast list.
/// </summary>
[System.Serializable]
public class CV
{
    public string name;
    public string cv;
}
