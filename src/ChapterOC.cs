/*
 * List cell for one chapter. InitView shows the name, description, image, a suggested level and
 * progress from PlayerPrefs. A click opens ChapterDetail under the View object for the same
 * chapter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChapterOC : MonoBehaviour, IPointerClickHandler
{
    public Image chapterImg;
    public Text nameText;
    public Text desText;
    public Text goodsText;
    public Text levelText;
    private int ids;

    public void InitView(int chapterID)
    {
        this.ids = chapterID;
        Txdy txdy = FileC.instance.jsonTxdyArr[chapterID];
        nameText.text = txdy.name;
        desText.text = txdy.des;
        // Suggested level is ids * 7 + 1, so chapter ids 2 shows 15.
        goodsText.text = "建议等级:" + (txdy.ids*7+1).ToString();
        chapterImg.sprite = (Resources.Load("Images/Chapter/chapter" + chapterID, typeof(Sprite)) as Sprite);
        int playTxdy = PlayerPrefs.GetInt("playerTxdyChapter");
        int playTxdyLevel = PlayerPrefs.GetInt("playerTxdyChapterLevel");
        int curLen = UtilityFunc.StringToStringArray(txdy.fighters).Length;
        // Chapters before the saved chapter show as cleared. Otherwise the saved zero-based stage
        // plus one is shown over the stage count, so stage 2 of 5 shows 3/5.
        if (chapterID >= playTxdy)
        {
            levelText.text = "关卡:" + (playTxdyLevel+1) + "/" + curLen;
        }
        else
        {
            levelText.text = "已通关";
        }

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ShowDetail();
    }

    private void ShowDetail()
    {
        Transform parent = GameObject.Find("View").transform;
        GameObject prefab = (GameObject)Resources.Load("Prefabs/ChapterDetail");
        Transform detail = UnityEngine.Object.Instantiate<Transform>(prefab.transform, parent);
        ChapterDetailOC detailOC = detail.GetComponent<ChapterDetailOC>();
        detailOC.InitView(this.ids);
    }

}
