/*
 * A battle result panel. InitView shows each reward with a "+" sign, the win or lose image and an
 * extra note, plays the win or lose sound, and decides whether a next-fight button appears. Start
 * hooks the back button, which loads the Map or JiangHu scene from UtilityC.instance.prePlace.
 * Each AddGoods call grants items and adds one GoodsRect to the list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FightResultOC : MonoBehaviour
{
    public Text moneyText;
    public Text expText;
    public Text bodyText;
    public Text wxdText;
    public Text honorText; //声望
    public Text snText;    //额外提示用的

    public Button backBtn;
    public Button nextBtn;

    public Image resultImg;
    public Transform goodsContent;

    void Start()
    {
        UtilityWork();
    }

    public void InitView(bool win, int money, int exp, int body, int wxd, int honor, string extraSNText, UnityEngine.Events.UnityAction fightNext)
    {
        moneyText.text = "+" + money;
        expText.text = "+" + exp;
        bodyText.text = "+" + body;
        wxdText.text = "+" + wxd;
        honorText.text = "+" + honor;
        snText.text = extraSNText;
        resultImg.sprite = Resources.Load("Images/Bg/" + (win ? "bg_win" : "bg_lose"), typeof(Sprite)) as Sprite;

        //自动显示是否闯关
        bool autoFightNext = false;
        int preChapter = UtilityC.instance.preChapter;
        int preLevel = UtilityC.instance.preLevel;
        // Next is offered only on a win with preChapter ≥ 0 and preLevel below the chapter's last
        // fighter index. For example, with 5 fighters, preLevel 3 shows it and preLevel 4 does
        // not.
        if ((preChapter >= 0) && (preLevel < UtilityFunc.StringToStringArray(FileC.instance.jsonTxdyArr[preChapter].fighters).Length - 1) && win)
        {
            autoFightNext = true;
        }
        //自动强制开战去拼房
        if (UtilityC.instance.prePlace == -2)
        {
            autoFightNext = false;
        }

        if (autoFightNext)
        {
            nextBtn.onClick.AddListener(fightNext);
        }
        else
        {
            nextBtn.gameObject.SetActive(false);
            // With the next button hidden, the back button moves to world x 0.
            backBtn.transform.position = new Vector3(0, backBtn.transform.position.y);
        }
        //音效play
        UtilityFunc.PlayGameSound(win ? "win" : "lose");
    }

    private void UtilityWork()
    {
        backBtn.onClick.AddListener(() =>
        {
            // A prePlace of 0 or more, or -2, returns to Map; any other value, such as -1, goes to
            // JiangHu.
            if (UtilityC.instance.prePlace >= 0 || UtilityC.instance.prePlace == -2)
            {
                SceneManager.LoadScene("Map", LoadSceneMode.Single);
            }
            else
            {
                SceneManager.LoadScene("JiangHu", LoadSceneMode.Single);
            }
        });
    }

    public void AddGoods(int goodsID, int goodsNum)
    {
        // The items are granted here, at display time. canShowDetail is set before InitView runs.
        UtilityFunc.ChangeGoods(goodsID, goodsNum);
        GameObject goodsPre = Resources.Load<GameObject>("Prefabs/GoodsRect");
        Transform goods = Instantiate(goodsPre.transform, goodsContent);
        GoodsOC goodsOC = goods.GetComponent<GoodsOC>();
        goodsOC.canShowDetail = false;
        goodsOC.InitView(goodsID, goodsNum, false);
    }
}
