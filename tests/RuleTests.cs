// The rules the info, companions and chapters screens rest on, through UtilityFunc on a fresh
// start: stats, experience, honour, body, friendship, prices, goods changes and the string helpers.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Calls UtilityFunc directly after Play.Begin and reads results back from PlayerPrefs, without
/// loading a scene.
/// </summary>
public class RuleTests
{
	[Fact]
	public void FightDataRefresh_BirthLevelGearHonourThenHeartSkills()
	{
		Play.Begin();
		PlayerPrefs.SetInt("playerborn", 1);
		PlayerPrefs.SetInt("playerlevel", 10);
		PlayerPrefs.SetInt("playerWeapon", 93);
		PlayerPrefs.SetInt("playerClothes", 13);
		PlayerPrefs.SetInt("playerTreasure1", 17);
		PlayerPrefs.SetInt("playerhonor", 600);
		UtilityFunc.UpSkillLevel(0);
		UtilityFunc.UpSkillLevel(13);
		// These skill upgrades refresh the stats themselves, since the first block reads them
		// without an explicit FightDataRefresh.
		for (int i = 0; i < 3; i++) UtilityFunc.UpSkillLevel(12);

		// attack (34 + 50 + 120 + 2 * 40) * 1.11, defend (16 + 30 + 25) * 1.07, each cut to an int
		Assert.Equal(315, PlayerPrefs.GetInt("playerattack"));
		Assert.Equal(75, PlayerPrefs.GetInt("playerdefend"));
		Assert.Equal(660, PlayerPrefs.GetInt("playerhp"));
		Assert.Equal(250, PlayerPrefs.GetInt("playermp"));
		Assert.Equal(5, PlayerPrefs.GetInt("playeravoid"));

		// Direct PlayerPrefs writes don't refresh the stats, hence the call below. At -2000 honour
		// the 2 * 40 term drops out, and weapon 10 counts 110 against 120 for weapon 93.
		PlayerPrefs.SetInt("playerhonor", -2000);
		PlayerPrefs.SetInt("playerWeapon", 10);
		UtilityFunc.FightDataRefresh();
		Assert.Equal((int)((34 + 50 + 110) * 1.11f), PlayerPrefs.GetInt("playerattack"));
	}

	[Theory]
	[InlineData(3, 200, 10, 3, 210, false)]
	[InlineData(3, 200, 11, 4, 0, true)]
	[InlineData(500, 0, 99999, 500, 0, false)]
	public void AddPlayerExp_OneLevelAtMostAndNoneAtTheCap(int level, int exp, int add, int newLevel, int newExp, bool up)
	{
		Play.Begin();
		PlayerPrefs.SetInt("playerlevel", level);
		PlayerPrefs.SetInt("playerexp", exp);
		Assert.Equal(210, UtilityFunc.UpLevelNeedExp(3));
		// Level 3 needs 210 exp. 200 + 10 reaches exactly 210 and stays at level 3. 200 + 11 = 211
		// raises the level to 4 with exp 0, not the 1 left over. At level 500 the added exp is
		// dropped.
		Assert.Equal(up, UtilityFunc.AddPlayerExp(add));
		Assert.Equal(newLevel, PlayerPrefs.GetInt("playerlevel"));
		Assert.Equal(newExp, PlayerPrefs.GetInt("playerexp"));
	}

	[Theory]
	[InlineData(-100000, "绝世魔头")]
	[InlineData(-50000, "恶名昭彰")]
	[InlineData(-10000, "小魔头")]
	[InlineData(-5000, "坏事做尽")]
	[InlineData(-1000, "江湖败类")]
	[InlineData(-1, "有点小坏")]
	[InlineData(100, "初出茅庐")]
	[InlineData(101, "少年不羁")]
	[InlineData(1000, "崭露头角")]
	[InlineData(5000, "名声远扬")]
	[InlineData(10000, "武林霸主")]
	[InlineData(10001, "世外高人")]
	public void Honour_BandsAndTitles(int honour, string title)
	{
		Play.Begin();
		// The two changes sum to the target honour, and the rows sit on band edges: 100 is still
		// 初出茅庐, while 101 gives the next title.
		UtilityFunc.ChangeHonor(honour - 50);
		UtilityFunc.ChangeHonor(50);
		Assert.Equal(title, UtilityFunc.HonorName(UtilityFunc.HonorLevel(PlayerPrefs.GetInt("playerhonor"))));
	}

	[Theory]
	[InlineData(0, 0, 50, 0, 50)]
	[InlineData(2, 300, 250, 3, 50)]
	[InlineData(0, 0, 500, 1, 299)]
	public void AddBodyExp_RaisesOneBodyLevelAtMost(int level, int value, int add, int newLevel, int newValue)
	{
		Play.Begin();
		PlayerPrefs.SetInt("playerbodyLevel", level);
		PlayerPrefs.SetInt("playerbodyValue", value);
		// Returns true only when the level rose. From level 0, adding 500 gives just level 1 with
		// 299 kept.
		Assert.Equal(newLevel > level, UtilityFunc.AddBodyExp(add));
		Assert.Equal(newLevel, PlayerPrefs.GetInt("playerbodyLevel"));
		Assert.Equal(newValue, PlayerPrefs.GetInt("playerbodyValue"));
	}

	[Theory]
	[InlineData(0, 17, "江湖知己")]
	[InlineData(0, 6, "红颜知己")]
	[InlineData(1, 6, "闺中密友")]
	[InlineData(1, 17, "蓝颜知己")]
	public void Friendship_RelationBySexes(int playerSex, int role, string relation)
	{
		Play.Begin();
		PlayerPrefs.SetInt("playersex", playerSex);
		// The level is fixed at 25, so only the two sexes change the relation name.
		Assert.Equal(relation, UtilityFunc.FriendRelativeString(role, 25));
	}

	[Fact]
	public void Friendship_LevelsStatesAndSkills()
	{
		Play.Begin();
		// Before the role is a friend, a state change is ignored: the state stays 0 and FriendsAll
		// is null.
		UtilityFunc.FriendStateChange(6, 10);
		Assert.Equal(0, UtilityFunc.FriendState(6));
		Assert.Null(UtilityFunc.FriendsAll());

		UtilityFunc.AddFriend(6);
		// Passing 0 while the role is at level 1 does not raise it; the loop then passes each
		// current level, reaching 22.
		UtilityFunc.FriendUpLevel(6, 0);
		Assert.Equal(1, UtilityFunc.FriendLevel(6));
		for (int level = 1; level < 22; level++) UtilityFunc.FriendUpLevel(6, level);
		Assert.Equal(22, UtilityFunc.FriendsAll().Single().level);
		int[] skills = UtilityFunc.StringToIntArray(FileC.instance.jsonRoleArr[6].skillList);
		// At level 22 only the first two skills are listed. The three data skills report levels 5,
		// 4 and 3, and skill 39 reports 1.
		Assert.Equal(skills.Take(2), UtilityFunc.FriendSkillList(6));
		Assert.Equal(new[] { 5, 4, 3, 1 }, skills.Append(39).Select(s => UtilityFunc.FriendSkillLevel(6, s)));

		// Setting state 10 opens the full skill list.
		UtilityFunc.FriendStateChange(6, 10);
		Assert.Equal(skills, UtilityFunc.FriendSkillList(6));
		Assert.Equal(15, UtilityFunc.FriendUpLevelExp(2));
		// hp grows by 40 per friend level over the role's data value.
		Assert.Contains("气血:" + (FileC.instance.jsonRoleArr[6].hp + 22 * 40), UtilityFunc.RoleProp(6, 22));
	}

	[Theory]
	[InlineData(4, 140, "铜钱", "伤害：25 身法：2")]
	[InlineData(35, 2, "铜钱", "")]
	[InlineData(30, 10, "元宝", "体质+300")]
	public void Prices_WeaponsByStarOthersByPrice(int goods, int sell, string currency, string prop)
	{
		Play.Begin();
		Assert.Equal(sell, UtilityFunc.GoodsSellPrice(goods));
		Assert.Equal(currency, UtilityFunc.GoodsPriceTypeName(goods));
		Assert.Equal(prop, UtilityFunc.GoodsProp(goods));
	}

	[Fact]
	public void ChangeGoods_AddsTakesAndRefuses()
	{
		Play.Begin();
		// Taking goods not held fails and leaves the bag null. Taking 5 of 4 fails without change,
		// while taking exactly 4 removes the entry.
		Assert.False(UtilityFunc.ChangeGoods(5, -1));
		Assert.Null(UtilityFunc.GoodsAll());
		Assert.True(UtilityFunc.ChangeGoods(5, 2));
		Assert.True(UtilityFunc.ChangeGoods(13, 1));
		Assert.True(UtilityFunc.ChangeGoods(53, 4));
		Assert.False(UtilityFunc.ChangeGoods(53, -5));
		Assert.Equal(4, UtilityFunc.GoodsAmount(53));
		Assert.True(UtilityFunc.ChangeGoods(53, -4));
		Assert.Equal(new[] { 5, 13 }, UtilityFunc.GoodsAll().Select(g => g.ids));
		Assert.Equal(new[] { 13 }, UtilityFunc.GoodsByType(GoodsType.GoodsTypeEquip, 1).Select(g => g.ids));

		PlayerPrefs.SetInt("playermoney", 100);
		// Money may go below zero: 100 - 150 leaves -50. Id -3 adds to playerWXD.
		Assert.True(UtilityFunc.ChangeGoods(-1, -150));
		Assert.True(UtilityFunc.ChangeGoods(-2, 7));
		Assert.True(UtilityFunc.ChangeGoods(-3, 9));
		Assert.True(UtilityFunc.ChangeGoods(-4, 9));
		Assert.Equal(new[] { -50, 7, 9 }, new[] { UtilityFunc.GoodsAmount(-1), UtilityFunc.GoodsAmount(-2), PlayerPrefs.GetInt("playerWXD") });
		// Id 0 names nothing.
		Assert.Equal(new[] { "元宝", "铜币", "青锋剑", "" }, new[] { -2, -1, 5, 0 }.Select(UtilityFunc.GoodsName));
	}

	[Theory]
	[InlineData(0, "#sex#，#name#，#xiaozi#与#couple#，#xiaobai#", "少侠，云飞，小子与小姑娘，白白")]
	[InlineData(1, "#sex#，#name#，#xiaozi#与#couple#，#sexx#", "女侠，云飞，小丫头片子与小伙子，sexx")]
	public void StringTransform_ReplacesItsMarkers(int sex, string text, string shown)
	{
		Play.Begin();
		PlayerPrefs.SetInt("playersex", sex);
		PlayerPrefs.SetString("playername", "云飞");
		PlayerPrefs.SetString("playerxiaobainame", "白白");
		// The unknown marker #sexx# loses its # signs but keeps the word. Both "null" and the
		// empty string give null.
		Assert.Equal(shown, UtilityFunc.StringTransform(text));
		Assert.Null(UtilityFunc.StringTransform("null"));
		Assert.Null(UtilityFunc.StringTransform(""));
	}

	[Fact]
	public void StringHelpers_NumbersAndLists()
	{
		// Pure string helpers, so no Play.Begin is needed; 25 gives 二十五, and 100 gives 上百.
		Assert.Equal(new[] { "零", "七", "一十", "二十五", "上百" }, new[] { 0, 7, 10, 25, 100 }.Select(UtilityFunc.NumToChinese));
		Assert.Equal(new[] { 3, 0, 12 }, UtilityFunc.StringToIntArray("3，0，12"));
		Assert.Null(UtilityFunc.StringToIntArray("null"));
		Assert.Equal(new[] { "7", "7，9" }, UtilityFunc.StringToStringArray("7；7，9"));
		Assert.Null(UtilityFunc.StringToStringArray(""));
		// The parsed ids fill the front slots, and the rest of the ten slots are padded with
		// zeros.
		Assert.Equal(new[] { 8, 7, 0, 0, 0, 0, 0, 0, 0, 0 }, UtilityFunc.EnemyTeamSort("8，7"));
	}
}
