/*
 * Runs a staged NPC exchange at a place. The place's typeNumList is split into fields, the first
 * field picks one of three layouts, and the place's stored level selects which dialogue line
 * appears. Confirming applies the stage's goods changes, advances the level with PlaceLevelAdd and
 * closes the popup, so the next opening shows the next stage. Once the level passes the last line,
 * a farewell replaces the exchange. A first field outside 1–3 leaves only the cancel button bound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


//向NPC购买物品的选择弹出面板
public class RoleDialogOC : MonoBehaviour {
    public Text desText;
    public Text prizeText;
    public Button cancelBtn;
    public Button sureBtn;
    public Text sureBtnText;
    public Image roleImg;
    public int placeID;

    //传入地点号 并确认 
    public void InitView (int NPCplaceID) {
        placeID = NPCplaceID;
        Place place = FileC.instance.jsonPlaceArr[NPCplaceID];
        string[] fields=UtilityFunc.StringToStringArray(place.typeNumList);
        // typeList holds a single role id, used only for the portrait.
        int roleID=int.Parse(place.typeList);
        int placeLevel = UtilityFunc.PlaceLevel(NPCplaceID);
        roleImg.sprite=Resources.Load("Images/Role/role"+roleID.ToString()+"m", typeof(Sprite)) as Sprite;

        cancelBtn.onClick.AddListener(()=>{
            Destroy(this.gameObject );
        });

        switch (int.Parse(fields[0]))//switch case
        {  
            case 1:
                // Layout 1 is [1, button text, goods id, goods count, lines...], with the line at
                // index level+4. With 7 fields, levels 0–2 use indices 4–6. The goods are granted
                // only at level 2, the last line.
                if(placeLevel+4>=fields.Length){OverBtnDoing();break;}//已是最后一句话
                desText.text=fields[placeLevel+4];
                sureBtnText.text=fields[1];
                int getGoodsID=int.Parse(fields[2]);
                int getGoodsNum=int.Parse(fields[3]);
                if(placeLevel+4==fields.Length-1){//提示得到物品最后一句
                    prizeText.text=UtilityFunc.GoodsName(getGoodsID)+" +"+getGoodsNum.ToString();
                }
                
                sureBtn.onClick.AddListener(()=>{
                    Debug.Log("placeLevel:"+placeLevel+" list: "+fields.Length);
                    
                    if(placeLevel+4==fields.Length-1){//得到物品最后一句
                        UtilityFunc.ChangeGoods(getGoodsID,getGoodsNum);
                    }
                    UtilityFunc.PlaceLevelAdd(placeID);
                    
                    UtilityFunc.ShowTipText(sureBtnText.text);
                    Destroy(this.gameObject );//摧毁弹层
                });
                break  ;   
            case 2:
                // Layout 2 is [2, _, button text, get id, get count, then triples of line, use id,
                // use count]. Level L reads indices 3L+5 to 3L+7, so level 1 reads 8, 9 and 10.
                // Every stage trades, and the tip comes from the first two entries of place.goods.
                if(placeLevel*3+5>=fields.Length){OverBtnDoing();break;}//已是最后一句话
                desText.text=fields[placeLevel*3+5];
                sureBtnText.text=fields[2];
                int getGoodsID2=int.Parse(fields[3]);
                int getGoodsNum2=int.Parse(fields[4]);
                int useGoodsID2=int.Parse(fields[placeLevel*3+5+1]);
                int useGoodsNum2=int.Parse(fields[placeLevel*3+5+2]);

                Debug.Log("wupinID:"+useGoodsID2+" num"+useGoodsNum2);
                sureBtn.onClick.AddListener(()=>{
                    Debug.Log("wupinAMount:"+UtilityFunc.GoodsAmount(useGoodsID2));
                    if(UtilityFunc.GoodsAmount(useGoodsID2)<useGoodsNum2){//物品数量不足
                        UtilityFunc.ShowTip("物品不足！","需要 "+useGoodsNum2+" "+UtilityFunc.GoodsName(useGoodsID2),GameObject.Find("View").transform);
                    }else{
                        UtilityFunc.ChangeGoods(getGoodsID2,getGoodsNum2);
                        UtilityFunc.ChangeGoods(useGoodsID2,-useGoodsNum2);
                        UtilityFunc.PlaceLevelAdd(placeID);
                        string[] goodsTip=UtilityFunc.StringToStringArray(place.goods);
                        UtilityFunc.ShowTip(goodsTip[0],goodsTip[1],GameObject.Find("View").transform);
                        Destroy(this.gameObject );//摧毁弹层
                    }
                });
                break    ;
                
            case 3:
                // Layout 3 is [3, button text, use id, use count, get id, get count, lines...],
                // with the line at index level+6. Every stage costs the use goods, but the reward
                // comes only on the last line.
                if(placeLevel+6>=fields.Length){OverBtnDoing();break;}//已是最后一句话
                desText.text=fields[placeLevel+6];
                sureBtnText.text=fields[1];
                int getGoodsID3=int.Parse(fields[4]);
                int getGoodsNum3=int.Parse(fields[5]);
                int useGoodsID3=int.Parse(fields[2]);
                int useGoodsNum3=int.Parse(fields[3]);
                if(placeLevel+6==fields.Length-1){//提示得到物品最后一句
                    prizeText.text=UtilityFunc.GoodsName(getGoodsID3)+" +"+getGoodsNum3.ToString();
                }
                sureBtn.onClick.AddListener(()=>{
                    if(UtilityFunc.GoodsAmount(useGoodsID3)<useGoodsNum3){//物品数量不足
                        UtilityFunc.ShowTip("物品不足！","需要 "+useGoodsNum3+" "+UtilityFunc.GoodsName(useGoodsID3),GameObject.Find("View").transform);
                    }else{
                        UtilityFunc.ChangeGoods(useGoodsID3,-useGoodsNum3);                    
                        if(placeLevel+6==fields.Length-1){//最后一句话 奖励会觉
                            UtilityFunc.ChangeGoods(getGoodsID3,getGoodsNum3);                    
                        }
                        UtilityFunc.PlaceLevelAdd(placeID);

                        UtilityFunc.ShowTipText(sureBtnText.text);
                        Destroy(this.gameObject );//摧毁弹层
                    }
                });
                break ;
                    
        }//switch case
     
        
    }
    /// <summary>
    /// The farewell button only closes the popup and leaves the place level unchanged.
    /// </summary>
    private void OverBtnDoing(){
        desText.text="往事如风！";
        sureBtnText.text="再见";
        sureBtn.onClick.AddListener(()=>{
            Destroy(this.gameObject );//摧毁弹层
        });
    }

}
