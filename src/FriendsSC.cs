/*
 * Builds the friends screen. On start it wires the scene-switching buttons, places the player and
 * the team members on the team panel at slots derived from their stored team point, and lays out
 * the remaining friends in a four-column grid inside the scroll rect. It then fills the summary
 * texts and hides hitView. Each card is instantiated from the FriendRect prefab, and its FRoleOC
 * records the role id and team point. The ReSort methods later recompute positions for existing
 * cards from that same data, so all placement math lives in TeamPositionByPoint and
 * RestPositionByIndex.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class FriendsSC : MonoBehaviour {

	public Transform hitView;
	public Text friendNumText;
	public Text sexText;
	public Text avoidText;
	public Text wineText;
	public Text flowerText;
	public Button mapBtn;
	public Button JHBtn;
	public Button skillBtn;
	public Button infoBtn;
	public Button friendsBtn;
	public Button toHomeBtn;

	private const string teamViewPath = "View/TeamView";
	private const string friendsRectPath = "View/FriendsSV/FriendsRect";
	private const float friendsSVH = 512;
	
	void Start () {
		Debug.Log("FriendsSC");
		UtilityWork();
		InitView();
		MenuBtnWork();
	}

	void UtilityWork() {

	}

	void MenuBtnWork() {
		infoBtn.onClick.AddListener(()=>{
			SceneManager.LoadScene("Info");
		});
		mapBtn.onClick.AddListener(()=>{
			SceneManager.LoadScene("Map");
		});
		JHBtn.onClick.AddListener(()=>{
			SceneManager.LoadScene("JiangHu");
		});
		skillBtn.onClick.AddListener(()=>{
			SceneManager.LoadScene("Skill");
		});
		toHomeBtn.onClick.AddListener(()=>{
			SceneManager.LoadScene("Main");
		});
	}

	void InitView () {
		AddTeamFriends();
		AddRestFriends();
		ShowUtilityData();

		hitView.gameObject.SetActive(false);

	}

	public void  ShowUtilityData() {
		List<DbFriend> friendsList = UtilityFunc.FriendsAll();
		int friendsCount = 0;
		// The player's own avoid value is summed with every friend's avoid and divided by
		// friendsCount+1, so the player counts as one member of the average. For example, player
		// 30 with friends 20 and 40 gives 90/3 = 30, and integer division truncates. With a null
		// list the player's raw value is shown undivided.
		int avoidVal = PlayerPrefs.GetInt("playeravoid");
		if (friendsList != null) {
			friendsCount = friendsList.Count;
			for(int i = 0; i < friendsList.Count; i ++) {
				avoidVal += FileC.instance.jsonRoleArr[friendsList[i].ids].avoid;
			}
			avoidVal = avoidVal/(friendsCount+1);
		}

		friendNumText.text = friendsCount.ToString();
		avoidText.text = avoidVal.ToString();
		sexText.text = PlayerPrefs.GetInt("playerlove").ToString();
		wineText.text = UtilityFunc.GoodsAmount(52).ToString();
		flowerText.text = UtilityFunc.GoodsAmount(51).ToString();

	}

	Vector3 TeamPositionByPoint(int standPoint) {
		//team 宽225高85，边距左右（25,25),成员宽度75,高度30,横排间距25，竖排间距22
		//firstLine x : (225-25-2*75)/2+75/2
		float teamW = 225;
		float friendW = 75;
		float friendMargin = 25;
		float teamColMargin = 22;
		float firstLineX = (teamW-friendMargin-2*friendW)/2;
		float X = 0, Y = 0;
		int standNum = standPoint;
		// Worked values: points above 5 get X = 25+37.5 = 62.5, and points 1 to 5 get X =
		// 12.5+112.5+37.5 = 162.5.
		X = standNum>5 ? firstLineX+friendW/2 : friendMargin/2+teamW/2+friendW/2; //左边5个，右边5个，位置不一样
		int row = (standNum > 5) ? standNum-5 : standNum;
		// Rows pair up: within each side, row 0 or 1 gives col 0, 2 or 3 gives col 1, and 4 or 5
		// gives col 2. Each step adds 97 (75+22) to Y.
		int col = row/2;
		Y = col*(friendW+teamColMargin);
		// Points 2, 4, 7 and 9 are mirrored to negative Y, so their pair partner sits on the
		// opposite side. For example, point 3 gives Y=97 and point 4 gives Y=-194.
		if (standPoint == 4 || standPoint == 2 || standPoint == 7 || standPoint == 9) {
			Y = -Y;
		}

		// Axes are swapped: the computed Y becomes the x component and X-10 becomes y, both
		// divided by 100. For example, point 3 returns (0.97, 1.525, 0).
		return new Vector3(Y/100, (X-10)/100, 0f);
	}

	Vector3 RestPositionByIndex(int index) {
		GameObject restObj = GameObject.Find(friendsRectPath);
		RectTransform rect = restObj.GetComponent<RectTransform>();
		float svw = rect.rect.width;
		float rbw = svw/4;
		float X = 0f;
		float Y = 0f;
		int nextNum = 0;
		int col = 0;
		nextNum = index%4;
		col = index/4;
		// Column centres fall at -1.5, -0.5, 0.5 and 1.5 cell widths from the middle, and rows
		// descend by one cell starting half a cell down. For example, width 400 and index 5 give
		// cell 100, column 1 and row 1, so the result is (-0.5, -1.5, 0).
		X = nextNum*rbw-1.5f*rbw;
		Y = -col*rbw-0.5f*rbw;
		return new Vector3(X/100, Y/100, 0f);
	}

	void AddTeamFriends() {
		Transform parentTrans = GameObject.Find(teamViewPath).transform;
		// The player card uses roleID -1, which InitRole treats as the player portrait and name.
		InitRole(-1, parentTrans, TeamPositionByPoint(PlayerPrefs.GetInt("playerteampoint")), PlayerPrefs.GetInt("playerteampoint"));

		List<DbFriend> friendsList = UtilityFunc.FriendsInTeam();
		if (friendsList == null) {
			return;
		}
		foreach (DbFriend fd in friendsList) {
			InitRole(fd.ids, parentTrans, TeamPositionByPoint(fd.teamPoint), fd.teamPoint);
		}
	}

	void AddRestFriends() {
		int[] restRoleIDs = UtilityFunc.FriendsNotInTeam();
		if (restRoleIDs == null) {
			return;
		}
		GameObject friendsViewObj = GameObject.Find(friendsRectPath);
		RectTransform rect = friendsViewObj.GetComponent<RectTransform>();
		float svw = rect.rect.width;
		float rbw = svw/4;
		// Height is the row count rounded up times the cell width. For example, 10 friends at cell
		// 100 give 3 rows, or 300.
		float svh = (restRoleIDs.Length/4+(restRoleIDs.Length%4 == 0 ? 0 : 1))*rbw;
		// The rect only grows when the rows exceed the 512 default, and it is never shrunk.
		if(svh > friendsSVH) {
			rect.anchoredPosition = new Vector2(0, (friendsSVH-svh)/2); //为了对齐顶部
			rect.sizeDelta = new Vector2(svw, svh);
		}

		for (int i = 0; i < restRoleIDs.Length;i ++) {
			InitRole(restRoleIDs[i], friendsViewObj.transform, RestPositionByIndex(i), 0);
		}
	}

	public void ReSortTeamFriendsView() {
		FRoleOC[] teamRoles = GameObject.Find(teamViewPath).GetComponentsInChildren<FRoleOC>();
		if (teamRoles == null) {
			return;
		}
		for(int i = 0; i < teamRoles.Length; i++) {
			FRoleOC roleOC = teamRoles[i];
			// Each team card returns to the slot given by its own inTeamPoint.
			roleOC.transform.SetPositionAndRotation(TeamPositionByPoint(roleOC.inTeamPoint), Quaternion.identity);
		}
	}

	public void ReSortRestFriendsView() {
		GameObject restFriendsView = GameObject.Find(friendsRectPath);
		FRoleOC[] restRoles = restFriendsView.GetComponentsInChildren<FRoleOC>();
		if (restRoles == null) {
			return;
		}
		for(int i = 0; i < restRoles.Length; i ++) {
			FRoleOC role = restRoles[i];
			Transform roleTrans = role.transform;
			Debug.Log("child name:"+roleTrans.name+" index:"+i);
			// The slot comes from each card's order among the children, so removing a card makes
			// the later cards close the gap.
			roleTrans.SetPositionAndRotation(RestPositionByIndex(i), Quaternion.identity);
		}
	}

	void InitRole(int roleID, Transform parentTrans, Vector3 position, int teamPoint) {
		GameObject go = (GameObject)Resources.Load("Prefabs/FriendRect");
		Transform trans = Instantiate(go.transform, position, Quaternion.identity, parentTrans);
		FRoleOC role = trans.GetComponent<FRoleOC>();
		role.ids = roleID;
		role.inTeamPoint = teamPoint;
		Transform tPortrait = trans.Find("Portrait");
		Image imgPortrait = tPortrait.GetComponent<Image>();
		// A FriendState of 1 reveals the card's jailImg.
		if (UtilityFunc.FriendState(roleID) == 1) {
			role.jailImg.gameObject.SetActive(true);
		}
		Transform tName = trans.Find("Name");
		Text txtName = tName.GetComponent<Text>();
		// Ids above 0 load role data, -1 loads the player, and any other id keeps the prefab's
		// default portrait and name.
		if (roleID > 0) {
			imgPortrait.sprite = Resources.Load("Images/Role/role"+roleID+"m", typeof(Sprite)) as Sprite;
			Role role_Json = FileC.instance.jsonRoleArr[roleID];
			// Role id 5 shows a name stored in PlayerPrefs instead of the table name.
			txtName.text = role_Json.ids == 5 ? PlayerPrefs.GetString("playerxiaobainame") : role_Json.name;
		} else if (roleID == -1) {
			imgPortrait.sprite = Resources.Load("Images/Born/born"+PlayerPrefs.GetInt("playerborn")+"sex"+PlayerPrefs.GetInt("playersex"), typeof(Sprite)) as Sprite;
			txtName.text = PlayerPrefs.GetString("playername");
		}
		SaySomething(position, roleID);
	}

	void SaySomething(Vector3 dialogPosition, int roleID) {
		if (roleID < 0) {
			return;
		}

		// Random.Range with int bounds excludes the upper bound, so this yields 1 to 3, giving a
		// one-in-three chance of a speech bubble.
		int ifSay = Random.Range(1,4);
		if (ifSay == 2) {
			StartCoroutine(AddDialog(dialogPosition, roleID));
		}
	}

	IEnumerator AddDialog(Vector3 position, int roleID) {
		float randomTime = Random.Range(0.5f, 2f);
		// The random delay staggers the bubbles of different cards.
		yield return new WaitForSeconds(randomTime);
		GameObject go = (GameObject)Resources.Load("Prefabs/RoleSaying");
		Transform trans = Instantiate(go.transform, position, Quaternion.identity, GameObject.Find("View").transform);
		RoleSayingOC rsoc = trans.GetComponent<RoleSayingOC>();
		rsoc.InitView(roleID);
	}

}
