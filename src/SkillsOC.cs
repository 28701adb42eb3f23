using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Horizontal list of the player's skills of one type.
/// </summary>
public class SkillsOC : MonoBehaviour
{
    public Transform content;
    public Text typeText;

    float rectW = 470;

    public void InitSkillsView(SkillType skillType)
    {
        typeText.text = UtilityFunc.SkillTypeName(skillType);
        List<DbSkill> tempList = UtilityFunc.SkillByType(skillType);
        if (tempList == null)
            return;

        // Each tile takes 110 units plus a 10 unit margin, e.g. 6 skills give 670.
        float rectWidth = tempList.Count * 110 + 10;//count*110+10
        RectTransform contentRect = content.GetComponent<RectTransform>();
        
        // Content is resized only when tiles overflow the 470 viewport, and shifted by half the
        // overflow so its left edge lines up, e.g. 670 wide gives x = -100.
        if (rectWidth > rectW)
        {
            contentRect.anchoredPosition = new Vector2((rectW - rectWidth) / 2, 0);
            contentRect.sizeDelta = new Vector2(rectWidth, contentRect.rect.height);
        }

         foreach (var item in tempList)
         {
            AddSkillCells(item.ids, item.level, (SkillType)(item.type));
         }

    }

    void AddSkillCells(int skillID,int level, SkillType skillType)
    {
        GameObject skillCube = (GameObject)Resources.Load("Prefabs/SkillRect");
        Transform skillRect = (Transform)Instantiate(skillCube.transform, content);
        SkillRectOC skillView = skillRect.GetComponent<SkillRectOC>();
        skillView.InitView(skillID);

    }


    
}
