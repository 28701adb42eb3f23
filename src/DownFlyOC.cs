/*
 * Spawns falling decoration items over and over at a randomized interval. Each item is given a
 * DOTween sequence that carries it from above the top edge to below the bottom edge while drifting
 * sideways by the wind offset and tumbling, then destroys it. InitView stores the wind and
 * frequency and starts a coroutine that spawns one item per cycle and then restarts itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DownFlyOC : MonoBehaviour
{
    float addFrequency;
    float windOffsetX;    //横向风速

    const float screenH = 1024;  //游戏中屏幕高
    const float imageSize = 40;  //特效物品图片大小

    public void InitView(float windOffset, float frequency)
    {
        addFrequency = frequency;
        windOffsetX = windOffset;
        StartCoroutine(FlyingDown());
    }

    IEnumerator FlyingDown()
    {
        AddDownThing();
        // The wait is 0.8 to 1.1 times the frequency. For example, a frequency of 2 gives 1.6 to
        // 2.2 seconds between spawns.
        float waitTime = addFrequency * Random.Range(0.8f, 1.1f);
        yield return new WaitForSeconds(waitTime);

        // A new coroutine starts instead of a loop, and the chain ends only when Unity stops this
        // object's coroutines.
        StartCoroutine(FlyingDown());
    }

    void AddDownThing()
    {
        //创建一个能掉落的特效物品，图片随机
        GameObject downThingPre = Resources.Load<GameObject>("Prefabs/DownThing");
        Transform downThing = Instantiate(downThingPre.transform, gameObject.transform);
        DownThingOC downOC = downThing.GetComponent<DownThingOC>();
        // The int Random.Range excludes its maximum, so sprites taohua1 to taohua4 are used. A
        // positive wind tells DownThingOC to place the item toward the left.
        downOC.InitView("taohua" + Random.Range(1,5), Random.Range(0.5f,1f), windOffsetX > 0);
        //物体下落需要的时间
        float downTime = Random.Range(6f,8f);
        Sequence downThingTween = DOTween.Sequence().SetEase(Ease.Linear);

        //确保掉落的位置在屏幕内
        int segment = Random.Range(22,32);   //分段数
        float tweenTime = downTime / segment;   //每段用的时间
        float tweenWindOffeX = windOffsetX / segment;  //每段移动的距离
        // The fall covers the screen height plus two image sizes, so the item starts and ends off
        // screen. For example, 1104 / 22 ≈ 50.2 per segment.
        float tweenHeight = (screenH + 2 * imageSize) / segment;  //每段下降的高度
        float leftPos = downOC.transform.localPosition.x;  //记录最后一个横坐标
        float downPos = downOC.transform.localPosition.y;  //记录最后一个纵坐标
        downThing.transform.Rotate(new Vector3(Random.Range(0f,360f), Random.Range(0f,360f), Random.Range(0f,360f))); //一个自然的随机姿势

        //横向需要运动的动画
        for (int i = 0; i < segment; i++)
        {
            //本段移动后最后一个x和y的坐标
            float tweenWindOffeX0 = tweenWindOffeX * Random.Range(0.8f, 1.1f);    //微调每小段横向移动距离
            Vector3 tweenRotation = new Vector3(Random.Range(-75f, 75f), Random.Range(-75f, 75f), Random.Range(-75f, 75f));
            downPos -= tweenHeight;
            // Each step is scaled by 0.8 to 1.1, so the total drift is only roughly windOffsetX.
            leftPos += tweenWindOffeX0;

            //横向，竖向，转圈运动动作
            downThingTween.Append(downThing.DOLocalMoveX(leftPos, tweenTime).SetEase(Ease.Linear));
            downThingTween.Join(downThing.DOLocalRotate(tweenRotation, tweenTime));
            downThingTween.Join(downThing.DOLocalMoveY(downPos, tweenTime).SetEase(Ease.Linear));
        }

        downThingTween.AppendCallback(() => {
            Destroy(downThing.gameObject);
        });
    }
}
