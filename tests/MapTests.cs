// The map screen's jobs M1 to M10 (MapSC and the panels it opens), run as a player would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the Map scene the way a player would: each case writes a save into PlayerPrefs, loads
/// Map, taps cells and presses buttons, then checks on-screen text, saved keys, the UtilityFunc
/// counters and EngineHost.errors. Every case starts with Start or Play.Begin, so no case depends
/// on one that ran before it.
/// </summary>
public class MapTests
{
	// A save as a player has it, then the Map scene.
	static MapSC Start(int place = 0, int story = 0, int level = 12, int money = 1000, int gold = 0, int seed = 1)
	{
		// Play.Begin runs before any save key is written, so the keys below are the ones Map reads
		// when it loads. Cases whose outcome depends on the seed pass their own.
		Play.Begin(seed);
		PlayerPrefs.SetString("playername", "阿青");
		PlayerPrefs.SetInt("playerlevel", level);
		PlayerPrefs.SetInt("playermoney", money);
		PlayerPrefs.SetInt("playergold", gold);
		PlayerPrefs.SetInt("playerteampoint", 1);
		// Picks the map that opens. 0 is the town map checked in M1. M3 shows that its cells lead
		// to 10 and 11, and that TopMap's Btn2 leads to 2.
		PlayerPrefs.SetInt("playerpreplace", place);
		// The story index gates task buttons and hidden places. M8 and M1 set it per case.
		PlayerPrefs.SetInt("playerStoryIndex", story);
		Play.Load("Map");
		return Play.Any<MapSC>();
	}

	/// <summary>
	/// Only active components are found, because GetComponentsInChildren is called without
	/// includeInactive. Results come root by root in hierarchy order, and Cells depends on that
	/// order. Open panels on other roots are included, which lets Play-opened panels such as
	/// GoodsChooseOC be searched too.
	/// </summary>
	static T[] All<T>() { return EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<T>()).ToArray(); }

	/// <summary>
	/// Keeps layout order, so M1 compares the exact sequence of cell names, not just the set.
	/// </summary>
	static string[] Cells() { return All<MapCellOC>().Select(c => c.nameText.text).ToArray(); }

	// Taps the map cell showing name.
	static MapCellOC Tap(string name)
	{
		// First throws when no active cell shows that name, so a missing cell fails the case at
		// the tap, not at a later assert.
		MapCellOC cell = All<MapCellOC>().First(c => c.nameText.text == name);
		// The click handler is called directly, with no raycast. EngineHost.Step then lets one
		// frame of updates run before anything is checked.
		cell.OnPointerClick(new PointerEventData());
		EngineHost.Step();
		return cell;
	}

	/// <summary>
	/// onClick.Invoke calls the listeners whatever the button's interactable or active state. That
	/// is why cases check activeSelf on their own rather than relying on a press failing.
	/// </summary>
	static void Press(Button b) { b.onClick.Invoke(); EngineHost.Step(); }

	/// <summary>
	/// Needs an exact match with one of Play.Texts, not a substring.
	/// </summary>
	static bool Shows(string text) { return Play.Texts().Contains(text); }

	[Fact]
	public void M1_ShowsTheCurrentPlacesMap()
	{
		MapSC map = Start();
		Assert.Equal("青石镇", map.titleText.text);
		// Place 0 lists these fifteen cells in this order. Later cases tap them by name.
		Assert.Equal(new[] { "悦来客栈", "铁匠铺", "镇外山道", "野狼谷", "后山", "镇东街", "李大娘家", "张记铁铺", "老王烧饼", "凉亭", "落霞派", "铁衣帮", "如意赌坊", "山神庙", "镇口" }, Cells());
		// Any error logged during load or layout lands in EngineHost.errors, so an empty list
		// means the scene built without one.
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void M1_RumoursMoveOnAndWrap()
	{
		Start(seed: 3);
		// Set after Start, so the rumour index is read at the next move, not at load.
		PlayerPrefs.SetInt("playerliuyanIndex", 22);
		MapSC map = Play.Any<MapSC>();
		string[] seen = new string[2];
		// Up to 40 rounds of entering 后山 and going back up. n counts rumours captured, and i caps
		// the rounds so that a rumour which never appears ends the loop instead of hanging.
		for (int n = 0, i = 0; n < 2 && i < 40; i++)
		{
			// Cleared before each move, so only text written by this round's move counts as a
			// rumour.
			map.liuyanText.text = string.Empty;
			Tap("后山");
			Press(map.mainBtn);
			if (map.liuyanText.text != string.Empty) seen[n++] = map.liuyanText.text;
			Press(map.upBtn);
			if (n < 2 && map.liuyanText.text != string.Empty) seen[n++] = map.liuyanText.text;
		}
		// Starting from index 22, these are the first two rumours shown.
		Assert.Equal(new[] { "一人，一酒，一剑天涯！", "最近江湖好像不太平啊！" }, seen);
		// After two rumours the stored index reads 1, so it ran past the end of the list and
		// restarted.
		Assert.Equal(1, PlayerPrefs.GetInt("playerliuyanIndex"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void M1_HiddenPlacesShowOnlyWhileTheirConditionHolds(bool holds)
	{
		Play.Begin();
		PlayerPrefs.SetInt("playerpreplace", 1);
		// holds=true sets born 1, story 30 and friend 5 in state 1. holds=false leaves born 0,
		// story 29 and friend 5 in its default state. All three conditions flip together.
		PlayerPrefs.SetInt("playerborn", holds ? 1 : 0);
		PlayerPrefs.SetInt("playerStoryIndex", holds ? 30 : 29);
		UtilityFunc.AddFriend(5);
		if (holds) UtilityFunc.FriendStateChange(5, 1);
		Play.Load("Map");
		string[] cells = Cells();
		// 花田 shows in both rows.
		Assert.Contains("花田", cells);
		// 夜市 follows the real clock: it is expected only while DateTime.Now.Hour is 20.
		Assert.Equal(DateTime.Now.Hour == 20, cells.Contains("夜市"));
		Assert.Equal(holds, cells.Contains("故居"));
		Assert.Equal(holds, cells.Contains("渡口"));
		Assert.Equal(holds, cells.Contains("地牢"));
	}

	[Fact]
	public void M2_SelectACell()
	{
		MapSC map = Start();
		MapCellOC cell = Tap("镇外山道");
		// The outline moves to the tapped cell's world position.
		Assert.Equal(cell.transform.position, map.selectedOutLine.position);
		// The description comes from jsonPlaceArr[8]; M4 confirms 镇外山道 is place 8.
		Assert.Equal(FileC.instance.jsonPlaceArr[8].des, map.cellDesText.text);
		Assert.Equal("打斗", map.mainBtnText.text);
		// A fight cell lists its enemies as ThingOC rows in team order.
		Assert.Equal(new[] { "山贼喽啰", "山贼喽啰", "山贼头目" }, All<ThingOC>().Select(t => t.thingNameText.text));
		// Pressing the third enemy opens its RoleDetailOC.
		Press(All<ThingOC>()[2].thingBtn);
		Assert.Equal("山贼头目", Play.Any<RoleDetailOC>().nameText.text);
		Tap("悦来客栈");
		Assert.Equal("欢迎光临", map.mainBtnText.text);
		Assert.Equal("Images/Btn/btn_bgDown", map.mainBtn.GetComponent<Image>().sprite.name);
		// A shop cell lists its goods. In M6, index 0 of this list is the one bought.
		Assert.Equal(new[] { "鲜花", "美酒", "大力丸", "烧饼", "草药", "木剑", "布衣", "护身符", "洗髓丹" }, All<ThingOC>().Select(t => t.thingNameText.text));
		Assert.False(map.taskBtn.gameObject.activeSelf);
		Assert.False(map.addBtn.gameObject.activeSelf);
		Tap("李大娘家");
		Assert.Equal("人物详情", map.mainBtnText.text);
		Assert.Empty(All<ThingOC>());
		// A role cell has no ThingOC rows, but it shows the add button with its step caption.
		Assert.True(map.addBtn.gameObject.activeSelf);
		Assert.Equal("帮忙", map.addBtnText.text);
		Assert.Empty(EngineHost.errors);
	}

	[Theory]
	[InlineData("后山", 0, "进入")]
	[InlineData("落霞派", 0, "拜入师门")]
	[InlineData("落霞派", 16, "叛离师门")]
	[InlineData("镇东街", 0, "进入")]
	[InlineData("凉亭", 0, "人物详情")]
	[InlineData("如意赌坊", 0, "赌一把")]
	public void M2_MainButtonCaptionFollowsThePlaceType(string cell, int menpai, string caption)
	{
		MapSC map = Start();
		// Written after Start and before Tap, so the caption is worked out at tap time. With
		// menpai 16, which M5 shows is the sect 落霞派 grants, the button offers to leave.
		PlayerPrefs.SetInt("playermenpai", menpai);
		Tap(cell);
		Assert.Equal(caption, map.mainBtnText.text);
		Assert.False(map.addBtn.gameObject.activeSelf);
		Assert.False(map.taskBtn.gameObject.activeSelf);
	}

	[Fact]
	public void M2_OnAnNpcMapACellIsARoleWithOnlyTheDetailsButton()
	{
		// Place 11 is the map reached from 镇东街, whose cells are roles, not places.
		MapSC map = Start(place: 11);
		Tap("张铁匠");
		// On this map a cell's description comes from jsonRoleArr, not jsonPlaceArr.
		Assert.Equal(FileC.instance.jsonRoleArr[3].des, map.cellDesText.text);
		Assert.Equal("人物详情", map.mainBtnText.text);
		Assert.False(map.taskBtn.gameObject.activeSelf);
		Assert.False(map.addBtn.gameObject.activeSelf);
		Press(map.mainBtn);
		Assert.Equal("张铁匠", Play.Any<RoleDetailOC>().nameText.text);
	}

	[Fact]
	public void M3_MoveBetweenMaps()
	{
		MapSC map = Start();
		Tap("后山");
		Press(map.mainBtn);
		Assert.Equal("后山", map.titleText.text);
		Assert.Equal(10, PlayerPrefs.GetInt("playerpreplace"));
		// The 后山 map has fourteen cells.
		Assert.Equal(14, Cells().Length);
		// upBtn goes back to the parent map and writes its id into playerpreplace.
		Press(map.upBtn);
		Assert.Equal("青石镇", map.titleText.text);
		Assert.Equal(0, PlayerPrefs.GetInt("playerpreplace"));
		Tap("镇东街");
		Press(map.mainBtn);
		Assert.Equal("镇东街", map.titleText.text);
		Assert.Equal(11, PlayerPrefs.GetInt("playerpreplace"));
		Assert.Equal(new[] { "店小二", "张铁匠", "李大娘", "老王", "小白" }, Cells());
		// From place 11, the first press returns to the town map. The second opens the TopMap
		// overlay as a child of map.View.
		Press(map.upBtn);
		Press(map.upBtn);
		// Single throws if the overlay is missing or duplicated.
		Transform top = map.View.Cast<Transform>().Single(t => t.name == "TopMap(Clone)");
		Press(top.Find("Btn2").GetComponent<Button>());
		Assert.Equal("中原", map.titleText.text);
		Assert.Equal(2, PlayerPrefs.GetInt("playerpreplace"));
		// Choosing a region destroys the overlay.
		Assert.DoesNotContain(map.View.Cast<Transform>(), t => t.name == "TopMap(Clone)");
		Tap("武林大会");
		Press(map.mainBtn);
		Assert.Contains("傅灵儿", Cells());
		// Back from another screen, the NPC map still shows its roles, whatever the place of the
		// same id (88, hidden here) would do.
		FileC.instance.jsonPlaceArr[88].hide = 1;
		FileC.instance.jsonPlaceArr[88].need = (int)PlaceNeedType.placeNeedTypeStory;
		FileC.instance.jsonPlaceArr[88].needNum = 999;
		// Loading another scene and then Map again builds the map anew from the save, not from
		// objects left in memory.
		Play.Load("Info");
		Play.Load("Map");
		Assert.Contains("傅灵儿", Cells());
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void M4_StartAPlaceFight()
	{
		MapSC map = Start();
		Tap("镇外山道");
		Press(map.mainBtn);
		// The enemy team has ten slots, with 0 in each slot left unused.
		Assert.Equal(new[] { 7, 7, 8, 0, 0, 0, 0, 0, 0, 0 }, UtilityC.instance.enemyTeam);
		// prePlace keeps the fight's place id for the Fighting scene.
		Assert.Equal(8, UtilityC.instance.prePlace);
		Assert.Equal(-1, UtilityC.instance.playerTeam[0]);
		Assert.Equal("Fighting", EngineHost.CurrentScene);
	}

	[Theory]
	[InlineData("山神庙", 18, "Map")]
	[InlineData("镇外山道", 8, "Fighting")]
	public void M4_AOneTimeFightAlreadyWonIsOver(string cell, int place, string scene)
	{
		MapSC map = Start();
		// Marks the place done once. Place 18 (山神庙) then refuses with 已完结~ and stays on Map, while
		// place 8 (镇外山道) still starts a fight.
		UtilityFunc.PlaceLevelAdd(place);
		Tap(cell);
		Press(map.mainBtn);
		Assert.Equal(scene, EngineHost.CurrentScene);
		Assert.Equal(scene == "Map", Shows("已完结~"));
	}

	[Fact]
	public void M5_JoinASect()
	{
		// Level 10 is the lowest that may join; the level-9 row in M5_SectRules is refused.
		MapSC map = Start(level: 10);
		Tap("落霞派");
		Press(map.mainBtn);
		DialogOC dialog = Play.Any<DialogOC>();
		Assert.Equal("拜入【落霞派】？", dialog.titleText.text);
		// rightBtn confirms the dialog, which is titled with the sect name.
		Press(dialog.rightBtn);
		Assert.Equal(16, PlayerPrefs.GetInt("playermenpai"));
		Assert.Equal(1, PlayerPrefs.GetInt("playergroup"));
		Assert.Equal(1, UtilityFunc.PlayerSkillLevel(17));
		Assert.True(Shows("学会了武学：落霞剑法"));
		Assert.Empty(EngineHost.errors);
	}

	[Theory]
	[InlineData(9, 0, 0, "10级后才能拜师！", 0, 0)]
	[InlineData(12, 16, 100, "元宝不足！", 16, 100)]
	[InlineData(12, 16, 300, "声望-10000元宝-200", 0, 100)]
	[InlineData(12, 17, 0, "你已有门派！", 17, 0)]
	public void M5_SectRules(int level, int menpai, int gold, string tip, int menpaiAfter, int goldAfter)
	{
		MapSC map = Start(level: level, gold: gold);
		PlayerPrefs.SetInt("playermenpai", menpai);
		// playergroup follows menpai, so the save starts consistent whether or not the player is
		// in a sect.
		PlayerPrefs.SetInt("playergroup", menpai == 0 ? 0 : 1);
		Tap("落霞派");
		Press(map.mainBtn);
		DialogOC dialog = Play.Any<DialogOC>();
		// Only rows that reach a confirm dialog press it. Refusals show their tip without one.
		if (dialog != null) Press(dialog.rightBtn);
		Assert.True(Shows(tip));
		Assert.Equal(menpaiAfter, PlayerPrefs.GetInt("playermenpai"));
		Assert.Equal(goldAfter, PlayerPrefs.GetInt("playergold"));
		// Honor drops to -10000 only when a member actually leaves. The cost rows trace as: 300
		// gold minus 200 leaves 100, while 100 gold is short and nothing changes.
		Assert.Equal(menpaiAfter == 0 && menpai != 0 ? -10000 : 0, PlayerPrefs.GetInt("playerhonor"));
		Assert.Equal(menpaiAfter == 0 ? 0 : 1, PlayerPrefs.GetInt("playergroup"));
	}

	[Fact]
	public void M6_ShopAndBuy()
	{
		MapSC map = Start(money: 1000);
		Tap("悦来客栈");
		Press(All<ThingOC>()[0].thingBtn);
		BuyGoodsOC buy = Play.Any<BuyGoodsOC>();
		Assert.Equal("鲜花", buy.goodsNameText.text);
		// The panel shows the coins held, taken from playermoney.
		Assert.Equal("1000铜钱", buy.haveNumText.text);
		Press(buy.addNumBtn);
		Press(buy.addNumBtn);
		Press(buy.reduceNumBtn);
		// The count starts at 1: two adds and one reduce give 2. At 10 coins each, that needs 20.
		Assert.Equal("2", buy.buyNumText.text);
		Assert.Equal("20铜钱", buy.needNumText.text);
		// Setting Slider.value fires onValueChanged, so the cost updates to 5 × 10 = 50 without
		// any press.
		buy.buyNumSlider.value = 5;
		Assert.Equal("50铜钱", buy.needNumText.text);
		Press(buy.buyBtn);
		// 1000 − 50 = 950. On success the panel closes, as the Null check below confirms.
		Assert.Equal(950, PlayerPrefs.GetInt("playermoney"));
		Assert.Equal(5, UtilityFunc.GoodsAmount(51));
		Assert.True(Shows("购买了5鲜花"));
		Assert.Null(Play.Any<BuyGoodsOC>());
		Assert.Empty(EngineHost.errors);
	}

	[Theory]
	[InlineData(0, 10, 0, 10, 0, "铜钱不足")]
	[InlineData(8, 0, 100, 0, 60, null)]
	[InlineData(8, 1000, 30, 1000, 30, "元宝不足")]
	public void M6_BuyingTakesTheItemsCurrencyOrRefuses(int thing, int money, int gold, int moneyAfter, int goldAfter, string lack)
	{
		Start(money: money, gold: gold);
		Tap("悦来客栈");
		Press(All<ThingOC>()[thing].thingBtn);
		BuyGoodsOC buy = Play.Any<BuyGoodsOC>();
		// Two of each item. Thing 0 costs 10 coins each, so 20 is needed and 10 coins is short.
		// Thing 8 costs gold: 100 − 60 = 40 for two, so 20 each, and 30 gold is short.
		buy.buyNumSlider.value = 2;
		Press(buy.buyBtn);
		Assert.Equal(moneyAfter, PlayerPrefs.GetInt("playermoney"));
		Assert.Equal(goldAfter, PlayerPrefs.GetInt("playergold"));
		// Thing 0 is stored as goods 51 and thing 8 as goods 30.
		Assert.Equal(lack == null ? 2 : 0, UtilityFunc.GoodsAmount(thing == 0 ? 51 : 30));
		// A refusal shows both 不可购买 and the missing currency, and leaves the buy panel open.
		Assert.Equal(lack != null, Shows("不可购买") && Shows(lack) && Play.Any<BuyGoodsOC>() != null);
	}

	// One press of a complex place's main button, for the kinds that act at once.
	[Theory]
	[InlineData(0, "镇口", 0, -1, 1000, 1000, "青石镇口，人来人往。")]
	[InlineData(10, "药田", 0, 32, 2, 1000, "草药 +2")]
	[InlineData(10, "山洞", 0, 18, 1, 1000, "避毒珠 +1")]
	[InlineData(10, "猎户小屋", 0, 33, 1, 950, "兽皮 +1")]
	[InlineData(10, "溪边", 0, 34, 2, 1000, "鲜鱼 +2")]
	[InlineData(10, "货郎摊", 0, 52, 2, 970, "美酒 +2")]
	[InlineData(0, "如意赌坊", 0, -1, 1020, 1020, "铜币 +20")]
	[InlineData(10, "告示栏", 10, 52, 2, 1000, "美酒 +2")]
	public void M7_ComplexPlaceKinds(int place, string cell, int story, int goods, int amount, int money, string shown)
	{
		// Each row is place, cell, story, goods id (-1 where no goods are checked), amount, coins
		// after, and the text shown. The coin column traces the costs: 猎户小屋 takes 50, 货郎摊 takes
		// 30, and the gamble adds 20 to 1000.
		MapSC map = Start(place: place, story: story, money: 1000);
		Tap(cell);
		Press(map.mainBtn);
		Assert.True(Shows(shown));
		Assert.Equal(amount, UtilityFunc.GoodsAmount(goods));
		Assert.Equal(money, PlayerPrefs.GetInt("playermoney"));
		Assert.Empty(EngineHost.errors);
	}

	[Theory]
	[InlineData(10, "药田", 0, 3, "再试试吧~")]
	[InlineData(10, "猎户小屋", 0, 1, "需要 铜币 x50")]
	[InlineData(10, "货郎摊", 0, 1, "铜币不足!")]
	[InlineData(10, "告示栏", 9, 1, "目前无法获取")]
	[InlineData(0, "如意赌坊", 0, 1, "没钱你怎么赌？！")]
	public void M7_RefusalsLeaveTheSaveAsItWas(int place, string cell, int story, int seed, string shown)
	{
		// With no coins, each refusal row must leave goods, coins and the place's level untouched.
		// Both the seed and the story take part in the outcome.
		MapSC map = Start(place: place, story: story, money: 0, seed: seed);
		Tap(cell);
		Press(map.mainBtn);
		Assert.True(Shows(shown));
		// GoodsAll can return null for an empty bag, so null is turned into an empty list before
		// the check.
		Assert.Empty(UtilityFunc.GoodsAll() ?? new System.Collections.Generic.List<DbGoods>());
		Assert.Equal(0, PlayerPrefs.GetInt("playermoney"));
		// The place's level stays 0, so a refused press uses up nothing and the place can still
		// pay later.
		Assert.Equal(0, UtilityFunc.PlaceLevel(FileC.instance.jsonPlaceArr.First(p => p.name == cell).ids));
	}

	[Fact]
	public void M7_CounterPaysOnThePressAfterItsThresholdThenThePlaceIsDone()
	{
		MapSC map = Start(place: 10);
		Tap("卧牛石");
		Press(map.mainBtn);
		Assert.True(Shows("你推了 1 下，石头纹丝不动。"));
		// Presses two and three still give nothing. Only the fourth pays goods 53, and the fifth
		// reports the place done.
		Press(map.mainBtn);
		Press(map.mainBtn);
		Assert.Equal(0, UtilityFunc.GoodsAmount(53));
		Press(map.mainBtn);
		Assert.Equal(1, UtilityFunc.GoodsAmount(53));
		Assert.True(Shows("人参 +1"));
		Press(map.mainBtn);
		Assert.True(Shows("已获取！"));
		Assert.Equal(1, UtilityFunc.GoodsAmount(53));
	}

	[Fact]
	public void M7_AnswerTypedInTheInputDialog()
	{
		MapSC map = Start(place: 10);
		Tap("空地");
		Press(map.mainBtn);
		// 空地 refuses until the 石碑 riddle has been answered.
		Assert.True(Shows("不行哦~"));
		Tap("石碑");
		Press(map.mainBtn);
		InputDialogOC input = Play.Any<InputDialogOC>();
		Assert.Equal("请在下方输入", input.tipText.text);
		Press(input.sureBtn);
		// An empty answer is refused and the input dialog stays open for another try.
		Assert.True(Shows("不能为空！"));
		input.inputText.text = "武林";
		Press(input.sureBtn);
		Assert.True(Shows("不对哦"));
		// A wrong answer closes the dialog, so the next try needs another press of the main
		// button.
		Assert.Null(Play.Any<InputDialogOC>());
		Press(map.mainBtn);
		input = Play.Any<InputDialogOC>();
		input.inputText.text = "江湖";
		Press(input.sureBtn);
		Assert.Equal(20, PlayerPrefs.GetInt("playergold"));
		Assert.True(Shows("元宝 +20"));
		Press(map.mainBtn);
		Assert.True(Shows("已获取！"));
		Tap("空地");
		Press(map.mainBtn);
		Assert.True(Shows("江湖将和你携手走江湖啦~"));
		// Once 石碑 pays, 空地 lets the companion join, and place 28's level becomes 1.
		Assert.Equal(1, UtilityFunc.PlaceLevel(28));
	}

	[Fact]
	public void M7_ACompanionJoinsForGoods()
	{
		MapSC map = Start(place: 10);
		Tap("月老祠");
		Press(map.mainBtn);
		Assert.True(Shows("需要 红绳 x1"));
		// With no friends at all, FriendsAll returns null, not an empty list.
		Assert.Null(UtilityFunc.FriendsAll());
		UtilityFunc.ChangeGoods(40, 1);
		Press(map.mainBtn);
		Assert.True(Shows("小翠答应和你携手走江湖啦~"));
		Assert.Equal(40, UtilityFunc.FriendsAll().Single().ids);
		// The goods are consumed when the companion joins.
		Assert.Equal(0, UtilityFunc.GoodsAmount(40));
	}

	[Fact]
	public void M7_PlacesRevealedForAFeeThenFree()
	{
		MapSC map = Start(place: 10, seed: 1);
		Tap("山门");
		Press(map.mainBtn);
		Assert.True(Shows("需要 令牌 x1"));
		Assert.DoesNotContain("密林", Cells());
		UtilityFunc.ChangeGoods(37, 1);
		Press(map.mainBtn);
		// One 令牌 reveals both 密林 and 古墓 and is spent.
		Assert.Contains("密林", Cells());
		Assert.Contains("古墓", Cells());
		Assert.Equal(0, UtilityFunc.GoodsAmount(37));
		Press(map.upBtn);
		Tap("后山");
		Press(map.mainBtn);
		// The reveal lasts only while this map stays open. After leaving and coming back, 古墓 is
		// hidden again.
		Assert.DoesNotContain("古墓", Cells());
		Tap("山门");
		// The second reveal works with no 令牌 left, so the fee is taken only once.
		Press(map.mainBtn);
		Assert.Contains("古墓", Cells());
		Tap("古墓");
		Press(map.mainBtn);
		Assert.True(Shows("需要1钥匙"));
		UtilityFunc.ChangeGoods(38, 2);
		Press(map.mainBtn);
		// Two keys in, one left: opening 古墓 costs a single key.
		Assert.Equal(1, UtilityFunc.GoodsAmount(38));
		// Exactly one of goods 17, 19 and 54 is given. Only the sum is checked, so the assertion
		// holds whichever one it is.
		Assert.Equal(1, new[] { 17, 19, 54 }.Sum(UtilityFunc.GoodsAmount));
	}

	[Fact]
	public void M7_OfferingsChosenWithGoodsChoose()
	{
		MapSC map = Start(place: 10);
		Tap("老槐树");
		Press(map.mainBtn);
		BtnGoodsOC offer = Play.Any<BtnGoodsOC>();
		Assert.Equal("树神要三样供品", offer.titleText.text);
		Assert.Equal(new[] { "其一", "其二", "其三" }, new[] { offer.text1.text, offer.text2.text, offer.text3.text });
		Press(offer.btn1);
		// One more frame is needed after the press before GoodsChooseOC can be found.
		EngineHost.Step();
		Press(Play.Any<GoodsChooseOC>().closeBtn);
		Assert.Null(Play.Any<GoodsChooseOC>());
		UtilityFunc.ChangeGoods(51, 2);
		UtilityFunc.ChangeGoods(52, 1);
		UtilityFunc.ChangeGoods(35, 1);
		Button[] slots = { offer.btn1, offer.btn2, offer.btn3 };
		int[] goods = { 51, 52, 51 };
		for (int i = 0; i < 3; i++)
		{
			Press(slots[i]);
			EngineHost.Step();
			// The bag still shows 2 of goods 51 while choosing, even after 51 fills a slot, so
			// choosing reserves nothing from the bag.
			Assert.Equal("2", All<GoodsOC>().Single(c => c.ids == 51).goodsNumText.text);
			All<GoodsOC>().First(c => c.ids == goods[i]).OnPointerClick(new PointerEventData());
			EngineHost.Step();
			// Picking a goods item closes the chooser and fills the slot that opened it.
			Assert.Null(Play.Any<GoodsChooseOC>());
		}
		// The filled slot's image switches to the chosen goods' sprite.
		Assert.Equal("Images/Goods/goods52m", offer.btn2.GetComponent<Image>().sprite.name);
		Press(offer.sureBtn);
		// 51, 52, 51 is the wrong set. The panel stays open, and slot 3 can be refilled with 35 to
		// make the right one.
		Assert.True(Shows("不对哦~"));
		Press(offer.btn3);
		EngineHost.Step();
		All<GoodsOC>().First(c => c.ids == 35).OnPointerClick(new PointerEventData());
		EngineHost.Step();
		Press(offer.sureBtn);
		Assert.Equal(1, UtilityFunc.GoodsAmount(53));
		// The right set pays goods 53 and closes the panel. The next press reports the place done.
		Assert.Null(Play.Any<BtnGoodsOC>());
		Press(map.mainBtn);
		Assert.True(Shows("已获取！"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void M7_CompanionStatesChange()
	{
		MapSC map = Start(place: 10);
		UtilityFunc.AddFriend(5);
		// State 1 is the state that 破庙 rescues from.
		UtilityFunc.FriendStateChange(5, 1);
		Tap("破庙");
		Press(map.mainBtn);
		Assert.True(Shows("没有钥匙，打不开锁。"));
		Assert.Equal(1, UtilityFunc.FriendState(5));
		UtilityFunc.ChangeGoods(38, 1);
		Press(map.mainBtn);
		Assert.True(Shows("阿青救出了小白！"));
		Assert.Equal(0, UtilityFunc.FriendState(5));
		// The rescue sets state 0 but leaves the key in the bag.
		Assert.Equal(1, UtilityFunc.GoodsAmount(38));
		Tap("天外天");
		Press(map.mainBtn);
		Assert.True(Shows("俗世如浮云~"));
		UtilityFunc.AddFriend(2);
		PlayerPrefs.SetInt("playerStoryIndex", 91);
		// With friend 2 added and story 91, the place moves friend 2 to state 10. A further press
		// gives the parting line.
		Press(map.mainBtn);
		Assert.True(Shows("二狗悟得新武功！"));
		Assert.Equal(10, UtilityFunc.FriendState(2));
		Press(map.mainBtn);
		Assert.True(Shows("很久很久很久以后，我们会再见！"));
	}

	[Fact]
	public void M8_TheStoryTaskWithItsPrize()
	{
		MapSC map = Start(story: 0, money: 1000);
		Tap("悦来客栈");
		Assert.False(map.taskBtn.gameObject.activeSelf);
		Tap("镇口");
		// At story 0, only 镇口 carries the task button.
		Assert.True(map.taskBtn.gameObject.activeSelf);
		Assert.Equal("闯荡江湖", map.taskBtn.GetComponentInChildren<Text>().text);
		Press(map.taskBtn);
		Assert.Equal(1, PlayerPrefs.GetInt("playerStoryIndex"));
		PrizeGetOC prize = Play.Any<PrizeGetOC>();
		Assert.Equal("李大娘", prize.nameText.text);
		Assert.Equal("孩子，江湖险恶，万事小心。", prize.contentText.text);
		Assert.Equal("铜币 +100", prize.goodsText.text);
		// The 100 coins are added when the prize panel opens, before it is closed. Pressing the
		// task moves the story from 0 to 1 and hides the task button.
		Assert.Equal(1100, PlayerPrefs.GetInt("playermoney"));
		Assert.False(map.taskBtn.gameObject.activeSelf);
		Press(prize.closeBtn);
		Assert.Null(Play.Any<PrizeGetOC>());
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void M8_TheManyRolesKindHandsOutGoodsAndKeepsTheStep()
	{
		MapSC map = Start(story: 3);
		Tap("李大娘家");
		Assert.Equal("收信", map.taskBtn.GetComponentInChildren<Text>().text);
		Press(map.taskBtn);
		Assert.Equal(1, UtilityFunc.GoodsAmount(36));
		Assert.True(Shows("获得了 书信 +1"));
		// This kind hands out goods but keeps the story index at 3 and opens no prize panel. The
		// same step stays available, as 凉亭 still shows the button.
		Assert.Equal(3, PlayerPrefs.GetInt("playerStoryIndex"));
		Assert.Null(Play.Any<PrizeGetOC>());
		Tap("凉亭");
		Assert.True(map.taskBtn.gameObject.activeSelf);
	}

	[Fact]
	public void M8_TheInputKindSavesTheTypedTextAndRefusesAnEmptyOne()
	{
		MapSC map = Start(story: 1, money: 0);
		Tap("凉亭");
		Assert.Equal("点开", map.taskBtn.GetComponentInChildren<Text>().text);
		Press(map.taskBtn);
		InputDialogOC input = Play.Any<InputDialogOC>();
		Assert.Equal("给自己想一句江湖暗号", input.tipText.text);
		Press(input.sureBtn);
		Assert.True(Shows("不能为空！"));
		// An empty entry neither saves anything nor advances the story.
		Assert.Equal(1, PlayerPrefs.GetInt("playerStoryIndex"));
		input.inputText.text = "天王盖地虎";
		Press(input.sureBtn);
		Assert.Equal("天王盖地虎", PlayerPrefs.GetString("playersecret"));
		Assert.Equal(2, PlayerPrefs.GetInt("playerStoryIndex"));
		Assert.Null(Play.Any<InputDialogOC>());
		PrizeGetOC prize = Play.Any<PrizeGetOC>();
		Assert.Equal("二狗子", prize.nameText.text);
		Assert.Equal("暗号我记下了，少侠可别忘了！", prize.contentText.text);
		// The prize panel names the giver and pays 50 coins, starting from 0.
		Assert.Equal(50, PlayerPrefs.GetInt("playermoney"));
		// The 书院 asks for the text saved under that key.
		Press(map.upBtn);
		// From the town map, upBtn opens TopMap, and Btn1 leads to the map holding 书院.
		Press(map.View.Cast<Transform>().Single(t => t.name == "TopMap(Clone)").Find("Btn1").GetComponent<Button>());
		Tap("书院");
		Press(map.mainBtn);
		input = Play.Any<InputDialogOC>();
		input.inputText.text = "天王盖地虎";
		Press(input.sureBtn);
		// Typing back the text saved under playersecret pays 30 gold.
		Assert.Equal(30, PlayerPrefs.GetInt("playergold"));
	}

	[Fact]
	public void M8_TheMovieKindAdvancesWithItsPrize()
	{
		MapSC map = Start(place: 1, story: 89);
		Tap("苏堤");
		Assert.Equal("开始新生活", map.taskBtn.GetComponentInChildren<Text>().text);
		Press(map.taskBtn);
		// Pressing the task moves the story from 89 to 90 and pays 50 gold through the prize
		// panel.
		Assert.Equal(90, PlayerPrefs.GetInt("playerStoryIndex"));
		Assert.Equal("元宝 +50", Play.Any<PrizeGetOC>().goodsText.text);
		Assert.Equal(50, PlayerPrefs.GetInt("playergold"));
	}

	[Fact]
	public void M8_AnAllMapStepPlaysTheMovieOnSelectingItsPlace()
	{
		MapSC map = Start(place: 1, story: 60);
		Tap("鬼宅");
		// For this step, tapping the place is enough: the story moves from 60 to 61 and the movie
		// opens, with no task button shown.
		Assert.Equal(61, PlayerPrefs.GetInt("playerStoryIndex"));
		Assert.Equal("Images/Utility/sx", Play.Any<FullScreenMovieOC>().movingImg.sprite.name);
		Assert.False(map.taskBtn.gameObject.activeSelf);
		Play.Run(4);
		// The movie closes by itself within four Play.Run steps.
		Assert.Null(Play.Any<FullScreenMovieOC>());
		Assert.Empty(EngineHost.errors);
	}

	// The farewell (P7 TenYears): the friend fades, the lines pass one by one over falling petals, then it closes.
	[Fact]
	public void M8_AnAllMapStepPlaysTenYears()
	{
		Start(place: 2, story: 93);
		// Music is turned on so that the clip switch can be observed.
		PlayerPrefs.SetInt("bgMusicOn", 1);
		Tap("十里长亭");
		// The story index stays at 93 while the farewell plays.
		Assert.Equal(93, PlayerPrefs.GetInt("playerStoryIndex"));
		TenYearsOC ten = Play.Any<TenYearsOC>();
		Assert.Equal("View", ten.transform.parent.name);
		Assert.Equal("Sound/love", FileC.instance.bgMusic.clip.name);
		Play.Run(9);
		Assert.Equal("再见了，朋友", ten.snText.text);
		DownThingOC[] petals = ten.GetComponentsInChildren<DownThingOC>();
		// The petal count goes into the failure message if the check fails.
		Assert.True(petals.Length > 40, petals.Length.ToString());
		Assert.StartsWith("Images/Utility/taohua", petals[0].downImg.sprite.name);
		Play.Run(32);
		Assert.Equal("我们十年后再见！", ten.snText.text);
		// After the last line, petals keep falling, but their number stays between 40 and 100.
		Assert.InRange(ten.GetComponentsInChildren<DownThingOC>().Length, 40, 100);
		Press(ten.closeBtn);
		// Closing restores the normal background clip.
		Assert.Equal("Sound/bg", FileC.instance.bgMusic.clip.name);
		Assert.Null(Play.Any<TenYearsOC>());
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void M9_TalkToAnNpc()
	{
		MapSC map = Start();
		Tap("李大娘家");
		Assert.Equal("帮忙", map.addBtnText.text);
		Press(map.addBtn);
		RoleDialogOC talk = Play.Any<RoleDialogOC>();
		Assert.Equal("大娘：家里缺些柴火，帮我劈一劈吧。", talk.desText.text);
		Assert.Equal("Images/Role/role4m", talk.roleImg.sprite.name);
		Press(talk.sureBtn);
		// The first step only raises place 12's level to 1; no goods come yet.
		Assert.Equal(1, UtilityFunc.PlaceLevel(12));
		Assert.Equal(0, UtilityFunc.GoodsAmount(32));
		Press(map.addBtn);
		talk = Play.Any<RoleDialogOC>();
		Assert.Equal("大娘：好孩子，这些草药你拿去。", talk.desText.text);
		Assert.Equal("草药 +3", talk.prizeText.text);
		Press(talk.sureBtn);
		Assert.Equal(3, UtilityFunc.GoodsAmount(32));
		// The second step pays 3 of goods 32 and raises the level to 2.
		Assert.Equal(2, UtilityFunc.PlaceLevel(12));
		Press(map.addBtn);
		talk = Play.Any<RoleDialogOC>();
		Assert.Equal("往事如风！", talk.desText.text);
		Press(talk.sureBtn);
		Assert.Null(Play.Any<RoleDialogOC>());
		// Once every step is used, the fallback line shows and the level stays at 2. The add
		// button is hidden on the next tap.
		Assert.Equal(2, UtilityFunc.PlaceLevel(12));
		Tap("李大娘家");
		Assert.False(map.addBtn.gameObject.activeSelf);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void M9_EachStepsCostIsCheckedAndTaken()
	{
		MapSC map = Start();
		Tap("张记铁铺");
		Assert.Equal("打铁", map.addBtnText.text);
		Press(map.addBtn);
		// Without goods 31, confirming shows 物品不足！ and the dialog stays open. That is why the same
		// dialog's sureBtn is pressed again after the goods are added.
		Press(Play.Any<RoleDialogOC>().sureBtn);
		Assert.True(Shows("物品不足！"));
		Assert.Equal(0, UtilityFunc.PlaceLevel(13));
		UtilityFunc.ChangeGoods(31, 1);
		Press(Play.Any<RoleDialogOC>().sureBtn);
		Assert.True(Shows("张铁匠给你打了一把钢刀。"));
		Assert.Equal(1, UtilityFunc.GoodsAmount(3));
		Assert.Equal(0, UtilityFunc.GoodsAmount(31));
		// The smithing step takes the one goods 31, gives goods 3 and raises place 13's level to
		// 1.
		Assert.Equal(1, UtilityFunc.PlaceLevel(13));
		Tap("老王烧饼");
		for (int i = 0; i < 3; i++)
		{
			Press(map.addBtn);
			Assert.Equal(i == 2 ? "烧饼 +5" : "", Play.Any<RoleDialogOC>().prizeText.text);
			Press(Play.Any<RoleDialogOC>().sureBtn);
			// Each of the three steps takes 10 coins: 990, 980, 970. Only the third shows and pays
			// 5 of goods 35.
			Assert.Equal(1000 - 10 * (i + 1), PlayerPrefs.GetInt("playermoney"));
			Assert.Equal(i == 2 ? 5 : 0, UtilityFunc.GoodsAmount(35));
		}
	}

	[Fact]
	public void M10_MenuButtonsLoadTheirScenes()
	{
		// Each entry is a button name under Controller and the scene it should load.
		string[] menu = { "mapBtn:Map", "JHBtn:JiangHu", "skillBtn:Skill", "infoBtn:Info", "friendsBtn:Friends", "toHomeBtn:Main" };
		foreach (string screen in new[] { "Map", "Info", "Friends", "JiangHu" })
		{
			// Every menu button is tried from each screen, except the button that leads back to
			// that same screen.
			foreach (string entry in menu.Where(m => !m.EndsWith(":" + screen)))
			{
				// A fresh save and Map for each click, so one click's scene change cannot affect
				// the next.
				Start();
				Play.Load(screen);
				Play.Click("Controller/" + entry.Split(':')[0]);
				Assert.Equal(entry.Split(':')[1], EngineHost.CurrentScene);
			}
		}
	}
}
