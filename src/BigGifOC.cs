/*
 * Plays a 12-frame sprite animation, loading Images/Gif/up0 to up11 in turn, then destroys its own
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BigGifOC : MonoBehaviour
{
    public Image playImg;
    public float playTime = 1.5f;

    public void UpLevelGif()
    {
        StartCoroutine(ChangeImage(playImg, 0, 12, "up"));
    }

    IEnumerator ChangeImage(Image image, int picIndex, int picAmount, string preString)
    {
        image.sprite = Resources.Load("Images/Gif/"+ preString + picIndex, typeof(Sprite)) as Sprite;
        // Each frame lasts playTime / picAmount, 1.5 / 12 = 0.125 s; the next frame runs as a new
        // coroutine.
        yield return new WaitForSeconds(playTime/picAmount);
        if (picIndex == picAmount-1)
        {
            Destroy(gameObject);
        }
        else
        {
            StartCoroutine(ChangeImage(image, picIndex+1, picAmount, preString));
        }
    }

}
