/*
 * Runs an item puzzle for a place. InitView reads the place's typeNumList, shows the title and
 * enables one slot button per expected item. Clicking a slot records its index and opens the
 * GoodsChoose prefab; ChangePic then puts the picked goods image on that slot and stores its ID in
 * answerList. The confirm button checks the stored IDs in order against the expected ones. On a
 * full match it grants the reward, advances the place level and closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnGoodsOC : MonoBehaviour
{
    public Button btn1;
    public Button btn2;
    public Button btn3;
    public Button btn4;
    public Button btn5;
    public Text text1;
    public Text text2;
    public Text text3;
    public Text text4;
    public Text text5;
    public Button sureBtn;
    public Button cancelBtn;
    public Text titleText;

    private int chooseIndex;
    /// <summary>
    /// Place index kept so TestAnswer can reread the same typeNumList.
    /// </summary>
    private int placeIds;
    /// <summary>
    /// Picked goods ID per slot, 0 until chosen; slot n is stored at index n - 1.
    /// </summary>
    private List<int> answerList;

    public BtnGoodsOC()
    {
        // Starts at slot 1, so a ChangePic before any slot click fills the first slot.
        this.chooseIndex = 1;
        this.answerList = new List<int> { 0, 0, 0, 0, 0 };
    }

    public void InitView(int placeID)
    {
        this.placeIds = placeID;
        Place place = FileC.instance.jsonPlaceArr[placeID];
        // Layout is [0] reward goods ID, [1] reward count, [2] title, then pairs of expected goods
        // ID and slot label from index 3. With seven entries the loop runs for i = 3 and 5,
        // enabling btn1 labelled typeNums[4] and btn2 labelled typeNums[6].
        string[] typeNums = UtilityFunc.StringToStringArray(place.typeNumList);
        titleText.text = typeNums[2];
        for (int i = 3; i < typeNums.Length; i += 2)
        {
            // Maps i to a slot number: 3 gives 1, 5 gives 2, and so on up to 11 giving 5.
            switch ((i - 1) / 2)
            {
                case 1:
                    this.btn1.gameObject.SetActive(true);
                    this.btn1.onClick.AddListener(delegate
                    {
                        this.ShowGoodsChoose(1);
                    });
                    this.text1.text = typeNums[(i + 1)];
                    break;
                case 2:
                    this.btn2.gameObject.SetActive(true);
                    this.btn2.onClick.AddListener(delegate
                    {
                        this.ShowGoodsChoose(2);
                    });
                    this.text2.text = typeNums[(i + 1)];
                    break;
                case 3:
                    this.btn3.gameObject.SetActive(true);
                    this.btn3.onClick.AddListener(delegate
                    {
                        this.ShowGoodsChoose(3);
                    });
                    this.text3.text = typeNums[(i + 1)];
                    break;
                case 4:
                    this.btn4.gameObject.SetActive(true);
                    this.btn4.onClick.AddListener(delegate
                    {
                        this.ShowGoodsChoose(4);
                    });
                    this.text4.text = typeNums[(i + 1)];
                    break;
                case 5:
                    this.btn5.gameObject.SetActive(true);
                    this.btn5.onClick.AddListener(delegate
                    {
                        this.ShowGoodsChoose(5);
                    });
                    this.text5.text = typeNums[(i + 1)];
                    break;
            }
        }
        this.sureBtn.onClick.AddListener(this.TestAnswer);
        this.cancelBtn.onClick.AddListener(delegate
        {
            UnityEngine.Object.Destroy(base.gameObject);
        });
    }

    private void ShowGoodsChoose(int btnIndex)
    {
        this.chooseIndex = btnIndex;
        GameObject prefab = (GameObject)Resources.Load("Prefabs/GoodsChoose");
        UnityEngine.Object.Instantiate<Transform>(prefab.transform, GameObject.Find("View").transform);
    }

    private void TestAnswer()
    {
        bool allMatch = true;
        Place place = FileC.instance.jsonPlaceArr[this.placeIds];
        string[] typeNums = UtilityFunc.StringToStringArray(place.typeNumList);
        // The expected ID at typeNums[i] must equal the pick in slot (i - 3) / 2. With seven
        // entries, typeNums[3] is checked against answerList[0] and typeNums[5] against
        // answerList[1]; the first mismatch stops the check.
        for (int i = 3; i < typeNums.Length; i += 2)
        {
            if (int.Parse(typeNums[i]) != this.answerList[(i - 3) / 2])
            {
                allMatch = false;
                break;
            }
        }
        if (allMatch)
        {
            int rewardID = int.Parse(typeNums[0]);
            int rewardNum = int.Parse(typeNums[1]);
            // The reward is granted before the place level rises and the gain is shown.
            UtilityFunc.ChangeGoods(rewardID, rewardNum);
            UtilityFunc.PlaceLevelAdd(this.placeIds);
            UtilityFunc.ShowGoodsGet(rewardID, rewardNum);
            UnityEngine.Object.Destroy(base.gameObject);
        }
        else
        {
            UtilityFunc.ShowTipText("不对哦~");
        }
    }

    public void ChangePic(int goodsID)
    {
        Button button = null;
        switch (this.chooseIndex)
        {
            case 1:
                button = this.btn1;
                break;
            case 2:
                button = this.btn2;
                break;
            case 3:
                button = this.btn3;
                break;
            case 4:
                button = this.btn4;
                break;
            case 5:
                button = this.btn5;
                break;
        }
        // An index outside 1 to 5 leaves no button, so nothing changes.
        if (button == null)
        {
            return;
        }
        Image image = button.GetComponent<Image>();
        image.sprite = (Resources.Load("Images/Goods/goods" + goodsID + "m", typeof(Sprite)) as Sprite);
        this.answerList[this.chooseIndex - 1] = goodsID;
    }

}
