/*
 * Drives the map scene. It draws the player's current place as a 4 by 4 grid of cells, lets the
 * player select a cell, and turns that selection into actions on the main, task and add buttons.
 * ShowMap and PlaceNPCMap rebuild the grid from a place's typeList and typeNumList, and store the
 * shown place under the "playerpreplace" PlayerPrefs key, which later handlers read back to learn
 * which map is open. OnCellSelected records selectedCellID and configures the buttons. The click
 * handlers then dispatch on the selected place's type or on the story entry at "playerStoryIndex".
 * Progress such as story index, sect, currency and place levels is kept in PlayerPrefs and the
 * shared FileC and UtilityC instances.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class MapSC : MonoBehaviour
{
    public Button topMapBtn;
    public Text titleText,mainBtnText, taskBtnText, cellDesText, addBtnText, liuyanText;
    public Button mainBtn, taskBtn,addBtn,upBtn;
    /// <summary>
    /// View hosts the top map chooser, PlacePanel holds the grid cells, and thingContent holds the
    /// list of roles or goods for the selected place.
    /// </summary>
    public Transform View, Utility, PlacePanel, PlaceInfo, thingSV, thingContent, selectedOutLine;
    /// <summary>
    /// Id of the last clicked cell. It is a role id while an NPC map is open and a place id
    /// otherwise. MainBtnDoing, AddBtnDoing and ComplexPlaceAnswer all act on it, so OnCellSelected
    /// must set it before those buttons are pressed.
    /// </summary>
    public int selectedCellID;
    public Button mapBtn, JHBtn, skillBtn, infoBtn, friendsBtn,toHomeBtn;
    /// <summary>
    /// Last non-empty text entered in the answer dialog. It lives only as long as this component,
    /// so it is empty again each time the scene loads.
    /// </summary>
    private string answerString = string.Empty;
    /// <summary>
    /// Height of the grid area; AddMapCell divides it by 4 to get each row's height.
    /// </summary>
    private float placePanelH = 470f;
    /// <summary>
    /// Count of presses for the CheckNoTran complex kind. It is not saved, so it restarts at 0 on
    /// each scene load, and every place of that kind shares it.
    /// </summary>
    private int increaseNum;

    /// <summary>
    /// Unity calls this once when the scene starts; all setup is done in InitView.
    /// </summary>
    void Start()
    {
        Debug.Log("MapSC");
        InitView();
    }
    void InitView()
    {
        // Listeners are added once per scene load, because AddListener accumulates; calling
        // UtilityDoing or MenuBtnWork a second time would attach every handler twice.
        UtilityDoing();
        MenuBtnWork();
        // The last visited place survives scene changes through PlayerPrefs. A fresh save reads 0,
        // so place 0 must exist. An NPC map's cells are roles, so it is shown as one.
        int placeID = PlayerPrefs.GetInt("playerpreplace");
        if (FileC.instance.jsonPlaceArr[placeID].type == PlaceType.PlaceTypeNPCMap)
        {
            PlaceNPCMap(placeID);
        }
        else
        {
            ShowMap(placeID);
        }
        StartAddThings();
    }
    private void MenuBtnWork()
    {
        // Each menu button replaces the whole scene with LoadSceneMode.Single, which destroys this
        // component along with its unsaved fields such as increaseNum and answerString.
        infoBtn.onClick.AddListener(delegate ()
        {
            SceneManager.LoadScene("Info", LoadSceneMode.Single);
        });
        JHBtn.onClick.AddListener(delegate ()
        {
            SceneManager.LoadScene("JiangHu", LoadSceneMode.Single);
        });
        skillBtn.onClick.AddListener(delegate ()
        {
            SceneManager.LoadScene("Skill", LoadSceneMode.Single);
        });
        friendsBtn.onClick.AddListener(delegate ()
        {
            SceneManager.LoadScene("Friends", LoadSceneMode.Single);
        });
        toHomeBtn.onClick.AddListener(delegate ()
        {
            SceneManager.LoadScene("Main", LoadSceneMode.Single);
        });
    }
    //剧情需要添加
    private void StartAddThings()
    {
        // At story index 48 this overlay is added under the object named "View". It matches the
        // music change that UtilityDoing makes for the same index, and an object with that name
        // must exist in the scene.
        if (PlayerPrefs.GetInt("playerStoryIndex") == 48)
        {
            GameObject prefabBgAlpha = Resources.Load("Prefabs/BgAlpha") as GameObject;
            Instantiate(prefabBgAlpha.transform, GameObject.Find("View").transform);
        }
    }
    //通用的按钮处理
    void UtilityDoing()
    {
        topMapBtn.onClick.AddListener(TopMap);
        upBtn.onClick.AddListener(ToUpPlace);
        mainBtn.onClick.AddListener(MainBtnDoing);
        taskBtn.onClick.AddListener(taskBtnDoing);
        addBtn.onClick.AddListener(AddBtnDoing);
        // Reads the same saved place as InitView, so the title is set before ShowMap or
        // PlaceNPCMap sets it again.
        int placeID = PlayerPrefs.GetInt("playerpreplace");
        Place place = FileC.instance.jsonPlaceArr[placeID];
        titleText.text = place.name;
        if (PlayerPrefs.GetInt("playerStoryIndex") == 48)
        {
            // The danger track replaces the background clip only when the "bgMusicOn" preference
            // is on; otherwise the music source is left as it is.
            if (UtilityFunc.BoolValueOfPref("bgMusicOn"))
            {
                FileC.instance.bgMusic.clip = Resources.Load("bgdanger", typeof(AudioClip)) as AudioClip;
                FileC.instance.bgMusic.Play();
            }
        }
    }
    void LiuYanDoing()
    {
        // Random.Range with int bounds excludes the upper bound, so r is 0 or 1 and a rumour
        // appears on about half of the redraws.
        int r = UnityEngine.Random.Range(0, 2);
        if (r == 1)
        {
            liuyanText.text = LiuyanText();
            // The sequence brings the text to full opacity in 0.01 s, holds it for 4 s, then fades
            // it out over 0.5 s, leaving it transparent until the next rumour.
            Sequence s = DOTween.Sequence();
            s.Append(liuyanText.DOFade(1, 0.01f));
            s.AppendInterval(4f);
            s.Append(liuyanText.DOFade(0, 0.5f));
        }
    }
    /// <summary>
    /// Returns rumours in a fixed rotation, not at random. The saved index picks the entry, then
    /// advances and wraps to 0. With 23 entries, an index of 22 returns the last entry and stores
    /// 0, so the next call starts over.
    /// </summary>
    string LiuyanText()
    {
        string liuyan = string.Empty;
        int index = PlayerPrefs.GetInt("playerliuyanIndex");
        string[] liuyans = new string[]
        {
            "最近江湖好像不太平啊！",
            "女娃娃也一定要学武，世道太乱！",
            "流言：郑浪真是太浪了，经常骗女孩子",
            "二狗子经常吹牛自己天下第一",
            "江南好地方啊~",
            "告示：抓做淫贼，直接阉割！",
            "想赚大钱吗？那就来加盟【老王烧饼】",
            "九王爷也是一个有想法的人",
            "听说【无双诀】就在桃花岛！",
            "某侠客：【无双诀】威力太恐怖了！",
            "辛十九的燃心诀是一门奇特的功夫",
            "遇到极恶仇敌时，【燃心诀】无限制爆发",
            "白刹鬼堡？！千万别去！",
            "传言【白起之刃】被镇压在中原某处！",
            "独孤之人，非丑必帅！",
            "无双刀好像又出世了！",
            "传闻【无双刀】有两把！",
            "请不要忘记初心！",
            "千万别信那些江湖术士！",
            "你知道【玄天经】吗？！",
            "【玄天经】乃无上心法！",
            "想要玄天经，就得打败【血书老祖】",
            "一人，一酒，一剑天涯！"
        };
        liuyan = liuyans[index];
        index++;
        if (index >= liuyans.Length)
        {
            index = 0;
        }
        PlayerPrefs.SetInt("playerliuyanIndex", index);
        return liuyan;
    }
    //地图相关
    public void ShowMap(int placeID)
    {
        // Old cells are cleared and the place is saved before drawing, so a later scene load,
        // ToUpPlace or MainBtnDoing sees this place as the current one.
        Debug.Log("placeMap:" + placeID);
        ClearOldPlace();
        Place place = FileC.instance.jsonPlaceArr[placeID];
        PlayerPrefs.SetInt("playerpreplace", placeID);
        titleText.text = place.name;
        // The two lists are read in parallel: entry i of typeList is a child place id and entry i
        // of typeNumList is its grid point, so both need the same number of entries.
        int[] placeIdsArray = UtilityFunc.StringToIntArray(place.typeList);
        int[] pointsArray = UtilityFunc.StringToIntArray(place.typeNumList);
        for (int i = 0; i < placeIdsArray.Length; i++)
        {
            int childPlaceID = placeIdsArray[i];
            bool visible = false;
            Place placeChild = FileC.instance.jsonPlaceArr[childPlaceID];
            // A child with hide set to 1 is drawn only when its need condition holds; any other
            // hide value draws it. need selects the check and needNum is the value compared. A
            // need value with no case leaves the child hidden.
            if (placeChild.hide == 1)
            {
                switch (placeChild.need)
                {
                    case (int)PlaceNeedType.placeNeedTypeWeather:
                        if (UtilityC.instance.weather == (UtilityC.Weather)placeChild.needNum)
                        {
                            visible = true;
                        }
                        break;
                    case (int)PlaceNeedType.placeNeedTypeHour:
                        // Compares against the device's local hour. A needNum of 23 shows the
                        // place only when the map is drawn between 23:00 and 23:59, and it stays
                        // shown until the next redraw.
                        if (System.DateTime.Now.Hour == placeChild.needNum)
                        {
                            visible = true;
                        }
                        break;
                    //剧情影响地图
                    case (int)PlaceNeedType.placeNeedTypeBorn:
                        if (UnityEngine.PlayerPrefs.GetInt("playerborn") == placeChild.needNum)
                        {
                            visible = true;
                        }
                        break;
                    case (int)PlaceNeedType.placeNeedTypeStory:
                        // Story conditions are a threshold: once the story index reaches needNum,
                        // the place stays visible for the rest of the game.
                        if (PlayerPrefs.GetInt("playerStoryIndex") >= placeChild.needNum)
                        {
                            visible = true;
                        }
                        break;
                    case (int)PlaceNeedType.placeNeedTypeFriend:
                        // The place appears only when FriendState returns exactly 1 for that id.
                        if (UtilityFunc.FriendState(placeChild.needNum) == 1)
                        {
                            visible = true;
                        }
                        break;
                }
            }
            else
            {
                visible = true;
            }
            if (visible)
            {
                AddMapCell(childPlaceID, pointsArray[i]);
            }
        }
        LiuYanDoing();
    }
    void AddMapCell(int cellID, int point)
    {
        //根据point计算出位置
        GameObject prefab = Resources.Load("Prefabs/MapCell") as GameObject;
        Transform mapCell = Instantiate(prefab.transform, PlacePanel);
        float cellWidth = UtilityFunc.RealScreenW() / 4f;
        float cellHeight = placePanelH / 4f;
        // A point of 16 or more lands below the grid, because nothing here clamps row to the range
        // 0..3.
        int row = point / 4;
        int column = point % 4;
        // Cells are centred in their column and row around the panel middle, and the sizes are
        // divided by 100 to scale them into world units. With RealScreenW at 400, a cell is 100
        // wide and 117.5 high. Point 6 gives row 1, column 2, so x = (200 + 50 - 200) / 100 = 0.5
        // and y = (235 - 176.25) / 100 = 0.5875, which the +1 below lifts to 1.5875.
        float cellX = (column * cellWidth + cellWidth / 2f - cellWidth * 2f) / 100f;
        float cellY = (2f * cellHeight - (row * cellHeight + cellHeight / 2f)) / 100f;
        Vector3 v3Cell = new Vector3(cellX, cellY + 1, 0f);
        mapCell.position = v3Cell;
        MapCellOC mapCellOC = mapCell.GetComponent<MapCellOC>();
        // The cell receives its id after it is placed; in an NPC map this id is a role id.
        mapCellOC.InitView(cellID);
    }
    #region cell被选中后的处理
    public void OnCellSelected(int cellIds, Vector3 cellPosition)
    {
        // While an NPC map is open, each cell is a role: the id indexes jsonRoleArr and only the
        // main button is offered. Otherwise the id indexes jsonPlaceArr and all three buttons are
        // configured from that place.
        if (FileC.instance.jsonPlaceArr[PlayerPrefs.GetInt("playerpreplace")].type == PlaceType.PlaceTypeNPCMap)
        {
            selectedCellID = cellIds;
            if (!selectedOutLine.gameObject.activeSelf)
            {
                selectedOutLine.gameObject.SetActive(true);
            }
            selectedOutLine.position = cellPosition;
            //更改按钮文字信息等
            Role role = FileC.instance.jsonRoleArr[cellIds];
            cellDesText.text = role.des;
            // The things list from a previously selected place is emptied, because a role cell
            // shows none.
            UtilityFunc.DeleteAllChildren(thingContent);
            taskBtn.gameObject.SetActive(false);
            addBtn.gameObject.SetActive(false);
            if (!mainBtn.gameObject.activeSelf)
            {
                mainBtn.gameObject.SetActive(true);
            }
            mainBtnText.text = "人物详情";
            Image mainBtnImage = mainBtn.GetComponent<Image>();
            mainBtnImage.sprite = Resources.Load("Images/Btn/btn_bg1", typeof(Sprite)) as Sprite;
        }
        else
        {
            selectedCellID = cellIds;
            if (!selectedOutLine.gameObject.activeSelf)
            {
                selectedOutLine.gameObject.SetActive(true);
            }
            selectedOutLine.position = cellPosition;
            //更改按钮文字信息等
            Place place = FileC.instance.jsonPlaceArr[cellIds];
            cellDesText.text = place.des;
            // Each configure call shows or hides its own button, so selecting another cell fully
            // replaces the previous button state.
            MainBtnConfig(cellIds);
            TaskBtnConfig(cellIds);
            AddBtnConfig(cellIds);
            PlaceThingsContent(place);
        }
    }
    #endregion
    /// <summary>
    /// The add button is offered only for NPC places whose typeNumList is not the literal text
    /// "null". Entry 0 of that list is the mode checked by ShouldShowAddBtn and entry 1 is the
    /// button label.
    /// </summary>
    void AddBtnConfig(int cellPlaceID)
    {
        Place selectedPlace = FileC.instance.jsonPlaceArr[cellPlaceID];
        if (selectedPlace.type == PlaceType.PlaceTypeNPC && selectedPlace.typeNumList != "null")
        {
            if (ShouldShowAddBtn(cellPlaceID))
            {
                addBtn.gameObject.SetActive(true);
                addBtnText.text = UtilityFunc.StringToStringArray(selectedPlace.typeNumList)[1];
            }
            else
            {
                addBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            addBtn.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Hides the add button once the place's level has used up the list. Modes 1 and 3 need one
    /// more entry per level and mode 2 needs three more; any other mode always shows the button.
    /// For mode 1 with six entries, level 1 gives 1 + 4 = 5 &lt; 6, so it is shown; level 2 gives 6
    /// &gt;= 6, so it is hidden.
    /// </summary>
    bool ShouldShowAddBtn(int placeID)
    {
        bool should = true;
        Place selectedPlace = FileC.instance.jsonPlaceArr[placeID];
        int placeLevel = UtilityFunc.PlaceLevel(placeID);
        string[] roleAddTaskInfoArray = UtilityFunc.StringToStringArray(selectedPlace.typeNumList);
        switch (int.Parse(roleAddTaskInfoArray[0]))
        {
            case 1:
                if (placeLevel + 4 >= roleAddTaskInfoArray.Length) should = false;
                break;
            case 2:
                if (placeLevel * 3 + 5 >= roleAddTaskInfoArray.Length) should = false;
                break;
            case 3:
                if (placeLevel + 6 >= roleAddTaskInfoArray.Length) should = false;
                break;
            default:
                break;
        }
        return should;
    }
    /// <summary>
    /// Opens the role dialog for selectedCellID, parented under the object named "View".
    /// </summary>
    void AddBtnDoing()
    {
        Transform view = GameObject.Find("View").transform;
        GameObject prefab = Resources.Load("Prefabs/RoleDialog") as GameObject;
        Transform roleDialog = Instantiate(prefab.transform, view);
        RoleDialogOC roleDialogOC = roleDialog.GetComponent<RoleDialogOC>();
        roleDialogOC.InitView(selectedCellID);
    }
    /// <summary>
    /// Decides whether the task button shows for the selected place by matching it against the
    /// current story entry; an empty label hides the button.
    /// </summary>
    private void TaskBtnConfig(int placeID)
    {
        string btnStr = string.Empty;
        Story taskStory = FileC.instance.jsonStoryArr[PlayerPrefs.GetInt("playerStoryIndex")];
        Debug.Log("cell placeID:" + placeID.ToString());
        Debug.Log("storyID:" + taskStory.ids + " story taskNeed:" + taskStory.taskNeed);
        // A raw taskType of 0 is handled like a role task: the button appears only on the place
        // whose id equals taskNeed parsed as an int.
        if ((int)taskStory.taskType == 0 || taskStory.taskType == StoryTaskType.StoryTaskTypeRole)
        {
            if (placeID == int.Parse(taskStory.taskNeed))
            {
                btnStr = taskStory.button;
            }
            Debug.Log("cell taskNeed:" + taskStory.taskNeed);
        }
        else if (taskStory.taskType == StoryTaskType.StoryTaskTypeManyRoles)
        {
            // For many-role tasks the button field is a list. Entries 0 and 1 are the goods id and
            // amount that taskBtnDoing grants, entry 2 is the label, and entries from 3 on are the
            // place ids where the button may appear.
            string[] storyButtonValues = UtilityFunc.StringToStringArray(taskStory.button);
            for (int i = 3; i < storyButtonValues.Length; i++)
            {
                if (placeID == int.Parse(storyButtonValues[i]))
                {
                    btnStr = storyButtonValues[2];
                    break;
                }
            }
        }
        //在此地输入
        else if (taskStory.taskType == StoryTaskType.StoryTaskTypeInputPlayerPref)
        {
            // Compares with taskNeedNum, because for this type InputSureByStory uses taskNeed as
            // the PlayerPrefs key that stores the entered text.
            if (placeID == taskStory.taskNeedNum)
            {
                btnStr = "点开";
            }
        }
        else if (taskStory.taskType == StoryTaskType.StoryTaskTypeMovie)
        {
            //要到特定某个地点激活
            if (placeID == int.Parse(taskStory.taskNeed))
            {
                btnStr = "开始新生活";
            }
        }
        //全地图的需要特殊处理
        else if (taskStory.taskType == StoryTaskType.StoryTaskTypeAllMap)
        {
            // All-map tasks show no button: selecting the matching place runs TaskSpecial at once,
            // and btnStr stays empty.
            if (placeID == int.Parse(taskStory.taskNeed))
            {
                TaskSpecial(placeID);
            }
        }
        Debug.Log(btnStr);
        if (btnStr != string.Empty)
        {
            taskBtn.gameObject.SetActive(true);
            taskBtn.GetComponentInChildren<Text>().text = btnStr;
        }
        else
        {
            taskBtn.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Has effects only for place ids 133 and 201. For 133 it plays a movie, advances the story
    /// index by one and saves it. For 201 it adds the TenYears prefab under "View". Any other id
    /// does nothing.
    /// </summary>
    private void TaskSpecial(int placeID)
    {
        if (placeID == 133)
        {
            UtilityFunc.ShowFullScreenMovie("sx", "gui");
            int storyIndex = PlayerPrefs.GetInt("playerStoryIndex");
            PlayerPrefs.SetInt("playerStoryIndex", storyIndex + 1);
            PlayerPrefs.Save();
        }
        else if (placeID == 201)
        {
            GameObject prefab = Resources.Load("Prefabs/TenYears") as GameObject;
            Instantiate(prefab.transform, GameObject.Find("View").transform);
        }
    }
    /// <summary>
    /// Runs the current story task when the task button is pressed. Place, role and movie tasks
    /// advance the story index by one. On place tasks, story 38 also adds friend 51 and story 90
    /// sets friend 5's state to 1.
    /// </summary>
    void taskBtnDoing()
    {
        int storyIndex = PlayerPrefs.GetInt("playerStoryIndex");
        Story story = FileC.instance.jsonStoryArr[storyIndex];
        bool showPrize = true;
        Debug.Log("task : " + storyIndex);
        switch (story.taskType)
        {
            //地点触发
            case StoryTaskType.StoryTaskTypePlace:
                PlayerPrefs.SetInt("playerStoryIndex", storyIndex + 1);
                if (storyIndex == 38)
                {
                    UtilityFunc.AddFriend(51);
                }
                else if (storyIndex == 90)
                {
                    Debug.Log("嘿嘿");
                    UtilityFunc.FriendStateChange(5, 1);
                }
                break;
            case StoryTaskType.StoryTaskTypeRole:
                PlayerPrefs.SetInt("playerStoryIndex", storyIndex + 1);
                break;
            // Many-role tasks grant the goods from button entries 0 and 1 and hide the button.
            // They leave the story index unchanged and show no prize panel.
            case StoryTaskType.StoryTaskTypeManyRoles:
                showPrize = false;
                string[] manyRolesInfoStrArray = UtilityFunc.StringToStringArray(story.button);
                taskBtn.gameObject.SetActive(false);
                UtilityFunc.ChangeGoods(int.Parse(manyRolesInfoStrArray[0]), int.Parse(manyRolesInfoStrArray[1]));
                UtilityFunc.ShowTip("恭喜", "获得了 " + UtilityFunc.GoodsName(int.Parse(manyRolesInfoStrArray[0])) + " +" + int.Parse(manyRolesInfoStrArray[1]), GameObject.Find("View").transform);
                break;
            case StoryTaskType.StoryTaskTypeInputPlayerPref:
                //剧情 - 输入名字等 如选择名字
                InputSureByStory(story.button);
                // The story advances only after the dialog receives non-empty input, inside
                // InputSureByStory, so no prize panel is shown from here.
                showPrize = false;
                break;
            case StoryTaskType.StoryTaskTypeMovie:
                //剧情 - 看动画
                PlayerPrefs.SetInt("playerStoryIndex", storyIndex + 1);
                break;
        }
        // Saved before the prize panel opens, so the advanced index is already stored when the
        // panel appears.
        PlayerPrefs.Save();
        if (showPrize)
        {
            Transform parent = GameObject.Find("View").transform;
            GameObject prefabPrize = Resources.Load("Prefabs/PrizeGet") as GameObject;
            Transform prizeGet = Instantiate(prefabPrize.transform, parent);
            PrizeGetOC prizeGetOC = prizeGet.GetComponent<PrizeGetOC>();
            // story was read before the index advanced, so the prize panel receives the id of the
            // task just finished.
            prizeGetOC.ids = story.ids;
            prizeGetOC.initView();
            taskBtn.gameObject.SetActive(false);
        }
    }
    #region 地点上的详情
    /// <summary>
    /// Fight places list their roles and stores list their goods, both taken from typeList. Other
    /// types leave the list empty after the clear.
    /// </summary>
    void PlaceThingsContent(Place place)
    {
        UtilityFunc.DeleteAllChildren(thingContent);
        switch (place.type)
        {
            case PlaceType.PlaceTypeFight:
                int[] placeRolesInfoArray = UtilityFunc.StringToIntArray(place.typeList);
                for (int i = 0; i < placeRolesInfoArray.Length; i++)
                {
                    AddThing(placeRolesInfoArray[i], ThingOC.ThingType.ThingTypeRoleDetail);
                }
                break;
            case PlaceType.PlaceTypeStore:
                int[] placeGoodsInfoArray = UtilityFunc.StringToIntArray(place.typeList);
                for (int i = 0; i < placeGoodsInfoArray.Length; i++)
                {
                    AddThing(placeGoodsInfoArray[i], ThingOC.ThingType.ThingTypeBuyGoods);
                }
                break;
        }
    }
    void AddThing(int thingID, ThingOC.ThingType thingType)
    {
        GameObject prefab = Resources.Load("Prefabs/Thing") as GameObject;
        Transform thing = Instantiate(prefab.transform, thingContent);
        ThingOC thingOC = thing.GetComponent<ThingOC>();
        thingOC.InitView(thingID, thingType);
    }
    #endregion
    #region 地点主按钮文字切换
    /// <summary>
    /// Sets the main button's label and sprite by place type. The sprite is loaded by name from
    /// Images/Btn, and only stores use a different one. A type with no case gets an empty label and
    /// the default sprite.
    /// </summary>
    void MainBtnConfig(int placeID)
    {
        if (!mainBtn.gameObject.activeSelf)
        {
            mainBtn.gameObject.SetActive(true);
        }
        Place place = FileC.instance.jsonPlaceArr[placeID];
        PlaceType type = place.type;
        string btnStr = string.Empty;
        string imageStr = "btn_bg1";
        switch (type)
        {
            case PlaceType.PlaceTypeComplex:
                imageStr = "btn_bg1";
                // Complex places keep their label in entry 1 of typeList; entry 0 is the complex
                // kind that PlaceComplex reads.
                string[] typeListInfo = UtilityFunc.StringToStringArray(place.typeList);
                btnStr = typeListInfo[1];
                break;
            case PlaceType.PlaceTypeFight:
                imageStr = "btn_bg1";
                btnStr = "打斗";
                break;
            case PlaceType.PlaceTypeMap:
                imageStr = "btn_bg1";
                btnStr = "进入";
                break;
            case PlaceType.PlaceTypeMenpai:
                imageStr = "btn_bg1";
                int playerMenpai = PlayerPrefs.GetInt("playermenpai");
                // The label offers leaving when this place is the player's saved sect, and joining
                // otherwise.
                btnStr = playerMenpai == placeID ? "叛离师门" : "拜入师门";
                break;
            case PlaceType.PlaceTypeStore:
                imageStr = "btn_bgDown";
                btnStr = "欢迎光临";
                break;
            case PlaceType.PlaceTypeNPC:
                imageStr = "btn_bg1";
                btnStr = "人物详情";
                break;
            case PlaceType.PlaceTypeNPCMap:
                imageStr = "btn_bg1";
                btnStr = "进入";
                break;
            default:
                break;
        }
        Debug.Log("btn_bg:" + imageStr);
        mainBtnText.text = btnStr;
        Image mainBtnImage = mainBtn.GetComponent<Image>();
        mainBtnImage.sprite = Resources.Load("Images/Btn/" + imageStr, typeof(Sprite)) as Sprite;
    }
    #endregion
    //地点地图相关
    void ClearOldPlace()
    {
        // Only children carrying MapCellOC are destroyed. Other children of PlacePanel, such as
        // the one named "Selected", remain and are only hidden. Destroy takes effect at the end of
        // the frame.
        MapCellOC[] mapCells = PlacePanel.GetComponentsInChildren<MapCellOC>();
        if (mapCells != null)
        {
            for (int i = 0; i < mapCells.Length; i++)
            {
                Destroy(mapCells[i].gameObject);
            }
        }
        PlacePanel.Find("Selected").gameObject.SetActive(false);
        cellDesText.text = string.Empty;
        // The buttons stay hidden until OnCellSelected configures them for a new cell.
        mainBtn.gameObject.SetActive(false);
        taskBtn.gameObject.SetActive(false);
        addBtn.gameObject.SetActive(false);
    }
    void MainBtnDoing()
    {
        // While an NPC map is open, every cell is a role, so the press always opens its detail.
        // Otherwise the selected place's type picks the action.
        if (FileC.instance.jsonPlaceArr[PlayerPrefs.GetInt("playerpreplace")].type == PlaceType.PlaceTypeNPCMap)
        {
            PlaceNPC(selectedCellID);
            return;
        }
        switch (FileC.instance.jsonPlaceArr[selectedCellID].type)
        {
            case PlaceType.PlaceTypeComplex:
                PlaceComplex(selectedCellID);
                break;
            case PlaceType.PlaceTypeFight:
                PlaceFighting(selectedCellID);
                break;
            case PlaceType.PlaceTypeMap:
                // Map places redraw the grid inside this scene instead of loading another.
                ShowMap(selectedCellID);
                break;
            case PlaceType.PlaceTypeMenpai:
                PlaceMenpai(selectedCellID);
                break;
            case PlaceType.PlaceTypeStore:
                PlaceStore();
                break;
            case PlaceType.PlaceTypeNPC:
                PlaceNPC(selectedCellID);
                break;
            case PlaceType.PlaceTypeNPCMap:
                PlaceNPCMap(selectedCellID);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Works like ShowMap but skips the hide checks: every role id in typeList is drawn, at the
    /// grid point from typeNumList at the same index. Saving the place here is what makes
    /// OnCellSelected, MainBtnDoing and PlaceNPC treat the cells as roles.
    /// </summary>
    void PlaceNPCMap(int placeID)
    {
        Debug.Log("placeMap:" + placeID);
        ClearOldPlace();
        Place place = FileC.instance.jsonPlaceArr[placeID];
        PlayerPrefs.SetInt("playerpreplace", placeID);
        titleText.text = place.name;
        int[] roleIdsArray = UtilityFunc.StringToIntArray(place.typeList);
        int[] pointsArray = UtilityFunc.StringToIntArray(place.typeNumList);
        for (int i = 0; i < roleIdsArray.Length; i++)
        {
            int roleID = roleIdsArray[i];
            Place placeChild = FileC.instance.jsonPlaceArr[roleID];
            AddMapCell(roleID, pointsArray[i]);
        }
        LiuYanDoing();
    }
    /// <summary>
    /// A playermenpai value of 0 means no sect. With no sect, the player is asked to join. Choosing
    /// the current sect offers leaving, and any other sect is refused. Joining and leaving run only
    /// from the confirmation tip's callback.
    /// </summary>
    void PlaceMenpai(int placeID)
    {
        int preMenpai = PlayerPrefs.GetInt("playermenpai");
        Place preMenPaiPlace = FileC.instance.jsonPlaceArr[preMenpai];
        Place selectedPlace = FileC.instance.jsonPlaceArr[placeID];
        if (preMenpai == 0)
        {
            UtilityFunc.SureTip(GameObject.Find("View").transform, "拜入【" + selectedPlace.name + "】？", "入师门后可学习本门武功",
            delegate ()
            {
                EnterMenpai(placeID);
            });
        }
        else if (preMenpai == placeID)
        {
            UtilityFunc.SureTip(GameObject.Find("View").transform, "确定叛离" + preMenPaiPlace.name, "将失去" + 200 + "元宝，" + 10000 + "点声望",
            delegate ()
            {
                LeaveMenpai(placeID);
            }
            );
        }
        else
        {
            UtilityFunc.ShowTipText("你已有门派！");
        }
    }
    /// <summary>
    /// Requires level 10. Entry 0 of the sect's typeList is its skill id and entry 1 is its group
    /// id. The skill is raised only when the player's level in it is 0, so rejoining does not raise
    /// it again.
    /// </summary>
    void EnterMenpai(int menpaiID)
    {
        if (PlayerPrefs.GetInt("playerlevel") < 10) {
            UtilityFunc.ShowTipText("10级后才能拜师！");
            return;
        }
        Place placeMenpai = FileC.instance.jsonPlaceArr[menpaiID];
        string[] infoStrArray = UtilityFunc.StringToStringArray(placeMenpai.typeList);
        int skillID = int.Parse(infoStrArray[0]);
        int groupID = int.Parse(infoStrArray[1]);
        PlayerPrefs.SetInt("playermenpai", menpaiID);
        PlayerPrefs.SetInt("playergroup", groupID);
        PlayerPrefs.Save();
        if (UtilityFunc.PlayerSkillLevel(skillID) == 0)
        {
            UtilityFunc.UpSkillLevel(skillID);
        }
        UtilityFunc.ShowTip("正式拜入【" + placeMenpai.name + "】", "学会了武学：" + FileC.instance.jsonSkillArr[skillID].name, GameObject.Find("View").transform);
    }
    /// <summary>
    /// Checks the "playergold" pref before spending 200. It then lowers honor by 10000 with no
    /// lower bound and resets sect and group to 0.
    /// </summary>
    void LeaveMenpai(int menpaiID)
    {
        int gold = PlayerPrefs.GetInt("playergold");
        if (gold < 200)
        {
            UtilityFunc.ShowTipText("元宝不足！");
            return;
        }
        UtilityFunc.ChangePointGoods(PointGoodsType.PointGoodsGold, -200);
        int honor = PlayerPrefs.GetInt("playerhonor");
        PlayerPrefs.SetInt("playerhonor", honor - 10000);
        PlayerPrefs.SetInt("playermenpai", 0);
        PlayerPrefs.SetInt("playergroup", 0);
        PlayerPrefs.Save();
        Place placeMenpai = FileC.instance.jsonPlaceArr[menpaiID];
        UtilityFunc.ShowTip("叛离【" + placeMenpai.name + "】", "声望-" + 10000 + "元宝-" + 200, GameObject.Find("View").transform);
    }
    /// <summary>
    /// In an NPC map the id is already a role id. Elsewhere, the whole typeList of the NPC place is
    /// parsed as one role id, so it must hold a single number.
    /// </summary>
    void PlaceNPC(int placeID)
    {
        if (FileC.instance.jsonPlaceArr[PlayerPrefs.GetInt("playerpreplace")].type == PlaceType.PlaceTypeNPCMap)
        {
            UtilityFunc.ShowRoleDetail(placeID);
        }
        else
        {
            Place placeNPC = FileC.instance.jsonPlaceArr[placeID];
            UtilityFunc.ShowRoleDetail(int.Parse(placeNPC.typeList));
        }
    }
    /// <summary>
    /// Runs a complex place's action. Entry 0 of typeList picks the kind, and typeNumList holds
    /// that kind's parameters by position. A level above 0 marks the place as done, so every kind
    /// except Point is refused once levelled. Kinds that set shouldLevelAdd are one-time; the
    /// others can repeat.
    /// </summary>
    void PlaceComplex(int placeID)
    {
        Place place = FileC.instance.jsonPlaceArr[placeID];
        string[] typeListInfoArray = UtilityFunc.StringToStringArray(place.typeList);
        string[] typeNumListArray = UtilityFunc.StringToStringArray(place.typeNumList);
        int placeComplexType = int.Parse(typeListInfoArray[0]);
        if (UtilityFunc.PlaceLevel(placeID) > 0 && placeComplexType != (int)PlaceComplexType.PlaceComplexIDTypePoint)
        {
            UtilityFunc.ShowTipText("已获取！");
            return;
        }
        bool shouldLevelAdd = false;
        Transform parent = GameObject.Find("View").transform;
        // A value from 0 to 99, so for the Check kind entry 0 is a percent chance: with 30, values
        // 0 to 29 succeed.
        int readomV = UnityEngine.Random.Range(0, 100);
        switch (placeComplexType)
        {
            case (int)PlaceComplexType.PlaceComplexIDTypeCheckOnly:
                UtilityFunc.ShowMsg(place.typeNumList);
                break;
            case (int)PlaceComplexType.PlaceComplexIDTypeCheck:
                if (readomV < int.Parse(typeNumListArray[0]))
                {
                    UtilityFunc.ChangeGoods(int.Parse(typeNumListArray[1]), int.Parse(typeNumListArray[2]));
                    UtilityFunc.ShowGoodsGet(int.Parse(typeNumListArray[1]), int.Parse(typeNumListArray[2]));
                    shouldLevelAdd = true;
                }
                else
                {
                    UtilityFunc.ShowTip("无所获", "再试试吧~", parent);
                }
                break;
            case (int)PlaceComplexType.PlaceComplexIDTypeCheckNoTran:
                // Counts presses. With entry 0 at 3, the first three presses show the counts 1, 2
                // and 3, with entries 3 and 4 as text around the number. The fourth press grants
                // the goods and resets the counter.
                if (increaseNum >= int.Parse(typeNumListArray[0]))
                {
                    increaseNum = 0;
                    UtilityFunc.ChangeGoods(int.Parse(typeNumListArray[1]), int.Parse(typeNumListArray[2]));
                    UtilityFunc.ShowGoodsGet(int.Parse(typeNumListArray[1]), int.Parse(typeNumListArray[2]));
                    shouldLevelAdd = true;
                }
                else
                {
                    increaseNum++;
                    UtilityFunc.ShowTip(string.Empty, typeNumListArray[3] + " " + increaseNum + " " + typeNumListArray[4], parent);
                }
                break;
            case (int)PlaceComplexType.PlaceComplexIDTypeCheckGoods:
                UtilityFunc.ChangeGoods(int.Parse(typeNumListArray[0]), int.Parse(typeNumListArray[1]));
                UtilityFunc.ShowGoodsGet(int.Parse(typeNumListArray[0]), int.Parse(typeNumListArray[1]));
                shouldLevelAdd = true;
                break;
            case (int)PlaceComplexType.PlaceComplexIDTypeCheckCost:
                // For the cost kind, entries 2 and 3 are the goods id and amount spent, and
                // entries 0 and 1 are the goods id and amount gained. Nothing is spent when the
                // check fails.
                if (UtilityFunc.GoodsAmount(int.Parse(typeNumListArray[2])) >= int.Parse(typeNumListArray[3]))
                {
                    UtilityFunc.ChangeGoods(int.Parse(typeNumListArray[2]), -int.Parse(typeNumListArray[3]));
                    UtilityFunc.ChangeGoods(int.Parse(typeNumListArray[0]), int.Parse(typeNumListArray[1]));
                    UtilityFunc.ShowGoodsGet(int.Parse(typeNumListArray[0]), int.Parse(typeNumListArray[1]));
                    shouldLevelAdd = true;
                }
                else
                {
                    UtilityFunc.ShowTip("物品不足", "需要 " + UtilityFunc.GoodsName(int.Parse(typeNumListArray[2])) + " x" + typeNumListArray[3], parent);
                }
                break;
            case (int)PlaceComplexType.PlaceComplexIDTypeCheckRandom:
                // Int Range excludes the maximum, so bounds of 1 and 5 give 1 to 4 items.
                int goodsRandomValue = UnityEngine.Random.Range(int.Parse(typeNumListArray[1]), int.Parse(typeNumListArray[2]));
                UtilityFunc.ChangeGoods(int.Parse(typeNumListArray[0]), goodsRandomValue);
                UtilityFunc.ShowGoodsGet(int.Parse(typeNumListArray[0]), goodsRandomValue);
                shouldLevelAdd = true;
                break;
            case (int)PlaceComplexType.PlaceComplexIDTypeAnswerOnce:
                // This one-time kind is levelled in ComplexPlaceAnswer when the input matches, not
                // here.
                InputSureTip("请在下方输入");
                break;
            case (int)PlaceComplexType.PlaceComplexIDTypeAnswerByGoodsAlways:
                if (UtilityFunc.GoodsAmount(int.Parse(typeNumListArray[1])) >= int.Parse(typeNumListArray[2]))
                {
                    UtilityFunc.ChangeGoods(int.Parse(typeNumListArray[1]), -int.Parse(typeNumListArray[2]));
                    UtilityFunc.AddFriend(int.Parse(typeNumListArray[0]));
                    UtilityFunc.ShowTip("恭喜", FileC.instance.jsonRoleArr[int.Parse(typeNumListArray[0])].name + "答应和你携手走江湖啦~", parent);
                    shouldLevelAdd = true;
                }
                else
                {
                    UtilityFunc.ShowTip("物品不足", "需要 " + UtilityFunc.GoodsName(int.Parse(typeNumListArray[1])) + " x" + typeNumListArray[2], parent);
                }
                break;
            case (int)PlaceComplexType.PlaceComplexIDTypeAnswerAlways:
                // Depends on answerString from an earlier input dialog in this scene; any
                // non-empty answer succeeds.
                if (answerString != string.Empty)
                {
                    UtilityFunc.ShowTip("恭喜", answerString + "将和你携手走江湖啦~", parent);
                    shouldLevelAdd = true;
                }
                else
                {
                    UtilityFunc.ShowTipText("不行哦~");
                }
                break;
            case (int)PlaceComplexType.PlaceComplexIDTypeCheckCostReceiveRandom:
                int goodsSpendTypeId = int.Parse(typeNumListArray[0]);
                int goodsSpendNum = int.Parse(typeNumListArray[1]);
                int minGetNum = int.Parse(typeNumListArray[2]);
                int maxGetNum = int.Parse(typeNumListArray[3]);
                if (UtilityFunc.GoodsAmount(goodsSpendTypeId) >= goodsSpendNum)
                {
                    // Entries from index 4 on are candidate goods ids, and one is picked
                    // uniformly. The amount runs from min to max minus 1: min 0 and max 3 give 0,
                    // 1 or 2, and 0 still spends the cost. The place is not levelled, so this kind
                    // repeats.
                    int goodsGetCount = typeNumListArray.Length - 4;
                    int pick = UnityEngine.Random.Range(0, goodsGetCount);
                    int goodsReceiveTypeId = int.Parse(typeNumListArray[4 + pick]);
                    int goodsReceiveNum = UnityEngine.Random.Range(minGetNum, maxGetNum);
                    UtilityFunc.ChangeGoods(goodsSpendTypeId, -goodsSpendNum);
                    if (goodsReceiveNum > 0)
                    {
                        UtilityFunc.ChangeGoods(goodsReceiveTypeId, goodsReceiveNum);
                        UtilityFunc.ShowGoodsGet(goodsReceiveTypeId, goodsReceiveNum);
                    }
                    else
                    {
                        UtilityFunc.ShowTipText("无所得");
                    }
                }
                else
                {
                    UtilityFunc.ShowTipText(UtilityFunc.GoodsName(goodsSpendTypeId) + "不足!");
                }
                break;
            //数量限制
            case (int)PlaceComplexType.PlaceComplexIDTypePoint:
                // A Point place is paid for once. Right after paying, and on every later press, it
                // reveals the places listed from entry 2 on. It levels itself directly instead of
                // through shouldLevelAdd.
                bool revealPlaces = false;
                if (UtilityFunc.PlaceLevel(placeID) > 0)
                {
                    revealPlaces = true;
                }
                else if (UtilityFunc.GoodsAmount(int.Parse(typeNumListArray[0])) >= int.Parse(typeNumListArray[1]))
                {
                    UtilityFunc.PlaceLevelAdd(placeID);
                    UtilityFunc.ChangeGoods(int.Parse(typeNumListArray[0]), -int.Parse(typeNumListArray[1]));
                    revealPlaces = true;
                }
                else
                {
                    UtilityFunc.ShowTip("物品不足", "需要 " + UtilityFunc.GoodsName(int.Parse(typeNumListArray[0])) + " x" + typeNumListArray[1], parent);
                }
                if (revealPlaces)
                {
                    for (int i = 2; i < typeNumListArray.Length; i++)
                    {
                        int toPlaceID = int.Parse(typeNumListArray[i]);
                        Place toPlace = FileC.instance.jsonPlaceArr[toPlaceID];
                        Place parentPlace = FileC.instance.jsonPlaceArr[toPlace.up];
                        int[] placeArr = UtilityFunc.StringToIntArray(parentPlace.typeList);
                        int[] pointArr = UtilityFunc.StringToIntArray(parentPlace.typeNumList);
                        int point = 0;
                        // Each revealed place takes its grid point from its parent's lists: its
                        // index in the parent's typeList picks the entry in typeNumList. If the id
                        // is not found, the index stays 0 and the parent's first point is used.
                        for (int j = 0; j < placeArr.Length; j++)
                        {
                            if (placeArr[j] == toPlaceID)
                            {
                                point = j;
                                break;
                            }
                        }
                        Debug.Log("placeID:" + toPlaceID + " point:" + pointArr[point]);
                        UtilityFunc.PlayGameSound("open_place");
                        // The cell is added to the current panel without clearing it, so it joins
                        // the cells already shown.
                        AddMapCell(toPlaceID, pointArr[point]);
                    }
                }
                break;
            case (int)PlaceComplexType.PlaceComplexIDTypeRich:
                // Place 111 also needs "playermoney" above 0. The early return only skips the
                // level step, which this kind does not use.
                if (placeID == 111 && PlayerPrefs.GetInt("playermoney") <= 0)
                {
                    UtilityFunc.ShowTipText("没钱你怎么赌？！");
                    return;
                }
                // Int Range excludes the maximum, so the amount runs from entry 1 up to entry 2
                // minus 1.
                int goodsV = UnityEngine.Random.Range(int.Parse(typeNumListArray[1]), int.Parse(typeNumListArray[2]));
                UtilityFunc.ChangeGoods(int.Parse(typeNumListArray[0]), goodsV);
                UtilityFunc.ShowGoodsGet(int.Parse(typeNumListArray[0]), goodsV);
                break;
            case (int)PlaceComplexType.PlaceComplexIDTypeCheckOrCost:
                int goodsType = int.Parse(typeNumListArray[0]);
                int goodsNum = int.Parse(typeNumListArray[1]);
                string lackMsg = typeNumListArray[2];
                int intimateStateID = int.Parse(typeNumListArray[3]);
                int stateValue = int.Parse(typeNumListArray[4]);
                string successMsg = UtilityFunc.StringTransform(typeNumListArray[5]);
                // A goods type of 0 skips the check. Otherwise the player must hold the amount,
                // which is checked here but not deducted. In both cases the friend state changes
                // and the team is refreshed.
                if (goodsType == 0)
                {
                    UtilityFunc.FriendStateChange(intimateStateID, stateValue);
                    UtilityFunc.ShowTip(string.Empty, successMsg, GameObject.Find("View").transform);
                    UtilityC.instance.UpdatePlayerTeam();
                }
                else if (UtilityFunc.GoodsAmount(goodsType) >= goodsNum)
                {
                    UtilityFunc.FriendStateChange(intimateStateID, stateValue);
                    UtilityFunc.ShowTip(string.Empty, successMsg, GameObject.Find("View").transform);
                    UtilityC.instance.UpdatePlayerTeam();
                }
                else
                {
                    UtilityFunc.ShowTip(string.Empty, lackMsg, GameObject.Find("View").transform);
                }
                break;
            // Acts only while the place's level is 0; after that it shows a message. This method
            // does not level the place, and the BtnGoods panel receives the place id.
            case (int)PlaceComplexType.PlaceComplexIDTypeBtnWithLevel:
                //在其上创建按钮
                if (UtilityFunc.PlaceLevel(placeID) > 0)
                {
                    UtilityFunc.ShowTipText("往事如风~");
                }
                else
                {
                    GameObject prefabBtnGoods = Resources.Load("Prefabs/BtnGoods") as GameObject;
                    Transform btnGoods = Instantiate(prefabBtnGoods.transform, GameObject.Find("View").transform);
                    BtnGoodsOC btnGoodsOC = btnGoods.GetComponent<BtnGoodsOC>();
                    btnGoodsOC.InitView(placeID);
                }
                break;
            case (int)PlaceComplexType.PlaceComplexIDTypeStoryGet:
                string preferenceKey = typeNumListArray[0];
                int checkNeedV = int.Parse(typeNumListArray[1]);
                int goodsId = int.Parse(typeNumListArray[2]);
                int getNum = int.Parse(typeNumListArray[3]);
                // Entry 0 names a PlayerPrefs int key, which is compared with entry 1. The grant
                // repeats on every press while the threshold is met.
                if (PlayerPrefs.GetInt(preferenceKey) >= checkNeedV)
                {
                    UtilityFunc.ChangeGoods(goodsId, getNum);
                    UtilityFunc.ShowGoodsGet(goodsId, getNum);
                }
                else
                {
                    UtilityFunc.ShowTipText("目前无法获取");
                }
                break;
            case (int)PlaceComplexType.PlaceComplexIDTypeCheckGoodsAlwaysLackAdd:
                int csGoodsType = int.Parse(typeNumListArray[0]);
                int csGoodsNum = int.Parse(typeNumListArray[1]);
                int csGetNum = int.Parse(typeNumListArray[2]);
                if (UtilityFunc.GoodsAmount(csGoodsType) >= csGoodsNum)
                {
                    UtilityFunc.ChangeGoods(csGoodsType, -csGoodsNum);
                    // Entries from index 3 on are candidate goods ids; Range(3, Length) picks one
                    // of them uniformly.
                    int pickEntry = UnityEngine.Random.Range(3, typeNumListArray.Length);
                    UtilityFunc.ChangeGoods(int.Parse(typeNumListArray[pickEntry]), csGetNum);
                    UtilityFunc.ShowGoodsGet(int.Parse(typeNumListArray[pickEntry]), csGetNum);
                }
                else
                {
                    UtilityFunc.ShowTipText("需要" + csGoodsNum + UtilityFunc.GoodsName(csGoodsType));
                }
                break;
            case (int)PlaceComplexType.PlaceComplexIDTypeTianWaiTian:
                TianWaiTian();
                break;
            default:
                break;
        }
        // Levels the one-time kinds, so the check at the top refuses them from now on.
        if (shouldLevelAdd)
        {
            UtilityFunc.PlaceLevelAdd(placeID);
        }
    }
    /// <summary>
    /// Before story index 91 it shows a message. From 91 on, it sets friend state 2 to 10 once;
    /// when the state is already 10, only a farewell message appears.
    /// </summary>
    void TianWaiTian()
    {
        int storyIndex = PlayerPrefs.GetInt("playerStoryIndex");
        if (storyIndex < 91)
        {
            UtilityFunc.ShowMsg("俗世如浮云~");
            return;
        }
        if (storyIndex >= 91 && UtilityFunc.FriendState(2) != 10)
        {
            UtilityFunc.FriendStateChange(2, 10);
            UtilityFunc.ShowTipText("二狗悟得新武功！");
        }
        else
        {
            UtilityFunc.ShowMsg("很久很久很久以后，我们会再见！");
        }
    }
    /// <summary>
    /// Checks answerString against entry 2 of the selected place's typeNumList. An entry shaped
    /// "playerpref#key" is replaced by the string saved under that key, such as text stored by
    /// InputSureByStory. A correct answer grants goods id entry 0 in the amount of entry 1 and
    /// levels the place.
    /// </summary>
    void ComplexPlaceAnswer()
    {
        Transform parent = GameObject.Find("View").transform;
        Place place = FileC.instance.jsonPlaceArr[selectedCellID];
        string[] typeNumListArray = UtilityFunc.StringToStringArray(place.typeNumList);
        string trueAnswer = typeNumListArray[2];
        string[] trueAnswerStrArray = typeNumListArray[2].Split('#');
        Debug.Log("lengthAns:" + trueAnswerStrArray.Length);
        if (trueAnswerStrArray.Length > 1)
        {
            if (trueAnswerStrArray[0] == "playerpref")
            {
                trueAnswer = PlayerPrefs.GetString(trueAnswerStrArray[1]);
            }
            Debug.Log(trueAnswerStrArray[0] + " ans1:" + trueAnswerStrArray[1]);
        }
        if (answerString == trueAnswer)
        {
            UtilityFunc.ChangeGoods(int.Parse(typeNumListArray[0]), int.Parse(typeNumListArray[1]));
            UtilityFunc.ShowTip("恭喜", UtilityFunc.GoodsName(int.Parse(typeNumListArray[0])) + " +" + typeNumListArray[1], parent);
            UtilityFunc.PlaceLevelAdd(selectedCellID);
        }
        else
        {
            UtilityFunc.ShowTip("不对哦", "再试试吧", parent);
        }
    }
    /// <summary>
    /// Empty input keeps the dialog open and shows a tip. Non-empty input is stored, checked, and
    /// then the dialog is destroyed. selectedCellID must still point to the complex place when the
    /// confirm callback runs.
    /// </summary>
    void InputSureTip(string tipString)
    {
        Transform view = GameObject.Find("View").transform;
        GameObject prefab = Resources.Load("Prefabs/InputDialog") as GameObject;
        Transform inputDialog = Instantiate(prefab.transform, new Vector3(0, 0, 0), Quaternion.identity, view);
        InputDialogOC inputDialogOC = inputDialog.GetComponent<InputDialogOC>();
        inputDialogOC.InitView(tipString, delegate()
        {
            string input = inputDialogOC.inputText.text;
            if (input != string.Empty)
            {
                answerString = input;
                ComplexPlaceAnswer();
                Destroy(inputDialog.gameObject);
            }
            else
            {
                UtilityFunc.ShowTipText("不能为空！");
            }
        }
        );
    }
    /// <summary>
    /// Saves the input under the PlayerPrefs key named by the current story's taskNeed, then
    /// advances and saves the story index. Entry 0 of replyContent is a role id and entry 1 is the
    /// reply text passed to the prize display.
    /// </summary>
    void InputSureByStory(string tipString)
    {
        Transform view = GameObject.Find("View").transform;
        GameObject prefab = Resources.Load("Prefabs/InputDialog") as GameObject;
        Transform inputDialog = Instantiate(prefab.transform, new Vector3(0, 0, 0), Quaternion.identity, view);
        InputDialogOC inputDialogOC = inputDialog.GetComponent<InputDialogOC>();
        inputDialogOC.InitView(tipString, delegate()
        {
            string input = inputDialogOC.inputText.text;
            if (input != string.Empty)
            {
                // The story entry is read when confirm is pressed, not when the dialog opened.
                int storyIndex = PlayerPrefs.GetInt("playerStoryIndex");
                Story taskStory = FileC.instance.jsonStoryArr[storyIndex];
                PlayerPrefs.SetString(taskStory.taskNeed, input);
                PlayerPrefs.SetInt("playerStoryIndex", PlayerPrefs.GetInt("playerStoryIndex") + 1);
                PlayerPrefs.Save();
                string[] replyInfo = UtilityFunc.StringToStringArray(taskStory.replyContent);
                UtilityFunc.ShowPrizeWithRole(int.Parse(replyInfo[0]), replyInfo[1], taskStory.prizeType, taskStory.prizeNum);
                Destroy(inputDialog.gameObject);
            }
            else
            {
                UtilityFunc.ShowTipText("不能为空！");
            }
        }
        );
    }
    void PlaceStore()
    {
        UtilityFunc.ShowTipText("想要什么就买~");
    }
    /// <summary>
    /// A fight place whose goods value is set and whose entry 3 is 1 can be fought only until it is
    /// levelled. typeNumList holds 1-based slot numbers in a 10-slot enemy team, and typeList holds
    /// the role for each slot. For example, roles 5 and 7 at slots 1 and 6 fill indexes 0 and 5,
    /// and the other slots stay 0.
    /// </summary>
    void PlaceFighting(int fightPlaceID)
    {
        Debug.Log("fighting");
        Place placeFight = FileC.instance.jsonPlaceArr[fightPlaceID];
        bool canFight = true;
        if (placeFight.goods != "null" && UtilityFunc.PlaceLevel(fightPlaceID) > 0)
        {
            int[] goodsInfoArray = UtilityFunc.StringToIntArray(placeFight.goods);
            if (goodsInfoArray[3] == 1)
            {
                canFight = false;
            }
        }
        if (!canFight)
        {
            UtilityFunc.ShowTipText("已完结~");
            return;
        }
        int[] typeListInfoArray = UtilityFunc.StringToIntArray(placeFight.typeList);
        int[] typeNumListInfoArray = UtilityFunc.StringToIntArray(placeFight.typeNumList);
        List<int> teamIds = new List<int>();
        for (int i = 0; i < 10; i++)
        {
            teamIds.Add(0);
        }
        for (int i = 0; i < typeNumListInfoArray.Length; i++)
        {
            int index = typeNumListInfoArray[i] - 1;
            teamIds[index] = typeListInfoArray[i];
        }
        // The team is stored on UtilityC and also passed to GoToFight, each as a separate ToArray
        // copy.
        UtilityC.instance.enemyTeam = teamIds.ToArray();
        //跳转战斗的地点需传入
        UtilityFunc.GoToFight(teamIds.ToArray(), fightPlaceID, -1, -1);
    }
    #region 功能处理方法
    //回到首页main
    void BackToMain()
    {
        SceneManager.LoadScene("Main", LoadSceneMode.Single);
    }
    /// <summary>
    /// A negative up id marks a top-level place, so the top map chooser opens instead.
    /// </summary>
    void ToUpPlace()
    {
        int upPlaceId = FileC.instance.jsonPlaceArr[PlayerPrefs.GetInt("playerpreplace")].up;
        if (upPlaceId >= 0)
        {
            ShowMap(upPlaceId);
            return;
        }
        TopMap();
    }
    //返回上级地图
    void TopMap()
    {
        // The chooser prefab needs children named Btn0 to Btn5. Splitting a name on 'n' isolates
        // its digit, so "Btn3" gives ["Bt", "3"] and shows place 3. btn is declared inside the
        // loop, so each listener captures its own button.
        GameObject prefab = Resources.Load("Prefabs/TopMap") as GameObject;
        Transform topMap = Instantiate(prefab.transform, View);
        for (int i = 0; i < 6; i++)
        {
            Button btn = topMap.Find("Btn" + i).GetComponent<Button>();
            btn.onClick.AddListener(delegate ()
            {
                string[] btnNames = btn.name.Split('n');
                int placeID = int.Parse(btnNames[1]);
                ShowMap(placeID);
                Destroy(topMap.gameObject);
            });
        }
    }
    #endregion
}
