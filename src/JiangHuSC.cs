/*
 * Lists the story chapters unlocked so far. The scroll content is sized for chapters 0 to
 * playerTxdyChapter, each one is instantiated from the Chapter prefab, and each is scaled to the
 * screen width and stacked downward from the top.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class JiangHuSC : MonoBehaviour {
	public Transform content;
	public RectTransform contentRect;
	public Transform sv;
	public Button mapBtn;
	public Button JHBtn;
	public Button skillBtn;
	public Button infoBtn;
	public Button friendsBtn;
	public Button toHomeBtn;
	// Use this for initialization
	void Start () {
		InitView();
	}

	void MenuBtnWork() {
		infoBtn.onClick.AddListener(()=>{
			SceneManager.LoadScene("Info");
		});
		mapBtn.onClick.AddListener(()=>{
			SceneManager.LoadScene("Map");
		});
		skillBtn.onClick.AddListener(()=>{
			SceneManager.LoadScene("Skill");
		});
		friendsBtn.onClick.AddListener(()=>{
			SceneManager.LoadScene("Friends");
		});
		toHomeBtn.onClick.AddListener(()=>{
			SceneManager.LoadScene("Main");
		});
	}

	void InitView () {
		MenuBtnWork();
		int txdyChapter = PlayerPrefs.GetInt("playerTxdyChapter");
		float svHeight = 889;
		float rowH = 10;
		float contentW = UtilityFunc.RealScreenW();
		// Chapters keep a 768:300 design ratio. For example, width 768 gives height 300, and with
		// chapter 2 unlocked the content is 3*310 = 930.
		float chapterH = contentW*300/768;
		float contentH = (txdyChapter+1)*(chapterH+rowH);
		// Content is resized only when it exceeds the 889 viewport. svHeight is then updated so
		// chapter positions use the new height.
		if (contentH > svHeight) {
			contentRect.sizeDelta = new Vector2(contentW, contentH);
			contentRect.localPosition = new Vector2(0f, svHeight/2-contentH/2); //为了对齐顶部
			svHeight = contentH;
		}

		// At most 16 chapters, indexes 0 to 15, are created.
		for (int i = 0; i <= txdyChapter && i <= 15; i ++) {
			Txdy txdy = FileC.instance.jsonTxdyArr[i];
			

			GameObject go = (GameObject)Resources.Load("Prefabs/Chapter");
			Transform trans = Instantiate(go.transform, new Vector3(0, 0, 0), Quaternion.identity, content);
			RectTransform tRectTrans = trans.GetComponent<RectTransform>();
			tRectTrans.localScale = new Vector3(contentW/768, contentW/768, 0f);
			// Rows are laid out from the top edge downward: row i is centred i*(rowH+chapterH) +
			// chapterH/2 below svHeight/2.
			tRectTrans.localPosition = new Vector2(0f, svHeight/2 - i*(rowH+chapterH)-chapterH/2);
			ChapterOC chapter = trans.GetComponent<ChapterOC>();
			chapter.InitView(txdy.ids);

		}
	}
}
