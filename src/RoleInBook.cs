/*
 * Fills one role entry in a book list with name, serial text and portrait, tinting the background
 * translucent blue at alpha 0.2 when isWin is true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;


public class RoleInBook : MonoBehaviour
{
    public Image roleImg;
    public Text nameText;
    public Text snText;
    public Image roleBgImg;
    
    public void InitView(int roleIDs,string nameString,string snString ,bool isWin) {
        nameText.text=nameString;
        snText.text=snString;
        if(isWin){
            Color winColor=Color.blue;
            winColor.a=0.2f;
            roleBgImg.color=winColor;
        }     
        roleImg.sprite=Resources.Load("Images/Role/role"+roleIDs+"m", typeof(Sprite)) as Sprite;

    }

}
