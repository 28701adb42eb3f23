/*
 * Holds standalone experiments with Unity features, each logging its results to the console. They
 * cover a frame-swapping coroutine, a DOTween sequence, PlayerPrefs defaults, child lookup, null
 * handling, chained coroutines, integer arithmetic and a row of spawned prefabs. Start and Update
 * have empty bodies, and the test methods share no state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class TestPreOC : MonoBehaviour {
	
		void Start()
	{
	}
		
	void TestDelegate()
	{

	}

	void TestPicAnimation()
	{
		GameObject canvas = GameObject.Find("View/Canvas");
		GameObject prefab = (GameObject)Resources.Load("Prefabs/RoleRect");
		Transform rt = Instantiate(prefab.transform, new Vector3(0,0,0),Quaternion.identity,canvas.transform);
		Image img = rt.Find("Portrait").GetComponent<Image>();
		// Shows goods0m through goods14m one per second, then destroys only the Portrait child,
		// leaving the RoleRect instance in place.
		StartCoroutine(ChangeImage(img,0,15));
	}
	IEnumerator ChangeImage(Image image, int picIndex, int picAmount){
		image.sprite = Resources.Load("Images/Goods/goods" + picIndex + "m", typeof(Sprite)) as Sprite;
		yield return new WaitForSeconds(1);
		if (picIndex == picAmount-1) Destroy(image.gameObject);
		else StartCoroutine(ChangeImage(image, picIndex + 1, picAmount));
    }

	void TestTween()
	{
		GameObject canvas = GameObject.Find("View/Canvas");
		GameObject prefab = (GameObject)Resources.Load("Prefabs/RoleRect");
		Transform rt = Instantiate(prefab.transform, new Vector3(0,0,0),Quaternion.identity,canvas.transform);

		// Append queues the tweens, so the one-second X move finishes before the one-second Y move
		// starts.
		Sequence mySequence = DOTween.Sequence();
		mySequence.Append(rt.DOMoveX(1, 1));
		mySequence.Append(rt.DOMoveY(1, 1));

	}

		void TestPlayerPref()
	{
		Debug.Log("float:"+PlayerPrefs.GetFloat("neverfloat"));
		Debug.Log("int:"+PlayerPrefs.GetInt("neverint"));
		Debug.Log("string:"+PlayerPrefs.GetString("neverString"));
		// Missing keys return defaults: 0 from GetFloat and GetInt, an empty string from
		// GetString.
		if(PlayerPrefs.GetString("neverString") == string.Empty)
		{
			Debug.Log("空为空！");
		}
	}
	void TestChild()
	{
		// Transform.Find searches by path under this object and can reach inactive children, while
		// GameObject.Find only finds active objects.
		Transform aa = gameObject.transform.Find("tt/ss");
		if(aa!=null)
		{
			Debug.Log("transform找到false物体");
		}
		else
		{
			Debug.Log("transform没找到false物体！！！！");
		}
		GameObject bb = GameObject.Find("ss");
		if(bb != null)
		{
			Debug.Log("GameObject找到false物体");
		}
		else
		{
			Debug.Log("GameObject没找到false物体");
		}
	}
	void TestNull()
	{

		List<DbFriend> friendList = new List<DbFriend>();
		Debug.Log("friendList:"+friendList);
		if(friendList == null)
		{
			Debug.Log("friendList is null");
		}
		else
		{
			Debug.Log("friendList is not null");
		}
		Debug.Log("friendList长度:" + friendList.Count);

		DbFriend friend = new DbFriend();
		Debug.Log("friend:" + friend);
		if(friend == null)
		{
			Debug.Log("friend is null");
		}
		else
		{
			Debug.Log("friend is not null");
		}
		
		List<DbFriend> xxf = null;
		try{
		// Reading Count on a null list throws NullReferenceException, which is caught so the
		// method keeps going.
		Debug.Log(" xxfCOunt:"+ xxf.Count);
		}catch(System.Exception e)
		{		
		Debug.Log("xxf错误" + e.Message);
		}

		int[] intInt = null;
		try{
		Debug.Log(" xxfCOunt:"+ intInt.Length);
		}catch(System.Exception e)
		{		
		Debug.Log("int[]错误" + e.Message);
		}
		int[] AAA = new int[0];
		try{
		Debug.Log(" ppp初始化COunt:"+ AAA.Length);
		}catch(System.Exception e)
		{		
		Debug.Log("int[]初始化ppp错误" + e.Message);
		}
		
	}

	void PlayerPrefTest()
	{
		Debug.Log("teamPoint:" + PlayerPrefs.GetInt("playerteampoint"));
	}

	void TestRectTransform()
	{
		GameObject img = GameObject.Find("View/Canvas/TestP/Image");
        RectTransform imgRec = img.GetComponent<RectTransform>();
		Debug.Log("anchoredPositionX:" + imgRec.anchoredPosition.x + " anchoredPositionY:" + imgRec.anchoredPosition.y + 
		" anchorMaxX:" + imgRec.anchorMax.x + " anchorMaxY:" + imgRec.anchorMax.y + " childCount:" + imgRec.childCount +
		" pivotX" + imgRec.pivot.x + " pivotY" + imgRec.pivot.y);
	}



	void TouchTest()
	{
		Debug.Log("touch test");
	}
	IEnumerator coroutineA() {
        Debug.Log("coroutineA created");

        yield return new WaitForSeconds(1);

        //yield on a new coroutine and wait until the coroutine has finished  
        yield return StartCoroutine(coroutineB());

        Debug.Log("coroutineA running again");
    }
    IEnumerator coroutineB() {
        Debug.Log("coroutineB created");

        yield return new WaitForSeconds(2.5f);

        Debug.Log("coroutineB enables coroutineA to run");
    }

	void UtilityTest()
	{
		int aa = 5;
		int bb = 77;
		int cc = 55;
		float dd = 3.5f;

		// Integer math truncates: 55 * 105 / 100 gives 57, 269.5 casts to 269, and 103.5 casts to
		// 103.
		int newOne = cc * (100 + aa) / 100;
		int newone2 = (int)(bb * dd);
		int newOne3 = (int)(100 + dd);
		float xx = bb * dd;
		Debug.Log("int newOne:" + newOne + "int newone2:" + newone2 + "newOne3:" + newOne3 + "float dd:" + xx);
	}
		void PositionTest()
	{
		float w = Screen.width;
		float h = Screen.height;
		Debug.Log("screenW:" + w + "----H:" + h);
		// Scales a 1024-high reference to the screen aspect; on 1920x1080 that gives about 1820.4,
		// so dx is about 364.1.
		float oldWidth = 1024 * w / (float)h;
		float dx = oldWidth / 5;
		Debug.Log("----dx" + dx);

		GameObject prefab = (GameObject)Resources.Load("Prefabs/RoleRect");
		if(prefab != null)
		{
			Debug.Log("ssssssssssss");
		}

		// i runs from -2 to 2, placing five copies dx/100 apart around x 0, about -7.28 to 7.28
		// for dx 364.1.
		for(int i = -2; i < 3; ++i)
		{
			Debug.Log("init:" + i);
			Transform rt = Instantiate(prefab.transform,new Vector3(dx*i/100,0,0),Quaternion.identity,GameObject.Find("View/Canvas/Panel").transform);
			rt.gameObject.AddComponent<DragTestOc>();
			rt.gameObject.name = "role" + i;
			Debug.Log("物体" + i + " x:" + rt.transform.position.x + " y:" +rt.transform.position.y);
		}
	}
	void Update()
	{
	}
}
