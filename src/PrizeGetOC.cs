using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// A role's reply with the prize it gives. The prize is given as the view is shown.
/// </summary>
public class PrizeGetOC : MonoBehaviour {
	public int ids;
	public Image portraitImg;
	public Text nameText;
	public Text contentText;
	public Text goodsText;
	public Button closeBtn;

	/// <summary>
	/// Set ids to a story first: its replyContent is "roleID；reply；wrong-choice reply".
	/// </summary>
	public void initView () {
		Story story = FileC.instance.jsonStoryArr [ids];
		string[] replyArr = UtilityFunc.StringToStringArray (story.replyContent);
		InitViewFree (int.Parse (replyArr [0]), UtilityFunc.StringTransform (replyArr [1]), story.prizeType, story.prizeNum);
	}

	public void InitViewFree (int roleID, string contentString, int goodsID, int goodsNum) {
		RoleState.ShowRole (portraitImg, nameText, roleID);
		contentText.text = contentString;

		// Negative goods ids are the currencies ChangeGoods takes.
		UtilityFunc.ChangeGoods (goodsID, goodsNum);
		goodsText.text = UtilityFunc.GoodsName (goodsID) + " +" + goodsNum;

		closeBtn.onClick.AddListener (() => {
			Destroy (gameObject);
			if (FindObjectOfType<FightingSC> () != null) {
				SceneManager.LoadScene ("Map", LoadSceneMode.Single);
			}
		});
	}
}
