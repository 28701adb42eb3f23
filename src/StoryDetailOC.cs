/*
 * Chapter detail for one story entry. It shows the text, checks whether the chapter's task is met,
 * and grants the reward, which advances "playerStoryIndex" by one and opens PrizeGet. A chapter
 * can be acted on only while the saved index equals ids; lower chapters count as finished. Choice
 * chapters show four answer buttons instead of the prize button: a right answer leads to the
 * reward, while a wrong one shows a reply and still advances the index. Movie chapters open the
 * ending.
 */
using UnityEngine;
using UnityEngine.UI;


public class StoryDetailOC : MonoBehaviour
{
    /// <summary>
    /// Index into jsonStoryArr, also compared with "playerStoryIndex"; the caller must set it
    /// before InitView.
    /// </summary>
    public int ids;
    public Text nameText;
    public Text desText;
    public Button prizeBtn;
    public Button selectBtn0;
    public Button selectBtn1;
    public Button selectBtn2;
    public Button selectBtn3;
    public Button closeBtn;
    public Image btnBg;
    public Image bg2;

    public void InitView()
    {
        Story curStory = FileC.instance.jsonStoryArr[ids];
        nameText.text = curStory.name;
        desText.text = UtilityFunc.StringTransform(curStory.des);
        // The label reads "claim" only for the current chapter and "done" otherwise. Story 65 then
        // overrides it. The 65 and 77 checks use the story record's own ids, not this field.
        if (PlayerPrefs.GetInt("playerStoryIndex") == ids)
        {
            prizeBtn.GetComponentInChildren<Text>().text = "领取奖励";
        }
        else
        {
            prizeBtn.GetComponentInChildren<Text>().text = "已完成";
        }
        if (curStory.ids == 65)
        {
            prizeBtn.GetComponentInChildren<Text>().text = "有缘再见";
        }

        if(curStory.ids == 77)
        {
            bg2.gameObject.SetActive(true);
        }


        prizeBtn.onClick.AddListener(()=>
        {
            GetPrize();
        });

        closeBtn.onClick.AddListener(()=> 
        {
            Destroy(this.gameObject);
        });

        //show multi-btn
        if(curStory.taskType == StoryTaskType.StoryTaskTypeBtns)
        {
            // The button string must split into at least four parts, because indexes 0 to 3 are
            // read.
            string[] btnTexts = UtilityFunc.StringToStringArray(curStory.button);

            selectBtn0.GetComponentInChildren<Text>().text = btnTexts[0];
            selectBtn1.GetComponentInChildren<Text>().text = btnTexts[1];
            selectBtn2.GetComponentInChildren<Text>().text = btnTexts[2];
            selectBtn3.GetComponentInChildren<Text>().text = btnTexts[3];


            selectBtn0.onClick.AddListener(()=> 
            {
                GetPrizeByBtn(0);
            });
            selectBtn1.onClick.AddListener(() =>
            {
                GetPrizeByBtn(1);
            });
            selectBtn2.onClick.AddListener(() =>
            {
                GetPrizeByBtn(2);
            });
            selectBtn3.onClick.AddListener(() =>
            {
                GetPrizeByBtn(3);
            });

            prizeBtn.gameObject.SetActive(false);
        }
        else
        {
            selectBtn0.gameObject.SetActive(false);
            selectBtn1.gameObject.SetActive(false);
            selectBtn2.gameObject.SetActive(false);
            selectBtn3.gameObject.SetActive(false);
        }

        // This call can run FriendStateChange for chapters 76 and 92 just by opening the panel
        // while they are current and met.
        if (CanGetPrize())
        {
            btnBg.sprite = Resources.Load<Sprite>("Images/Bg/bg_relative2");
        }
    }

    /// <summary>
    /// Advances the saved index before opening PrizeGet for this chapter, then closes this panel,
    /// so the chapter reads as finished afterward.
    /// </summary>
    void PrizeGetView()
    {
        PlayerPrefs.SetInt("playerStoryIndex", ids + 1);
        PlayerPrefs.Save();


        Transform father = GameObject.Find("View").transform;

        GameObject prefab = (GameObject)Resources.Load("Prefabs/PrizeGet");

        Transform prizeView = Instantiate(prefab.transform, father);

        PrizeGetOC prizeGetOC = prizeView.GetComponent<PrizeGetOC>();

        prizeGetOC.ids = ids;

        prizeGetOC.initView();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// An answer is refused once the saved index has passed this chapter. taskNeed holds the
    /// correct button index as text.
    /// </summary>
    void GetPrizeByBtn(int btnIndex)
    {
        if (PlayerPrefs.GetInt("playerStoryIndex") > ids)//event has gone
        {
            UtilityFunc.ShowTipText("事件已过期！");
            return;
        }

        Story curStory = FileC.instance.jsonStoryArr[ids];

        int rightSelectIndex = int.Parse(curStory.taskNeed);

        if (btnIndex == rightSelectIndex)
        {
            PrizeGetView();
        }
        else
        { 
            // The wrong-answer reply is the third entry, index 2, of replyContent.
            string[] replies = UtilityFunc.StringToStringArray(curStory.replyContent);

            UtilityFunc.ShowTipText(UtilityFunc.StringTransform(replies[2]));

            PlayerPrefs.SetInt("playerStoryIndex", ids + 1);
            PlayerPrefs.Save();

            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Only the current chapter can qualify. Goods and many-roles tasks need at least taskNeedNum
    /// of item taskNeed. Friend tasks need a friend level above 0, pref tasks need the PlayerPrefs
    /// key named by taskNeed above 0, and fight tasks need the place level above 0. Movie tasks
    /// always pass, and any other type fails.
    /// </summary>
    bool CanGetPrize()
    {
        bool canGet = false;
        if (PlayerPrefs.GetInt("playerStoryIndex") == ids)
        {
            Story curStory = FileC.instance.jsonStoryArr[ids];

            string needID = curStory.taskNeed;

            int needNum = curStory.taskNeedNum;

            switch (curStory.taskType)
            {
                case StoryTaskType.StoryTaskTypeGoods:

                    if (UtilityFunc.GoodsAmount(int.Parse(needID)) >= needNum)
                    {
                        canGet = true;
                        if (ids == 76)
                            UtilityFunc.FriendStateChange(5, 0);
                    }
                    break;
                case StoryTaskType.StoryTaskTypeFriend:
                    if (UtilityFunc.FriendLevel(int.Parse(needID)) > 0)
                        canGet = true;
                    break;
                case StoryTaskType.StoryTaskTypePref:
                    if (PlayerPrefs.GetInt(needID) > 0)
                        canGet = true;
                    break;
                case StoryTaskType.StoryTaskTypeFight:
                    if (UtilityFunc.PlaceLevel(int.Parse(needID)) > 0)
                    {
                        canGet = true;
                        if (ids == 92)
                            UtilityFunc.FriendStateChange(5, 0);
                    }
                    break;

                case StoryTaskType.StoryTaskTypeManyRoles:
                    if (UtilityFunc.GoodsAmount(int.Parse(needID)) >= curStory.taskNeedNum)
                    {
                        canGet = true;
                    }
                    break;
                case StoryTaskType.StoryTaskTypeMovie:
                    canGet = true;
                    break;
                   
            }
        }

        return canGet;
    }

    /// <summary>
    /// Movie chapters skip every check and just open the movie. Goods chapters consume the required
    /// goods before the reward view; other types keep their items.
    /// </summary>
    void GetPrize()
    {
        Story curStory = FileC.instance.jsonStoryArr[ids];

        if (curStory.taskType == StoryTaskType.StoryTaskTypeMovie)
        {
            Ending();
            return;
        }

        if (PlayerPrefs.GetInt("playerStoryIndex") == ids)
        {
            if (CanGetPrize())
            {
                if (curStory.taskType == StoryTaskType.StoryTaskTypeGoods)
                {

                    string needID = curStory.taskNeed;

                    int needNum = curStory.taskNeedNum;
                    UtilityFunc.ChangeGoods(int.Parse(needID), -needNum);
                }

                PrizeGetView();
            }
            else
            {
                UtilityFunc.ShowTipText("要求还没达到哦~");


            }
        }
        else
        {


            UtilityFunc.ShowTipText("已完结");

        }
    }

    void Ending()
    {
        GameObject movie = (GameObject)Resources.Load("Prefabs/Movie");
        Instantiate(movie.transform, GameObject.Find("View").transform);

    }



}
