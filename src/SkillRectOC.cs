/*
 * A clickable skill tile. InitView records the skill id and its type from the skill table and
 * shows the icon and name. A pointer click then opens a SkillDetail panel for that id.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class SkillRectOC : MonoBehaviour, IPointerClickHandler
{
    public int ids;
    public SkillType type;
    public Image skillImg;
    public Text NameText;
    
    
    public void OnPointerClick(PointerEventData eventData)
    {
        ShowSkillDetail();
    }

    public void InitView(int skillID)
    {
        ids = skillID;
        Skill tempSkill = FileC.instance.jsonSkillArr[skillID];
        type = tempSkill.type;

        skillImg.sprite = Resources.Load("Images/Skill/skill" + skillID + "m",typeof(Sprite)) as Sprite;
        NameText.text = tempSkill.name;
    }

    /// <summary>
    /// Requires a GameObject named "View" and the Resources prefab "Prefabs/SkillDetail". The panel
    /// is given the player's current level for this skill with the upgrade button enabled, and
    /// every click creates a new panel.
    /// </summary>
    void ShowSkillDetail()
    {
        Debug.Log("show skill detail:" + ids);
        
        Transform father = GameObject.Find("View").transform;

        GameObject prefab = (GameObject)Resources.Load("Prefabs/SkillDetail");

        Transform detailPanel = Instantiate(prefab.transform, father);

        SkillDetailOC skillDetailOC = detailPanel.GetComponent<SkillDetailOC>();
        skillDetailOC.InitView(ids, UtilityFunc.PlayerSkillLevel(ids), true);

    }


    
}
