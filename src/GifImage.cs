/*
 * Plays a short frame animation by spawning a prefab Image and swapping its sprite on a timer.
 * InitGifImage picks a frame count and sprite name prefix from the type, for example skill with
 * index 2 loads skill20 through skill25. ChangeImage then starts itself again for each next frame.
 * It spreads playTime evenly across the frames and destroys the spawned object after the last one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GifImage : MonoBehaviour {
	public float playTime = 1.0f;
	public enum GifType: int{
		GifTypeSkill = 0,
		GifTypeDead
	};

	public void InitGifImage(GifType type, Vector3 position,Transform parent,int index = 0){
		GameObject prefab = (GameObject)Resources.Load("Prefabs/GifImage");
		Transform rt = Instantiate(prefab.transform,position,Quaternion.identity,parent);
		Image img = rt.GetComponent<Image>();
		int amount = 1;
		string preStirng = string.Empty;
		switch(type)
		{
			case GifType.GifTypeDead:
				amount = 7;
				preStirng = "dead";
				break;
			case GifType.GifTypeSkill:
				amount = 6;
				preStirng = "skill" + index.ToString();
				break;
			default:
				break;
		}
		StartCoroutine(ChangeImage(img,0,amount,preStirng));
	}

	IEnumerator ChangeImage(Image image, int picIndex, int picAmount,string preString){
		image.sprite = Resources.Load("Images/Gif/" + preString + picIndex, typeof(Sprite)) as Sprite;
		// With playTime 1.0 and the seven dead frames, each frame shows for about 0.143 seconds.
		yield return new WaitForSeconds(playTime/picAmount);
		if (picIndex == picAmount-1)
			Destroy(image.gameObject);
		else StartCoroutine(ChangeImage(image, picIndex + 1, picAmount,preString));
    }
}
