using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Kept across scenes: the player's team and what GoToFight hands the fight.
/// </summary>
public class UtilityC : MonoBehaviour {

	public static UtilityC instance;

	// Ten stand points each, index = stand point - 1: -1 the player, 0 empty, else a role id.
	public int[] playerTeam = new int[10];
	public int[] enemyTeam = new int[10];
	public int prePlace = -1;
	public int preChapter = -1;
	public int preLevel = -1;

	public enum Weather {
		WeatherSunny
	}
	public Weather weather;

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	void Start () {
		UpdatePlayerTeam ();
	}

	/// <summary>
	/// The player stands at PlayerPrefs "playerteampoint", each companion at its teamPoint; a
	/// captured companion (state 1) is left out.
	/// </summary>
	public void UpdatePlayerTeam () {
		int[] team = new int[10];
		int playerPoint = PlayerPrefs.GetInt ("playerteampoint");
		if (playerPoint > 0) {
			team [playerPoint - 1] = -1;
		}
		List<DbFriend> friendsList = UtilityFunc.FriendsInTeam ();
		if (friendsList != null) {
			foreach (DbFriend fd in friendsList) {
				if (fd.state != 1) {
					team [fd.teamPoint - 1] = fd.ids;
				}
			}
		}
		playerTeam = team;
	}
}
