/*
 * Scrolling voice-cast credits. Start wires the close button and sizes the content to one 38-unit
 * row per CV entry plus one extra row. It then adds a SoundRoleName row for each entry and starts
 * a DOTween sequence that scrolls the list upward. The pause button pauses tweens and then removes
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SoundRoleNameViewOC : MonoBehaviour
{
    public RectTransform contentRT;
    public Button closeBtn;
    public Button pauseBtn;

    float textHeight = 38;
    float viewH = 300;

    void Start()
    {
        InitView();
    }

    void InitView()
    {

        closeBtn.onClick.AddListener(()=> {
            Destroy(this.gameObject);
        });

        // For example, 10 entries give 38 * 11 = 418 units, and the start y is (300 - 418) / 2 =
        // -59.
        float contentHeight = textHeight * (FileC.instance.jsonCVArr.Length +1);

        contentRT.anchoredPosition = new Vector2(0, (viewH - contentHeight) / 2);
        contentRT.sizeDelta = new Vector2(contentRT.rect.width, contentHeight);

        for (int i = 0; i < FileC.instance.jsonCVArr.Length; i++)
        {
            CV curCV = FileC.instance.jsonCVArr[i];

            AddCVText(curCV.name, curCV.cv, contentRT.transform);
        }

        ContentMoving(contentHeight);

    }

    void AddCVText(string roleName,string cvName,Transform parent)
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/SoundRoleName");

        Transform row = Instantiate(prefab.transform,parent);

        SoundRoleNameOC soundCVName = row.GetComponent<SoundRoleNameOC>();

        soundCVName.InitView(roleName, cvName);

    }


    void ContentMoving(float height)
    {
       Sequence sequence = DOTween.Sequence();
        sequence.AppendInterval(0.5f);
        // After a 0.5-second wait, local Y moves to height/2 - viewH/2 over 118 seconds; with a
        // height of 418 that target is 59.
        sequence.Append(contentRT.DOLocalMoveY((height / 2 - viewH / 2), 118, false));

        pauseBtn.onClick.AddListener(()=>
        {
            // PauseAll stops every DOTween tween in the game, not only this sequence. The button
            // is destroyed, so it works once.
            DOTween.PauseAll();
            Destroy(pauseBtn.transform.gameObject);
        });
    }

}
