/*
 * Runs a turn-based battle between a player team and an enemy team, whose role IDs are read from
 * UtilityC.instance, and then pays out the result. Start checks the team arrays, spawns one
 * RoleState per nonzero ID at a position set by its slot, and lets the team with the higher
 * integer average avoid move first. Each turn sets the shared attackRole and defendRole.
 * Player-side roles then get a skill panel whose buttons call NormalAttack, UseSkill or
 * GentelWork, while enemies act at once through EnemyAutoAttack. Every action that changes HP
 * starts RoundResult, which after roundTime either calls GameOverView or passes the turn on
 * through NextRound and ChangeTeamRound. GameOverView grants rewards, updates saved progress in
 * PlayerPrefs and hands NextLevel to the result panel, which clears the scene and rebuilds the
 * next enemy team.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// All battle state lives in the fields below, and nearly every method reads attackRole and
/// defendRole, so both must be set before an action method runs; PlayersRound and EnemiesRound do
/// this through KnowTheDefendRole.
/// </summary>
public class FightingSC : MonoBehaviour      //战斗场景Controller
{
    /// <summary>
    /// AddRole calls GetComponent&lt;RoleState&gt; on each instance, so this prefab must carry a
    /// RoleState component.
    /// </summary>
    public Transform rolePrefab;                            //人物预设
    /// <summary>
    /// Parent for spawned roles, the skill panel, gif images, skill words and result panels;
    /// NextLevel deletes all of its children before it rebuilds the teams.
    /// </summary>
    public Transform fightPlaceTrans;                       //战斗场景
    /// <summary>
    /// KnowTheDefendRole moves this ring under the current defender each turn.
    /// </summary>
    public Image defenderDownImg;                           //防御者光圈

    /// <summary>
    /// Set by PlayersRound or EnemiesRound before the turn's action; RoundResult reads its type and
    /// stand position to choose who moves next.
    /// </summary>
    RoleState attackRole;                                   //攻击者
    /// <summary>
    /// Chosen by KnowTheDefendRole; it is the single target of NormalAttack and of single-target
    /// enemy skills.
    /// </summary>
    RoleState defendRole;                                   //防御者

    /// <summary>
    /// Incremented once per team switch in ChangeTeamRound and reset by NextLevel; EnemyAutoAttack
    /// only considers a skill when this is a multiple of 4.
    /// </summary>
    int fightRound;                                         //回合数
	/// <summary>
	/// Counts the turns the player gave up through GentelWork; GameOverView caps it at 10 and
	/// multiplies honor by (gentleTimes + 1).
	/// </summary>
	int gentleTimes = 0;									//让招次数
	/// <summary>
	/// Counts only the skipped turns where the defender's sex differs from the saved player sex;
	/// each one is worth 2 love points in GameOverView, capped at 10 turns.
	/// </summary>
	int gentleTimesSex = 0;									//让招异性次数

    /// <summary>
    /// Used as the pause before RoundResult decides, the delay after a skipped turn, the total
    /// length of a gif animation and the duration passed to FightWordsOC.
    /// </summary>
    const float roundTime = 1.5f;                           //一次攻击的时间
    /// <summary>
    /// The panel instance is renamed to this so the button handlers and UseSkill can find it with
    /// GameObject.Find and destroy it.
    /// </summary>
    const string panelName = "SkillPanel";                  //技能面板名称

    /// <summary>
    /// Filled in team-array order, skipping empty or out-of-range IDs, so the list index can differ
    /// from a role's stand position; NextRound scans it in this order.
    /// </summary>
    List<RoleState> playersList = new List<RoleState>();    //我方队员
    List<RoleState> enemiesList = new List<RoleState>();    //敌方队员

    /// <summary>
    /// IsDataOK must pass before InitRoles and StartFighting, because both index
    /// UtilityC.instance's team arrays; UtilityWork runs either way.
    /// </summary>
    void Start()
    {
        Debug.Log("FightingSC");
        
        if (IsDataOK())
        {
            InitRoles();
            StartFighting();
        }

        UtilityWork();
    }

    /// <summary>
    /// Shows a two-second tip only when a scene place was entered (prePlace &gt; 0) and that
    /// place's level is above 1.
    /// </summary>
    void UtilityWork()
    {
        if (UtilityC.instance.prePlace > 0)
        {
            int level = UtilityFunc.PlaceLevel(UtilityC.instance.prePlace);
            if (level > 1)      //打过一次之后给一个提示！
            {
                UtilityFunc.ShowTimeTipText(UtilityFunc.FightSayingByPlaceLevel(level),2.0f);
            }
        }
    }

    /// <summary>
    /// Fails when the singleton is missing, when either team array is null, or when an array has
    /// more than 10 entries, since RroleStandPlace lays out stand points 1 to 10 only. Empty arrays
    /// pass this check.
    /// </summary>
    bool IsDataOK()                               //数据是否合法
    {
        bool isok = true;
        if (UtilityC.instance != null)
        {
            int[] playerTeam = UtilityC.instance.playerTeam;
            int[] enemyTeam = UtilityC.instance.enemyTeam;
            if (playerTeam == null || enemyTeam == null || playerTeam.Length > 10 || enemyTeam.Length > 10)
            {
                isok = false;
            }
        }
        else
        {
            isok = false;
        }
        return isok;
    }

    /// <summary>
    /// Stand points come from the array index plus one, so a zero ID still takes up its slot; for
    /// example enemyTeam {0, 12} puts role 12 at stand 2.
    /// </summary>
    void InitRoles()        //生成敌我人物
    {
        int[] playerTeam = UtilityC.instance.playerTeam;
        int[] enemyTeam = UtilityC.instance.enemyTeam;

        for (int a = 0; a < playerTeam.Length; a++)
        {
            AddRole(playerTeam[a], false, a + 1);
        }
        for (int b = 0; b < enemyTeam.Length; b++)
        {
            AddRole(enemyTeam[b], true, b + 1);
        }
    }

    /// <summary>
    /// ID 0 marks an empty slot and IDs at or past jsonRoleArr.Length are logged and skipped. -1
    /// passes both checks and becomes the player's own role in RoleStateSetting.
    /// </summary>
    private void AddRole(int roleID, bool isEnemy, int standPoint)      //生成人物
    {
        Role[] jsonRoleArr = FileC.instance.jsonRoleArr;

        if(roleID == 0)
        {
            return;
        }

        if (roleID >= jsonRoleArr.Length)
        {
            Debug.Log("人物ID溢出");
            return;
        }

        // The spawn position comes from the stand point and side, so each role starts at its fixed
        // slot under fightPlaceTrans.
        Transform roleTransform = Instantiate<Transform>(rolePrefab, RroleStandPlace(standPoint,isEnemy), Quaternion.identity, fightPlaceTrans);
        // The object name carries the ID, so the player's role is named "role-1".
        roleTransform.gameObject.name = "role" + roleID;
        RoleState roleState = roleTransform.GetComponent<RoleState>();

        roleState.InitView(roleID);
        // Stats are filled before the role joins a list, so any later lookup through the lists
        // sees a complete RoleState.
        RoleStateSetting(roleState, roleID, isEnemy, standPoint);         //初始化role各种状态

        if (isEnemy)
        {
            enemiesList.Add(roleState);
        }
        else
        {
            playersList.Add(roleState);
        }

    }

    /// <summary>
    /// Splits the screen width into five columns: slots 1 and 6 sit at x 0, slots 2 and 7 one
    /// column left, 3 and 8 one right, 4 and 9 two left, 5 and 10 two right. For example, on a
    /// 1000-wide screen stand 7 gives x -200.
    /// </summary>
    Vector3 RroleStandPlace(int standPoint,bool isEnemy)     //人物站位   standPoint,第一排(1,2,3,4,5)，第二排(6,7,8,9,10)
    {
        float screenW = UtilityFunc.RealScreenW();
        float pedestalW = screenW / 5;
        float x = 0;
        float y = 0;
        // Integer division puts slots 1 to 5 in row 0 and slots 6 to 10 in row 1.
        int row = (standPoint-1)/5;           //第几排
		float moveY = 50;							//排间间隔
        
        if (standPoint == 2 || standPoint == 7)
        {
            x = -pedestalW;
        }
        if (standPoint == 3 || standPoint == 8)
        {
            x = pedestalW;
        }
        if (standPoint == 4 || standPoint == 9)
        {
            x = -pedestalW * 2;
        }
        if (standPoint == 5 || standPoint == 10)
        {
            x = pedestalW * 2;
        }

        // Row 0 gives 206 and row 1 gives 206 + 100 + 50 = 356; the player side is mirrored below
        // the centre by the sign flip.
        y = (206+ 100*row+ moveY*row);
        if (!isEnemy)
        {
            y = -y;
        }
        // Both coordinates are divided by 100, so stand 7 on the player side at width 1000 lands
        // at (-2, -3.56).
        return new Vector3(x / 100, y / 100, 0);
    }

    /// <summary>
    /// Fills a spawned role from one of two sources: saved PlayerPrefs stats for ID -1, or the
    /// jsonRoleArr entry for any other ID. Hp, Mp, originAttack and originDefend are then set from
    /// the values loaded here.
    /// </summary>
    void RoleStateSetting(RoleState roleState, int roleID ,bool isEnemy, int position)       //加载时设置 role 状态
    {
        roleState.ids = roleID;
        roleState.standPosition = position;

        if (roleID == -1)       //自己！
        {
            roleState.type = RoleType.RoleTyePlayer;
            roleState.sex = PlayerPrefs.GetInt("playersex");
            roleState.group = PlayerPrefs.GetInt("playergroup");

            // The player's skill list comes from UtilityFunc.SkillUsing rather than from role
            // data.
            roleState.skillList = UtilityFunc.SkillUsing();

            roleState.originHP = PlayerPrefs.GetInt("playerhp");
            roleState.originMp = PlayerPrefs.GetInt("playermp");
            roleState.attack = PlayerPrefs.GetInt("playerattack");
            roleState.defend = PlayerPrefs.GetInt("playerdefend");
            roleState.avoid = PlayerPrefs.GetInt("playeravoid");
            roleState.hitOk = PlayerPrefs.GetInt("playerhitOk");
            roleState.drugOut = PlayerPrefs.GetInt("playerdrugOut");
            roleState.useDrug = PlayerPrefs.GetInt("playeruseDrug");
            roleState.luck = PlayerPrefs.GetInt("playerluck");
            roleState.blood = PlayerPrefs.GetInt("playerblood");
            roleState.rebound = PlayerPrefs.GetInt("playerrebound");
        }
        else
        {
            // AddRole has already rejected IDs at or past the array length, so this index is in
            // range for the IDs it passes on.
            Role roleStatus = FileC.instance.jsonRoleArr[roleID];
            roleState.type = isEnemy ? RoleType.RoleTyeEnemy : RoleType.RoleTyeFriend;
            roleState.sex = roleStatus.sex;
            roleState.group = roleStatus.group;
            roleState.sex = roleStatus.sex;

			// Enemies keep their data skill list minus heart-type skills through SkillListEnemy;
			// friends take theirs from UtilityFunc.FriendSkillList.
			roleState.skillList = isEnemy ? SkillListEnemy(roleStatus.skillList) : UtilityFunc.FriendSkillList(roleID);
           
            // Enemies get grade 0 and so no growth; a friend at level 1 also gets 0. For example,
            // hp 300 with a per-grade hp bonus of 20 at friend level 4 gives grade 3 and 360 HP.
            int friendGrade = isEnemy ? 0 : UtilityFunc.FriendLevel(roleID) - 1;
            roleState.originHP = roleStatus.hp + UtilityFunc.FriendUpAddProp("hp") * friendGrade;
            roleState.originMp = roleStatus.mp + UtilityFunc.FriendUpAddProp("mp") * friendGrade;
            roleState.attack = roleStatus.attack + UtilityFunc.FriendUpAddProp("attack") * friendGrade;
            roleState.defend = roleStatus.defend + UtilityFunc.FriendUpAddProp("defend") * friendGrade;
            // The remaining stats are copied from role data with no friend-level growth.
            roleState.avoid = roleStatus.avoid;
            roleState.hitOk = roleStatus.hitOk;
            roleState.drugOut = roleStatus.drugOut;
            roleState.useDrug = roleStatus.useDrug;
            roleState.luck = roleStatus.luck;
            roleState.blood = roleStatus.blood;
            roleState.rebound = roleStatus.rebound;

            // Role 87 starts with a shield count equal to skill 37's baseNum, and role 88 starts
            // with damage reduction equal to skill 38's baseNum; both also get a matching state
            // icon through AddState.
            if (roleState.ids == 87)
            {
                Skill sk = FileC.instance.jsonSkillArr[37];
                roleState.Shield = sk.baseNum;
                roleState.AddState(AddStateType.AddStateTypeShield, sk.baseNum);     //傅小希加一个盾
            }
            else if (roleState.ids == 88)
            {
                Skill sk = FileC.instance.jsonSkillArr[38];
                roleState.reduceAttackedHP = sk.baseNum;
                roleState.AddState(AddStateType.AddStateTypeSpecial1, sk.baseNum);     //傅灵儿减伤
            }


        }
        // HP and MP start full; originAttack and originDefend are set equal to the attack and
        // defend values loaded above.
        roleState.Hp = roleState.originHP;
        roleState.Mp = roleState.originMp;
        roleState.originAttack = roleState.attack;
        roleState.originDefend = roleState.defend;
    }

    /// <summary>
    /// Parses the ID string, drops every ID whose skill type is SkillTypeHeart and keeps the others
    /// in order, so [3, 12, 40] with 12 a heart skill gives [3, 40]. An unparsable string or a list
    /// with nothing left returns null, which EnemyAutoAttack and AddSkillPanel both test for.
    /// </summary>
    int[] SkillListEnemy(string skillString)            //截取出没有心法的技能
    {
        int[] skillList = UtilityFunc.StringToIntArray(skillString);
        if (skillList == null)
        {
            return null;
        }
        List<int> skillListTemp = new List<int>();
        for(int a = 0; a < skillList.Length; a++)
        {
            // Each parsed ID is used directly as an index into jsonSkillArr.
            Skill sk = FileC.instance.jsonSkillArr[skillList[a]];
            if(sk.type != SkillType.SkillTypeHeart)
            {
                skillListTemp.Add(skillList[a]);
            }
        }

        if(skillListTemp != null && skillListTemp.Count > 0)
        {
            return skillListTemp.ToArray();
        }
        else
        {
            return null;
        }

    }

    /// <summary>
    /// Scales one stat chosen by the team's workType by (100 + basic + add * teamLevel) percent,
    /// multiplying before the integer division; attack 150 with basic 10, add 5 and level 2 gives
    /// 150 * 120 / 100 = 180. Other work types change nothing.
    /// </summary>
    void TeamOrgAdding(int teamID, int teamLevel, RoleState roleState)     //阵型加成
    {
        Team team = FileC.instance.jsonTeamArr[teamID];
        switch (team.workType)
        {
            case TeamWorkType.teamWorkTypeAttack:
                roleState.attack = roleState.attack * (100 + team.basic + team.add * teamLevel) / 100;
                break;
            case TeamWorkType.teamWorkTypeDefend:
                roleState.defend = roleState.defend * (100 + team.basic + team.add * teamLevel) / 100;
                break;
            case TeamWorkType.teamWorkTypeHp:
                roleState.Hp = roleState.Hp * (100 + team.basic + team.add * teamLevel) / 100;
                break;
            case TeamWorkType.teamWorkTypeMp:
                roleState.Mp = roleState.Mp * (100 + team.basic + team.add * teamLevel) / 100;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sums avoid per side and compares integer averages, with ties going to the players. For
    /// example, players with avoid 30 and 25 average 27, and one enemy with 40 averages 40, so the
    /// enemies move first.
    /// </summary>
    void StartFighting()              //开始对战
    {
        int playersAvoid = 0;
        int enemiesAvoid = 0;
        for (int a=0;a< playersList.Count; a++)
        {
            playersAvoid += playersList[a].avoid;
        }
        for (int a = 0; a < enemiesList.Count; a++)
        {
            enemiesAvoid += enemiesList[a].avoid;
        }

        bool isPlayerTeamFirst = playersAvoid / playersList.Count >= enemiesAvoid / enemiesList.Count;
        if (isPlayerTeamFirst)
        {
            Debug.Log("我方先手");
            // The first turn goes to index 0 of the chosen list, which is the lowest filled slot.
            PlayersRound(0);
        }
        else
        {
            Debug.Log("敌方先手");
            EnemiesRound(0);
        }

    }

    /// <summary>
    /// roleIndex indexes playersList, not the stand point. The turn then waits on the panel's
    /// buttons, with no timer of its own.
    /// </summary>
    void PlayersRound(int roleIndex)
    {
        attackRole = playersList[roleIndex];
        int[] skills = attackRole.skillList;

        KnowTheDefendRole(true);
        AddSkillPanel(skills);  //弹出技能选择框
    }

    /// <summary>
    /// Enemies get no panel: the target is chosen and the action runs in the same call.
    /// </summary>
    void EnemiesRound(int roleIndex)
    {
        Debug.Log("敌方回合!");
        attackRole = enemiesList[roleIndex];

        KnowTheDefendRole(false);
        EnemyAutoAttack();
    }

    /// <summary>
    /// Random.Range(1, 5) yields 1 to 4, so ramdom &gt; 2 is a 50% roll. An enemy tries a skill
    /// only on rounds 0, 4, 8 and so on, picks one of its skills at random, and falls back to a
    /// normal attack if its Mp is below the skill's raw mpNeed field.
    /// </summary>
    void EnemyAutoAttack()
    {
        int ramdom = UnityEngine.Random.Range(1, 5);
        Debug.Log("敌方回合!2:::" + ramdom + " fightround:" + fightRound);
        if (attackRole.skillList != null && fightRound % 4 == 0 && ramdom > 2)
        {
            int[] skills = attackRole.skillList;
            int skillIndex = UnityEngine.Random.Range(0, skills.Length);

            int skillID = skills[skillIndex];
            Skill skillInfo = FileC.instance.jsonSkillArr[skillID];
            Debug.Log("敌方回合!3");
            // This compares against the data field, not MpNeed(); enemies are never charged MP in
            // SkillWork, and UseSkill skips its MP check for them.
            if (skillInfo.mpNeed <= attackRole.Mp)
            {
                UseSkill(skillID);
            }
            else
            {
                NormalAttack();
            }
        }
        else
        {
            Debug.Log("敌方回合!4");
            NormalAttack();
        }
    }

    /// <summary>
    /// A front-row attacker (stand 1 to 5) whose opposite team array has a role at the same index
    /// targets that living role. Otherwise, or when that role is dead, the first living role in
    /// list order is taken; back-row attackers (stand 6 to 10) always use the list order. For
    /// example, a player at stand 3 with enemyTeam[2] nonzero and alive hits the enemy at stand 3.
    /// </summary>
    void KnowTheDefendRole(bool isPlayerRound)       //攻击者知道该打谁！
    {
        int standPos = attackRole.standPosition;
        bool hasGet = false;

        if (isPlayerRound)      //我方攻击
        {
            // standPos - 1 maps the stand point back to the array index. The standPos <= 5 test
            // runs first, so back-row positions never index the array here.
            if (standPos <= 5 && UtilityC.instance.enemyTeam[standPos - 1] != 0)      //有同站位的
            {
                for (int a = 0; a < enemiesList.Count; a++)
                {
                    if (enemiesList[a].standPosition == standPos && enemiesList[a].Hp > 0)
                    {
                        defendRole = enemiesList[a];
                        hasGet = true;
                        break;
                    }
                }
                if (!hasGet)
                {
                    defendRole = AliveRole(enemiesList);
                }
            }
            else
            {
                defendRole = AliveRole(enemiesList);
            }
        }
        else      //敌方攻击
        {
            if (standPos <= 5 && UtilityC.instance.playerTeam[standPos - 1] != 0)       //有同站位的
            {
                for (int a = 0; a < playersList.Count; a++)
                {
                    if (playersList[a].standPosition == standPos && playersList[a].Hp > 0)
                    {
                        defendRole = playersList[a];
                        Debug.Log(defendRole.name);
                        hasGet = true;
                        break;
                    }
                }
                if (!hasGet)
                {
                    defendRole = AliveRole(playersList);
                }
            }
            else
            {
                defendRole = AliveRole(playersList);
            }
        }

        // The defender ring is placed 0.1 units below the chosen defender.
        defenderDownImg.gameObject.transform.position = 
            new Vector3(defendRole.gameObject.transform.position.x, defendRole.gameObject.transform.position.y - 0.1f);
    }

    /// <summary>
    /// Returns the first role in list order with Hp above 0, or null when none is left.
    /// </summary>
    RoleState AliveRole(List<RoleState> roleList)         //存活人物
    {
        RoleState aliveRole = null;
        Debug.Log("roles:" + roleList.Count);
        for (int i = 0; i < roleList.Count; i++)
        {
            if (roleList[i].Hp > 0)
            {
                aliveRole = roleList[i];
                break;
            }
        }
        return aliveRole;
    }

    void AddSkillPanel(int[] skills)
    {
        // The panel is loaded from Resources on every player turn and placed at (0, -2.56) under
        // fightPlaceTrans.
        GameObject skillPanelPrefab = (GameObject)Resources.Load("Prefabs/SkillPanel");
        Transform skillPanel = Instantiate<Transform>(skillPanelPrefab.transform, new Vector3(0, -2.56f, 0), Quaternion.identity, fightPlaceTrans);
        skillPanel.name = panelName;
        SkillPanelOC skillPanelOC = skillPanel.GetComponent<SkillPanelOC>();

        // Only the player's own role gets the skip-turn button; friends have it hidden.
        if (attackRole.type == RoleType.RoleTyePlayer)
        {
            skillPanelOC.gentleBtn.onClick.AddListener(delegate ()
            {
                GentelWork(skillPanel.gameObject);
            });
        }
        else
        {
            skillPanelOC.gentleBtn.gameObject.SetActive(false);
        }

        // Btn1 is the normal attack for every player-side role, and it destroys the panel by name
        // after attacking.
        Button normalBtn = skillPanel.Find("Skills/Btn1").GetComponent<Button>();
        normalBtn.onClick.AddListener(delegate ()
        {
            NormalAttack();
            Destroy(GameObject.Find(panelName));
        });

        // With no skills only the normal attack is wired up.
        if (skills == null)
        {
            return;
        }

        // At most four skills fill Btn2 to Btn5 in list order; for skills [7, 15], Btn2 gets skill
        // 7 and Btn3 gets skill 15.
        for (int i = 0; i < 4 && i < skills.Length; i++)
        {
            int btnNumber = i + 2;
            int skillID = skills[i];
            Transform btnSkill = skillPanel.Find("Skills/Btn" + btnNumber);
            btnSkill.gameObject.SetActive(true);
            // The skill ID is stored in the button's name and read back at click time by the
            // listener below.
            btnSkill.name = skillID + "";

            Button skillBtn = btnSkill.GetComponent<Button>();
            skillBtn.onClick.AddListener(delegate ()
            {
                // The panel is not destroyed here; UseSkill destroys it only when the skill
                // actually runs, so with too little MP the player can pick again.
                UseSkill(int.Parse(skillBtn.name));
            });

            Image skillImg = btnSkill.Find("ImageSkill").GetComponent<Image>();
            skillImg.sprite = Resources.Load("Images/Skill/skill" + skillID + "m", typeof(Sprite)) as Sprite;
            Text skillName = btnSkill.Find("Name").GetComponent<Text>();
            skillName.text = FileC.instance.jsonSkillArr[skillID].name;
        }

    }

    /// <summary>
    /// The player's turn ends with no action: the counters are raised, the panel is removed, a tip
    /// appears over the attacker, and after roundTime the next player-side role after this stand
    /// point gets the turn.
    /// </summary>
    void GentelWork(GameObject skillPanel)
    {
        gentleTimes++;
        if (PlayerPrefs.GetInt("playersex") != defendRole.sex)
        {
            gentleTimesSex++;
        }

        Destroy(skillPanel);

        ShowRoleTip( "让你一招又何妨！",Color.black, new Vector3(attackRole.transform.position.x, attackRole.transform.position.y));
        StartCoroutine(WaitWork(roundTime, delegate ()
        {
            // RoundResult is skipped because no HP changed; false keeps the turn scan on the
            // player side.
            NextRound(false, attackRole.standPosition);
        }));
    }

    /// <summary>
    /// WaitWork runs the callback once after the given delay, inside a coroutine started on this
    /// component.
    /// </summary>
    delegate void WaitDoing();
    IEnumerator WaitWork(float time, WaitDoing waitDoing)
    {
        yield return new WaitForSeconds(time);
        waitDoing();
    }

    /// <summary>
    /// Both flags are computed before the wait, so the decision uses HP as it stood right after the
    /// action. An empty list counts as all dead. After roundTime the battle either ends or
    /// continues on the attacker's own side after its stand point.
    /// </summary>
    IEnumerator RoundResult()         //检查场上是否还有存活的人(游戏设定，不会有同时死亡的人！至少不在乎！)
    {
        bool isAllPlayerDead = true;
        bool isAllEnemyDead = true;
        for (int i = 0; i < playersList.Count; i++)
        {
            if (playersList[i].Hp > 0)
            {
                isAllPlayerDead = false;
                break;
            }
        }
        for (int i = 0; i < enemiesList.Count; i++)
        {
            if (enemiesList[i].Hp > 0)
            {
                isAllEnemyDead = false;
            }
        }

        yield return new WaitForSeconds(roundTime);

        Debug.Log("一次攻击结束！");
        if (isAllEnemyDead || isAllPlayerDead)
        {
            GameOverView(isAllEnemyDead, isAllPlayerDead);
        }
        else
        {
            //下场
            NextRound(attackRole.type == RoleType.RoleTyeEnemy, attackRole.standPosition);
        }
    }

    /// <summary>
    /// Scans roles in list order for the first living role with a stand point above
    /// preStandPosition. Each such role visited has Druging and Shield reduced by one; a sleeping
    /// one loses one Sleeping and is passed over. If none is found, the other team gets its round.
    /// For example, enemies at stands 1, 2 and 3 after stand 1 acted: stand 2 with Sleeping 1 drops
    /// to 0 and is skipped, and stand 3 acts.
    /// </summary>
    void NextRound(bool isEnemy,int preStandPosition)       //轮到下一个回合
    {
        bool hasGet = false;
        int nextRoleIndex = 0;

        Debug.Log("Next round：" + fightRound);

        List<RoleState> roles = isEnemy ? enemiesList : playersList;

        for (int i = 0; i < roles.Count; i++)
        {
            RoleState role = roles[i];
            // This relies on list order following ascending stand points, which InitRoles gives by
            // looping the team arrays in index order.
            if (role.Hp > 0 && role.standPosition > preStandPosition)
            {
                if (role.Druging > 0)
                {
                    role.Druging -= 1;
                }
                if (role.Shield > 0)
                {
                    role.Shield -= 1;
                }
                if (role.Sleeping > 0)
                {
                    role.Sleeping -= 1;
                    continue;
                }
                else
                {
                    nextRoleIndex = i;
                    hasGet = true;
                    break;
                }
            }
        }

        if (hasGet)
        {
            if (isEnemy)
            {
                EnemiesRound(nextRoleIndex);
            }
            else
            {
                PlayersRound(nextRoleIndex);
            }
        }
        else
        {
            // Passing !isEnemy means that when the players run out, the enemies get the next
            // round, and the reverse.
            ChangeTeamRound(!isEnemy);
        }
    }

    /// <summary>
    /// isEnemyRound names the team about to act. The counters that tick here belong to the team
    /// that just finished, and every role in it ticks whether alive or dead. The scan then restarts
    /// from stand 0 so the new team's first eligible role acts.
    /// </summary>
    void ChangeTeamRound(bool isEnemyRound)       //轮到另一个队的回合
    {
        Debug.Log("change换round啦");
        // One increment per team switch, which is what EnemyAutoAttack's % 4 check counts.
        fightRound += 1;

        List<RoleState> roles = isEnemyRound ? playersList : enemiesList;

        for (int i = 0; i < roles.Count; i++)
        {
            RoleState role = roles[i];
            if (role.Druging > 0)
            {
                role.Druging -= 1;
            }
            if (role.Shield > 0)
            {
                role.Shield -= 1;
            }
            if (role.Sleeping > 0)
            {
                role.Sleeping -= 1;
            }
            Debug.Log(role.name + ":role:" + role.Sleeping);
        }

        // This saved counter persists across battles; GameOverView uses it for the bonus drop.
        int round = PlayerPrefs.GetInt("playerfightRound");
        PlayerPrefs.SetInt("playerfightRound",round+1);

        NextRound(isEnemyRound, 0);
    }

    /// <summary>
    /// Passed to FightResultOC as the continue callback. It advances preLevel, reads that entry of
    /// the chapter's fighters list as the next enemy team, wipes the scene and resets all turn
    /// state, then spawns and starts again. playerTeam is left as it was, so the player side is
    /// rebuilt with full HP.
    /// </summary>
    void NextLevel()        //下一关
    {
        UtilityC.instance.preLevel++;
        int enemyTeamGrade = UtilityC.instance.preLevel;

        Txdy curTxdy = FileC.instance.jsonTxdyArr[UtilityC.instance.preChapter];
        // preLevel indexes the chapter's fighters list directly, so the level must be below that
        // list's length.
        string enemyIDStr = UtilityFunc.StringToStringArray(curTxdy.fighters)[enemyTeamGrade];
        UtilityC.instance.enemyTeam = UtilityFunc.EnemyTeamSort(enemyIDStr);

        UtilityFunc.DeleteAllChildren(fightPlaceTrans);
        // preLevel starts at 0, so preLevel 2 is shown as level 3.
        UtilityFunc.ShowTipText("第" + (enemyTeamGrade + 1) + "关");

        // The old RoleState objects were destroyed with fightPlaceTrans's children, so fresh lists
        // replace the ones that held them.
        playersList = null;
        enemiesList = null;
        playersList = new List<RoleState>();
        enemiesList = new List<RoleState>();
        attackRole = null;
        defendRole = null;
        fightRound = 0;
        gentleTimes = 0;
        gentleTimesSex = 0;


        InitRoles();
        StartFighting();
    }

    /// <summary>
    /// On a loss the result panel gets zero rewards and, for a friend spar (prePlace -2), the loss
    /// is reported for the first enemy; the method then returns. A win at place 161 or 199 plays a
    /// scripted sequence instead of rewards. Any other win sums per-enemy rewards, adds gentle
    /// bonuses and drops, updates saved progress and handles a level-up.
    /// </summary>
    void GameOverView(bool isEnemyDead,bool isPlayerDead)     //胜败和奖励
    {
        Debug.Log("game over:" + (isEnemyDead ? "赢了" : "输了"));
        Debug.Log("1");

        // The saved player luck drives both the chapter relic roll and the bonus drop roll below.
        int luck = PlayerPrefs.GetInt("playerluck");
        //经验，声望，玩币，武饷
        int playerExp = 0;
        int facePoint = 0;
        int bodyExp = 0;
        int money = 0;

        string gentlingTip = String.Empty;
        int honor = 0;

        int totalEnemyLevel = 0;    //敌人队伍总实力
        int maxEnemyLevel = 0;      //最大的人实力

        if (!isEnemyDead)     //输了
        {
            GameObject failResultPre = (GameObject)Resources.Load("Prefabs/FightResult");
            Transform failResult = Instantiate<Transform>(failResultPre.transform, fightPlaceTrans);
            FightResultOC failResultOC = failResult.GetComponent<FightResultOC>();

            failResultOC.InitView(isEnemyDead, money, playerExp, facePoint, honor, bodyExp, gentlingTip, NextLevel);

            if (UtilityC.instance.prePlace == -2)       //好友切磋
            {
                UtilityFunc.FightOneVOneResult(enemiesList[0].ids, 0 ,false);
            }

            return;
        }

        //场景内容！！
        if(UtilityC.instance.prePlace == 161)
        {
            // Places 161 and 199 advance their place level and start their coroutine, returning
            // before any reward, drop or progress code.
            UtilityFunc.PlaceLevelAdd(UtilityC.instance.prePlace);
            StartCoroutine(ShowWinIceBox());
            return;
        }

        if (UtilityC.instance.prePlace == 199)
        {
            UtilityFunc.PlaceLevelAdd(UtilityC.instance.prePlace);
            StartCoroutine(ShowCutHand());
            return;
        }

        //正常奖励
        for (int h = 0; h < enemiesList.Count; h++)
        {
            // Each enemy's reward scale is its level from role data.
            int enemyRoleLevel = FileC.instance.jsonRoleArr[enemiesList[h].ids].level;

            // Per enemy: exp is level * 6, facePoint is 15 to 24, bodyExp is 1 to 9 and money is
            // level * 2 to 4. Two enemies at levels 5 and 8 give 78 exp, 26 to 52 money,
            // totalEnemyLevel 13 and maxEnemyLevel 8.
            playerExp += enemyRoleLevel * 6;
			facePoint += UnityEngine.Random.Range(15, 25);
            bodyExp += UnityEngine.Random.Range(1, 10);
			money += enemyRoleLevel * UnityEngine.Random.Range(2, 5);

			Debug.Log("ids:" + enemiesList[h].ids + " level:" + enemyRoleLevel + " exp:" + playerExp);
            totalEnemyLevel += enemyRoleLevel;
            if (enemyRoleLevel > maxEnemyLevel)
            {
                maxEnemyLevel = enemyRoleLevel;
            }
        }
        Debug.Log("2");
        // Both counters are capped at 10 before use, so the sex bonus adds at most 20 love.
        if(gentleTimes > 0)
        {
            if(gentleTimes > 10)
            {
                gentleTimes = 10;
            }
            if (gentleTimesSex > 10)
            {
                gentleTimesSex = 10;
            }

            gentlingTip = "让对手" + gentleTimes + "招，声望+" + gentleTimes + "倍";
            if (gentleTimesSex>0)
            {
                gentlingTip += ",异性缘+" + gentleTimesSex * 2;

                UtilityFunc.ChangeLove(gentleTimesSex * 2);
            }
        }

        Debug.Log("3");
        // Honor grows with the number of skipped turns: total level 13 with 3 skips gives 13 * 2 *
        // 4 = 104, and with none it gives 26.
        honor = (totalEnemyLevel) * 2  * (gentleTimes + 1 ) ;
        UtilityFunc.ChangeHonor(honor);

        // The level-up result is kept so the refresh and animation can run after the panel and
        // drops are set up.
        bool isLevelUp = UtilityFunc.AddPlayerExp( playerExp);
        UtilityFunc.AddBodyExp(bodyExp);
		UtilityFunc.ChangePointGoods(PointGoodsType.PointGoodsMoney, money);
		UtilityFunc.ChangePointGoods(PointGoodsType.PointGoodsWXD, facePoint);

        Debug.Log("4");
        //开始赢了之后的面板
		GameObject fightResultPre = (GameObject)Resources.Load("Prefabs/FightResult");
        Transform fightResult = Instantiate<Transform>(fightResultPre.transform, fightPlaceTrans);
        FightResultOC fightResultOC = fightResult.GetComponent<FightResultOC>();
        // The result panel gets the reward totals and NextLevel as its continue callback.
        fightResultOC.InitView(isEnemyDead, money, playerExp, bodyExp, facePoint, honor, gentlingTip, NextLevel);

        Debug.Log("5");
        // One guaranteed item is chosen from the team's total and highest enemy level.
        int goodsID = UtilityFunc.PrizeIDByEnemyData(totalEnemyLevel, maxEnemyLevel);
        fightResultOC.AddGoods(goodsID, 1);

        // A story chapter's top goods can drop only on the chapter's last level. Random.Range(0,
        // 100) gives 0 to 99 and must beat 65 - luck / 10; luck 50 gives threshold 60, so 39 of
        // 100 rolls win.
        if (UtilityC.instance.preChapter >= 0)      //剧情关卡，最后一关有遗物掉落！
        {
            Txdy curTxdy = FileC.instance.jsonTxdyArr[UtilityC.instance.preChapter];
            string[] fighters = UtilityFunc.StringToStringArray(curTxdy.fighters);
            
            if (curTxdy.topGoods>0 && UnityEngine.Random.Range(0, 100) > 65 - luck / 10 && UtilityC.instance.preLevel == fighters.Length - 1)
            {
                fightResultOC.AddGoods(curTxdy.topGoods, 1);
            }
        }
        else if(UtilityC.instance.prePlace >= 0)    //场景关卡掉落！
        {
            // The literal string "null" marks a place with no drop.
            Place placeCur = FileC.instance.jsonPlaceArr[UtilityC.instance.prePlace];

            if (placeCur.goods != "null")      //会掉物品的才有下面的判断
            {
                int[] placeGoods = UtilityFunc.StringToIntArray(placeCur.goods);        //掉落概率%、物品ID、数量、只有第一次掉落还是每次都掉落

                // The roll is 1 to 99. The item drops when the roll is below the chance value, so
                // a chance of 30 wins on rolls 1 to 29. Mode 0 drops on every win, while mode 1
                // drops only while the place level is still 0.
                int fightGiveGoodsRandom = UnityEngine.Random.Range(1, 100);

                bool falling = placeGoods[3] == 0 || (placeGoods[3] ==1 && UtilityFunc.PlaceLevel(placeCur.ids) == 0);
                if (falling && fightGiveGoodsRandom < placeGoods[0])
                {
                    fightResultOC.AddGoods(placeGoods[1], placeGoods[2]);
                }

            }

        }

        Debug.Log("6");
        //会随机掉落一个物品
        int round = PlayerPrefs.GetInt("playerfightRound");

        int bigPTGoodsID = UnityEngine.Random.Range(0, 2) == 0 ? 51 : 52;

        int bigPTGoodsAmount = UnityEngine.Random.Range(1, 100) < luck ? 1 : 0;

        if (round % 3 == 0)
        {
            bigPTGoodsAmount = 1;
        }
        if (round % 10 == 0)
        {
            bigPTGoodsAmount = 2;
        }
        if (round % 50 == 0)
        {
            bigPTGoodsAmount = 3;
        }
        if (round % 100 == 0)
        {
            bigPTGoodsAmount = 5;
        }
        if (bigPTGoodsAmount > 0)
        {
            fightResultOC.AddGoods(bigPTGoodsID, bigPTGoodsAmount);
        }

        Debug.Log("8");

        if (isEnemyDead)      //胜利之后要对场景关卡数据进行修改
        {
            // Scene places advance their own place level. A story chapter moves the saved progress
            // only when this fight is the saved chapter at or beyond the saved level; beating the
            // last entry moves to the next chapter at level 0. For example, with five fighter
            // entries, passing level 4 does this, and passing level 2 saves level 3.
            if(UtilityC.instance.prePlace >= 0)
            {
                UtilityFunc.PlaceLevelAdd(UtilityC.instance.prePlace);
            }
            else if(UtilityC.instance.preChapter >= 0)
            {
                int passingChapterNum = UtilityC.instance.preChapter;
                int passingLevel = UtilityC.instance.preLevel;
                int readingChapter = PlayerPrefs.GetInt("playerTxdyChapter");
                int readingLevel = PlayerPrefs.GetInt("playerTxdyChapterLevel");
                
                if(passingChapterNum == readingChapter && passingLevel >= readingLevel)
                {
                    Txdy curTxdy = FileC.instance.jsonTxdyArr[passingChapterNum];
                    if(passingLevel == UtilityFunc.StringToStringArray(curTxdy.fighters).Length -1)
                    {
                        PlayerPrefs.SetInt("playerTxdyChapter", readingChapter + 1);
                        PlayerPrefs.SetInt("playerTxdyChapterLevel", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("playerTxdyChapterLevel", passingLevel + 1);
                    }
                    PlayerPrefs.Save();
                }
            }
            else if(UtilityC.instance.prePlace == -2)       //好友切磋
            {
                UtilityFunc.FightOneVOneResult(enemiesList[0].ids, gentleTimes, true);
            }
        }
        // Both sides can be dead together, because RoundResult checks the two flags independently;
        // that case is only logged.
        if(isEnemyDead && isPlayerDead)
        {
            Debug.Log("平局");
        }

        // The level-up refresh and animation come last, after all rewards have been applied.
        if (isLevelUp)
        {
            UtilityFunc.FightDataRefresh();
            UtilityFunc.LevelUpGif();
        }

    }

    /// <summary>
    /// Plays the gif, waits 1.6 seconds, then shows a prize with its role and message using the
    /// given IDs and counts.
    /// </summary>
    IEnumerator ShowWinIceBox()
    {
        UtilityFunc.ShowIceBoxGif();
        yield return new WaitForSeconds(1.6f);
        UtilityFunc.ShowPrizeWithRole(77, "哈哈哈哈哈哈~~我终于可以去死了~！人终有一死，年轻人，趁活着的时候，好好的做你想做的事情！死亡不只是一个终点，同时也是一个警钟！", 93, 1);
    }

    /// <summary>
    /// The second movie is chained by starting ShowCutHandEnd after the first has had 1.98 seconds.
    /// </summary>
    IEnumerator ShowCutHand()
    {
        UtilityFunc.ShowFullScreenMovie("ks1", "skill_sword");
        yield return new WaitForSeconds(1.98f);
        StartCoroutine(ShowCutHandEnd());
    }

    IEnumerator ShowCutHandEnd()
    {
        UtilityFunc.ShowFullScreenMovie("ks2", "huangdia");
        yield return new WaitForSeconds(1.98f);
        // After the second movie's wait, a friend state is changed and then the prize is shown.
        UtilityFunc.FriendStateChange(5, 1);
        UtilityFunc.ShowPrizeWithRole(87, "我的手~！啊~~御医！御医呢~~死太监先快给我来包扎~~啊啊啊~~啊啊~~", 52, 10);
    }

    /// <summary>
    /// Only enemy attackers speak, only while the saved fightsayingopen value is 0, and only on a
    /// 1-in-4 roll from Random.Range(0, 4). The bubble spawns at the attacker under the "View"
    /// object.
    /// </summary>
    void AttackSaying()
    {
        if (PlayerPrefs.GetInt("fightsayingopen") == 0 
            && UnityEngine.Random.Range(0, 4) == 0 && attackRole.type == RoleType.RoleTyeEnemy)
        {
            GameObject sayingPrefab = (GameObject)Resources.Load("Prefabs/RoleSaying");
            Transform roleSaying = Instantiate<Transform>(sayingPrefab.transform, 
                                   attackRole.gameObject.transform.position,Quaternion.identity, GameObject.Find("View").transform);
            RoleSayingOC rolesayingOC = roleSaying.GetComponent<RoleSayingOC>();
            rolesayingOC.InitView(attackRole.ids);
        }
    }

    /// <summary>
    /// Damage is computed first, but passive effects run before it is subtracted, so lifesteal and
    /// rebound see the defender's HP from before this hit. The final check then runs as a
    /// coroutine.
    /// </summary>
    void NormalAttack()
    {
        int damage = HPChangeByNormal(attackRole, defendRole);

        float x = defendRole.transform.position.x;
        float y = defendRole.transform.position.y;
        ShowRoleTip("-" + damage,Color.red, new Vector3(x, y));

        AttackSaying();
        HpChangeByPassive(false);

        int skillID = -1;
        List<RoleState> skilledRoles = new List<RoleState>();
        skilledRoles.Add(defendRole);
        AnimationOfSkill(skillID, skilledRoles);

        // HP drops only after the animation has started, and RoundResult reads it right after.
        defendRole.Hp -= damage;

        PlayAttackSound(-1);

        StartCoroutine(RoundResult());
    }

    /// <summary>
    /// Lifesteal takes blood percent of the defender's current HP, not of the damage dealt:
    /// defender Hp 200 with blood 15 heals 30. Poison costs the attacker drugHP and one Druging.
    /// Rebound triggers when a 1 to 100 roll is below the defender's luck (luck 30 wins on 1 to 29)
    /// and costs rebound percent of the attacker's originHP, so 500 at 10% costs 50. toMate skips
    /// lifesteal and rebound.
    /// </summary>
    void HpChangeByPassive(bool toMate)         //由于状态带来的血量变化:吸血，中毒，反伤
    {
        float x = attackRole.transform.position.x;
        float y = attackRole.transform.position.y;
        if (defendRole.Hp > 0 && !toMate && attackRole.blood > 0)         //吸血
        {
            int absorbLife = (int)((float)defendRole.Hp * attackRole.blood / 100f);
            ShowRoleTip("吸血 +" + absorbLife, Color.green, new Vector3(x, y));
            attackRole.Hp += absorbLife;
        }

        if (attackRole.Druging > 0)       //中毒
        {
            attackRole.Hp -= attackRole.drugHP;

            ShowRoleTip("中毒 -" + attackRole.drugHP, Color.red, new Vector3(x, y));
            attackRole.Druging--;
        }
        
        if (defendRole.rebound > 0 && defendRole.Hp > 0 && !toMate)        //反伤
        {
            int randomNum = UnityEngine.Random.Range(1, 101);
            if (randomNum < defendRole.luck)
            {
                int reboundHP = (int)((float)attackRole.originHP * defendRole.rebound / 100f);
                ShowRoleTip("反伤 -" + reboundHP, Color.red, new Vector3(x, y));
                attackRole.Hp -= reboundHP;
            }
        }
    }

    /// <summary>
    /// Attack 100 against defend 50 gives normalJudge 10 + 10 = 20, N2 = 20 * 100 / 50 = 40 and N3
    /// = 2 * 50 = 100, for 160 in total; a defender with reduceAttackedHP 25 takes 120. Any shield
    /// count above 0 returns 0 at once.
    /// </summary>
    int HPChangeByNormal(RoleState attacker,RoleState defender)      //战斗血量计算（普攻）
    {
        if(defender.Shield > 0)         //有盾牌，不受伤害！
        {
            return 0;
        }
        int totalHP = 0;

        int attackerAttack = attacker.attack;
        int defenderDefend = defender.defend;
        // Both parts are truncated separately: attack 120 gives 12 + 10 = 22.
        int normalJudge = ((int)(attackerAttack * 0.1f) + (int)Mathf.Sqrt(attackerAttack) );

        float N1 = 20.0f;                 //经验值
        float m = 2.0f;                   //经验值
        // Divides by the defender's defend, a defend of 0 counting as 1.
        float N2 = N1 * attackerAttack / (defenderDefend > 0 ? defenderDefend : 1);                  //这个部分是说，穿越防御力差距所发生的战斗伤害
        float N3 = 0.0f;
        // Defense-breaking damage is added only when attack is strictly greater than defend.
        if (attackerAttack > defenderDefend)
        {
            N3 = m * (attackerAttack - defenderDefend);       //击穿防御力之后增加的伤害
        }
        totalHP = (int)(N3 + N2) + normalJudge;

        if (defender.reduceAttackedHP > 0)
        {
            totalHP = (int)(totalHP * ((100 - defender.reduceAttackedHP) / 100.0f));
        }

        // Only a negative total is replaced; a total of exactly 0 is returned as 0.
        if (totalHP < 0)        //防止出现负数！
        {
            totalHP = 1;
        }

        return totalHP;
    }

    /// <summary>
    /// The MP check uses the full MpNeed cost and applies only to player-side roles. Area skills
    /// collect all living roles of the side the skill targets. A single-target friendly skill from
    /// the player side opens a chooser and runs later. Any other skill hits defendRole, or the
    /// caster for an enemy's friendly skill.
    /// </summary>
    void UseSkill(int skillID)
    {
        if (attackRole.Mp < MpNeed(skillID) && attackRole.type != RoleType.RoleTyeEnemy)
        {
            UtilityFunc.ShowTipTextNobg("内力不足！");        //内力不够时
            return;
        }
        Debug.Log("can use");

        Skill curSkill = FileC.instance.jsonSkillArr[skillID];
        List<RoleState> skilledRoles = new List<RoleState>();

        if (curSkill.toAll)      //所有人
        {
            // For an enemy caster, toFriend means its own enemiesList; for a player-side caster it
            // means playersList.
            if (attackRole.type == RoleType.RoleTyeEnemy)      //敌方的全体技能
            {
                if (!curSkill.toFriend)
                {
                    for (int i = 0; i < playersList.Count; i++)
                    {
                        if (playersList[i].Hp > 0)
                        {
                            skilledRoles.Add(playersList[i]);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < enemiesList.Count; i++)
                    {
                        if (enemiesList[i].Hp > 0)
                        {
                            skilledRoles.Add(enemiesList[i]);
                        }
                    }
                }
            }
            else
            {
                if (curSkill.toFriend)      //我方全体
                {
                    for (int i = 0; i < playersList.Count; i++)
                    {
                        if (playersList[i].Hp > 0)
                        {
                            skilledRoles.Add(playersList[i]);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < enemiesList.Count; i++)
                    {
                        if (enemiesList[i].Hp > 0)
                        {
                            skilledRoles.Add(enemiesList[i]);
                        }
                    }
                }
            }

            SkillWork(skillID, skilledRoles);
        }
        else if (curSkill.toFriend && attackRole.type != RoleType.RoleTyeEnemy)       //单体目标为我方
        {
            // The skill panel is destroyed right after this call, while the chooser overlay stays
            // until a role is picked.
            ChooseFriendToUseSkill(skillID);
        }
        else
        {
            // An enemy's single-target skill for its own side works on the caster itself.
            skilledRoles.Add(curSkill.toFriend ? attackRole : defendRole);
            SkillWork(skillID, skilledRoles);
        }

        Destroy(GameObject.Find(panelName));
    }

    /// <summary>
    /// Dims the screen and places a choice button over each living player-side role. The chosen
    /// role becomes the only target, the outlines go off, and the overlay with all its buttons is removed.
    /// </summary>
    void ChooseFriendToUseSkill(int skillID)      //选择战斗人物
    {
        GameObject bgPrefab = (GameObject)Resources.Load("Prefabs/FullScreenBg");
        Transform bgTrans = Instantiate<Transform>(bgPrefab.transform, GameObject.Find("View").transform);
        Image bgImg = bgTrans.GetComponent<Image>();
        // Only the alpha is changed, to 0.1, so the overlay keeps its colour and barely dims the
        // screen.
        bgImg.color = new Color(bgImg.color.r, bgImg.color.g, bgImg.color.b, 0.1f);

        for (int i = 0; i < playersList.Count; i++)
        {
            if (playersList[i].Hp > 0)
            {             
                playersList[i].ShowChooseOutline();

                // A new one-element list is made on each pass, so each button's listener targets
                // its own role.
                List<RoleState> roles = new List<RoleState>();
                roles.Add(playersList[i]);
                GameObject choosePrefab = (GameObject)Resources.Load("Prefabs/RoleChoose");
                Transform roleBtnTrans = Instantiate<Transform>(choosePrefab.transform,
                                         new Vector3(playersList[i].transform.position.x, playersList[i].transform.position.y),
                                         Quaternion.identity, bgTrans);
                RoleChooseOC roleChooseOC = roleBtnTrans.GetComponent<RoleChooseOC>();
                roleChooseOC.btn.onClick.AddListener(delegate
                {
                    // Outlines are hidden for every player-side role before the skill runs.
                    playersList.ForEach(role => role.chooseOutline.gameObject.SetActive(false));
                    SkillWork(skillID, roles);
                    // The choice buttons are children of the overlay, so destroying it removes all
                    // of them.
                    Destroy(bgTrans.gameObject);
                });

            }

        }
    }

    /// <summary>
    /// Applies the skill effect, charges MP for non-enemy roles, and then runs the passive HP
    /// effects, the sound, the animation and the end-of-turn check.
    /// </summary>
    void SkillWork(int skillID, List<RoleState> beSkilledRoles)    //技能实施函数
    {
        AttackSaying();
        Skill skillCur = FileC.instance.jsonSkillArr[skillID];
        // A fightType with no case applies no effect, but MP, passives, sound, animation and the
        // round check still run.
        switch (skillCur.fightType)
        {
            case SkillFightType.SkillFTAddDefend:
                SkillAddDefend(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillFTAddHP:
                SkillAddHP(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillAddMp:
                SkillAddMp(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillFTAttack:
                SkillAttack(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillFTDrug:
                SkillDrug(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillFTReduceDefend:
                SkillReduceDefend(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillFTShield:
                SkillShield(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillFTSleep:
                SkillSleep(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillAddAttack:
                SkillAddAttack(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillReduceAttack:
                SkillReduceAttack(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillSpecial:
                SkillSpecial(skillID, beSkilledRoles);
                break;
        }

        bool toFriend = FileC.instance.jsonSkillArr[skillID].toFriend;     
        // MP is charged after the effect and only for player-side roles; the cost is computed
        // again from the current attackRole's skill level.
        if (attackRole.type != RoleType.RoleTyeEnemy)
        {
             attackRole.Mp -= MpNeed(skillID);
        }

        // Friendly skills pass true, so they skip lifesteal and rebound; poison on the caster
        // still ticks.
        HpChangeByPassive(toFriend);

        PlayAttackSound(skillID);
        
        AnimationOfSkill(skillID,beSkilledRoles);

        StartCoroutine(RoundResult());
    }

    /// <summary>
    /// A negative ID plays the normal attack sound. Otherwise the weapon type picks a sound, and
    /// support effects then override it, so a sword-type heal plays "skill_Add".
    /// </summary>
    void PlayAttackSound(int skillID = -1)       //战斗通用音效
    {
        if (skillID < 0)    //假如技能ID是负数
        {
            UtilityFunc.PlayGameSound("attack");
        }
        else
        {
            Skill curSkill = FileC.instance.jsonSkillArr[skillID];
            string soundName = string.Empty;
            switch (curSkill.type2)
            {
                case SkillType2.SkillType2Fist:
                    soundName = "skill_fist";
                    break;
                case SkillType2.SkillType2Sword:
                    soundName = "skill_sword";
                    break;
                case SkillType2.SkillType2Stick:
                    soundName = "skill_stick";
                    break;
                default:
                    soundName = "attack";
                    break;
            }

            switch (curSkill.fightType)
            {
                case SkillFightType.SkillFTAddHP:
                    soundName = "skill_Add";
                    break;
                case SkillFightType.SkillAddMp:
                    soundName = "skill_Add";
                    break;
                case SkillFightType.SkillFTShield:
                    soundName = "skill_Shield";
                    break;
                case SkillFightType.SkillFTAddDefend:
                    soundName = "skill_Add";
                    break;
                case SkillFightType.SkillAddAttack:
                    soundName = "skill_Add";
                    break;
            }

            UtilityFunc.PlayGameSound(soundName);
        }
    }

    /// <summary>
    /// The cost is the data mpNeed (only if positive) + star * 10 + level * 5 + 10. mpNeed 20, star
    /// 2 and level 3 give 65; a zero or negative mpNeed costs 45 at those values. The level is read
    /// for the current attackRole.
    /// </summary>
    int MpNeed(int skillIds)
    {
        int skillLevel = SkillLevel(skillIds);
        Skill skillCur = FileC.instance.jsonSkillArr[skillIds];
        int mpNeed = 0;
        if (skillCur.mpNeed > 0)
        {
            mpNeed = skillCur.mpNeed + skillCur.star * 10 + skillLevel * 5 + 10;
        }
        else
        {
            mpNeed = skillCur.star * 10 + skillLevel * 5 + 10;
        }

        return mpNeed;
    }

    /// <summary>
    /// The level lookup depends on attackRole's type, so this must run while the caster is
    /// attackRole; any other type stays at level 1.
    /// </summary>
    int SkillLevel(int skillID)     //人物当前技能等级
    {
        int skillLevel = 1;
        switch (attackRole.type)
        {
            case RoleType.RoleTyePlayer:
                skillLevel = UtilityFunc.PlayerSkillLevel(skillID);
                break;
            case RoleType.RoleTyeFriend:
                skillLevel = UtilityFunc.FriendSkillLevel(attackRole.ids, skillID);
                break;
            case RoleType.RoleTyeEnemy:
                skillLevel = UtilityFunc.EnemySkillLevel(attackRole.ids, skillID);
                break;
            default:
                break;
        }
        return skillLevel;
    }

    /// <summary>
    /// Only the player's own role gets a bonus. The value is cast to float before dividing, so a
    /// body bonus of 15 gives 1.15.
    /// </summary>
    float SkillExtraAddPercent(int skillID)       //己方攻击技能的额外加成！
    {
        float extraAddPercent = 1.00f;      //默认没有加成效果
        if (attackRole.type != RoleType.RoleTyePlayer)
        {
            return extraAddPercent;
        }

        int playerBodyLevel = PlayerPrefs.GetInt("playerbodyLevel");
        int playerBodyType = PlayerPrefs.GetInt("playerbodyType");        

        float extraPercentTemp = (float)UtilityFunc.BodyUpForSkill(playerBodyLevel, playerBodyType) / 100;     //体魄对攻击类技能的加成！
        extraAddPercent += extraPercentTemp;

        return extraAddPercent;
    }

    /// <summary>
    /// Each target starts from normal-attack damage. Skill 29 costs the caster half its originHP
    /// (integer) and instead deals half of each target's originHP, cut by damage reduction or set
    /// to 1 under a shield; originHP 800 with reduction 25 gives 300. Skill 33 deals full originHP
    /// to role 79 with a text tip, and skill 39 clears all states and still deals normal damage.
    /// </summary>
    void SkillSpecial(int skillID, List<RoleState> skilledRoles)            //特殊技能
    {
        if (skillID == 29)          //小郭芙蓉自毁技能
        {
            attackRole.Hp -= attackRole.originHP / 2;
        }

        for (int a = 0; a < skilledRoles.Count; a++)
        {
            RoleState skilledRole = skilledRoles[a];
            float x = skilledRole.transform.position.x;
            float y = skilledRole.transform.position.y;

            float damageHP = HPChangeByNormal(attackRole, skilledRole);
            string reduceTip = String.Empty;

            if (skillID == 29)       //小郭芙蓉特殊技能
            {
                damageHP = skilledRole.originHP * 0.5f;
                if (skilledRole.reduceAttackedHP > 0)
                {
                    damageHP = damageHP * (100 - skilledRole.reduceAttackedHP) / 100;
                }
                if (skilledRole.Shield > 0)
                {
                    damageHP = 1;
                }

            }

            if (skillID == 33)      //玄洁傻X
            {
                if(skilledRole.ids == 79)       //打到郭芙蓉，一直接取整了～
                {
                    damageHP = skilledRole.originHP;
                    reduceTip = "燃心之怒！";
                }
            }
            else if (skillID == 39)     //姬健美可以解除所有状态
            {
                skilledRole.ClearAllState();
            }

            // When a text tip is set it replaces the damage number.
            ShowRoleTip(reduceTip != string.Empty ? reduceTip : "-" + (int)damageHP, Color.red, new Vector3(x, y));

            skilledRole.Hp -= (int)damageHP;
        }
    }

    /// <summary>
    /// Skill damage scales normal damage by 100 + baseNum + addNum * (level - 1) percent, then by
    /// the player's body bonus. Base 160 with baseNum 50, addNum 10 and level 3 gives 272; with
    /// 1.15 it gives 312.
    /// </summary>
    void SkillAttack(int skillID, List<RoleState> skilledRoles)           //攻击技能
    {
        for (int a = 0; a < skilledRoles.Count; a++)
        {
            RoleState skilledRole = skilledRoles[a];

            Skill skillCur = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);

            int baseDamage = HPChangeByNormal(attackRole, skilledRole);
            int skillHP = (int)(baseDamage * (100f + skillCur.baseNum + skillCur.addNum * (skillLevel - 1)) / 100f);
            int totalHP = (int)(skillHP * SkillExtraAddPercent(skillID));
            float x = skilledRole.transform.position.x;
            float y = skilledRole.transform.position.y;
            ShowRoleTip("-" + totalHP, Color.red, new Vector3(x, y));

            skilledRole.Hp -= totalHP;
        }

    }

    /// <summary>
    /// Immediate damage is normal damage * (useDrug + 10) / 100 * the body bonus; base 160 with
    /// useDrug 20 gives 48. The same amount is stored as drugHP and charged again each time the
    /// poisoned role acts while Druging is above 0. Druging is baseNum + level / 3 with integer
    /// division, and a new poison overwrites both values.
    /// </summary>
    void SkillDrug(int skillID, List<RoleState> skilledRoles)            //中毒技能
    {
        for (int a = 0; a < skilledRoles.Count; a++)
        {
            RoleState skilledRole = skilledRoles[a];

            Skill skillCur = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);

            int totalHP = (int)(HPChangeByNormal(attackRole, skilledRole) * (attackRole.useDrug + 10) / 100f * SkillExtraAddPercent(skillID));
            float x = skilledRole.transform.position.x;
            float y = skilledRole.transform.position.y;
            ShowRoleTip("-" + totalHP, Color.red, new Vector3(x, y));
            
            skilledRole.drugHP = totalHP;
            skilledRole.Druging = skillCur.baseNum + skillLevel / 3;
            skilledRole.AddState(AddStateType.AddStateTypeDrug,skilledRole.Druging);
            skilledRole.Hp -= totalHP;
        }
    }

    /// <summary>
    /// Each target keeps defendPercent of its current defend, truncated, so repeated casts
    /// compound: 50 becomes 35 and then 24 at 70%.
    /// </summary>
    void SkillReduceDefend(int skillID, List<RoleState> skilledRoles)     //降低防御技能
    {
        for (int a = 0; a < skilledRoles.Count; a++)
        {
            RoleState skilledRole = skilledRoles[a];
            Skill skillCur = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);

            // This is the share of defend that is kept, not the share removed; level and bonus
            // remove more. Example: baseNum 20, addNum 5 and level 3 give 70, so a defend of 50
            // becomes 35. The tip shows 70%.
            float defendPercent = 100 - (skillCur.baseNum + (skillLevel - 1) * skillCur.addNum) * SkillExtraAddPercent(skillID);
            skilledRole.defend = (int)(defendPercent / 100 * skilledRole.defend);
            ShowRoleTip("减防" + (int)defendPercent + "%", Color.red, new Vector3(skilledRole.transform.position.x, skilledRole.transform.position.y));
            skilledRole.AddState(AddStateType.AddStateTypeReduceDefend, 1);
        }
    }

    /// <summary>
    /// Same formula as the defense cut, applied to attack. With a 1.1 body bonus, baseNum 20 at
    /// level 1 keeps 78%, so attack 200 becomes 156.
    /// </summary>
    void SkillReduceAttack(int skillID, List<RoleState> skilledRoles)     //降低攻击技能
    {
        for (int a = 0; a < skilledRoles.Count; a++)
        {
            RoleState skilledRole = skilledRoles[a];
            Skill skillCur = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);

            float attackPercent = 100 - (skillCur.baseNum + (skillLevel - 1) * skillCur.addNum) * SkillExtraAddPercent(skillID);
            skilledRole.attack = (int)(attackPercent / 100 * skilledRole.attack);
            ShowRoleTip("减攻" + (int)attackPercent + "%", Color.red, new Vector3(skilledRole.transform.position.x, skilledRole.transform.position.y));
            skilledRole.AddState(AddStateType.AddStateTypeReduceAttack, 1);
        }
    }

    /// <summary>
    /// Sleeping is set to baseNum + level / 3 before the hit; NextRound passes over a role while
    /// this count is above 0, ticking it down instead. The hit is 30% of normal damage times the
    /// body bonus, so a base of 160 gives 48.
    /// </summary>
    void SkillSleep(int skillID, List<RoleState> skilledRoles)            //定身技能
    {
        for (int a = 0; a < skilledRoles.Count; a++)
        {
            RoleState skilledRole = skilledRoles[a];
            Skill skillCur = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);

            float percent = 0.3f;     //眩晕时候伤害

            skilledRole.Sleeping = skillCur.baseNum + skillLevel / 3;
            Debug.Log("besleep:" + skilledRole.Sleeping);
            skilledRole.AddState(AddStateType.AddStateTypeSleep, skilledRole.Sleeping);
            
            int totalHP = (int)(HPChangeByNormal(attackRole, skilledRole) * percent * SkillExtraAddPercent(skillID));
            float x = skilledRole.transform.position.x;
            float y = skilledRole.transform.position.y;
            ShowRoleTip("眩晕 -" + totalHP, Color.red, new Vector3(x, y));
            skilledRole.Hp -= totalHP;
        }
    }

    /// <summary>
    /// The target's defend is multiplied by (100 + baseNum + (level - 1) * addNum) * bonus percent.
    /// baseNum 20, addNum 5 and level 2 give 125%, so defend 80 becomes 100; with a 1.1 bonus it is
    /// 137.5%, and 110 with a tip of 137%.
    /// </summary>
    void SkillAddDefend(int skillID, List<RoleState> skilledRoles)        //己方加防御技能
    {
        for (int a = 0; a < skilledRoles.Count; a++)
        {
            RoleState skilledRole = skilledRoles[a];
            Skill skillCur = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);

            float defendPercent = (100 + skillCur.baseNum + (skillLevel - 1) * skillCur.addNum) * SkillExtraAddPercent(skillID);
            skilledRole.defend = (int)(defendPercent / 100 * skilledRole.defend);
            ShowRoleTip("加防" + (int)defendPercent + "%", Color.green, new Vector3(skilledRole.transform.position.x, skilledRole.transform.position.y));
            skilledRole.AddState(AddStateType.AddStateTypeAddDefend, 1);
        }
    }

    /// <summary>
    /// Same formula as the defense buff, applied to attack and truncated to an int.
    /// </summary>
    void SkillAddAttack(int skillID, List<RoleState> skilledRoles)        //己方加攻击技能
    {
        for (int a = 0; a < skilledRoles.Count; a++)
        {
            RoleState skilledRole = skilledRoles[a];
            Skill skillCur = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);

            float attackPercent = (100 + skillCur.baseNum + (skillLevel - 1) * skillCur.addNum) * SkillExtraAddPercent(skillID);
            skilledRole.attack = (int)(attackPercent / 100 * skilledRole.attack);
            ShowRoleTip("加攻" + (int)attackPercent + "%", Color.green, new Vector3(skilledRole.transform.position.x, skilledRole.transform.position.y));
            skilledRole.AddState(AddStateType.AddStateTypeAddAttack, 1);
        }
    }

    /// <summary>
    /// Heals a percent of the target's originHP: originHP 600 with baseNum 10, addNum 2 and level 3
    /// gives 14%, so 84.
    /// </summary>
    void SkillAddHP(int skillID, List<RoleState> skilledRoles)            //治疗技能
    {
        for (int a = 0; a < skilledRoles.Count; a++)
        {
            RoleState skilledRole = skilledRoles[a];
            Skill skillCur = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);

            int HP = (int)(skilledRole.originHP * SkillExtraAddPercent(skillID)* (skillCur.baseNum + skillCur.addNum * (skillLevel - 1)) / 100f);
            skilledRole.Hp += HP;
            ShowRoleTip("治疗 +" + HP, Color.green, new Vector3(skilledRole.transform.position.x, skilledRole.transform.position.y));
        }
    }

    /// <summary>
    /// A flat amount with no body bonus: baseNum 30, addNum 10 and level 2 restore 40 MP.
    /// </summary>
    void SkillAddMp(int skillID, List<RoleState> skilledRoles)            //回复内力技能
    {
        for (int a = 0; a < skilledRoles.Count; a++)
        {
            RoleState skilledRole = skilledRoles[a];
            Skill skillCur = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);

            int MP = skillCur.baseNum + skillCur.addNum * (skillLevel - 1);
            skilledRole.Mp += MP;
            ShowRoleTip("内力 +" + MP, Color.green, new Vector3(skilledRole.transform.position.x, skilledRole.transform.position.y));
        }
    }

    /// <summary>
    /// The shield count is overwritten, not added to: baseNum 2, addNum 1 and level 2 give 3.
    /// Normal damage is 0 while it is above 0, and it ticks down in NextRound and ChangeTeamRound.
    /// </summary>
    void SkillShield(int skillID, List<RoleState> skilledRoles)           //加盾技能
    {
        for (int a = 0; a < skilledRoles.Count; a++)
        {
            RoleState skilledRole = skilledRoles[a];
            Skill skillCur = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);

            skilledRole.Shield = skillCur.baseNum + skillCur.addNum * (skillLevel - 1);
            skilledRole.AddState(AddStateType.AddStateTypeShield, skilledRole.Shield);
         }
    }

    /// <summary>
    /// Every target and the attacker bob 0.05 units in the same direction (down for an enemy
    /// attacker, up otherwise) and return over 0.5 seconds via DOTween. A gif plays on each target,
    /// with the to-enemy gif for normal attacks.
    /// </summary>
    void AnimationOfSkill(int skillID, List<RoleState> beSkilledRoles)        //动画效果
    {
        Vector3 attackerPosition = attackRole.gameObject.transform.position;
        float moveLength = attackRole.type == RoleType.RoleTyeEnemy ? (-0.05f) : (0.05f);

        GifType gifType = skillID < 0 ? GifType.GifTypeSkillToEnemy
             : ( (FileC.instance.jsonSkillArr[skillID].toFriend ? GifType.GifTypeSkillToMate : GifType.GifTypeSkillToEnemy) );
        for (int a = 0; a < beSkilledRoles.Count; a++)
        {
            Vector3 attackedPosition = beSkilledRoles[a].gameObject.transform.position;

            GifImage(gifType, attackedPosition, fightPlaceTrans, skillID);

            beSkilledRoles[a].gameObject.transform.DOPath(new[] { new Vector3(attackedPosition.x, attackedPosition.y + moveLength), attackedPosition }, 0.5f);
        }
        attackRole.gameObject.transform.DOPath(new[] { new Vector3(attackerPosition.x, attackerPosition.y + moveLength), attackerPosition }, 0.5f);

        ShowSkillName(skillID);
    }

    /// <summary>
    /// Normal attacks pass a negative ID and show no skill words.
    /// </summary>
    void ShowSkillName(int skillID)     //技能gif旁边的技能说明图
    {
        if (skillID < 0)
        {
            return;
        }
        GameObject fightWordsPre = (GameObject)Resources.Load("Prefabs/FightWords");
        Transform fightWords = Instantiate<Transform>(fightWordsPre.transform, fightPlaceTrans);
        FightWordsOC fightWordsOC = fightWords.GetComponent<FightWordsOC>();
        fightWordsOC.InitView(skillID, roundTime);
    }

    enum GifType
    {
        GifTypeSkillToEnemy,            //技能攻击敌人
        GifTypeDead,                    //死亡
        GifTypeSkillToMate,             //技能作用于队友
    }

    /// <summary>
    /// Spawns a gif image at the position and hands it to ChangeImage; the frame count and file
    /// prefix come from the type.
    /// </summary>
    void GifImage(GifType type,Vector3 position,Transform parent,int skillID = 0)       //展示技能gif图
    {
        GameObject gifImagePre = (GameObject)Resources.Load("Prefabs/GifImage");
        Transform gifImage = Instantiate<Transform>(gifImagePre.transform, position, Quaternion.identity, parent);
        Image gifImageImg = gifImage.GetComponent<Image>();

        int picAmount = 1;
        string preString = string.Empty;
        switch (type)
        {
            case GifType.GifTypeDead:
                picAmount = 8;
                preString = "die";
                break;
            case GifType.GifTypeSkillToEnemy:
                picAmount = 6;
                preString = "nskill";
                break;
            case GifType.GifTypeSkillToMate:
                picAmount = 7;
                preString = "mskill";
                break;
            default:
                break;
        }
        StartCoroutine(ChangeImage(gifImageImg, 0, picAmount, preString));
    }

    /// <summary>
    /// Loads frame prefix + index from Images/Gif and shows each frame for roundTime / (picAmount +
    /// 1) seconds. The six-frame enemy gif runs about 0.21 seconds a frame, then destroys itself
    /// after the last one. Each frame starts a new coroutine for the next.
    /// </summary>
    IEnumerator ChangeImage(Image image, int picIndex, int picAmount, string preString)   //换图片
    {
        image.sprite = Resources.Load("Images/Gif/" + preString + picIndex, typeof(Sprite)) as Sprite;
        yield return new WaitForSeconds(roundTime / (picAmount + 1));
        if (picIndex >= (picAmount - 1))
        {
            Destroy(image.gameObject);
        }
        else
        {
            StartCoroutine(ChangeImage(image, (picIndex + 1), picAmount, preString));
        }
    }

    /// <summary>
    /// Spawns a floating text under the "View" object at the given world position; RoleAddTextOC
    /// sets its text and colour.
    /// </summary>
    void ShowRoleTip(string tipString, Color wordsColor ,Vector3 position)     //增减血量的动态字样
    {
        Transform viewTrans = GameObject.Find("View").transform;
        GameObject addTextPrefab = (GameObject)Resources.Load("Prefabs/RoleAddText");
        Transform roleAddText = Instantiate<Transform>(addTextPrefab.transform, position, Quaternion.identity, viewTrans);
        RoleAddTextOC roleAddTextOC = roleAddText.GetComponent<RoleAddTextOC>();
        roleAddTextOC.initView(tipString, wordsColor);
    }

}
