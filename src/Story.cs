using UnityEngine;

/// <summary>
/// Record for one story step. replyContent is "roleID；reply；wrong-choice reply"; prizeType is a
/// goods id, negative for the currencies.
/// </summary>
[System.Serializable]
public class Story
{
    public int ids;
    public string name;
    public string des;
    public StoryTaskType taskType;
    public string taskNeed;
    public int taskNeedNum;
    public string button;
    public string replyContent;
    public int prizeType;
    public int prizeNum;
}
