/*
 * Shows a random line from the role's saying list and plays its voice. After 1.5 seconds, it fades
 * the text and background together over 0.5 seconds and then destroys itself.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class RoleSayingOC : MonoBehaviour {
    public Text sayingText;
    public Image BgImg;

    public void InitView (int roleID) {
        Role role = FileC.instance.jsonRoleArr[roleID];
        string[] sayingArr=UtilityFunc.StringToStringArray( role.saying);
        // The integer Random.Range excludes its upper bound, so every index from 0 to Length-1 can
        // be picked.
        int sayingIndex=Random.Range(0,sayingArr.Length);
        sayingText.text=sayingArr[sayingIndex];
        
        //CV说话
        UtilityFunc.PlayRoleSayingSound(roleID);

        Sequence mySequence=DOTween.Sequence();  
        //间隔1.5
        mySequence.AppendInterval(1.5f);
        mySequence.Append(sayingText.DOFade(0, 0.5f));
        mySequence.Join(BgImg.DOFade(0, 0.5f));
        //销毁自己
        mySequence.AppendCallback(()=>{
            Destroy(this.gameObject);
        }); 

    }
    
}
