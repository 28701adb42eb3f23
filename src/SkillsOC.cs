/*
 * Lists the player's skills of one type as a horizontal row of SkillRect tiles inside content.
 * InitSkillsView sets the header and fetches the skills, returning early on null. It widens the
 * content rect when the tiles exceed the 470-unit viewport, then adds one tile per skill.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SkillsOC : MonoBehaviour
{
    public Transform content;
    public Text typeText;

    float viewportW = 470;

    public void InitSkillsView(SkillType skillType)
    {
        typeText.text = UtilityFunc.SkillTypeName(skillType);
        List<DbSkill> skills = UtilityFunc.SkillByType(skillType);
        if (skills == null)
            return;

        // Each tile takes 110 units plus a 10-unit margin. With 5 skills this gives 560 > 470, so
        // the content becomes 560 wide and anchoredPosition x becomes (470 - 560) / 2 = -45. At 4
        // or fewer skills (450) the rect is left unchanged.
        float contentWidth = skills.Count * 110 + 10;//count*110+10
        RectTransform contentRect = content.GetComponent<RectTransform>();
        
        if (contentWidth > viewportW)
        {
            contentRect.anchoredPosition = new Vector2((viewportW - contentWidth) / 2, 0);
            contentRect.sizeDelta = new Vector2(contentWidth, contentRect.rect.height);
        }

         foreach (var item in skills)
         {
            AddSkillCells(item.ids, item.level, (SkillType)(item.type));
         }

    }

    void AddSkillCells(int skillID,int level, SkillType skillType)
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/SkillRect");
        Transform skillRect = Instantiate(prefab.transform, content);
        SkillRectOC skillView = skillRect.GetComponent<SkillRectOC>();
        skillView.InitView(skillID);

    }


    
}
