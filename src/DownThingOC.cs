/*
 * Scales one falling item, places it just above the top edge at a random x and loads its sprite
 * from Images/Utility.
 */
using UnityEngine;
using UnityEngine.UI;

//掉落飞行的物品
public class DownThingOC : MonoBehaviour
{
    public Image downImg;

    private float imageSize = 40;          //每个图片的大小

    public void InitView(string imgString, float scale, bool leftEnter)
    {
        var screenW = UtilityFunc.RealScreenW();
        var screenH = 1024f;

        gameObject.transform.localScale = new Vector3(scale, scale, 1);
        // leftEnter picks x from -1.1W to 0.4W, otherwise from -0.4W to 1.1W. With scale 0.5, y is
        // 10 + 512 = 522.
        gameObject.transform.localPosition = new Vector3(Random.Range(leftEnter ?
                -screenW * 1.1f : -screenW * 0.4f,
                leftEnter ? screenW * 0.4f : screenW * 1.1f),
                imageSize * scale / 2 + screenH / 2, 0);
        downImg.sprite = Resources.Load<Sprite>("Images/Utility/" + imgString);
    }
}
