/*
 * A two-button dialog: InitView sets the title and text, the left button only closes it, and the
 * right button runs the given callback and then closes it.
 */
using UnityEngine;
using UnityEngine.UI;

//两个按钮作用可改变
//显示消息带动作
public class DialogOC : MonoBehaviour
{
    public Text titleText;
    public Text contentText;
    public Button leftBtn;
    public Button rightBtn;

    public delegate void BtnWork();

    public void InitView(string titleString, string contentString, BtnWork buttonDoing)
    {
        titleText.text = titleString;
        contentText.text = contentString;

        leftBtn.onClick.AddListener(() => {
            Destroy(gameObject);
        });

        rightBtn.onClick.AddListener(() => {
            // The callback runs before the Destroy call, and Unity defers the actual destroy to
            // the end of the frame.
            buttonDoing();
            Destroy(gameObject);
        });
    }
}
