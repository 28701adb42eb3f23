/*
 * A scripted cutscene. Start switches the background music to "danger" and builds a single DOTween
 * sequence: man1 fades in, then a caption shows, is rewritten and shows again while man1 is
 * swapped for man2. Next man2 leaps to the centre and grows, man3 pulses five times while both
 * images step through sprites d3, d4 and d5, man3 is hidden, and man2 fades out growing. The
 * sequence ends by restoring "bg" music and calling GoToFight. The close button skips straight to
 * that same ending with identical arguments, so skipping and watching reach the same fight.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//独孤摔
public class DuGuShuaiOC : MonoBehaviour
{
    public Image man1;
    public Image man2;
    public Image man3;
    public Text snText;

    public Button closeBtn;

    // Use this for initialization
    void Start()
    {
        // Skipping does the same as the sequence's final callback.
        closeBtn.onClick.AddListener(() => {
            UtilityFunc.PlayBgMusic("bg");
            UtilityFunc.GoToFight(new int[] { 95, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, -2, -1, -1);
        });

        UtilityFunc.PlayBgMusic("danger");
        Sequence duSeq = DOTween.Sequence();
        // Append queues after everything before it, and Join runs alongside the latest Append.
        // Adding up the Appends gives about 1+0.2+2+0.3+0.1+1.5+0.3+1+4×1.01+1+1 ≈ 12.4 seconds
        // before the fight starts.
        duSeq.
            //01.redwolf原地淡入
            Append(man1.DOFade(1, 1.0f)).
            //02.fade字样
            Append(snText.DOFade(1, 0.2f)).
            AppendInterval(2).
            Append(snText.DOFade(0, 0.3f)).
            AppendCallback(() => {
                //03.改字
                snText.text = UtilityFunc.StringTransform("#xiaozi# 忍你很久了！");
            }).
            Append(snText.DOFade(1, 0.1f)).
            //04.白狼原地闪入
            Join(man1.DOFade(0, 0.05f)).
            Join(man2.DOFade(1, 0.05f)).
            AppendInterval(1.5f).
            Append(snText.DOFade(0, 0.3f)).
            //05.白狼快速上窜+放大
            Append(man2.transform.DOLocalMove(new Vector3(0, 0, 0), 1.0f)
                .SetEase(Ease.OutExpo)).
            Join(man2.transform.DOScale(new Vector3(0.295f, 0.295f, 1), 1.0f)
                .SetEase(Ease.OutExpo)).
            //06.跟飞刃
            //01.red下落 放大转圈
            Append(man3.DOFade(0.7f, 1f)).
            Join(man3.transform.DOScale(new Vector3(2, 2, 1), 1f)).
            Append(man3.DOFade(0, 0.01f)).
            Join(man3.transform.DOScale(new Vector3(1, 1, 1), 0.01f)).
            AppendCallback(() => {
                // The sprite changes right after man3 has dropped to alpha 0 and scale 1 in 0.01
                // seconds, so the next pulse shows the new image. Man2 takes the same sprite in
                // the following callback.
                man3.sprite = Resources.Load<Sprite>("Images/Utility/d3");
            }).
            AppendCallback(() => {
                man2.sprite = Resources.Load<Sprite>("Images/Utility/d3");
            }).
            //02.未下一个下落
            Append(man3.DOFade(0.7f, 1f)).
            Join(man3.transform.DOScale(new Vector3(2, 2, 1), 1f)).
            Append(man3.DOFade(0, 0.01f)).
            Join(man3.transform.DOScale(new Vector3(1, 1, 1), 0.01f)).
            AppendCallback(() => {
                man3.sprite = Resources.Load<Sprite>("Images/Utility/d4");
            }).
            AppendCallback(() => {
                man2.sprite = Resources.Load<Sprite>("Images/Utility/d4");
            }).
            //03.
            Append(man3.DOFade(0.7f, 1f)).
            Join(man3.transform.DOScale(new Vector3(2, 2, 1), 1f)).
            Append(man3.DOFade(0, 0.01f)).
            Join(man3.transform.DOScale(new Vector3(1, 1, 1), 0.01f)).
            AppendCallback(() => {
                man3.sprite = Resources.Load<Sprite>("Images/Utility/d5");
            }).
            AppendCallback(() => {
                man2.sprite = Resources.Load<Sprite>("Images/Utility/d5");
            }).
            //04
            Append(man3.DOFade(0.7f, 1f)).
            Join(man3.transform.DOScale(new Vector3(2, 2, 1), 1f)).
            Append(man3.DOFade(0, 0.01f)).
            Join(man3.transform.DOScale(new Vector3(1, 1, 1), 0.01f)).
            //05
            Append(man3.DOFade(0.7f, 1f)).
            Join(man3.transform.DOScale(new Vector3(2, 2, 1), 1f)).
            //飞刃消失
            AppendCallback(() => {
                // The last pulse ends at alpha 0.7 and scale 2 with no fade back, so man3 is
                // deactivated instead.
                man3.gameObject.SetActive(false);
            }).
            //redwolf淡出
            Append(man2.DOFade(0, 1f)).
            Join(man2.transform.DOScale(new Vector3(2, 2, 1), 1f)).
            AppendCallback(() => {
                UtilityFunc.PlayBgMusic("bg");
                UtilityFunc.GoToFight(new int[] { 95, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, -2, -1, -1);
            });
    }
}
