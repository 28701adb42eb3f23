/*
 * Static helpers for a Unity game. They play sounds through shared AudioSources on FileC.instance,
 * spawn UI prefabs under the scene object named "View", and convert between strings and arrays.
 * They also compute player and companion stats, experience curves and prices, and read or write
 * save data. Save data lives in three places: PlayerPrefs holds single values (level, honor,
 * money, equipped slots, derived fight stats), a per-slot SQLite file from PreDbPathName holds the
 * friend, skill, goods, place and fight tables, and the JSON-loaded arrays on FileC.instance
 * supply static definitions indexed by ID. Every database helper opens its own DbAccess, runs its
 * query and closes the connection before returning.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using Mono.Data.Sqlite;
using UnityEngine.UI;
using DG.Tweening;
using System.Data;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG;

/// <summary>
/// Deriving from MonoBehaviour lets the static methods call Instantiate and Destroy without
/// qualifying them; no instance state is declared, so the class acts as a static toolbox.
/// </summary>
public class UtilityFunc : MonoBehaviour
{

	/// <summary>
	/// 播放游戏音乐
	/// </summary>
	/// <param name="soundName">Sound name.</param>
	public static void PlayGameSound (string soundName)
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so effects stay silent until
		// "gameMusicOn" has been stored as 1.
		if (BoolValueOfPref ("gameMusicOn")) {
			FileC fileOC = FileC.instance;
			// Every effect shares the single fileOC.gameSound source. Starting a new effect
			// replaces the clip of one still playing instead of layering over it.
			fileOC.gameSound.clip = (AudioClip)Resources.Load ("Sound/" + soundName, typeof(AudioClip));
			fileOC.gameSound.loop = false;
			fileOC.gameSound.volume = 0.42f;
			fileOC.gameSound.Play ();
		}
	}

	/// <summary>
	/// 播放背景音乐
	/// </summary>
	/// <param name="soundName">Sound name.</param>
	public static void PlayBgMusic (string soundName)
	{
		// Loop and volume are not set here, so background music plays with whatever settings the
		// bgMusic source already has.
		if (BoolValueOfPref ("bgMusicOn")) {
			FileC.instance.bgMusic.clip = (AudioClip)Resources.Load ("Sound/" + soundName, typeof(AudioClip));
			FileC.instance.bgMusic.Play ();
		}
	}

	/// <summary>
	/// 主角说话的声音
	/// </summary>
	/// <param name="roleID">Role I.</param>
	public static void PlayRoleSayingSound (int roleID)
	{
		if (BoolValueOfPref ("roleSoundOn")) {
			FileC fileOC = FileC.instance;
			// Voice clips are looked up by role ID under Resources/Sound/cv and use their own
			// roleSaySound source, so a voice line does not interrupt a sound effect on gameSound.
			fileOC.roleSaySound.clip = (AudioClip)Resources.Load ("Sound/cv/" + roleID, typeof(AudioClip));
			fileOC.roleSaySound.loop = false;
			fileOC.roleSaySound.volume = 0.88f;
			fileOC.roleSaySound.Play ();
		}
	}

	/// <summary>
	/// Same path as PlayGameSound, but with a volume chosen by the caller. Because both methods
	/// write the volume on every call, each effect plays at its own level even though they share
	/// one source.
	/// </summary>
	public static void PlayGameSoundWithConfig (string soundName, float volume)
	{
		if (BoolValueOfPref ("gameMusicOn")) {
			FileC fileOC = FileC.instance;
			fileOC.gameSound.clip = (AudioClip)Resources.Load ("Sound/" + soundName, typeof(AudioClip));
			fileOC.gameSound.loop = false;
			fileOC.gameSound.volume = volume;
			fileOC.gameSound.Play ();
		}
	}

	/// <summary>
	/// 使用#sex；#xiaozi；#couple；#name；#xiaobai；
	/// </summary>
	/// <returns>The transform.</returns>
	/// <param name="oldString">Old string.</param>
	public static string StringTransform (string oldString)
	{
		// Both the literal text "null" and an empty string give back null, so callers must handle
		// a null result before displaying it.
		if (oldString == "null" || oldString == string.Empty) {
			return null;
		}

		// Splitting on '#' makes every placeholder its own piece. For example, "hi#name#!" becomes
		// {"hi", "name", "!"}, and the middle piece is replaced by the stored player name.
		string[] pieces = oldString.Split ('#');
		string newString = string.Empty;

		for (int i = 0; i < pieces.Length; i++) {
			// The sex-dependent tokens read "playersex". 0 selects the first text and any other
			// value selects the second.
			if (pieces [i] == "sex") {
				pieces [i] = PlayerPrefs.GetInt ("playersex") == 0 ? "少侠" : "女侠";
			} else if (pieces [i] == "xiaozi") {
				pieces [i] = PlayerPrefs.GetInt ("playersex") == 0 ? "小子" : "小丫头片子";
			} else if (pieces [i] == "name") {
				pieces [i] = PlayerPrefs.GetString ("playername");
			} else if (pieces [i] == "couple") {
				pieces [i] = PlayerPrefs.GetInt ("playersex") == 0 ? "小姑娘" : "小伙子";
			} else if (pieces [i] == "xiaobai") {
				pieces [i] = PlayerPrefs.GetString ("playerxiaobainame");
			}
			// Pieces are joined with no separator, so every '#' disappears from the output even
			// when the text next to it is not a known token. A piece is replaced only when it
			// matches a token exactly.
			newString += pieces [i];
		}
			
		return newString;
	}

	#region 判断值
	/// <summary>
	/// Booleans are stored as 1 or 0. Nothing here calls PlayerPrefs.Save, so the value reaches
	/// disk only when Unity saves prefs or another helper calls Save.
	/// </summary>
	public static void SetBoolValueOfPref (string prefKey, bool boolValue)
	{
		if (boolValue) {
			PlayerPrefs.SetInt (prefKey, 1);
		} else {
			PlayerPrefs.SetInt (prefKey, 0);
		}
	}

	public static bool BoolValueOfPref (string prefKey)
	{
		// Only an exact 1 counts as true; a missing key (read as 0) or any other number gives
		// false.
		if (PlayerPrefs.GetInt (prefKey) == 1) {
			return true;
		} else {
			return false;
		}
	}
	#endregion

	#region 界面效果
	/// <summary>
	/// 人物升级动画
	/// </summary>
	public static void LevelUpGif ()
	{
		// The sound is started before the prefab is created. The BigGif instance is parented under
		// "View" and then told to run its level-up animation.
		PlayGameSound ("upgrade");
		GameObject bigGifPrefab = (GameObject)Resources.Load ("Prefabs/BigGif");
		// GameObject.Find returns only active objects, so an active object named "View" must exist
		// in the current scene or this line throws.
		Transform bigGifTrans = Instantiate (bigGifPrefab.transform, GameObject.Find ("View").transform);
		BigGifOC bigGifOC = bigGifTrans.GetComponent<BigGifOC> ();
		bigGifOC.UpLevelGif ();
	}

	/// <summary>
	/// 显示获得羁绊结果的界面
	/// </summary>
	/// <param name="roleID">Role I.</param>
	/// <param name="contentString">Content string.</param>
	/// <param name="goodsID">Goods I.</param>
	/// <param name="goodsNum">Goods number.</param>
	public static void ShowPrizeWithRole (int roleID, string contentString, int goodsID, int goodsNum)
	{
		Transform viewTrans = GameObject.Find ("View").transform;
		GameObject prizePrefab = (GameObject)Resources.Load ("Prefabs/PrizeGet");
		Transform prizeTrans = Instantiate (prizePrefab.transform, viewTrans);
		PrizeGetOC prizeOC = prizeTrans.GetComponent<PrizeGetOC> ();
		// The content text is passed through StringTransform first, so '#' placeholders such as
		// #name are resolved before the prize view shows them.
		prizeOC.InitViewFree (roleID, StringTransform (contentString), goodsID, goodsNum);
	}

	/// <summary>
	/// 显示冰块碎裂动画，随后回到城市
	/// </summary>
	public static void ShowIceBoxGif ()
	{
		// Plays the "iceBox" frame sequence: 5 images over 1.5 seconds with the "ice_crash" sound
		// and no looping.
		ShowFullScreenGif ("iceBox", 5, 1.5f, "ice_crash", false);
	}

	/// <summary>
	/// 显示一段全屏的gif动图
	/// </summary>
	/// <param name="imagePreString">Image pre string.</param>
	/// <param name="imageAmount">Image amount.</param>
	/// <param name="playTime">Play time.</param>
	/// <param name="playSoundName">Play sound name.</param>
	/// <param name="loop">If set to <c>true</c> loop.</param>
	public static void ShowFullScreenGif (string imagePreString, int imageAmount, float playTime, string playSoundName = null, bool loop = false)
	{
		// Only creates the FullScreenGif prefab under "View" and forwards all arguments to its
		// InitView; frame timing and sound playback happen in FullScreenGifOC.
		GameObject gifPrefab = (GameObject)Resources.Load ("Prefabs/FullScreenGif");
		Transform gifTrans = Instantiate (gifPrefab.transform, GameObject.Find ("View").transform);
		FullScreenGifOC gifOC = gifTrans.GetComponent<FullScreenGifOC> ();
		gifOC.InitView (imagePreString, imageAmount, playTime, playSoundName, loop);
	}

	public static void ShowFullScreenMovie (string imgString, string soundString)
	{
		// Same pattern as ShowFullScreenGif, using the FullScreenMovie prefab and passing an image
		// string and a sound string to FullScreenMovieOC.
		GameObject gifPrefab = (GameObject)Resources.Load ("Prefabs/FullScreenMovie");
		Transform gifTrans = Instantiate (gifPrefab.transform, GameObject.Find ("View").transform);
		FullScreenMovieOC gifOC = gifTrans.GetComponent<FullScreenMovieOC> ();
		gifOC.InitView (imgString, soundString);
	}

	/// <summary>
	/// 删除父物体下的所有子物体
	/// </summary>
	/// <param name="parent">Parent.</param>
	public static void DeleteAllChildren (Transform parent)
	{
		// Children are gathered into a list before any are destroyed, so the loop over the
		// parent's children is not disturbed by the removal.
		List<Transform> preChildrenList = new List<Transform> ();
		for (int i = 0; i < parent.childCount; i++) {
			preChildrenList.Add (parent.GetChild (i));
		}
		for (int i = 0; i < preChildrenList.Count; i++) {
			// Unity's Destroy takes effect at the end of the frame, so the children still count
			// under the parent until then.
			Destroy (preChildrenList [i].gameObject);
		}
	}
	#endregion
	#region 战斗相关
	/// <summary>
	/// 战斗值刷新
	/// </summary>
	public static void FightDataRefresh ()
	{
		// Rebuilds every derived fight stat from scratch: birth base values, a per-level bonus,
		// four equipment slots, a special weapon bonus, and passive heart-skill multipliers. The
		// result overwrites the stored stat prefs. It must run again whenever level, equipment,
		// honor or heart-skill levels change.
		int hpSum = 0;
		int mpSum = 0;
		int attackSum = 0;
		int defendSum = 0;
		int avoidSum = 0;
		int hitOkSum = 0;
		int drugOutSum = 0;
		int useDrugSum = 0;
		int luckSum = 0;
		int bloodSum = 0;
		int reboundSum = 0;

		// "playerborn" is used directly as an index into jsonBornArr. Only hp, mp, attack and
		// defend come from the birth entry.
		Born bornOC = FileC.instance.jsonBornArr [PlayerPrefs.GetInt ("playerborn")];
		hpSum += bornOC.hp;
		mpSum += bornOC.mp;
		attackSum += bornOC.attack;
		defendSum += bornOC.defend;

		// Each level adds fixed amounts. At level 10 that is +400 hp, +100 mp, +50 attack and +30
		// defend.
		int playerLevel = PlayerPrefs.GetInt ("playerlevel");
		hpSum += playerLevel * 40;
		mpSum += playerLevel * 10;
		attackSum += playerLevel * 5;
		defendSum += playerLevel * 3;

		// The four slot prefs are used directly as goods IDs. An unset slot reads 0, so
		// jsonGoodsArr must contain an entry at index 0, and that entry's stats are added for
		// every empty slot.
		int weaponId = PlayerPrefs.GetInt ("playerWeapon");
		int zbOneId = PlayerPrefs.GetInt ("playerTreasure1");
		int zbTwoId = PlayerPrefs.GetInt ("playerTreasure2");
		int clothId = PlayerPrefs.GetInt ("playerClothes");
		Goods[] goodsArr = FileC.instance.jsonGoodsArr;
		attackSum += goodsArr [weaponId].attack + goodsArr [zbOneId].attack + goodsArr [zbTwoId].attack + goodsArr [clothId].attack;
		defendSum += goodsArr [weaponId].defend + goodsArr [zbOneId].defend + goodsArr [zbTwoId].defend + goodsArr [clothId].defend;
		avoidSum += goodsArr [weaponId].avoid + goodsArr [zbOneId].avoid + goodsArr [zbTwoId].avoid + goodsArr [clothId].avoid;
		hitOkSum += goodsArr [weaponId].hitOk + goodsArr [zbOneId].hitOk + goodsArr [zbTwoId].hitOk + goodsArr [clothId].hitOk;
		drugOutSum += goodsArr [weaponId].drugOut + goodsArr [zbOneId].drugOut + goodsArr [zbTwoId].drugOut + goodsArr [clothId].drugOut;
		useDrugSum += goodsArr [weaponId].useDrug + goodsArr [zbOneId].useDrug + goodsArr [zbTwoId].useDrug + goodsArr [clothId].useDrug;
		luckSum += goodsArr [weaponId].luck + goodsArr [zbOneId].luck + goodsArr [zbTwoId].luck + goodsArr [clothId].luck;
		bloodSum += goodsArr [weaponId].blood + goodsArr [zbOneId].blood + goodsArr [zbTwoId].blood + goodsArr [clothId].blood;
		reboundSum += goodsArr [weaponId].rebound + goodsArr [zbOneId].rebound + goodsArr [zbTwoId].rebound + goodsArr [clothId].rebound;

		// With goods ID 93 in the weapon slot, attack gains 40 per honor level. Honor 3000 is
		// level 3, giving +120; a negative honor level lowers attack.
		if (weaponId == 93) {
			attackSum += UtilityFunc.HonorLevel (PlayerPrefs.GetInt ("playerhonor")) * 40;
		}

		// SkillList returns null when the skill table is empty, which the guard handles. Only
		// heart-type skills affect these stats.
		int[] skillPlayerArr = UtilityFunc.SkillList ();
		if (skillPlayerArr != null && skillPlayerArr.Length > 0) {
			for (int i = 0; i < skillPlayerArr.Length; i++) {
				int playerHaveId = skillPlayerArr [i];
				Skill skillOC = FileC.instance.jsonSkillArr [playerHaveId];
				if (skillOC.type == SkillType.SkillTypeHeart) {
					int skillLevel = PlayerSkillLevel (playerHaveId);
					// The rate is a percentage: baseNum plus addNum per level. With baseNum 5,
					// addNum 2 and skill level 3, the rate is 11.
					float rate = skillOC.baseNum + skillOC.addNum * skillLevel;
					switch (skillOC.fightType) {
					case SkillFightType.SkillAddAttack:
						// The product is computed as a float and truncated, and each matching
						// skill multiplies the running total. Attack 200 at rate 11 becomes 222,
						// and a second 10% skill then gives 244. Any flat bonus must be added
						// above this loop to be scaled.
						attackSum = (int)(attackSum * (100 + rate) / 100);
						break;
					case SkillFightType.SkillFTAddDefend:
						defendSum = (int)(defendSum * (100 + rate) / 100);
						break;
					default:
						break;
					}
				}
			}
		}

		// The stats are written without PlayerPrefs.Save. Skill types other than attack and defend
		// leave the sums unchanged.
		PlayerPrefs.SetInt ("playerhp", hpSum);
		PlayerPrefs.SetInt ("playermp", mpSum);
		PlayerPrefs.SetInt ("playerattack", attackSum);
		PlayerPrefs.SetInt ("playerdefend", defendSum);
		PlayerPrefs.SetInt ("playeravoid", avoidSum);
		PlayerPrefs.SetInt ("playerhitOk", hitOkSum);
		PlayerPrefs.SetInt ("playerdrugOut", drugOutSum);
		PlayerPrefs.SetInt ("playeruseDrug", useDrugSum);
		PlayerPrefs.SetInt ("playerluck", luckSum);
		PlayerPrefs.SetInt ("playerblood", bloodSum);
		PlayerPrefs.SetInt ("playerrebound", reboundSum);
	}

	/// <summary>
	/// 装备对自身属性的特殊改变
	/// </summary>
	/// <returns>The sum.</returns>
	public static int EquipSpecialChangeRate (int equipID)
	{
		// Only goods ID 93 returns a rate: honor divided by 100 with integer division, capped at
		// 1000. Honor 25000 gives 250, honor of 100000 or more gives 1000, and negative honor
		// gives a negative rate. Every other ID returns 0.
		int specialRate = 0;
		if (equipID == 93) {
			int honorNow = PlayerPrefs.GetInt ("playerhonor");
			specialRate += honorNow / 100;
			if (specialRate > 1000) {
				specialRate = 1000;
			}
		}

		return specialRate;
	}

	#endregion
	#region String 转换
	/// <summary>
	/// 数字转成汉字
	/// </summary>
	/// <returns>The to chinese.</returns>
	/// <param name="num">Number.</param>
	public static string NumToChinese (int num)
	{
		string chineseString = string.Empty;
		// Supports 0 to 99. Zero has its own word, and every value of 100 or more returns the same
		// fixed text.
		if (num == 0) {
			return "零";
		}

		if (num >= 100) {
			return "上百";
		}

		// The number is split into tens and ones. 15 becomes "一十" + "五", 20 becomes "二十" with an
		// empty ones part, and 7 has no tens part. A negative input yields an empty string,
		// because AloneNumToChinese maps negatives to empty.
		int ge = num % 10;
		int shi = num / 10;
		string shiHanZi = shi != 0 ? AloneNumToChinese (shi) + "十" : string.Empty;
		string geHanZi = ge != 0 ? AloneNumToChinese (ge) : string.Empty;
		chineseString = shiHanZi + geHanZi;
		return chineseString;
	}

	/// <summary>
	/// Maps one digit from 1 to 9 to its character. Zero, negatives and anything from 10 up return
	/// an empty string, which callers rely on when a digit should be left out.
	/// </summary>
	static string AloneNumToChinese (int num)
	{
		string chineseString = string.Empty;
		if (num >= 10) {
			return chineseString;
		}
		switch (num) {
		case 0:
			chineseString = string.Empty;
			break;
		case 1:
			chineseString = "一";
			break;
		case 2:
			chineseString = "二";
			break;
		case 3:
			chineseString = "三";
			break;
		case 4:
			chineseString = "四";
			break;
		case 5:
			chineseString = "五";
			break;
		case 6:
			chineseString = "六";
			break;
		case 7:
			chineseString = "七";
			break;
		case 8:
			chineseString = "八";
			break;
		case 9:
			chineseString = "九";
			break;
		default:
			break;
		}
		return chineseString;
	}

	/// <summary>
	/// 整形数组变成字符串
	/// </summary>
	/// <returns>The array to string.</returns>
	/// <param name="arr">Arr.</param>
	public static string IntArrayToString (int[] arr)
	{
		// A null array gives an empty string. Elements are joined with the full-width comma '，',
		// the same separator StringToIntArray splits on, so the two methods round-trip: {3,5}
		// becomes "3，5".
		string stringValue = string.Empty;
		if (arr == null) {
			return stringValue;
		}
		// The first element is read without a length check, so the array needs at least one
		// element.
		stringValue += arr [0].ToString ();
		for (int i = 1; i < arr.Length; i++) {
			stringValue += "，" + arr [i].ToString ();
		}
		return stringValue;
	}

	/// <summary>
	/// 将字符串转换成整形数组
	/// </summary>
	/// <returns>The array.</returns>
	/// <param name="stringValue">String value.</param>
	public static int[] StringToIntArray (string stringValue)
	{
		// As in StringTransform, the text "null" and an empty string both give null rather than an
		// empty array.
		if (stringValue == "null" || stringValue == string.Empty) {
			return null;
		}
		List<int> intList = new List<int> ();
		// Only the full-width comma separates values, so "3,5" with an ASCII comma reaches
		// int.Parse as one piece and fails to parse.
		string[] pieces = stringValue.Split ('，');
		for (int i = 0; i < pieces.Length; i++) {
			intList.Add (int.Parse (pieces [i]));
		}
		return intList.ToArray ();
	}

	/// <summary>
	/// 将字符串转换成字符串数组
	/// </summary>
	/// <returns>The array.</returns>
	/// <param name="stringValue">String value.</param>
	public static string[] StringToStringArray (string stringValue)
	{
		if (stringValue == "null" || stringValue == string.Empty) {
			return null;
		}
		// Items are separated by the full-width semicolon '；'. A string without one returns a
		// single-element array holding the whole text.
		string[] items = stringValue.Split ('；');
		return items;
	}
		
	/// <summary>
	/// 按屏幕宽高比换算的屏幕宽度（高度按1024计）
	/// </summary>
	/// <returns>The screen w.</returns>
	public static float RealScreenW ()
	{
		// Gives the screen width in units where the height is always 1024. A 1920×1080 screen
		// gives 1024 × 1920 / 1080 ≈ 1820.4.
		float screenW = Screen.width;
		float screenH = Screen.height;
		float endX = 1024 * screenW / screenH;
		return endX;
	}
	#endregion

	/// <summary>
	/// 人物进入战斗界面
	/// </summary>
	public static void GoToFight (int[] enemies, int prePlace = -1, int preChapter = -1, int preLevel = -1)
	{
		// A prePlace of -2 replaces the team with a fixed ten-slot array: -1 in the first slot and
		// 0 elsewhere. Any other value rebuilds the team through UtilityC.UpdatePlayerTeam.
		if (prePlace == -2) {
			UtilityC.instance.playerTeam = new int[10]{ -1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
		} else {
			UtilityC.instance.UpdatePlayerTeam ();
		}
		// The enemies array is stored by reference, so changes the caller later makes to it are
		// seen by UtilityC as well.
		UtilityC.instance.enemyTeam = enemies;

		// The previous place, chapter and level are kept on the UtilityC singleton because the
		// scene load below replaces the current scene. The defaults of -1 mean the caller supplied
		// none.
		UtilityC.instance.prePlace = prePlace;
		UtilityC.instance.preChapter = preChapter;
		UtilityC.instance.preLevel = preLevel;
		// LoadSceneMode.Single unloads the current scene, so any state the fight needs must
		// already be stored on UtilityC or in prefs.
		SceneManager.LoadScene ("Fighting", LoadSceneMode.Single);
	}

	/// <summary>
	/// 根据关卡被挑战的次数返回敌人的台词
	/// </summary>
	/// <returns>The saying.</returns>
	/// <param name="level">挑战次数</param>
	public static string FightSayingByPlaceLevel (int level)
	{
		string saying = string.Empty;
		// Specific challenge counts have fixed lines. Any count of 1 or less has none and returns
		// an empty string.
		switch (level) {
		case 2:
			saying = "你咋又来打我们？！";
			break;
		case 3:
			saying = "还打？！告诉师傅去！";
			break;
		case 4:
			saying = "告诉妈妈去！你们欺负人！";
			break;
		case 5:
			saying = "确定还要揍我们？是不是搞错了！";
			break;
		case 6:
			saying = "打6次了，你们很6嘛！";
			break;
		case 9:
			saying = "揍我们9次了，有本事上两位数！";
			break;
		case 22:
			saying = "揍我们22次了，我觉得你们很2！";
			break;
		case 23:
			saying = "23333333";
			break;
		case 30:
			saying = "挨揍30次了，纪念一下";
			break;
		case 40:
			saying = "挨揍40次了，纪念一下";
			break;
		case 50:
			saying = "挨揍50次了，纪念一下";
			break;
		case 60:
			saying = "揍了我们60次，算及格吧~";
			break;
		case 66:
			saying = "揍了我们66次，送你们6666666";
			break;
		case 88:
			saying = "打了88次，靠揍我们能发财？！";
			break;
		case 99:
			saying = "揍了我们99次，求再来一次，给满分！";
			break;
		case 100:
			saying = "揍了我们100次，100分拿去！哎~~";
			break;
		default:
			break;
		}

		// Counts above 1 that have no fixed line get one of eight random lines instead.
		if (saying == string.Empty && level > 1) {
			// Unity's integer Random.Range excludes the upper bound, so the index is 0 to 7 and
			// every case is reachable.
			int randomIndex = UnityEngine.Random.Range (0, 8);
			switch (randomIndex) {
			case 0:
				saying = "哎~被揍得麻木了~";
				break;
			case 1:
				saying = "妈妈问我为什么脸肿得像猪头？！";
				break;
			case 2:
				saying = "大侠~下手轻点啊~";
				break;
			case 3:
				saying = "来吧~来吧~皮糙肉厚~";
				break;
			case 4:
				saying = "不要总是揍我们啊！";
				break;
			case 5:
				saying = "我们会发飙的！！！";
				break;
			case 6:
				saying = "大侠们，送你们大饼吃，放过我们吧";
				break;
			case 7:
				saying = "挨揍是一种时尚~~";
				break;
			default:
				break;
			}
		}
		return saying;
	}

	/// <summary>
	/// 敌人队伍补齐为10个位置
	/// </summary>
	/// <returns>The team sort.</returns>
	/// <param name="enemiesArrString">Enemies arr string.</param>
	public static int[] EnemyTeamSort (string enemiesArrString)
	{
		// Pads the parsed enemy list with 0 up to exactly ten slots and drops anything past ten.
		// For example, "3，5" becomes {3,5,0,0,0,0,0,0,0,0}.
		int[] enemyArr = StringToIntArray (enemiesArrString);
		List<int> teamList = new List<int> ();
		for (int i = 0; i < 10; i++) {
			// enemyArr.Length is read on every pass, so the input must parse to an array: an empty
			// string or "null" makes StringToIntArray return null.
			if (i < enemyArr.Length) {
				teamList.Add (enemyArr [i]);
			} else {
				teamList.Add (0);
			}
		}
		return teamList.ToArray ();
	}

	/// <summary>
	/// Collects the IDs of every weapon-type entry in the goods table. It is an instance method, so
	/// it needs a UtilityFunc component to be called on.
	/// </summary>
	List<int> AllEquips ()
	{
		List<int> equipList = new List<int> ();
		Goods[] goodsArr = FileC.instance.jsonGoodsArr;
		for (int i = 0; i < goodsArr.Length; i++) {
			if (goodsArr [i].type == GoodsType.GoodsTypeWeapon) {
				equipList.Add (goodsArr [i].ids);
			}
		}
		return equipList;
	}

	/// <summary>
	/// Scans the whole goods table and keeps the IDs of weapon-type entries whose star equals the
	/// argument. The order follows the table.
	/// </summary>
	static List<int> EquipByStar (int star)
	{
		List<int> equipList = new List<int> ();
		Goods[] goodsArr = FileC.instance.jsonGoodsArr;
		foreach (Goods goodsOC in goodsArr) {
			if (goodsOC.type == GoodsType.GoodsTypeWeapon && goodsOC.star == star) {
				equipList.Add (goodsOC.ids);
			}
		}
		return equipList;
	}

	/// <summary>
	/// 根据敌人的总等级和最高等级随机出奖励装备
	/// </summary>
	/// <returns>The prize ID.</returns>
	/// <param name="allLevel">All level.</param>
	/// <param name="topLevel">Top level.</param>
	public static int PrizeIDByEnemyData (int allLevel, int topLevel)
	{
		int prizeID = 1;
		int allLevelStar = 0;
		int topLevelStar = 0;

		// Maps the enemies' total level to a star tier: 1–15 → 0, 16–49 → 1, 50–149 → 2, 150–279 →
		// 3, 280 and up → 4. A total of 0 or less keeps tier 0.
		if (allLevel >= 1 && allLevel < 16) {
			allLevelStar = 0;
		} else if (allLevel >= 16 && allLevel < 50) {
			allLevelStar = 1;
		} else if (allLevel >= 50 && allLevel < 150) {
			allLevelStar = 2;
		} else if (allLevel >= 150 && allLevel < 280) {
			allLevelStar = 3;
		} else if (allLevel >= 280) {
			allLevelStar = 4;
		}
		List<int> allLevelEquips = EquipByStar (allLevelStar);
		// A random weapon is chosen from that tier. Each tier from 0 to 4 needs at least one
		// weapon entry, or indexing the empty list fails.
		int allLevelPrize = allLevelEquips [UnityEngine.Random.Range (0, allLevelEquips.Count)];

		// The highest single enemy level uses separate bands: 1–8 → 0, 9–20 → 1, 21–40 → 2, 41–60
		// → 3, above 60 → 4. A value of 0 or less keeps tier 0.
		if (topLevel > 0 && topLevel <= 8) {
			topLevelStar = 0;
		} else if (topLevel > 8 && topLevel <= 20) {
			topLevelStar = 1;
		} else if (topLevel > 20 && topLevel <= 40) {
			topLevelStar = 2;
		} else if (topLevel > 40 && topLevel <= 60) {
			topLevelStar = 3;
		} else if (topLevel > 60) {
			topLevelStar = 4;
		}
		List<int> topLevelEquips = EquipByStar (topLevelStar);
		int topLevelPrize = topLevelEquips [UnityEngine.Random.Range (0, topLevelEquips.Count)];

		// A fair coin flip picks either the top-level prize or the total-level prize. With totals
		// 60 and top 25, both picks come from tier 2.
		prizeID = UnityEngine.Random.Range (0, 2) == 1 ? topLevelPrize : allLevelPrize;
		return prizeID;
	}

	#region 声望相关
	/// <summary>
	/// 声望等级对应的称号
	/// </summary>
	/// <returns>The name.</returns>
	/// <param name="honorLevel">Honor level.</param>
	public static string HonorName (int honorLevel)
	{
		string name = string.Empty;
		// The switch names levels -6 to 5, and the checks below clamp anything outside that range
		// to the nearest end. This matches the range HonorLevel returns.
		switch (honorLevel) {
		case -6:
			name = "绝世魔头";
			break;
		case -5:
			name = "恶名昭彰";
			break;
		case -4:
			name = "小魔头";
			break;
		case -3:
			name = "坏事做尽";
			break;
		case -2:
			name = "江湖败类";
			break;
		case -1:
			name = "有点小坏";
			break;
		case 0:
			name = "初出茅庐";
			break;
		case 1:
			name = "少年不羁";
			break;
		case 2:
			name = "崭露头角";
			break;
		case 3:
			name = "名声远扬";
			break;
		case 4:
			name = "武林霸主";
			break;
		case 5:
			name = "世外高人";
			break;
		default:
			break;
		}
		if (honorLevel > 5) {
			name = "世外高人";
		}
		if (honorLevel < -6) {
			name = "绝世魔头";
		}
		return name;
	}

	/// <summary>
	/// 声望值对应的等级
	/// </summary>
	/// <returns>The level.</returns>
	/// <param name="honorValue">Honor value.</param>
	public static int HonorLevel (int honorValue)
	{
		// Each band includes its upper bound. 100 is level 0 and 101 is level 1; 500 is level 1
		// and 501 is level 2; -1 is level -1 and 0 is level 0. Anything above 10000 is level 5 and
		// anything at or below -100000 is level -6.
		int honorLevel = 0;
		if (honorValue <= -100000) {
			honorLevel = -6;
		} else if (honorValue > -100000 && honorValue <= -50000) {
			honorLevel = -5;
		} else if (honorValue > -50000 && honorValue <= -10000) {
			honorLevel = -4;
		} else if (honorValue > -10000 && honorValue <= -5000) {
			honorLevel = -3;
		} else if (honorValue > -5000 && honorValue <= -1000) {
			honorLevel = -2;
		} else if (honorValue > -1000 && honorValue <= -1) {
			honorLevel = -1;
		} else if (honorValue > -1 && honorValue <= 100) {
			honorLevel = 0;
		} else if (honorValue > 100 && honorValue <= 500) {
			honorLevel = 1;
		} else if (honorValue > 500 && honorValue <= 1000) {
			honorLevel = 2;
		} else if (honorValue > 1000 && honorValue <= 5000) {
			honorLevel = 3;
		} else if (honorValue > 5000 && honorValue <= 10000) {
			honorLevel = 4;
		} else {
			honorLevel = 5;
		}
		return honorLevel;
	}

	/// <summary>
	/// 门派阵营名称
	/// </summary>
	/// <returns>The name.</returns>
	/// <param name="groupID">Group I.</param>
	public static string GroupName (int groupID)
	{
		// Group IDs 0 to 6 have names; any other ID returns an empty string.
		string name = string.Empty;
		switch (groupID) {
		case 0:
			name = "游侠";
			break;
		case 1:
			name = "正派";
			break;
		case 2:
			name = "魔教";
			break;
		case 3:
			name = "中立门派";
			break;
		case 4:
			name = "皇族";
			break;
		case 5:
			name = "外族";
			break;
		case 6:
			name = "普通江湖人";
			break;
		default:
			break;
		}
		return name;
	}

	public static void ChangeHonor (int changeNum)
	{
		// Adds a signed change with no lower or upper limit and saves at once. Attack derived from
		// honor through weapon 93 is not recomputed here.
		int preHonor = PlayerPrefs.GetInt ("playerhonor");
		PlayerPrefs.SetInt ("playerhonor", preHonor + changeNum);
		PlayerPrefs.Save ();
	}

	public static void ChangeLove (int changeNum)
	{
		// Same read–add–save pattern as ChangeHonor, for the "playerlove" pref.
		int preLove = PlayerPrefs.GetInt ("playerlove");
		PlayerPrefs.SetInt ("playerlove", preLove + changeNum);
		PlayerPrefs.Save ();
	}
	#endregion

	#region 体格相关
	/// <summary>
	/// 技能升级需要的武学点
	/// </summary>
	/// <returns>The up skill.</returns>
	/// <param name="skillID">Skill I.</param>
	/// <param name="preLevel">Pre level.</param>
	public static int WXDtoUpSkill (int skillID, int preLevel)
	{
		// Cost = (star + 1) × (2·preLevel + 1) × 20, doubled when the skill's toAll flag is set. A
		// star-2 skill at level 3 with toAll costs 3 × 7 × 20 × 2 = 840.
		int needWXD = 0;
		Skill skillOC = FileC.instance.jsonSkillArr [skillID];
		int allRate = skillOC.toAll ? 2 : 1;
		needWXD = (skillOC.star + 1) * (1 + 2 * preLevel) * 20 * allRate;
		return needWXD;
	}

	public static string BodySN (int bodyLevel, int bodyType)
	{
		string bodyString = string.Empty;
		// Builds the description from BodyUpForSkill. Body level 5 reads "…20% …".
		bodyString = "当前体格可提升" + BodyUpForSkill (bodyLevel, bodyType) + "% 伤害效果.";
		return bodyString;
	}

	/// <summary>
	/// 增加体格经验，满足条件时体格升一级
	/// </summary>
	/// <returns><c>true</c>, if the body level went up, <c>false</c> otherwise.</returns>
	/// <param name="addExp">Add exp.</param>
	public static bool AddBodyExp (int addExp)
	{
		bool upLevel = false;
		// Body experience is kept as the progress inside the current level. needExp is what
		// remains to reach the next level.
		int bodyLevel = PlayerPrefs.GetInt ("playerbodyLevel");
		int bodyValue = PlayerPrefs.GetInt ("playerbodyValue");
		int needExp = BodyUpExp (bodyLevel) - bodyValue;
		int newValue = 0;
		// Only one level can be gained per call. At level 2 with 100 stored, 400 more are needed
		// (BodyUpExp(2) = 500). Adding 450 gives level 3 with 50 carried over; adding 2000 gives
		// level 3 with the carry-over capped at BodyUpExp(3) − 1 = 699.
		if (addExp >= needExp) {
			upLevel = true;
			PlayerPrefs.SetInt ("playerbodyLevel", bodyLevel + 1);
			if (addExp - needExp >= BodyUpExp (bodyLevel + 1)) {
				newValue = BodyUpExp (bodyLevel + 1) - 1;
			} else {
				newValue = addExp - needExp;
			}
		} else {
			newValue = bodyValue + addExp;
		}
		PlayerPrefs.SetInt ("playerbodyValue", newValue);
		PlayerPrefs.Save ();
		return upLevel;
	}

	public static int BodyUpForSkill (int bodyLevel, int bodyType)
	{
		// The bonus depends only on the level, at 4% per level; bodyType does not change it.
		int upRate = 0;
		upRate = bodyLevel * 4;
		return upRate;
	}

	public static int BodyUpExp (int preBodyLevel)
	{
		// Experience per level grows linearly: level 0 needs 100, level 1 needs 300, level 2 needs
		// 500.
		int needExp = (2 * preBodyLevel + 1) * 100;
		return needExp;
	}

	public static string BodyTypeString (int bodyType)
	{
		string typeString = string.Empty;
		// Types 0, 1 and 2 have names; any other type returns an empty string.
		switch (bodyType) {
		case 0:
			typeString = "纯阳";
			break;
		case 1:
			typeString = "纯阴";
			break;
		case 2:
			typeString = "刚柔并济";
			break;
		default:
			break;
		}
		return typeString;
	}

	public static string BodyLevelString (int bodyLevel, int bodyType)
	{
		string levelString = string.Empty;
		string preString = string.Empty;
		// The prefix is used only for levels 5 to 12. An unknown body type leaves it empty, and
		// level 13 then has no text.
		if (bodyType == 0) {
			preString = "阳刚之气第";
		} else if (bodyType == 1) {
			preString = "阴柔之气第";
		} else if (bodyType == 2) {
			preString = "太极之气第";
		}

		switch (bodyLevel) {
		case 0:
			levelString = "弱不禁风";
			break;
		case 1:
			levelString = "勉勉强强";
			break;
		case 2:
			levelString = "体格正常";
			break;
		case 3:
			levelString = "神采奕奕";
			break;
		case 4:
			levelString = "习武根骨";
			break;
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
			// Levels 5–12 become tiers 1–8 of the type's prefix. Level 7 with type 0 gives
			// "阳刚之气第三重". Levels of 14 and above, and negative levels, return an empty string.
			levelString = preString + AloneNumToChinese (bodyLevel - 4) + "重";
			break;
		case 13:
			if (bodyType == 0) {
				levelString = "至刚至阳";
			} else if (bodyType == 1) {
				levelString = "至阴至柔";
			} else if (bodyType == 2) {
				levelString = "阴阳太极";
			}
			break;
		default:
			break;
		}
		return levelString;
	}
	#endregion

	/// <summary>
	/// 技能的二级分类名称
	/// </summary>
	/// <returns>The type2 name.</returns>
	/// <param name="skillID">Skill I.</param>
	public static string SkillType2Name (int skillID)
	{
		// Returns the display name of the skill's secondary category. Categories without a case
		// return an empty string.
		string name = string.Empty;
		Skill skillOC = FileC.instance.jsonSkillArr [skillID];
		switch (skillOC.type2) {
		case SkillType2.SkillType2AnQi:
			name = "暗器";
			break;
		case SkillType2.SkillType2BianFa:
			name = "鞭法";
			break;
		case SkillType2.SkillType2DianXue:
			name = "点穴术";
			break;
		case SkillType2.SkillType2Finger:
			name = "指法";
			break;
		case SkillType2.SkillType2Fist:
			name = "拳法";
			break;
		case SkillType2.SkillType2Hand:
			name = "掌法";
			break;
		case SkillType2.SkillType2Heart:
			name = "内功心法";
			break;
		case SkillType2.SkillType2Knife:
			name = "刀法";
			break;
		case SkillType2.SkillType2Leg:
			name = "腿法";
			break;
		case SkillType2.SkillType2Moon:
			name = "纯阴内功";
			break;
		case SkillType2.SkillType2QiangFa:
			name = "枪法";
			break;
		case SkillType2.SkillType2QingGong:
			name = "轻功";
			break;
		case SkillType2.SkillType2Sun:
			name = "纯阳内功";
			break;
		case SkillType2.SkillType2SunAndMoon:
			name = "内功-阴阳结合";
			break;
		case SkillType2.SkillType2Sword:
			name = "剑法";
			break;
		case SkillType2.SkillType2YiRong:
			name = "易容术";
			break;
		case SkillType2.SkillType2Axe:
			name = "斧法";
			break;
		case SkillType2.SkillType2Stick:
			name = "棍法";
			break;
		case SkillType2.SkillType2Fan:
			name = "扇法";
			break;
		default:
			break;
		}
		return name;
	}

	/// <summary>
	/// 主角增加经验，升级时返回true
	/// </summary>
	/// <returns><c>true</c>, if player leveled up, <c>false</c> otherwise.</returns>
	/// <param name="addExp">Add exp.</param>
	public static bool AddPlayerExp (int addExp)
	{
		// Level 500 is the cap: once reached, no experience is added and false is returned.
		if (PlayerPrefs.GetInt ("playerlevel") >= 500) {
			return false;
		}
		int preExp = PlayerPrefs.GetInt ("playerexp");
		bool upLevel = false;
		// Leveling needs strictly more than the requirement. At level 1 the requirement is 66, so
		// 60 + 6 stays at level 1 with 66 stored, and 60 + 7 levels up.
		if (preExp + addExp > UpLevelNeedExp (PlayerPrefs.GetInt ("playerlevel"))) {
			// The stored experience resets to 0 on level-up and any excess is dropped, so at most
			// one level is gained per call. FightDataRefresh is not called here, so the
			// level-based stats stay stale until it runs.
			PlayerPrefs.SetInt ("playerexp", 0);
			int preLevel = PlayerPrefs.GetInt ("playerlevel");
			PlayerPrefs.SetInt ("playerlevel", preLevel + 1);
			upLevel = true;
		} else {
			PlayerPrefs.SetInt ("playerexp", preExp + addExp);
		}
		PlayerPrefs.Save ();
		return upLevel;
	}

	/// <summary>
	/// 主角升级需要的经验
	/// </summary>
	/// <returns>The level need exp.</returns>
	/// <param name="preLevel">Pre level.</param>
	public static int UpLevelNeedExp (int preLevel)
	{
		// Quadratic curve: 12 × (L² + 2L + 5) − 30. Level 0 needs 30, level 1 needs 66, and level
		// 10 needs 12 × 125 − 30 = 1470.
		int needExp = 12 * (preLevel * preLevel + 2 * preLevel + 5) - 30;
		return needExp;
	}

	#region 人物相关
	/// <summary>
	/// 已有属性字符串
	/// </summary>
	/// <returns>The prop.</returns>
	/// <param name="roleId">Role identifier.</param>
	public static string RoleProp (int roleID, int level)
	{
		string propString = string.Empty;
		Role roleOC = FileC.instance.jsonRoleArr [roleID];
		// Only hp, mp, attack and defend grow with level, using FriendUpAddProp. At level 3 a role
		// with 200 base hp shows 200 + 3 × 40 = 320.
		propString += "气血:" + (roleOC.hp + level * FriendUpAddProp ("hp")).ToString () + "  ";
		propString += "内力:" + (roleOC.mp + level * FriendUpAddProp ("mp")).ToString () + "  ";
		propString += "伤害:" + (roleOC.attack + level * FriendUpAddProp ("attack")).ToString () + "  ";
		propString += "防御:" + (roleOC.defend + level * FriendUpAddProp ("defend")).ToString () + "  ";
		propString += "\n";
		// The second line lists the table values unchanged, with no level scaling.
		propString += "身法:" + roleOC.avoid.ToString () + "  ";
		propString += "命中:" + roleOC.hitOk.ToString () + "  ";
		propString += "用毒:" + roleOC.useDrug.ToString () + "  ";
		propString += "御毒:" + roleOC.drugOut.ToString () + "  ";
		propString += "运气:" + roleOC.luck.ToString () + "  ";
		propString += "吸血:" + roleOC.blood.ToString () + "  ";
		propString += "反击:" + roleOC.rebound.ToString () + "  ";

		return propString;
	}

	public static string FriendRelativeString (int friendID, int level)
	{
		string relative = string.Empty;
		int otherSex = FileC.instance.jsonRoleArr [friendID].sex;
		int playerSex = PlayerPrefs.GetInt ("playersex");
		// Relationship tiers are ten levels wide, so level 25 uses jsonRelativeArr[2]. That array
		// needs an entry for every tier the levels can reach.
		Relative relativeEnd = FileC.instance.jsonRelativeArr [FriendRelativeLevel (level)];
		// For a male player (sex 0), a same-sex friend uses the man text and others use womanSex.
		// For any other player sex, a same-sex friend uses woman and others use manSex.
		if (playerSex == 0) {
			relative = otherSex == playerSex ? relativeEnd.man : relativeEnd.womanSex;
		} else {
			relative = otherSex == playerSex ? relativeEnd.woman : relativeEnd.manSex;
		}
		return relative;
	}

	public static int FriendRelativeLevel (int level)
	{
		int relativeLevel = level / 10;
		return relativeLevel;
	}

	/// <summary>
	/// 每升一级属性的变化
	/// </summary>
	/// <returns>The up add prop.</returns>
	/// <param name="propString">Prop string.</param>
	public static int FriendUpAddProp (string propString)
	{
		// Per-level growth for companions: hp 40, mp 5, attack 5, defend 3. Any other key adds 0,
		// which is why RoleProp scales only these four.
		int addAmount = 0;
		switch (propString) {
		case "hp":
			addAmount = 40;
			break;
		case "mp":
			addAmount = 5;
			break;
		case "attack":
			addAmount = 5;
			break;
		case "defend":
			addAmount = 3;
			break;
		default:
			break;

		}
		return addAmount;
	}

	/// <summary>
	/// 升级需要的经验
	/// </summary>
	/// <returns>The up level exp.</returns>
	/// <param name="preLevel">Pre level.</param>
	public static int FriendUpLevelExp (int preLevel)
	{
		// Requirement = (2·preLevel − 1) × 5. Level 1 needs 5 and level 4 needs 35, but level 0
		// gives −5.
		int needExp = (2 * preLevel - 1) * 5;
		return needExp;
	}

	public static void FriendUpLevel (int friendID, int oldLevel)
	{
		// The database is opened even when no update follows, and closed on both paths.
		DbAccess db = new DbAccess (PreDbPathName ());

		int level = oldLevel + 1;
		// Only companions already at level 1 or higher are raised. An oldLevel of 0 or less writes
		// nothing, so a companion has to be added with AddFriend first.
		if (oldLevel > 0) {
			db.UpdateWhere ("friend", new string[]{ "level" }, new string[]{ level.ToString () }, new string[]{ "ids" }, new string[]{ "=" }, new string[]{ friendID.ToString () });
		}

		db.CloseSqlConnection ();
	}

	/// <summary>
	/// 伙伴拥有的技能列表，主动学来的技能可能不在此列
	/// </summary>
	/// <returns>The skill list.</returns>
	/// <param name="friendID">Friend I.</param>
	public static int[] FriendSkillList (int friendID)
	{
		List<int> skillList = new List<int> ();
		Role roleOC = FileC.instance.jsonRoleArr [friendID];
		// The companion's skills come from the role table's full-width-comma list, not from the
		// database. The list must hold at least one ID.
		int[] skillArr = StringToIntArray (roleOC.skillList);
		skillList.Add (skillArr [0]);
		for (int i = 1; i < skillArr.Length; i++) {
			// Indices 0 and 1 are always included. Later skills are added only while FriendState
			// is 10. For example, "4，7，9" with state 0 gives {4,7}. FriendState opens a new
			// connection for each later index.
			if (i < 2) {
				skillList.Add (skillArr [i]);
			} else {
				if (FriendState (friendID) == 10) {
					skillList.Add (skillArr [i]);
				}
			}
		}
		return skillList.ToArray ();
	}

	public static int FriendSkillLevel (int friendID, int skillID)
	{
		// Skill 39 is always level 1 for every companion.
		if (skillID == 39) {
			return 1;
		}

		int skillLevel = 0;
		int friendLevel = FriendLevel (friendID);
		Role roleOC = FileC.instance.jsonRoleArr [friendID];
		int[] roleSkillArr = StringToIntArray (roleOC.skillList);
		int skillIndex = 0;
		for (int i = 0; i < roleSkillArr.Length; i++) {
			if (skillID == roleSkillArr [i]) {
				skillIndex = i;
				break;
			}
		}

		// Every five companion levels add one skill level, and each later position in the skill
		// list starts one level lower, capped at 9. Level 23 at index 2 gives 4 − 2 + 1 = 3. A
		// skill not in the list is treated as index 0, and low levels can give 0 or less.
		skillLevel = friendLevel / 5 - skillIndex + 1;
		if (skillLevel > 9) {
			skillLevel = 9;
		}

		return skillLevel;
	}
	/// <summary>
	/// 每个角色的等级
	/// </summary>
	/// <returns>The level.</returns>
	/// <param name="roleID">Role I.</param>
	public static int FriendLevel (int roleID)
	{
		int level = 0;
		DbAccess db = new DbAccess (PreDbPathName ());
		SqliteDataReader reader = db.SelectWhere ("friend", new string[]{ "level" }, new string[]{ "ids" }, new string[]{ "=" }, new string[]{ roleID.ToString () });
		// If several rows match, the last one read wins. With no row the result stays 0, which
		// other helpers treat as "not recruited".
		while (reader.Read ()) {	
			level = reader.GetInt32 (reader.GetOrdinal ("level"));						
			Debug.Log ("friendsLevel:" + level);
		}
		db.CloseSqlConnection ();
		return level;
	}

	public static int FriendState (int roleID)
	{
		int state = 0;
		DbAccess db = new DbAccess (PreDbPathName ());
		SqliteDataReader reader = db.SelectWhere ("friend", new string[]{ "state" }, new string[]{ "ids" }, new string[]{ "=" }, new string[]{ roleID.ToString () });
		// Same last-row-wins pattern as FriendLevel. A missing companion reads as state 0.
		while (reader.Read ()) {	
			state = reader.GetInt32 (reader.GetOrdinal ("state"));						
			Debug.Log ("friendsLevel:" + state);
		}
		db.CloseSqlConnection ();
		return state;
	}

	public static void FriendStateChange (int roleID, int newState)
	{
		// A state change is refused for companions at level 0 or below, so only rows created by
		// AddFriend with level 1 or higher are updated.
		if (FriendLevel (roleID) <= 0) {
			Debug.Log ("人物改变状态错误");
			return;
		}
		DbAccess db = new DbAccess (PreDbPathName ());
		db.UpdateWhere ("friend", new string[]{ "state" }, new string[]{ newState.ToString () }, new string[]{ "ids" }, new string[]{ "=" }, new string[]{ roleID.ToString () });

		db.CloseSqlConnection ();
	}

	public static void AddFriend (int roleID)
	{
		DbAccess db = new DbAccess (PreDbPathName ());
		// Values are inserted by position: the role ID, then "1", "0", "0". There is no existence
		// check, so calling this twice for one role inserts a second row, and helpers that read
		// the last row will then use it.
		db.InsertInto ("friend", new string[]{ roleID.ToString (), "1", "0", "0" });
		db.CloseSqlConnection ();
	}

	/// <summary>
	/// updata the team
	/// </summary>
	/// <param name="roleID">Role I.</param>
	/// <param name="teamPoint">Team point.</param>
	public static void PutRoleToTeam (int roleID, int teamPoint)
	{
		// A role ID of -1 stands for the player, whose team position is kept in PlayerPrefs; every
		// other ID is updated in the friend table.
		if (roleID == -1) {
			PlayerPrefs.SetInt ("playerteampoint", teamPoint);
			Debug.Log ("teamPoint:" + teamPoint + " real:" + PlayerPrefs.GetInt ("playerteampoint"));
		} else {
			DbAccess db = new DbAccess (PreDbPathName ());
			Debug.Log ("Put db:" + PreDbPathName () + " roleID:" + roleID + " stand:" + teamPoint);
			db.UpdateInto ("friend", new string[]{ "teamPoint" }, new string[]{ teamPoint.ToString () }, "ids", roleID.ToString ());
			db.CloseSqlConnection ();
		}
	}

	/// <summary>
	///  玩家可以上阵的人物列表
	/// </summary>
	/// <returns>The not in team.</returns>
	public static int[] FriendsNotInTeam ()
	{
		int[] friendIDs = null;
		DbAccess db = new DbAccess (PreDbPathName ());
		// Companions with teamPoint 0 are the ones off the team. The result is null, not an empty
		// array, when there are none.
		SqliteDataReader reader = db.SelectWhere ("friend", new string[]{ "ids" }, new string[]{ "teamPoint" }, new string[]{ "=" }, new string[]{ "0" });
		List<int> idList = new List<int> ();
		while (reader.Read ()) {	
			int friendID = reader.GetInt32 (reader.GetOrdinal ("ids"));						
			idList.Add (friendID);
		}
		if (idList.Count != 0) {
			friendIDs = idList.ToArray ();
		}
		db.CloseSqlConnection ();
		return friendIDs;
	}
	/// <summary>
	/// 根据性别获得伙伴列表
	/// </summary>
	/// <returns>List of get friends by sex.</returns>
	/// <param name="sex">Sex.</param>
	public static List<DbFriend> FriendsBySex (int sex)
	{
		List<DbFriend> dbFriendList = null;
		DbAccess db = new DbAccess (PreDbPathName ());
		SqliteDataReader reader = db.SelectWhere ("friend",null,
			new string[]{ "level" }, new string[]{ ">" }, new string[]{ "0" });
		while (reader.Read ()) {	
			int friendID = reader.GetInt32 (reader.GetOrdinal ("ids"));	
			// Sex is taken from the JSON role table by ID, so every friend row's ID must be a
			// valid index there. Only rows with level above 0 are read, and the list stays null
			// when nothing matches.
			Role roleOC = FileC.instance.jsonRoleArr [friendID];
			if (roleOC.sex == sex) {
				if (dbFriendList == null) {
					dbFriendList = new List<DbFriend> ();
				}
				DbFriend oneFriend = new DbFriend ();
				oneFriend.ids = friendID;
				oneFriend.teamPoint = reader.GetInt32 (reader.GetOrdinal ("teamPoint"));
				oneFriend.level = reader.GetInt32 (reader.GetOrdinal ("level"));
				oneFriend.state = reader.GetInt32 (reader.GetOrdinal ("state"));
				dbFriendList.Add (oneFriend);
			}
		}
		db.CloseSqlConnection ();
		return dbFriendList;
	}

	/// <summary>
	/// 获取所有伙伴
	/// </summary>
	/// <returns>The friends all.</returns>
	public static List<DbFriend> FriendsAll ()
	{
		List<DbFriend> dbFriendList = null;
		DbAccess db = new DbAccess (PreDbPathName ());
		// Returns every recruited companion (level above 0) with its team point, level and state,
		// or null when there is none.
		SqliteDataReader reader = db.SelectWhere ("friend", null,
			                          new string[]{ "level" }, new string[]{ ">" }, new string[]{ "0" });
		while (reader.Read ()) {	
			if (dbFriendList == null) {
				dbFriendList = new List<DbFriend> ();
			}
			DbFriend oneFriend = new DbFriend ();
			oneFriend.ids = reader.GetInt32 (reader.GetOrdinal ("ids"));
			oneFriend.teamPoint = reader.GetInt32 (reader.GetOrdinal ("teamPoint"));
			oneFriend.level = reader.GetInt32 (reader.GetOrdinal ("level"));
			oneFriend.state = reader.GetInt32 (reader.GetOrdinal ("state"));
			dbFriendList.Add (oneFriend);
		}
		db.CloseSqlConnection ();
		return dbFriendList;
	}
	/// <summary>
	/// 所有在队伍上的人物
	/// </summary>
	/// <returns>The in team.</returns>
	public static List<DbFriend> FriendsInTeam ()
	{
		List<DbFriend> dbFriendList = null;
		DbAccess db = new DbAccess (PreDbPathName ());
		// A teamPoint above 0 means the companion is on the team. The filter does not check level.
		SqliteDataReader reader = db.SelectWhere ("friend", null,
			                                        new string[]{ "teamPoint" }, new string[]{ ">" }, new string[]{ "0" });
		while (reader.Read ()) {	
			if (dbFriendList == null) {
				dbFriendList = new List<DbFriend> ();
			}
			DbFriend oneFriend = new DbFriend ();
			oneFriend.ids = reader.GetInt32 (reader.GetOrdinal ("ids"));
			oneFriend.teamPoint = reader.GetInt32 (reader.GetOrdinal ("teamPoint"));
			oneFriend.level = reader.GetInt32 (reader.GetOrdinal ("level"));
			oneFriend.state = reader.GetInt32 (reader.GetOrdinal ("state"));
			dbFriendList.Add (oneFriend);
		}
		db.CloseSqlConnection ();
		return dbFriendList;
	}
	#endregion
	#region 地图关牌相关

	public static int PlaceLevel (int placeId)
	{
		int placeLevel = 0;
		DbAccess db = new DbAccess (PreDbPathName ());
		SqliteDataReader reader = db.SelectWhere ("place",null,
			new string[]{ "ids" }, new string[]{ "=" }, new string[]{ placeId.ToString ()});
		// The level of a place row counts how often it has been cleared. If the place has never
		// been recorded, 0 is returned.
		while (reader.Read ()) {
			placeLevel = reader.GetInt32 (reader.GetOrdinal ("level"));
		}
		db.CloseSqlConnection ();
		return placeLevel;
	}

	/// <summary>
	/// 通过关卡次数＋1
	/// </summary>
	/// <param name="placeID">Place I.</param>
	public static bool PlaceLevelAdd (int placeID)
	{
		bool getIn = true;
		DbAccess db = new DbAccess (PreDbPathName ());
		int newLevel = 0;
		SqliteDataReader reader = db.SelectWhere ("place",null,
			                          new string[]{ "ids" }, new string[]{ "=" }, new string[]{ placeID.ToString () });
		// For an existing row the stored count goes up by one. The update is skipped and false
		// returned only when the new value would be negative, which needs a stored level below -1.
		if (reader.Read ()) {
			Debug.Log ("已经拥有！");
			newLevel = reader.GetInt32 (reader.GetOrdinal ("level")) + 1;
			if (newLevel >= 0) {
				db.UpdateInto ("place", new string[]{ "level" }, new string[]{ newLevel.ToString () }, "ids", placeID.ToString ());
			} else {
				getIn = false;
			}
		} else {
			// On the first clear a new row is inserted with level 1. newLevel is still 0 in this
			// branch, so the insert always runs.
			Debug.Log ("xinzeng！");
			int firstLevel = 1;
			if (newLevel >= 0) {
				db.InsertInto ("place", new string[]{ placeID.ToString (), firstLevel.ToString () });
			} else {
				getIn = false;
			}
		}
		db.CloseSqlConnection ();
		return getIn;
	}
	#endregion
	#region skill相关
	/// <summary>
	/// 主角技能等级
	/// </summary>
	/// <returns>The skill level.</returns>
	/// <param name="skillID">Skill I.</param>
	public static int PlayerSkillLevel (int skillID)
	{
		int level = 0;
		DbAccess db = new DbAccess (PreDbPathName ());
		SqliteDataReader reader = db.SelectWhere ("skill", null, new string[]{ "ids" }, new string[]{ "=" }, new string[]{ skillID.ToString () });
		// Reads the level of the player's skill row; a skill the player does not have gives level
		// 0.
		while (reader.Read ()) {
			level = reader.GetInt32 (reader.GetOrdinal ("level"));
		}
		db.CloseSqlConnection ();
		return level;
	}

	public static int EnemySkillLevel (int enemyID, int skillID)
	{
		int level = 0;
		int maxLevel = 10;
		int levelStep = 9;
		Role roleOC = FileC.instance.jsonRoleArr [enemyID];
		// The level depends only on the enemy's role level: one skill level per 9 role levels,
		// starting at 1 and capped at 10. Role level 20 gives 20 / 9 + 1 = 3; role levels of 81
		// and above give 10.
		level = roleOC.level / levelStep + 1;
		if (level > maxLevel) {
			level = maxLevel;
		}
		return level;
	}

	/// <summary>
	/// 技能列表
	/// </summary>
	/// <returns>The by type.</returns>
	/// <param name="type">Type.</param>
	public static List<DbSkill> SkillByType (SkillType type)
	{
		List<DbSkill> dbSkillList = null;
		DbAccess db = new DbAccess (PreDbPathName ());
		int preType = (int)type;
		// Filters the player's skills by main type and orders them by star. The sort direction
		// comes from DbAccess.SelectWhereByOrder. The list is null when nothing matches.
		SqliteDataReader reader = db.SelectWhereByOrder ("skill", new string[]{ "type" }, new string[]{ "=" }, new string[]{ preType.ToString () }, new string[]{ "star" }, false);
		while (reader.Read ()) {
			if (dbSkillList == null) {
				dbSkillList = new List<DbSkill> ();
			}
			DbSkill oneskill = new DbSkill ();
			oneskill.ids = reader.GetInt32 (reader.GetOrdinal ("ids"));
			oneskill.level = reader.GetInt32 (reader.GetOrdinal ("level"));
			oneskill.type = reader.GetInt32 (reader.GetOrdinal ("type"));
			oneskill.type2 = reader.GetInt32 (reader.GetOrdinal ("type2"));
			oneskill.star = reader.GetInt32 (reader.GetOrdinal ("star"));
			dbSkillList.Add (oneskill);
		}
		db.CloseSqlConnection ();
		return dbSkillList;
	}

	public static void UpSkillLevel (int SkillID)
	{

		DbAccess db = new DbAccess (PreDbPathName ());
		SqliteDataReader reader = db.SelectWhere ("skill", null, new string[]{ "ids" }, new string[]{ "=" }, new string[]{ SkillID.ToString () });
		Skill skillOC = FileC.instance.jsonSkillArr [SkillID];
		// A skill the player already has goes up one level; a new skill gets a row built from its
		// JSON definition with level 1.
		if (reader.Read ()) {
			int newLevel = reader.GetInt32 (reader.GetOrdinal ("level")) + 1;
			db.UpdateWhere ("skill", new string[]{ "level" }, new string[]{ newLevel.ToString () }, new string[]{ "ids" }, new string[]{ "=" }, new string[]{ SkillID.ToString () });
		} else {
			int skillType = (int)skillOC.type;
			int skillType2 = (int)skillOC.type2;
			db.InsertInto ("skill", new string[]{ SkillID.ToString (), "1", skillType.ToString (), skillType2.ToString (), skillOC.star.ToString (), "0" });
		}
		db.CloseSqlConnection ();

		// Heart skills scale attack and defense inside FightDataRefresh, so raising one has to
		// recompute the stored stats.
		if (skillOC.type == SkillType.SkillTypeHeart) {
			FightDataRefresh ();
		}
	}
	/// <summary>
	/// 能使用的技能
	/// </summary>
	/// <returns>The can use.</returns>
	public static List<DbSkill> SkillCanUse ()
	{
		List<DbSkill> dbSkillList = null;
		DbAccess db = new DbAccess (PreDbPathName ());
		int heartType = (int)SkillType.SkillTypeHeart;
		// Usable skills are those that are not Heart skills (type 2) and not currently equipped
		// (use 0), ordered by star.
		SqliteDataReader reader = db.SelectWhereByOrder ("skill", new string[]{ "type", "use"}, new string[]{ "!=", "="}, new string[]{ heartType.ToString (), "0"}, new string[]{ "star"}, false);
		while (reader.Read ()) {
			if (dbSkillList == null) {
				dbSkillList = new List<DbSkill> ();
			}
			DbSkill oneskill = new DbSkill ();
			oneskill.ids = reader.GetInt32 (reader.GetOrdinal ("ids"));
			oneskill.level = reader.GetInt32 (reader.GetOrdinal ("level"));
			oneskill.type = reader.GetInt32 (reader.GetOrdinal ("type"));
			oneskill.type2 = reader.GetInt32 (reader.GetOrdinal ("type2"));
			oneskill.star = reader.GetInt32 (reader.GetOrdinal ("star"));
			dbSkillList.Add (oneskill);
		}
		db.CloseSqlConnection ();
		return dbSkillList;
	}

	/// <summary>
	/// 已经装备的技能
	/// </summary>
	/// <returns>The using.</returns>
	public static int[] SkillUsing ()
	{
		int[] skillIDs = null;
		List<int> skillIDList = null;
		DbAccess db = new DbAccess (PreDbPathName ());
		// A use value of 1 marks a skill as equipped. The IDs are ordered by star, and the result
		// is null rather than empty when none are equipped.
		SqliteDataReader reader = db.SelectWhereByOrder ("skill",new string[]{ "use"}, new string[]{ "="}, new string[]{ "1"}, new string[]{ "star"}, false);
		while (reader.Read ()) {
			if (skillIDList == null) {
				skillIDList = new List<int> ();
			}
			int skillID = reader.GetInt32 (reader.GetOrdinal ("ids"));
			skillIDList.Add (skillID);
		}
		if (skillIDList != null) {
			skillIDs = skillIDList.ToArray ();
		}
		db.CloseSqlConnection ();
		return skillIDs;
	}

	/// <summary>
	/// 使用技能，如果Old小于0 那么可装备技能直接加一
	/// </summary>
	/// <param name="oldSkillID">Old skill I.</param>
	/// <param name="useSkillID">Use skill I.</param>
	public static void UseSkill (int oldSkillID, int useSkillID)
	{
		DbAccess db = new DbAccess (PreDbPathName ());
		// The old skill is unequipped before the new one is equipped, so a swap keeps the number
		// equipped the same; a negative old ID only adds. Both updates share one connection.
		if (oldSkillID >= 0) {
			db.UpdateInto ("skill", new string[]{ "use" }, new string[]{ "0" }, "ids", oldSkillID.ToString ());
		}
		db.UpdateInto ("skill", new string[]{ "use" }, new string[]{ "1" }, "ids", useSkillID.ToString ());
		db.CloseSqlConnection ();
	}
	/// <summary>
	/// 主角拥有的技能的ID列表
	/// </summary>
	/// <returns>The list.</returns>
	public static int[] SkillList ()
	{
		int[] skillIDs = null;
		DbAccess db = new DbAccess (PreDbPathName ());
		// Reads every row of the skill table. FightDataRefresh relies on the null result when it
		// is empty.
		SqliteDataReader reader = db.ReadFullTable ("skill");
		List<int> skillIDList = null;
		while (reader.Read ()) {
			if (skillIDList == null) {
				skillIDList = new List<int> ();
			}
			int skillID = reader.GetInt32 (reader.GetOrdinal ("ids"));
			skillIDList.Add (skillID);
		}
		if (skillIDList != null) {
			skillIDs = skillIDList.ToArray ();
		}
		db.CloseSqlConnection ();
		return skillIDs;
	}
	#endregion
	#region 装备相关
	public static List<DbPlace> PlaceMap (int placeID)
	{
		List<DbPlace> mapList = null;
		DbAccess db = new DbAccess (PreDbPathName ());
		// Returns the place rows matching the ID with their clear counts, or null when the place
		// has not been recorded.
		SqliteDataReader reader = db.SelectWhere ("place",null,
			new string[]{ "ids" }, new string[]{ "=" }, new string[]{ placeID.ToString () });
		while (reader.Read ()) {
			if (mapList == null) {
				mapList = new List<DbPlace> ();
			}
			DbPlace dbPlace = new DbPlace ();
			dbPlace.ids = reader.GetInt32 (reader.GetOrdinal ("ids"));
			dbPlace.level = reader.GetInt32 (reader.GetOrdinal ("level"));
			mapList.Add (dbPlace);
		}
		db.CloseSqlConnection ();
		return mapList;
	}

	public static List<DbFight> FightOneVOneWinRoleList ()
	{
		List<DbFight> listOneVOne = null;
		DbAccess db = new DbAccess (PreDbPathName ());
		// Returns fight records for enemies beaten at least once, with their best gentle round and
		// win and loss counts, or null when there are none.
		SqliteDataReader reader = db.SelectWhere ("fight", null, new string[]{ "win" }, new string[] {
			">"
		}, new string[]{ "0" });
		while (reader.Read ()) {
			if (listOneVOne == null) {
				listOneVOne = new List<DbFight> ();
			}
			DbFight fightEnd = new DbFight ();
			fightEnd.ids = reader.GetInt32 (reader.GetOrdinal ("ids"));
			fightEnd.gentle = reader.GetInt32 (reader.GetOrdinal ("gentle"));
			fightEnd.lose = reader.GetInt32 (reader.GetOrdinal ("lose"));
			fightEnd.win = reader.GetInt32 (reader.GetOrdinal ("win"));
			listOneVOne.Add (fightEnd);
		}
		db.CloseSqlConnection ();
		return listOneVOne;
	}

	public static void FightOneVOneResult (int enemyIds, int gentleRound, bool win)
	{
		Debug.Log ("enemyIDs:" + enemyIds);
		// Results against enemy 95 are recorded under ID 28, so both IDs share one fight record.
		if (enemyIds == 95) {
			enemyIds = 28;
		}
		Debug.Log ("enemyIDshehe:" + enemyIds);
		DbAccess db = new DbAccess (PreDbPathName ());
		SqliteDataReader reader = db.SelectWhere ("fight", null, new string[]{ "ids" }, new string[] {
			"="
		}, new string[]{ enemyIds.ToString () });
		if (reader.Read ()) {
			int oldGentle = reader.GetInt32 (reader.GetOrdinal ("gentle"));
			int oldWin = reader.GetInt32 (reader.GetOrdinal ("win"));
			int oldLose = reader.GetInt32 (reader.GetOrdinal ("lose"));

			// The gentle round keeps the highest value seen, and exactly one of win or lose goes
			// up. For example, old gentle 3, win 2, lose 1 plus a won fight at round 5 gives
			// gentle 5, win 3, lose 1.
			int newGentle = gentleRound > oldGentle ? gentleRound : oldGentle;
			int newlose = win ? oldLose : oldLose + 1;
			int newwin = win ? oldWin + 1 : oldWin;

				db.UpdateWhere ("fight", new string[] {
					"gentle",
					"lose",
					"win"

				}, new string[] {
					newGentle.ToString (),
					newlose.ToString (),
					newwin.ToString ()
				}, new string[]{ "ids" }, new string[]{ "=" }, new string[]{ enemyIds.ToString () });

		} else {
			// The first result for an enemy inserts a row in the order ID, gentle round, lose
			// count, win count.
			int winNum = win ? 1 : 0;
			int loseNum = win ? 0 : 1;
			db.InsertInto ("fight", new string[]{ enemyIds.ToString (), gentleRound.ToString (), loseNum.ToString (), winNum.ToString () });
		}
		db.CloseSqlConnection ();
	}

	public static int FightWinGentleRound (int enemyIds)
	{
		int gentleRound = 0;
		DbAccess db = new DbAccess (PreDbPathName ());
		SqliteDataReader reader = db.SelectWhere ("fight", null, new string[]{ "ids" }, new string[] {
			"="
		}, new string[]{ enemyIds.ToString () });
		// Returns the best gentle round stored for this enemy, or 0 if there is no record. Enemy
		// 95 is not remapped to 28 here.
		if (reader.Read ()) {
			gentleRound = reader.GetInt32 (reader.GetOrdinal ("gentle"));
		}
		db.CloseSqlConnection ();
		return gentleRound;
	}

	public static int FightWinRound1V1 (int enemyIds)
	{
		int winRoundOneVOne = 0;
		DbAccess db = new DbAccess (PreDbPathName ());
		SqliteDataReader reader = db.SelectWhere ("fight", null, new string[]{ "ids" }, new string[] {
			"="
		}, new string[]{ enemyIds.ToString () });
		// Returns the win count, or 0 when the enemy has no record.
		if (reader.Read ()) {
			winRoundOneVOne = reader.GetInt32 (reader.GetOrdinal ("win"));
		}
		db.CloseSqlConnection ();
		return winRoundOneVOne;
	}
	#endregion

	public static string DbPathName (int playerFileIndex)
	{
		// Builds the SQLite connection string for a save slot. Other platforms use a relative file
		// such as "data source=thathero2.db". Android uses a URI=file: path under
		// persistentDataPath, and iOS uses a data source under persistentDataPath.
		string dbName = "data source=thathero" + playerFileIndex + ".db";
		if (Application.platform == RuntimePlatform.Android) {
			dbName = "URI=file:" + Application.persistentDataPath + "/thathero" + playerFileIndex + ".db";
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			dbName = "data source=" + Application.persistentDataPath + "/thathero" + playerFileIndex + ".db";
		}
		return dbName;
	}

	public static string PreDbPathName ()
	{
		// The current slot comes from "playerfileindex", so switching saves means changing that
		// pref before any database helper runs. An unset key selects slot 0.
		return DbPathName (PlayerPrefs.GetInt ("playerfileindex"));
	}

	public static string SkillTypeName (SkillType type)
	{
		string name = string.Empty;
		// Only the three main skill types have names; other values return an empty string.
		switch (type) {
		case SkillType.SkillTypeHeart:
			name = "内功心法";
			break;
		case SkillType.SkillTypeIn:
			name = "内功";
			break;
		case SkillType.SkillTypeOut:
			name = "外功";
			break;
		default:
			break;
		}
		return name;
	}

	#region 提示相关
	/// <summary>
	/// 提示文字
	/// </summary>
	/// <param name="tipString">Tip string.</param>
	public static void ShowTipText (string tipString)
	{
		GameObject showPrefab = (GameObject)Resources.Load ("Prefabs/ShowTipText");
		Transform showTrans = Instantiate (showPrefab.transform,
			                      GameObject.Find ("View").transform);
		// The prefab must have a child named "Tip" holding the Text, and that child is what moves
		// and fades.
		Transform tipTrans = showTrans.Find ("Tip");
		Text tipText = tipTrans.GetComponent<Text> ();
		tipText.text = tipString;
		// The tip moves to world Y 0 while fading in over 0.3 s, holds for 1 s, then moves to Y 1
		// over 0.5 s while fading out in 0.3 s. After about 1.8 s the whole instance is destroyed.
		Sequence tipSequence = DOTween.Sequence ();
		tipSequence.Append (tipTrans.DOMoveY (0, 0.3f));
		tipSequence.Join (tipText.DOFade (1, 0.3f));
		tipSequence.AppendInterval (1);
		tipSequence.Append (tipTrans.DOMoveY (1, 0.5f));
		tipSequence.Join (tipText.DOFade (0, 0.3f));
		tipSequence.AppendCallback (delegate {
			Destroy (showTrans.gameObject);
		});
	}

	public static void ShowTipTextNobg (string tipString)
	{
		// Same animation as ShowTipText, but the Text component sits on the prefab's root and the
		// root transform is moved.
		GameObject showPrefab = (GameObject)Resources.Load ("Prefabs/TimeTipNobg");
		Transform showTrans = Instantiate (showPrefab.transform,
			                      GameObject.Find ("View").transform);
		Text tipText = showTrans.GetComponent<Text> ();
		tipText.text = tipString;
		Sequence tipSequence = DOTween.Sequence ();
		tipSequence.Append (showTrans.DOMoveY (0, 0.3f));
		tipSequence.Join (tipText.DOFade (1, 0.3f));
		tipSequence.AppendInterval (1);
		tipSequence.Append (showTrans.DOMoveY (1, 0.5f));
		tipSequence.Join (tipText.DOFade (0, 0.3f));
		tipSequence.AppendCallback (delegate {
			Destroy (showTrans.gameObject);
		});
	}

	/// <summary>
	/// 显示一段时间后消失
	/// </summary>
	/// <param name="tipString">内容</param>
	/// <param name="allTime">字淡入，显示，淡出共需要总时间</param>
	public static void ShowTimeTipText (string tipString, float allTime)
	{
		// The total time is split 20% in, 60% hold and 20% out. allTime 5 gives 1 s of fade-in, 3
		// s on screen and 1 s of fade-out, after which the instance is destroyed.
		float changeTime = allTime * 0.2f;
		float showTime = allTime * 0.6f;
		GameObject showPrefab = (GameObject)Resources.Load ("Prefabs/TimeTip");
		Transform showTrans = Instantiate (showPrefab.transform,
			                      GameObject.Find ("View").transform);
		Text tipText = showTrans.GetComponent<Text> ();
		tipText.text = tipString;
		Sequence tipSequence = DOTween.Sequence ();
		tipSequence.Append (showTrans.DOMoveY (0, changeTime));
		tipSequence.Join (tipText.DOFade (1, changeTime));
		tipSequence.AppendInterval (showTime);
		tipSequence.Append (showTrans.DOMoveY (1, changeTime));
		tipSequence.Join (tipText.DOFade (0, changeTime));
		tipSequence.AppendCallback (delegate {
			Destroy (showTrans.gameObject);
		});
	}
				


	#region dialog
	public static void ShowTip (string titleString, string contentString, Transform parentView)
	{
		GameObject dialogPrefab = (GameObject)Resources.Load ("Prefabs/Dialog");
		// The dialog is created at world origin under the given parent. Unlike most helpers here,
		// it does not look up "View".
		Transform dialog = Instantiate (dialogPrefab.transform, new Vector3 (0, 0, 0), Quaternion.identity, parentView);
		GameObject leftBtn_go = dialog.Find ("LeftBtn").gameObject;
		// The two-button prefab is reused as a one-button notice: the left button is hidden and
		// the right one is moved to world X 0 so it sits centered.
		leftBtn_go.SetActive (false);
		Button rightBtn = dialog.Find ("RightBtn").GetComponent<Button> ();
		rightBtn.transform.SetPositionAndRotation (new Vector3 (0, rightBtn.transform.position.y, rightBtn.transform.position.z), Quaternion.identity);
		// The only button closes the dialog; no callback is run.
		rightBtn.onClick.AddListener (delegate {
			Destroy (dialog.gameObject);
		});
		Text title = dialog.Find ("Title").GetComponent<Text> ();
		Text content = dialog.Find ("Content").GetComponent<Text> ();
		title.text = titleString;
		content.text = contentString;
		UtilityFunc.PlayGameSound ("dialog2");
	}

	public static void ShowMsg (string message)
	{
		GameObject textMsgPrefab = (GameObject)Resources.Load ("Prefabs/TextMsg");
		Transform textMsgTrans = Instantiate (textMsgPrefab.transform, GameObject.Find ("View").transform);
		TextMsgOC textMsgOC = textMsgTrans.GetComponent<TextMsgOC> ();
		textMsgOC.InitView (message);
	}
	/// <summary>
	/// Delegate type for a button action taking no arguments and returning nothing.
	/// </summary>
	public delegate void BtnWork ();

	/// <summary>
	/// Names the two dialog kinds: a tip with one button and a yes/no dialog.
	/// </summary>
	public enum DialogType
	{
		DialogTypeTip,
		DialogTypeYesNo
	}
	public static void ShowDialog (Transform parent, string titleString, string contentString, UnityAction leftBtnMethod, UnityAction rightBtnMethod)
	{
		GameObject dialogPrefab = (GameObject)Resources.Load ("Prefabs/Dialog");
		Transform dialog = Instantiate (dialogPrefab.transform, new Vector3 (0, 0, 0), Quaternion.identity, parent);
		Button leftBtn = dialog.Find ("LeftBtn").GetComponent<Button> ();
		Button rightBtn = dialog.Find ("RightBtn").GetComponent<Button> ();
		// The caller's actions are attached as they are. Nothing here destroys the dialog, so the
		// callbacks must close it themselves.
		leftBtn.onClick.AddListener (leftBtnMethod);
		rightBtn.onClick.AddListener (rightBtnMethod);
		Text title = dialog.Find ("Title").GetComponent<Text> ();
		Text content = dialog.Find ("Content").GetComponent<Text> ();
		title.text = titleString;
		content.text = contentString;
		UtilityFunc.PlayGameSound ("dialog2");
	}

	public static void SureTip (Transform parent, string titleString, string contentString, UnityAction funcBtnMethod)
	{
		GameObject dialogPrefab = (GameObject)Resources.Load ("Prefabs/Dialog");
		Transform dialog = Instantiate (dialogPrefab.transform, new Vector3 (0, 0, 0), Quaternion.identity, parent);
		DialogOC dialogOC = dialog.GetComponent<DialogOC> ();
		// Setup is handed to the prefab's DialogOC. The action is wrapped in a delegate that calls
		// funcBtnMethod when invoked, so a null action fails only then.
		dialogOC.InitView (titleString, contentString, delegate {
			funcBtnMethod ();
		});
		UtilityFunc.PlayGameSound ("dialog2");
	}




	/// <summary>
	/// 获得物品时显示，可在中途点击
	/// </summary>
	/// <param name="goodsID">Goods I.</param>
	/// <param name="goodsNum">Goods number.</param>
	public static void ShowGoodsGet (int goodsID, int goodsNum)
	{
		GameObject goodsGetPrefab = (GameObject)Resources.Load ("Prefabs/GoodsGet");
		Transform goodsGetTrans = Instantiate (goodsGetPrefab.transform,
			                          GameObject.Find ("View").transform);
		GoodsGetOC goodsGetOC = goodsGetTrans.GetComponent<GoodsGetOC> ();
		// GoodsGetOC displays the item and amount; the "dialog" sound plays right after the view
		// is created.
		goodsGetOC.InitView (goodsID, goodsNum);
		UtilityFunc.PlayGameSound ("dialog");
	}
	#endregion

	#endregion
	public static void ClearAddThing ()
	{
		// Every active object tagged "AddThing" is destroyed. The tag must be defined in the
		// project, or FindGameObjectsWithTag throws.
		GameObject[] allAddThing = GameObject.FindGameObjectsWithTag ("AddThing");
		for (int j = 0; j < allAddThing.Length; j++) {
			Destroy (allAddThing [j].gameObject);
		}
	}

	/// <summary>
	/// 人物详细面板
	/// </summary>
	/// <param name="roleID">Role I.</param>
	public static void ShowRoleDetail (int roleID)
	{
		Transform viewTrans = GameObject.Find ("View").transform;
		GameObject roleDetailPrefab = (GameObject)Resources.Load ("Prefabs/RoleDetail");
		// Opens the role detail panel under "View" and lets RoleDetailOC fill it for the given
		// role.
		Transform detailTrans = Instantiate (roleDetailPrefab.transform, viewTrans);
		RoleDetailOC roleDetailOC = detailTrans.GetComponent<RoleDetailOC> ();
		roleDetailOC.InitView (roleID);
	}
	#region goods
	/// <summary>
	/// 物品或者货币名称
	/// </summary>
	/// <returns>The name.</returns>
	/// <param name="goodsID">Goods I.</param>
	public static string GoodsName (int goodsID)
	{
		string name = string.Empty;
		// Positive IDs come from the goods table; -2 and -1 are the two currencies. ID 0, -3 and
		// other negatives return an empty string.
		if (goodsID > 0) {
			name = FileC.instance.jsonGoodsArr [goodsID].name;
		} else if (goodsID == -2) {
			name = "元宝";
		} else if (goodsID == -1) {
			name = "铜币";
		}
		return name;
	}

	/// <summary>
	/// 货币类型名称
	/// </summary>
	/// <returns>The price type name.</returns>
	/// <param name="goodsIds">Goods identifier.</param>
	public static string GoodsPriceTypeName (int goodsIds)
	{
		// Defaults to the copper coin name; only PriceTypeGold changes it.
		string name = "铜钱";
		Goods goodsOC = FileC.instance.jsonGoodsArr [goodsIds];
		switch (goodsOC.priceType) {
		case PriceType.PriceTypeGold:
			name = "元宝";
			break;
		case PriceType.PriceTypeMoney:
			break;
		}
		return name;
	}

	/// <summary>
	/// 物品列表
	/// </summary>
	/// <returns>The all.</returns>
	public static List<DbGoods> GoodsAll ()
	{
		List<DbGoods> goodsList = null;
		DbAccess db = new DbAccess (PreDbPathName ());
		// Lists every goods row with a positive count, ordered by ID. Rows left at 0 by
		// ChangeGoods or ChangeEquipToZero stay in the table but are skipped. The list is null
		// when empty.
		SqliteDataReader reader = db.SelectWhereByOrder ("goods", new string[]{ "num" }, new string[]{ ">" }, new string[]{ "0" }, new string[]{ "ids" }, true);
		while (reader.Read ()) {
			if (goodsList == null) {
				goodsList = new List<DbGoods> ();
			}
			DbGoods goods = new DbGoods ();
			goods.ids = reader.GetInt32 (reader.GetOrdinal ("ids"));
			goods.num = reader.GetInt32 (reader.GetOrdinal ("num"));
			goods.type = reader.GetInt32 (reader.GetOrdinal ("type"));
			goods.type2 = reader.GetInt32 (reader.GetOrdinal ("type2"));
			goods.type3 = reader.GetInt32 (reader.GetOrdinal ("type3"));
			goods.star = reader.GetInt32 (reader.GetOrdinal ("star"));
			goodsList.Add (goods);
		}
		db.CloseSqlConnection ();
		return goodsList;
	}
		

	/// <summary>
	/// 物品数量
	/// </summary>
	/// <returns>The goods amount.</returns>
	/// <param name="goodsID">Goods I.</param>
	public static int GoodsAmount (int goodsID)
	{
		int amount = 0;
		// Currency IDs read PlayerPrefs: -2 is "playergold" and -1 is "playermoney". Other
		// negatives, including -3, return 0 here even though ChangeGoods stores -3.
		if (goodsID < 0) {
			if (goodsID == -2) {
				amount = PlayerPrefs.GetInt ("playergold");
			} else if (goodsID == -1) {
				amount = PlayerPrefs.GetInt ("playermoney");
			}
		} else {
			DbAccess db = new DbAccess (PreDbPathName ());
			// For real goods, the last matching row's count is used, and an item never owned reads
			// 0.
			SqliteDataReader reader = db.SelectWhereByOrder ("goods", new string[]{ "ids" }, new string[]{ "=" }, new string[]{ goodsID.ToString () }, new string[]{ "ids" }, true);
			while (reader.Read ()) {
				amount = reader.GetInt32 (reader.GetOrdinal ("num"));
			}
			db.CloseSqlConnection ();
		}				
		return amount;
	}

	/// <summary>
	/// 三级分类查找
	/// </summary>
	/// <returns>The by type.</returns>
	/// <param name="type">Type.</param>
	public static List<DbGoods> GoodsByType (GoodsType type, int type2, int type3)
	{
		List<DbGoods> goodsList = null;
		int preType = (int)type;
		DbAccess db = new DbAccess (PreDbPathName ());
		// Matches all three category levels and a positive count, ordered by star; null when
		// nothing matches.
		SqliteDataReader reader = db.SelectWhereByOrder ("goods", new string[]{ "type","type2","type3","num" }, new string[]{ "=","=","=", ">" }, new string[]{ preType.ToString (), type2.ToString (), type3.ToString (), "0" }, new string[]{ "star" }, false);
		while (reader.Read ()) {
			if (goodsList == null) {
				goodsList = new List<DbGoods> ();
			}
			DbGoods goods = new DbGoods ();
			goods.ids = reader.GetInt32 (reader.GetOrdinal ("ids"));
			goods.num = reader.GetInt32 (reader.GetOrdinal ("num"));
			goods.type = reader.GetInt32 (reader.GetOrdinal ("type"));
			goods.type2 = reader.GetInt32 (reader.GetOrdinal ("type2"));
			goods.type3 = reader.GetInt32 (reader.GetOrdinal ("type3"));
			goods.star = reader.GetInt32 (reader.GetOrdinal ("star"));
			goodsList.Add (goods);
		}
		db.CloseSqlConnection ();
		return goodsList;
	}
	/// <summary>
	/// 二级分类查找
	/// </summary>
	/// <returns>The by type.</returns>
	/// <param name="type">Type.</param>
	/// <param name="type2">Type2.</param>
	public static List<DbGoods> GoodsByType (GoodsType type, int type2)
	{
		List<DbGoods> goodsList = null;
		int preType = (int)type;
		DbAccess db = new DbAccess (PreDbPathName ());
		// Two-level variant of the category filter: type and type2, with a positive count, ordered
		// by star.
		SqliteDataReader reader = db.SelectWhereByOrder ("goods", new string[]{ "type","type2", "num" }, new string[]{ "=","=", ">" }, new string[]{ preType.ToString (), type2.ToString (), "0" }, new string[]{ "star" }, false);
		while (reader.Read ()) {
			if (goodsList == null) {
				goodsList = new List<DbGoods> ();
			}
			DbGoods goods = new DbGoods ();
			goods.ids = reader.GetInt32 (reader.GetOrdinal ("ids"));
			goods.num = reader.GetInt32 (reader.GetOrdinal ("num"));
			goods.type = reader.GetInt32 (reader.GetOrdinal ("type"));
			goods.type2 = reader.GetInt32 (reader.GetOrdinal ("type2"));
			goods.type3 = reader.GetInt32 (reader.GetOrdinal ("type3"));
			goods.star = reader.GetInt32 (reader.GetOrdinal ("star"));
			goodsList.Add (goods);
		}
		db.CloseSqlConnection ();
		return goodsList;
	}

	/// <summary>
	/// 用类型对物品进行分类
	/// </summary>
	/// <returns>The by type.</returns>
	/// <param name="type">物品类型</param>
	public static List<DbGoods> GoodsByType (GoodsType type)
	{
		List<DbGoods> goodsList = null;
		int preType = (int)type;
		DbAccess db = new DbAccess (PreDbPathName ());
		// Filters on the main type only, with the same positive-count condition and star ordering.
		SqliteDataReader reader = db.SelectWhereByOrder ("goods", new string[]{ "type", "num" }, new string[]{ "=", ">" }, new string[]{ preType.ToString (), "0" }, new string[]{ "star" }, false);
		while (reader.Read ()) {
			if (goodsList == null) {
				goodsList = new List<DbGoods> ();
			}
			DbGoods goods = new DbGoods ();
			goods.ids = reader.GetInt32 (reader.GetOrdinal ("ids"));
			goods.num = reader.GetInt32 (reader.GetOrdinal ("num"));
			goods.type = reader.GetInt32 (reader.GetOrdinal ("type"));
			goods.type2 = reader.GetInt32 (reader.GetOrdinal ("type2"));
			goods.type3 = reader.GetInt32 (reader.GetOrdinal ("type3"));
			goods.star = reader.GetInt32 (reader.GetOrdinal ("star"));
			goodsList.Add (goods);
		}
		db.CloseSqlConnection ();
		return goodsList;
	}

	/// <summary>
	/// 用类型和等级对物品进行分类
	/// </summary>
	/// <returns>The by star.</returns>
	/// <param name="type">类型.</param>
	/// <param name="star">等级</param>
	public static List<DbGoods> GoodsByStar (GoodsType type, int star)
	{
		List<DbGoods> goodsList = null;
		int preType = (int)type;
		DbAccess db = new DbAccess (PreDbPathName ());
		// Matches the main type and an exact star, with a positive count. The star ordering has no
		// effect because every row has the same star.
		SqliteDataReader reader = db.SelectWhereByOrder ("goods", new string[]{ "type", "star", "num" }, new string[]{ "=", "=", ">" }, new string[]{ preType.ToString (), star.ToString (), "0" }, new string[]{ "star" }, false);
		while (reader.Read ()) {
			if (goodsList == null) {
				goodsList = new List<DbGoods> ();
			}
			DbGoods goods = new DbGoods ();
			goods.ids = reader.GetInt32 (reader.GetOrdinal ("ids"));
			goods.num = reader.GetInt32 (reader.GetOrdinal ("num"));
			goods.type = reader.GetInt32 (reader.GetOrdinal ("type"));
			goods.type2 = reader.GetInt32 (reader.GetOrdinal ("type2"));
			goods.type3 = reader.GetInt32 (reader.GetOrdinal ("type3"));
			goods.star = reader.GetInt32 (reader.GetOrdinal ("star"));
			goodsList.Add (goods);
		}
		db.CloseSqlConnection ();
		return goodsList;
	}

	/// <summary>
	/// 属性功效表示
	/// </summary>
	/// <returns>The prop.</returns>
	/// <param name="goodsIds">Goods identifier.</param>
	public static string GoodsProp (int goodsIds)
	{
		string prop = string.Empty;
		Goods goodsOC = FileC.instance.jsonGoodsArr [goodsIds];
		if (goodsOC.type == GoodsType.GoodsTypeWeapon) {
			// Weapons list only their nonzero stats in a fixed order. For example, attack 12,
			// defend 0 and luck 3 give "伤害：12 幸运：3". A weapon with all stats at zero gives an
			// empty string.
			prop = (goodsOC.attack != 0 ? "伤害：" + goodsOC.attack : string.Empty) + (goodsOC.defend != 0 ? " 防御：" + goodsOC.defend : string.Empty) + (goodsOC.avoid != 0 ? " 身法：" + goodsOC.avoid : string.Empty) + (goodsOC.hitOk != 0 ? " 命中：" + goodsOC.hitOk : string.Empty) + (goodsOC.drugOut != 0 ? " 御毒：" + goodsOC.drugOut : string.Empty) + (goodsOC.useDrug != 0 ? " 带毒：" + goodsOC.useDrug : string.Empty) + (goodsOC.luck != 0 ? " 幸运：" + goodsOC.luck : string.Empty) + (goodsOC.blood != 0 ? " 吸血：" + goodsOC.blood : string.Empty) + (goodsOC.rebound != 0 ? " 反伤：" + goodsOC.rebound : string.Empty);
		} else {
			if (goodsOC.type == GoodsType.GoodsTypeBook) {

			} else if (goodsOC.type == GoodsType.GoodsTypeUtility && goodsOC.type2 == 1) {
				// For utility goods with type2 1, the attack field is shown as the constitution
				// bonus. Books and all other goods give an empty string.
				prop = "体质+" + goodsOC.attack.ToString ();
			}
		}
		return prop;
	}
	/// <summary>
	/// 出售价格
	/// </summary>
	/// <returns>The sell price.</returns>
	/// <param name="goodsIds">Goods identifier.</param>
	public static int GoodsSellPrice (int goodsIds)
	{
		int price = 0;
		Goods goodsOC = FileC.instance.jsonGoodsArr [goodsIds];
		if (goodsOC.type == GoodsType.GoodsTypeWeapon) {
			// Weapons sell by star alone: (star + 1) × 70, so star 2 sells for 210. Other goods
			// sell for half their listed price, rounded down (price 15 sells for 7).
			price = (goodsOC.star + 1) * 70;
		} else {
			price = goodsOC.price / 2;
		}
		return price;
	}

	/// <summary>
	/// 购买价格
	/// </summary>
	/// <returns>The buy price.</returns>
	/// <param name="goodsIds">Goods identifier.</param>
	public static int GoodsBuyPrice (int goodsIds)
	{
		int price = 0;
		Goods goodsOC = FileC.instance.jsonGoodsArr [goodsIds];
		if (goodsOC.type == GoodsType.GoodsTypeWeapon) {
			// Weapons cost twice their sell price, (star + 1) × 140, so 420 at star 2. Other goods
			// cost the listed price.
			price = (goodsOC.star + 1) * 70 * 2;
		} else { 	
			price = goodsOC.price;
		}
		return price;
	}

	public static void ChangePointGoods (PointGoodsType pointGoodsType, int GoodsNum)
	{
		string prefKey = string.Empty;
		switch (pointGoodsType) {
		case PointGoodsType.PointGoodsGold:
			prefKey = "playergold";
			break;
		case PointGoodsType.PointGoodsMoney:
			prefKey = "playermoney";
			break;
		case PointGoodsType.PointGoodsWXD:
			prefKey = "playerWXD";
			break;
		}
		// Adds a signed amount with no lower limit, so a currency can go negative; the caller must
		// check the balance first. The value is saved at once.
		int preNum = PlayerPrefs.GetInt (prefKey);
		PlayerPrefs.SetInt (prefKey, preNum + GoodsNum);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// 如果扣减后数量小于0，则物品数量不变并返回false，改变成功返回true
	/// </summary>
	/// <returns><c>true</c>, if goods was changed, <c>false</c> otherwise.</returns>
	/// <param name="goodsID">Goods I.</param>
	/// <param name="changeNum">Change number.</param>
	public static bool ChangeGoods (int goodsID, int changeNum)
	{
		bool getChange = true;
		// Currency IDs are -2 for gold, -1 for money and -3 for martial points, all kept in
		// PlayerPrefs. They always return true, even if the balance goes negative. Any other
		// negative ID changes nothing and also returns true.
		if (goodsID < 0) {
			if (goodsID == -2) {
				ChangePointGoods (PointGoodsType.PointGoodsGold, changeNum);
			} else if (goodsID == -1) {
				ChangePointGoods (PointGoodsType.PointGoodsMoney, changeNum);
			} else if (goodsID == -3) {
				ChangePointGoods (PointGoodsType.PointGoodsWXD, changeNum);
			}
			return getChange;
		}

		DbAccess db = new DbAccess (PreDbPathName ());
		int newNum = 0;
		SqliteDataReader reader = db.SelectWhere ("goods", null, new string[]{ "ids" }, new string[]{ "=" }, new string[]{ goodsID.ToString () });
		// For an owned item, the new count is written only if it stays at 0 or above. Holding 3
		// and changing by -5 gives -2, so the count stays 3 and false is returned. A count of 0
		// keeps its row.
		if (reader.Read ()) {
			Debug.Log ("已经拥有！");
			newNum = reader.GetInt32 (reader.GetOrdinal ("num")) + changeNum;
			if (newNum >= 0) {
				db.UpdateInto ("goods", new string[]{ "num" }, new string[]{ newNum.ToString () }, "ids", goodsID.ToString ());
			} else {
				getChange = false;
			}
		} else {
			Debug.Log ("xinzeng！");
			Goods goodsOC = FileC.instance.jsonGoodsArr [goodsID];
			int goodsTypeint = (int)goodsOC.type;
			// A first acquisition inserts a row with the category and star from the goods table,
			// so queries can filter without the JSON data. Removing an item never owned returns
			// false and writes nothing.
			if (changeNum >= 0) {
				db.InsertInto ("goods", new string[]{ goodsID.ToString (), changeNum.ToString (), goodsTypeint.ToString (), goodsOC.type2.ToString (), goodsOC.type3.ToString (), goodsOC.star.ToString () });
			} else {
				getChange = false;
			}
		}
		db.CloseSqlConnection ();
		return getChange;
	}

	/// <summary>
	/// 某星级装备数量归零
	/// </summary>
	public static void ChangeEquipToZero (int star)
	{
		DbAccess db = new DbAccess (PreDbPathName ());
		int equipType = (int)GoodsType.GoodsTypeEquip;
		// Sets the count of every equip-type row with this star to 0 in one update. The rows stay
		// in the table, but count queries no longer list them.
		db.UpdateWhere ("goods", new string[] {
			"num"
		}, new string[] {
			"0"
		}, new string[] {
			"type",
			"star"
		}, new string[] {
			"=",
			"="
		}, new string[] {
			equipType.ToString (),
			star.ToString ()
		});
		db.CloseSqlConnection ();
	}
	#endregion

}
