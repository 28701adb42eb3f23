/*
 * Shows one chapter's detail panel. InitView puts a ChapterRoles cell in the scroll view for each
 * stage team, and Start wires close plus three sweep buttons for 10, 50 and 100 rounds. SaoDang
 * checks progress and the money balance, charges for all rounds up front, shows a FullScreenBg
 * overlay and starts StartSaoDang. That coroutine grants one round's rewards per second and
 * restarts itself for the next round until the count is reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChapterDetailOC : MonoBehaviour
{
    public Button closeBtn;
    public Button sd1;
    public Button sd2;
    public Button sd3;
    public Transform svContent;
    public Text nameText;
    public Text snText;
    /// <summary>
    /// Chapter index set by InitView and read by the sweep checks.
    /// </summary>
    public int ids;

    private void Start()
    {
        this.UtilityWork();
    }

    private void UtilityWork()
    {
        closeBtn.onClick.AddListener(delegate ()
        {
            Destroy(gameObject);
        });
        sd1.onClick.AddListener(delegate ()
        {
            SaoDang(10);
        });
        sd2.onClick.AddListener(delegate ()
        {
            SaoDang(50);
        });
        sd3.onClick.AddListener(delegate ()
        {
            SaoDang(100);
        });
    }

    /// <summary>
    /// Auto-clears the given rounds. Chapters past the saved progress are refused, and so is the
    /// current chapter until every stage in it has been beaten.
    /// </summary>
    private void SaoDang(int rounds)
    {
        if (this.ids > PlayerPrefs.GetInt("playerTxdyChapter"))
        {
            UtilityFunc.ShowTipText("尚未通关！");
            return;
        }
        Txdy txdy = FileC.instance.jsonTxdyArr[this.ids];
        int len = UtilityFunc.StringToStringArray(txdy.fighters).Length;
        if (this.ids == PlayerPrefs.GetInt("playerTxdyChapter") && PlayerPrefs.GetInt("playerTxdyChapterLevel") < len)
        {
            UtilityFunc.ShowTipText("尚未通关！");
            return;
        }
        // Costs 100 money per round, taken before any round runs; 50 rounds need 5000.
        int needMoney = 100 * rounds;
        int haveMoney = PlayerPrefs.GetInt("playermoney");
        if (haveMoney >= needMoney)
        {
            UtilityFunc.ChangePointGoods(PointGoodsType.PointGoodsMoney, -needMoney);
            GameObject prefab = (GameObject)Resources.Load("Prefabs/FullScreenBg");
            Instantiate<Transform>(prefab.transform, GameObject.Find("View").transform);
            StartCoroutine(StartSaoDang(rounds, 1));
        }
        else
        {
            UtilityFunc.ShowTipText("铜币不足哦！");
            return;
        }
    }

    private System.Collections.IEnumerator StartSaoDang(int amount, int startIndex)
    {
        Debug.Log("扫荡第几次：" + startIndex);
        float insistTime = 1f;
        Txdy txdy = FileC.instance.jsonTxdyArr[this.ids];
        string[] fighterArr = UtilityFunc.StringToStringArray(txdy.fighters);
        // Round n fights team n modulo the team count, so with three teams rounds 1, 2 and 3 use
        // teams 1, 2 and 0.
        int[] fighters = UtilityFunc.StringToIntArray(fighterArr[startIndex % fighterArr.Length]);
        int allLevel = 0;
        int TopLevel = 0;
        int exp = 0;
        int wxd = 5;
        // Exp is six per enemy level. Levels 5 and 8 give 78 exp, allLevel 13 and TopLevel 8, and
        // the last two pick the prize goods.
        foreach (int role in fighters)
        {
            Role roleTemp = FileC.instance.jsonRoleArr[role];
            exp += roleTemp.level * 6;
            allLevel += roleTemp.level;
            if (roleTemp.level > TopLevel)
            {
                TopLevel = roleTemp.level;
            }
        }
        int goodsId = UtilityFunc.PrizeIDByEnemyData(allLevel, TopLevel);
        string expString = "经验 +" + exp;
        bool isLevelUp = UtilityFunc.AddPlayerExp(exp);
        UtilityFunc.ChangePointGoods(PointGoodsType.PointGoodsWXD, wxd);
        string goodsString = FileC.instance.jsonGoodsArr[goodsId].name + " +1";
        UtilityFunc.ChangeGoods(goodsId, 1);
        string otherString = string.Empty;
        // Random.Range(0, 100) gives 0 to 99, so with luck 0 only 81 to 99 pass, a 19% chance;
        // each luck point adds one passing value. Goods 51 or 52 come at even odds, in amounts of
        // 1 or 2, because the int upper bound is excluded.
        if (Random.Range(0, 100) > (80 - PlayerPrefs.GetInt("playerluck")))
        {
            int otherGoods = Random.Range(0, 2) == 1 ? 51 : 52;
            int otherAmount = Random.Range(1, 3);
            UtilityFunc.ChangeGoods(otherGoods, otherAmount);
            otherString = (otherGoods == 51 ? "鲜花" : "美酒") + " +" + otherAmount;
        }
        UtilityFunc.ShowTimeTipText("第" + startIndex + "次扫荡：" + expString + " ,武学点+5," + goodsString + " ," + otherString, insistTime);
        startIndex++;
        // On level-up the fight data is refreshed before the animation plays.
        if (isLevelUp)
        {
            UtilityFunc.FightDataRefresh();
            UtilityFunc.LevelUpGif();
        }
        yield return new WaitForSeconds(insistTime);
        // startIndex has already been advanced, so rounds 1 to amount run. After the last one, the
        // finish step clears the added-thing state and shows the done tip.
        if (startIndex <= amount)
        {
            StartCoroutine(StartSaoDang(amount, startIndex));
        }
        else
        {
            UtilityFunc.ClearAddThing();
            UtilityFunc.ShowTipText("扫荡完成！");
        }
    }

    /// <summary>
    /// Each stage cell gets the chapter, its zero-based stage index and its team of role IDs.
    /// </summary>
    public void InitView(int chapterID)
    {
        this.ids = chapterID;
        Txdy txdy = FileC.instance.jsonTxdyArr[chapterID];
        nameText.text = txdy.name;
        snText.text = "点击人物即可闯关，每次扫荡需要铜币" + 100 + ".";
        string[] fightersArr = UtilityFunc.StringToStringArray(txdy.fighters);
        for (int i = 0; i < fightersArr.Length; i++)
        {
            int[] team = UtilityFunc.StringToIntArray(fightersArr[i]);
            GameObject rolePrefab = (GameObject)Resources.Load("Prefabs/ChapterRoles");
            Transform roleTransform = UnityEngine.Object.Instantiate<Transform>(rolePrefab.transform, svContent);
            ChapterRolesOC roleOC = roleTransform.GetComponent<ChapterRolesOC>();
            roleOC.InitView(this.ids, i, team);
        }
    }
}
