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

		jsonBornArr = LoadJson.JsonType<JsonTable<Born>> ("born.json").items;
		jsonGoodsArr = LoadJson.JsonType<JsonTable<Goods>> ("goods.json").items;
		jsonSkillArr = LoadJson.JsonType<JsonTable<Skill>> ("skill.json").items;
		jsonRoleArr = LoadJson.JsonType<JsonTable<Role>> ("role.json").items;
		jsonRelativeArr = LoadJson.JsonType<JsonTable<Relative>> ("relative.json").items;
		jsonPlaceArr = LoadJson.JsonType<JsonTable<Place>> ("place.json").items;
		jsonStoryArr = LoadJson.JsonType<JsonTable<Story>> ("story.json").items;
		jsonTxdyArr = LoadJson.JsonType<JsonTable<Txdy>> ("txdy.json").items;
		jsonCVArr = LoadJson.JsonType<JsonTable<CV>> ("cv.json").items;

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

/// <summary>A table file: its records under one key, as the engine's JsonUtility reads only an object.</summary>
[System.Serializable]
public class JsonTable<T> {
	public T[] items;
}
