/*
 * Shows a skill's detail popup from the loaded skill table and lets the player spend saved martial
 * points (the "playerWXD" PlayerPrefs key) to raise that skill one level. InitView stores the
 * skill id and level in fields, sets the fixed texts, then calls InfoByLevel, which rebuilds the
 * level-dependent lines through SkillAbility. UpLevel reuses the same fields, increments level and
 * calls InfoByLevel again. InitView must run before any button is clicked, because the listeners
 * read those fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SkillDetailOC : MonoBehaviour
{
    public Image skillImg;
    public Text preLevel;
    public Text nameText;
    public Text nextLevel;
    public Text desText;
    public Text upNeedText;
    public Text preHaveText;
    public Text levelNumText;
    public Text typeText;
    
    public Button upBtn;
    public Button closeBtn;

    int ids;
    int level;
    
    /// <summary>
    /// When haveUpBtn is false the upgrade button is hidden and InfoByLevel blanks the cost and
    /// balance lines. Listeners are added on every call, so a second InitView on the same panel
    /// would register each handler twice.
    /// </summary>
    public void InitView(int skillID,int skillLevel, bool haveUpBtn = true)
    {
        ids = skillID;
        level = skillLevel;
        Skill skill = FileC.instance.jsonSkillArr[skillID];
        skillImg.sprite = Resources.Load("Images/Skill/skill" + skillID + "m", typeof(Sprite)) as Sprite;
        nameText.text = skill.name;
        desText.text = skill.des;
        typeText.text = UtilityFunc.SkillType2Name(ids);
        InfoByLevel(haveUpBtn);
        closeBtn.onClick.AddListener(() =>
        {
            Destroy(this.gameObject);
        });

        if (haveUpBtn)
            upBtn.onClick.AddListener(() =>
            {
                UpLevel();
            });
        else
            upBtn.gameObject.SetActive(false);

    }


    /// <summary>
    /// Both level lines come from SkillAbility first. For poison and stun skills they are then
    /// overwritten with baseNum plus level/3 turns, using integer division; for example, baseNum 2
    /// at level 7 gives 2 + 2 = 4 turns.
    /// </summary>
    void InfoByLevel(bool canUp)
    {
        Skill skill = FileC.instance.jsonSkillArr[ids];
        preLevel.text = "此层功力:" + SkillAbility(level);
        nextLevel.text = "下层功力:" + SkillAbility(level + 1);

        if (skill.fightType == SkillFightType.SkillFTDrug)
        {
            preLevel.text = "此层功力:中毒" + (skill.baseNum + level / 3) + "回合";
            nextLevel.text = "每三级升级一回合";
        }
        if (skill.fightType == SkillFightType.SkillFTSleep)
        {
            preLevel.text = "此层功力:眩晕" + (skill.baseNum + level / 3) + "回合";
            nextLevel.text = "每三级升级一回合";
        }

        // Cost and current balance appear only when upgrading is allowed; otherwise both lines are
        // empty.
        upNeedText.text = canUp ?  "升级需要:" + UtilityFunc.WXDtoUpSkill(ids, level) + "武学点" : string.Empty;
        preHaveText.text = canUp ?  "当前拥有:" + PlayerPrefs.GetInt("playerWXD") + "武学点" : string.Empty;
        levelNumText.text = level.ToString();

    }

    /// <summary>
    /// Builds a target phrase followed by an effect. The value is baseNum + addNum * (skillLevel -
    /// 1), so level 1 shows baseNum alone; for example, baseNum 10 and addNum 5 at level 3 give 20.
    /// </summary>
    string SkillAbility(int skillLevel)
    {
        string sentence = "对";

        Skill skill = FileC.instance.jsonSkillArr[ids];

        if (skill.toAll)
        {
            sentence = sentence + "所有";
        }

        // Heart-type skills always target the user, whatever toFriend says; toAll only inserts the
        // "all" word before the target.
        if (skill.type == SkillType.SkillTypeHeart)
        {
            sentence += "自己";
        }
        else
        {
            sentence += skill.toFriend ? "队友" : "敌人";
        }
        int extraLevels = skillLevel - 1;

        switch (skill.fightType)
        {
            case SkillFightType.SkillFTAddDefend:
                sentence+="增加"+(skill.baseNum+skill.addNum*extraLevels)+"% 防御.";
                break;

            case SkillFightType.SkillFTAddHP:
                sentence += "提升" + (skill.baseNum + skill.addNum * extraLevels) + "% 气血.";
                break;

            case SkillFightType.SkillFTAttack:
                sentence += "增加" + (skill.baseNum + skill.addNum * extraLevels) + "% 基础伤害.";
                break;

            case SkillFightType.SkillFTDrug:
                sentence += "中毒" + (skill.baseNum + skill.addNum * extraLevels) + "回合,并造成一定伤害.";
                break;

            case SkillFightType.SkillFTReduceDefend:
                sentence += "减少" + (skill.baseNum + skill.addNum * extraLevels) + "% 防御.";
                break;

            case SkillFightType.SkillFTShield:
                sentence += "处于无敌状态" + (skill.baseNum + skill.addNum * extraLevels) + "回合.";
                break;

            case SkillFightType.SkillFTSleep:
                sentence += "眩晕" + (skill.baseNum + skill.addNum * extraLevels) + "回合,并造成一定伤害.";
                break;

            case SkillFightType.SkillAddMp:
                sentence += "提升" + (skill.baseNum + skill.addNum * extraLevels) + "点内力.";
                break;

            // Special skills replace the whole sentence for ids 33, 29 and 39; any other special
            // id returns just the target prefix with no effect text.
            case SkillFightType.SkillSpecial:
                if (skill.ids == 33)
                {
                    sentence = "对凶恶仇敌能力无限制放大，其他则平平无奇。";
                }
                else if (skill.ids == 29)
                {
                    sentence = "减少自身50%气血，减少对方50%气血。";

                }
                else if (skill.ids == 39)
                {
                    sentence = "破除对方所有附加效果，不管好与坏。";
                }
                break;

            case SkillFightType.SkillAddAttack:
                sentence += "增加" + (skill.baseNum + skill.addNum * extraLevels) + "%攻击力";
                break;

                
        }
        return sentence;
    }

    /// <summary>
    /// The cost is read at the current level, before the increment. After UpSkillLevel the points
    /// are deducted and saved, and the local level++ mirrors the stored change so InfoByLevel(true)
    /// shows the new level. When points are short, only a tip is shown under "View" and nothing
    /// changes.
    /// </summary>
    void UpLevel()
    {
        int needWXD = UtilityFunc.WXDtoUpSkill(ids, level);
        int playerWXD = PlayerPrefs.GetInt("playerWXD");
        if (playerWXD >=needWXD)
        {
            UtilityFunc.LevelUpGif();
            UtilityFunc.UpSkillLevel(ids);
            PlayerPrefs.SetInt("playerWXD", playerWXD - needWXD);
            PlayerPrefs.Save();
            level++;
            InfoByLevel(true);
        }
        else
        {
            UtilityFunc.ShowTip("不可升级", "武学点不足!",GameObject.Find("View").transform); 
        }
    }

}
