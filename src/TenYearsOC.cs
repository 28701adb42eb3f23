/*
 * Farewell scene. Start plays the "love" music, adds a DownFly effect and runs one DOTween
 * sequence: the friend image fades in over 2 s, waits 2 s, then moves to the world origin while
 * scaling to a quarter over 4 s. Each saying then shows in turn, fading in 1 s, holding 2 s and
 * fading out 1 s. The close button appears after about 8 + 8 * 4 = 40 s; clicking it restores the
 * "bg" music and destroys the scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TenYearsOC : MonoBehaviour
{

    public  Image friendImg;
    public Text snText;
    public Button closeBtn;
    string[] sayings = new string[] {"再见了，朋友", "相遇是缘", "今天我们就要远去", "不必相送", "人生总有聚散", "唯情不变", "君子之交淡如水", "我们十年后再见！" };
    
    void Start()
    {
        InitView();

    }

    void InitView()
    {
        Moving();

        GameObject prefab = (GameObject)Resources.Load("Prefabs/DownFly");

        Transform downFlyView = Instantiate(prefab.transform, this.transform);

        DownFlyOC downFlyOC = downFlyView.GetComponent<DownFlyOC>();

        downFlyOC.InitView(400,0.1f);

        UtilityFunc.PlayBgMusic("love");


    }



    void Moving()
    {
       closeBtn.onClick.AddListener(()=> 
       {
           UtilityFunc.PlayBgMusic("bg");
           Destroy(this.gameObject);
        });

        Sequence sequence = DOTween.Sequence();

        sequence.Append(friendImg.DOFade(1, 2));
        sequence.AppendInterval(2);
        sequence.Append(friendImg.transform.DOMove(new Vector3(0, 0, 0), 4,false));
        sequence.Join(friendImg.transform.DOScale(new Vector3(0.25f, 0.25f, 0.25f), 4));

        for (int i = 0; i < sayings.Length; i++)
        {
            // The string is copied into a local variable so each callback keeps its own line;
            // capturing i would give every callback the loop's final value.
            string line = sayings[i];
            sequence.AppendCallback(() =>
            {
                snText.text = line;
            });
            sequence.Append(snText.DOFade(1, 1));
            sequence.AppendInterval(2);
            sequence.Append(snText.DOFade(0, 1));
        }

        sequence.AppendCallback(()=>
        {
            closeBtn.gameObject.SetActive(true);
         });
    }

}
