/*
 * Builds a role detail popup from the role table in FileC and the player's progress read through
 * UtilityFunc, then wires its buttons. InitView must run first, because it caches the role id,
 * friend level and sex that every later handler reads. Friend level and the role's friendNeed pick
 * one of three modes. Existing friends get a level-up view. Roles that can be befriended get an
 * offer paid in love, gold, money, an item or a new name. All others get a read-only view. A
 * level-up changes the cached level and redraws needs, skills and props in place, while
 * befriending or closing destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class RoleDetailOC : MonoBehaviour {
    public Image portraitImg;
    public Text nameText;
    public Button skillBtn0;
    public Text skillBtn0Text;
    public Button skillBtn1;
    public Text skillBtn1Text;
    public Button skillBtn2;
    public Text skillBtn2Text;
    public Text skillText;
    public Text groupText;
    public Text desText;
    public Text propText;
    public Text relativeText;
    public Image relativeImg;
    public Image levelImg;
    public Text levelText;
    public Image needImg;
    public Text needText;
    public Text needNumText;
    public Image haveImg;
    public Text haveText;
    public Text haveNumText;
    public Button doingBtn;
    public Text doingBtnText;
    public Button closeBtn;
    public Button fightBtn;
    public Button CVbtn;
    public Text snText;
    
    /// <summary>
    /// Cached by InitView. UpFriendLevel increments level, so every later redraw and cost check
    /// uses the new value.
    /// </summary>
    private int ids;
    private int level;
    private int sex;

    //将弹出详情框设置初始化
    public void InitView (int roleID) {
        ids = roleID;
        // The role is indexed directly by id, so roleID must be a valid index into jsonRoleArr.
        Role role = FileC.instance.jsonRoleArr[roleID];
        sex = role.sex;

        portraitImg.sprite=Resources.Load("Images/Role/role"+roleID+"m", typeof(Sprite)) as Sprite;
        // Role 5 shows the name stored under playerxiaobainame by the naming dialog once it is
        // non-empty. Otherwise it shows the table name.
        if(role.ids==5 && PlayerPrefs.GetString("playerxiaobainame")!=string.Empty ){//小白
            nameText.text = PlayerPrefs.GetString("playerxiaobainame");
        }else{
            nameText.text = role.name;
        }
        
        groupText.text=UtilityFunc.GroupName(role.group);
        desText.text=role.des;
        // This must be set before SkillData, which reads the field. A value of 0 or less means not
        // yet befriended.
        level=UtilityFunc.FriendLevel(roleID);
        propText.text=UtilityFunc.RoleProp(ids, level);
        SkillData(role); 
        
        if(level>0){//已经是好友
            levelText.text=UtilityFunc.FriendLevel(roleID).ToString();
            ShowFriendUpData(role, level);
            // This is added once per InitView. In befriend mode the same button runs AskBeFriend
            // instead, bound by ToBeFriendNeedText.
            doingBtn.onClick.AddListener(UpFriendLevel);//绑定按钮方法 升级
        }else if(role.friendNeed!=0){//未结交需要信物
            levelImg.gameObject.SetActive(false);
            levelText.gameObject.SetActive(false);
            ToBeFriendNeedText(role.friendNeed, role.friendNeedNum );
        }else{//提示不可结交
            levelImg.gameObject.SetActive(false);
            levelText.gameObject.SetActive(false);
            needImg.gameObject.SetActive(false);
            needNumText.gameObject.SetActive(false);
            needText.gameObject.SetActive(false);
            haveImg.gameObject.SetActive(false);
            haveNumText.gameObject.SetActive(false);
            haveText.gameObject.SetActive(false);
            doingBtn.gameObject.SetActive(false);
            relativeImg.gameObject.SetActive(false);
            relativeText.gameObject.SetActive(false);
        }
        // These three buttons are bound in every mode.
        fightBtn.onClick.AddListener(FightOneVOne);//绑定按钮方法 比试一下
        CVbtn.onClick.AddListener(()=>{
            UtilityFunc.PlayRoleSayingSound(ids);
        });
        closeBtn.onClick.AddListener(()=>{
            Destroy(this.gameObject);
        });//绑定按钮方法 关闭
        
    }


    //比试一下
    private void FightOneVOne(){
        // Role 28 has its own path. Once FightWinRound1V1 returns 3 for it, the fight button plays
        // the DuGuShuai prefab instead of starting a battle.
        if(ids==28){
            if(UtilityFunc.FightWinRound1V1(ids)==3){
                //第一轮通关
                Movie1V1();
            }else{
                // The lineup is a ten-slot array holding only this role in slot 0.
                UtilityFunc.GoToFight(new int[]{ids,0,0,0,0,0,0,0,0,0},-2, -1 , -1);
            }
        }else{
            UtilityFunc.GoToFight(new int[]{ids,0,0,0,0,0,0,0,0,0},-2, -1 , -1);
        }
        
    }
  
    private void Movie1V1(){
        // The prefab is parented to this popup, so destroying the popup also removes it.
        GameObject prefab=(GameObject)Resources.Load("Prefabs/DuGuShuai");
        Instantiate(prefab.transform,transform);
    }

    //扣表技能加载
    private void SkillData(Role role){
        // Buttons are re-shown and cleared first because UpFriendLevel calls this method again
        // after each level-up. Without RemoveAllListeners, every redraw would stack another
        // ShowSkillDetail handler.
        skillBtn0.gameObject.SetActive(true);
        skillBtn1.gameObject.SetActive(true);
        skillBtn2.gameObject.SetActive(true);
        skillBtn0.onClick.RemoveAllListeners();
        skillBtn1.onClick.RemoveAllListeners();
        skillBtn2.onClick.RemoveAllListeners();
        int roleIDs=role.ids;
        
        // Parses skill ids that index jsonSkillArr. If the result is null, no skill is shown in
        // either mode.
        int[] skillArr=UtilityFunc.StringToIntArray(role.skillList);
        
        //未结交的技能列表
        if(level<=0){
            skillBtn0.gameObject.SetActive(false);
            skillBtn1.gameObject.SetActive(false);
            skillBtn2.gameObject.SetActive(false);
            if(skillArr!=null){
                for(int i=0;i<skillArr.Length;i++){
                    skillText.text+= " "+FileC.instance.jsonSkillArr[skillArr[i]].name;
                }
            }
            return;
        }
        if(skillArr!=null){
            // Skill 0 is read whenever the list is non-null. Skills 1 and 2 default to level 0
            // when the list is shorter.
            int skill0Level=UtilityFunc.FriendSkillLevel( roleIDs, skillArr[0]);
            int skill1Level = skillArr.Length>1? UtilityFunc.FriendSkillLevel( roleIDs, skillArr[1]) : 0;
            //没好感度 最后一个技能不学
            int skill2Level = skillArr.Length>2 ? UtilityFunc.FriendSkillLevel( roleIDs, skillArr[2])  : 0;

            skillBtn0Text.text=FileC.instance.jsonSkillArr[skillArr[0]].name+"["+skill0Level+"]";
            // Each lambda captures the levels computed in this pass, so the detail popup shows the
            // level as of the latest redraw.
            skillBtn0.onClick.AddListener(()=>{
                ShowSkillDetail(skillArr[0], skill0Level );
            });
            // The second button only appears once its friend skill level is above 0.
            if(skill1Level>0){
                skillBtn1Text.text=FileC.instance.jsonSkillArr[skillArr[1]].name+"["+skill1Level+"]";
                skillBtn1.onClick.AddListener(()=>{
                    ShowSkillDetail(skillArr[1], skill1Level );
                });
            }else{
                skillBtn1.gameObject.SetActive(false);
            }
            // The third button depends only on FriendState returning 10 for the role, not on
            // skill2Level.
            if(UtilityFunc.FriendState(roleIDs)==10){ 
                skillBtn2Text.text=FileC.instance.jsonSkillArr[skillArr[2]].name+"["+skill2Level+"]";
                skillBtn2.onClick.AddListener(()=>{
                    ShowSkillDetail(skillArr[2], skill2Level );
                });
            }else{
                skillBtn2.gameObject.SetActive(false);
            }
        }
    }

    //升级需求物品level显示
    private void ShowFriendUpData(Role role, int friendLevel){
        //升级需求 结交到顶级只显示好友度
        needNumText.text=level>=50 ? "不需要了,已至顶级" : UtilityFunc.FriendUpLevelExp(friendLevel).ToString();
        // Level 50 is the cap. Above it, the cost line shows a finished message, and every cost
        // and have widget plus the action button is hidden.
        if(level>=50){
            needImg.gameObject.SetActive(false);
            needText.gameObject.SetActive(false);
            needNumText.gameObject.SetActive(false);
            haveImg.gameObject.SetActive(false);
            haveText.gameObject.SetActive(false);
            haveNumText.gameObject.SetActive(false);
            doingBtn.gameObject.SetActive(false);
            snText.text="好友等级已至顶级";
        }else{
            // Below the cap, the cost is FriendUpLevelExp units of goods 52 for a sex-0 role and
            // goods 51 otherwise. UpFriendLevel picks giftID by the same rule, so the two must
            // change together.
            if(role.sex==0){//男 加好友度酒
                needImg.sprite=Resources.Load("Images/Goods/goods"+52+"m", typeof(Sprite)) as Sprite;
                haveImg.sprite=Resources.Load("Images/Goods/goods"+52+"m", typeof(Sprite)) as Sprite;

                haveNumText.text=UtilityFunc.GoodsAmount(52).ToString();
            }else{//女
                needImg.sprite=Resources.Load("Images/Goods/goods"+51+"m", typeof(Sprite)) as Sprite;
                haveImg.sprite=Resources.Load("Images/Goods/goods"+51+"m", typeof(Sprite)) as Sprite;

                haveNumText.text=UtilityFunc.GoodsAmount(51).ToString();
            }
            
            doingBtnText.text="升级";
        }

        relativeText.text=UtilityFunc.FriendRelativeString(ids,friendLevel);
        // The relation image is the sprite bg_relative followed by FriendRelativeLevel(level).
        relativeImg.sprite=Resources.Load("Images/Bg/bg_relative"+UtilityFunc.FriendRelativeLevel(level), typeof(Sprite)) as Sprite;
    }

    //未结交 结交需要
    private void ToBeFriendNeedText(int need,int needNum){
        // Relation widgets are hidden because there is no friendship yet.
        relativeImg.gameObject.SetActive(false);
        relativeText.gameObject.SetActive(false);
        needText.text="结交需要:";
        haveText.text="当前拥有:";
        // needNum is written for every need code. For -3 the text is then hidden.
        needNumText.text=needNum.ToString();
        //-4小白  -3取名小白  -2元宝 -1铜钱 其他小于零的任务
        if(need==-4){
            // For -4 the requirement is the stored playerlove value, shown without icons.
            // AskBeFriend only compares it with needNum and spends none of it.
            needImg.gameObject.SetActive(false);
            needText.text="需要异性缘：";
            haveText.text="当前异性缘：";
            haveImg.gameObject.SetActive(false);
            haveNumText.text=PlayerPrefs.GetInt("playerlove").ToString();
        }else if(need==-3){
            // For -3 there is nothing to pay. The cost block is hidden, and the action opens the
            // naming dialog.
            needImg.gameObject.SetActive(false);
            needNumText.gameObject.SetActive(false);
            needText.gameObject.SetActive(false);
            haveImg.gameObject.SetActive(false);
            haveNumText.gameObject.SetActive(false);
            haveText.gameObject.SetActive(false);
        }else if(need==-2){
            needImg.sprite=Resources.Load("Images/Utility/gold", typeof(Sprite)) as Sprite;
            haveImg.sprite=Resources.Load("Images/Utility/gold", typeof(Sprite)) as Sprite;
            haveNumText.text=PlayerPrefs.GetInt("playergold").ToString();
        }else if(need==-1){
            needImg.sprite=Resources.Load("Images/Utility/money", typeof(Sprite)) as Sprite;
            haveImg.sprite=Resources.Load("Images/Utility/money", typeof(Sprite)) as Sprite;
            haveNumText.text=PlayerPrefs.GetInt("playermoney").ToString();
        }else if(need>0){
            needImg.sprite=Resources.Load("Images/Goods/goods"+need+"m", typeof(Sprite)) as Sprite;
            haveImg.sprite=Resources.Load("Images/Goods/goods"+need+"m", typeof(Sprite)) as Sprite;
            haveNumText.text=UtilityFunc.GoodsAmount(need).ToString();
        }

        // This is only bound in befriend mode. In read-only mode the button is hidden.
        doingBtn.onClick.AddListener(AskBeFriend);//绑定按钮方法 结交
        doingBtnText.text="结交";
    }

    //升级弹出层
    private void UpFriendLevel(){
        // Repeats the level-50 cap as a guard.
        if(level>=50){
            UtilityFunc.ShowTip("已至顶级", "无需再升啦~",GameObject.Find("View").transform);
            return;
        }
        // The cost is FriendUpLevelExp(level) gifts. For example, if that returns 5 and the player
        // holds 7, then 5 are removed, 2 remain, and the level rises by one.
        int exp=UtilityFunc.FriendUpLevelExp(level);
        int giftID = sex ==0 ? 52 : 51;

        int myHave=UtilityFunc.GoodsAmount(giftID);
        string goodsName= sex ==0 ? "美酒" : "鲜花";
        
        if(myHave>=exp){
            // Spends first, then persists the level-up with the old level, and only then
            // increments the local copy.
            UtilityFunc.ChangeGoods(giftID,-exp);
            UtilityFunc.FriendUpLevel(ids,level);
            level++;
            // When the player's sex differs from the role's, the same amount is added to love,
            // which is the value that -4 befriend requirements are checked against.
            if(PlayerPrefs.GetInt("playersex") != sex ){
                UtilityFunc.ChangeLove(exp);
                UtilityFunc.ShowTipText("异性缘 +"+exp);
            }
            
            // Redraws cost, skills, props and level with the new level. SkillData can run again
            // safely because it clears its listeners first.
            ShowFriendUpData(FileC.instance.jsonRoleArr[ids],level);
            SkillData(FileC.instance.jsonRoleArr[ids]); //升级技能列表
            propText.text=UtilityFunc.RoleProp(ids, level);//更新属性
            levelText.text=level.ToString();
            // Find must locate a Controller object. The component check limits the list refresh to
            // screens that carry FriendsSC.
            FriendsSC friendsSC =GameObject.Find("Controller").GetComponent<FriendsSC>();
            if(friendsSC!=null){//只在伙伴界面刷新
                friendsSC.ShowUtilityData();
            }
            UtilityFunc.LevelUpGif();
        }else{
            UtilityFunc.ShowTip("无法升级", goodsName+"不足",GameObject.Find("View").transform);
        }
    }

    //结交弹出层
    private void AskBeFriend(){
        // Re-reads the role from the table instead of relying on what InitView displayed.
        Role role=FileC.instance.jsonRoleArr[ids];
        int need=role.friendNeed;
        int needNum=role.friendNeedNum;
        
        int myHaveNum=0;

        // Every paid branch checks have ≥ needNum before acting. This branch deducts nothing.
        if(need==-4){//异性缘
            myHaveNum=PlayerPrefs.GetInt("playerlove");
            if(myHaveNum>=needNum){
                SuccessToBeFriend();
            }else{
                UtilityFunc.ShowTipText("异性缘不足！");
            }
        }
        else if(need==-3){//小白取名
            InputSureTip("大家都叫我小白，可我没有真正的名字，给我取个名字吧！");
        }
        else if(need==-2){//元宝
            myHaveNum=PlayerPrefs.GetInt("playergold");
            if(myHaveNum>=needNum){
                // Gold and money are written back to PlayerPrefs and saved at once, before the
                // friend is added.
                PlayerPrefs.SetInt("playergold",myHaveNum-needNum);
                PlayerPrefs.Save();
                SuccessToBeFriend();
            }else{
                UtilityFunc.ShowTip("无法结交", "元宝不足",GameObject.Find("View").transform);
            }
        }
        else if(need==-1){//铜钱
            myHaveNum=PlayerPrefs.GetInt("playermoney");
            if(myHaveNum>=needNum){
                PlayerPrefs.SetInt("playermoney",myHaveNum-needNum);
                PlayerPrefs.Save();
                SuccessToBeFriend();
            }else{
                UtilityFunc.ShowTip("无法结交", "铜钱不足",GameObject.Find("View").transform);
            }
        }
        else if(need>0){//物品
            myHaveNum=UtilityFunc.GoodsAmount(need);
            if(myHaveNum>=needNum){
                // Items are spent through ChangeGoods rather than PlayerPrefs directly.
                UtilityFunc.ChangeGoods(need,-needNum);
                SuccessToBeFriend();
            }else{
                UtilityFunc.ShowTip("无法结交", UtilityFunc.GoodsName(need)+"不足",GameObject.Find("View").transform);
            }
        }
        
    }

    //结交成功
    private void SuccessToBeFriend(){
        // Registers the friend, shows a tip and closes the popup. No redraw is needed because the
        // popup is gone. Role 93 gets different tip text.
        UtilityFunc.AddFriend(ids);
        if(ids==93){
            UtilityFunc.ShowTip("忘年之交！", "来来来~一起唱歌去~",GameObject.Find("View").transform);
        }else{
            UtilityFunc.ShowTip("恭喜结交！", "从此江湖不再寂寞",GameObject.Find("View").transform);
        }
        
        Destroy(this.gameObject);
    }

    //初始弹出窗口
    private void ShowSkillDetail(int skillID, int skillLevel){
        // Parented to the View object rather than this popup, so it outlives closing. The third
        // InitView argument is passed as false.
        GameObject	prefab=(GameObject)Resources.Load("Prefabs/SkillDetail");
        Transform	detailPanel=Instantiate(prefab.transform,GameObject.Find("View").transform);
        SkillDetailOC skillDetailOC= detailPanel.GetComponent<SkillDetailOC>();
        skillDetailOC.InitView(skillID, skillLevel, false);
    }

    //取名窗口InputDialog
    private void InputSureTip(string tipString){
        // The naming dialog is also parented to View, so it is a sibling of this popup.
        Transform parent= GameObject.Find("View").transform;
        GameObject	prefab=(GameObject)Resources.Load("Prefabs/InputDialog");
        Transform	dialog=Instantiate(prefab.transform,new Vector3(0,0,0),Quaternion.identity,parent);
        Button cancelBtn=dialog.Find("CancelBtn").GetComponent<Button>();
        Button sureBtn=dialog.Find("SureBtn").GetComponent<Button>();
        Text tipText=dialog.Find("TipText").GetComponent<Text>();
        tipText.text=tipString;
        //取消按钮
        cancelBtn.onClick.AddListener(()=>{
            Destroy(dialog.gameObject);
        });
        //确认按钮
        sureBtn.onClick.AddListener(()=>{
            InputField inputField=dialog.Find("InputText").GetComponent<InputField>();
            // An empty name is rejected with a prompt. Any other text is saved, closes the dialog
            // and completes the befriend, which also destroys this popup.
            if(inputField.text!=string.Empty){
                PlayerPrefs.SetString("playerxiaobainame",inputField.text);
                PlayerPrefs.Save();
                Destroy(dialog.gameObject);
                SuccessToBeFriend();
            }else{
                UtilityFunc.ShowTipText("请取名~");
            }
        });//绑定按钮方法 结交
    }


    
}
