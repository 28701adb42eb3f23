/*
 * One stage button in a chapter detail. InitView shows the one-based stage number and the first
 * team member's portrait, and decides from saved progress whether the stage is locked. A click
 * either starts the fight with that stage's team or shows a locked-stage tip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChapterRolesOC : MonoBehaviour, IPointerClickHandler
{
    private int chapterIds;
    private int level;
    private int[] roles;
    /// <summary>
    /// Starts true, so cleared chapters and reachable stages stay fightable; only InitView clears
    /// it.
    /// </summary>
    private bool canFight = true;
    public Text levelText;
    public Image portraitImg;
    public Image bgImg;

    public void InitView(int chapterID, int preLevel, int[] roleArr)
    {
        chapterIds = chapterID;
        level = preLevel;
        roles = roleArr;
        levelText.text = (level + 1).ToString();
        portraitImg.sprite = Resources.Load("Images/Role/role" + roles[0] + "m", typeof(Sprite)) as Sprite;
        int playTxdy = PlayerPrefs.GetInt("playerTxdyChapter");
        int playTxdyLevel = PlayerPrefs.GetInt("playerTxdyChapterLevel");
        // Only the current chapter and later ones are gated. In the current one, the saved stage is
        // highlighted and higher stages are locked; later chapters lock every stage, and cleared
        // chapters allow every stage.
        if (chapterIds >= playTxdy)
        {
            if (level == playTxdyLevel && chapterIds == playTxdy)
            {
                bgImg.sprite = Resources.Load("Images/Bg/num_bg2", typeof(Sprite)) as Sprite;
            }
            else if(level > playTxdyLevel || chapterIds > playTxdy)
            {
                canFight = false;
                bgImg.sprite = Resources.Load("Images/Bg/num_bg3", typeof(Sprite)) as Sprite;
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (canFight)
        {
            Fighting();
        }
        else
        {
            UtilityFunc.ShowTip("不可挑战", "请先通过前面的关卡", GameObject.Find("View").transform);
        }
        
    }

    private void Fighting()
    {
        Txdy txdy = FileC.instance.jsonTxdyArr[chapterIds];
        // The stage's team string is reread from the chapter data and sorted before the fight. The
        // -1 and the chapter and stage indexes go to GoToFight unchanged.
        int[] enemyTeam = UtilityFunc.EnemyTeamSort(UtilityFunc.StringToStringArray(txdy.fighters)[level]);
        UtilityFunc.GoToFight(enemyTeam, -1, chapterIds, level);
    }

}
