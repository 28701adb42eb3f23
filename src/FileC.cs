using UnityEngine;
using System.IO;
using Mono.Data.Sqlite;

/// <summary>
/// Kept across scenes: the game's tables from StreamingAssets/JsonFile, each record at the index
/// of its ids, and the three audio sources. It also makes the active save slot's tables from
/// StreamingAssets/save.sql when they are missing.
/// </summary>
public class FileC : MonoBehaviour {

	public static FileC instance;

	public AudioSource gameSound;
	public AudioSource bgMusic;
	public AudioSource roleSaySound;

	public Born[] jsonBornArr;
	public Goods[] jsonGoodsArr;
	public Skill[] jsonSkillArr;
	public Role[] jsonRoleArr;
	public Relative[] jsonRelativeArr;
	public Place[] jsonPlaceArr;
	public Story[] jsonStoryArr;
	public Txdy[] jsonTxdyArr;
	public CV[] jsonCVArr;
	public Team[] jsonTeamArr;

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);

		jsonBornArr = LoadJson.JsonType<Born[]> ("born.json");
		jsonGoodsArr = LoadJson.JsonType<Goods[]> ("goods.json");
		jsonSkillArr = LoadJson.JsonType<Skill[]> ("skill.json");
		jsonRoleArr = LoadJson.JsonType<Role[]> ("role.json");
		jsonRelativeArr = LoadJson.JsonType<Relative[]> ("relative.json");
		jsonPlaceArr = LoadJson.JsonType<Place[]> ("place.json");
		jsonStoryArr = LoadJson.JsonType<Story[]> ("story.json");
		jsonTxdyArr = LoadJson.JsonType<Txdy[]> ("txdy.json");
		jsonCVArr = LoadJson.JsonType<CV[]> ("cv.json");

		MakeSaveTables ();
	}

	// The schema says CREATE TABLE IF NOT EXISTS, so tables already there are left as they are.
	void MakeSaveTables () {
		string schema = File.ReadAllText (Application.streamingAssetsPath + "/save.sql");
		SqliteConnection dbConnection = new SqliteConnection (UtilityFunc.PreDbPathName ());
		dbConnection.Open ();
		SqliteCommand dbCommand = dbConnection.CreateCommand ();
		dbCommand.CommandText = schema;
		dbCommand.ExecuteNonQuery ();
		dbCommand.Dispose ();
		dbConnection.Close ();
	}
}
