// The panel jobs P1..P8 (issue 7): role detail, skills, bag and goods, story book, settings and
// credits, loading, messages and effects, sounds; then the rules they rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests
{
	// A panel a screen outside this code opens, as the engine would: the prefab under View, its component.
	static T Open<T>(string prefab) where T : Component
	{
		// Instantiates a copy of the prefab loaded from Resources/Prefabs under the active object
		// named View. If either the prefab or View is missing, the call throws here instead of
		// returning null.
		Transform t = Object.Instantiate(Resources.Load<GameObject>("Prefabs/" + prefab).transform, GameObject.Find("View").transform);
		T c = t.GetComponent<T>();
		// One frame runs before the component is returned, so assertions see the panel after its
		// first frame rather than straight after instantiation.
		EngineHost.Step();
		return c;
	}

	/// <summary>
	/// onClick.Invoke calls the listeners even when the button's object is inactive. The frame that
	/// follows lets objects the handler created or destroyed settle before the next assertion.
	/// </summary>
	static void Tap(Button b) { b.onClick.Invoke(); EngineHost.Step(); }

	/// <summary>
	/// Matches whole strings only, across every non-empty active Text that Play.Texts collects
	/// under the world roots.
	/// </summary>
	static bool Shown(string text) { return Play.Texts().Contains(text); }

	// The live object of that name (a path under the placeholder View would make a missing one).
	static GameObject Live(string name) { return GameObject.Find(name); }

	/// <summary>
	/// Looked up anew on every call, so it returns whichever dialog is open at that moment; with
	/// none open, GetComponent is called on null and the test fails with an exception.
	/// </summary>
	static DialogOC Confirm() { return Live("Dialog(Clone)").GetComponent<DialogOC>(); }

	// P1 role detail: the profile of one not yet befriended, then befriending for money.
	[Fact]
	public void P1_RoleDetail_ShowsProfileAndBefriends()
	{
		// Each test calls Play.Begin first for a fresh world and working directory, and most write
		// the PlayerPrefs they depend on before Play.Load so the loaded scene reads those values.
		Play.Begin();
		PlayerPrefs.SetInt("playermoney", 300);
		Play.Load("Main");
		// Role 2 is not yet a friend, so the button offers befriending (结交) and the need shows the
		// money price.
		UtilityFunc.ShowRoleDetail(2);
		RoleDetailOC d = Play.Any<RoleDetailOC>();
		Assert.Equal("二狗子", d.nameText.text);
		Assert.Equal("Images/Role/role2m", d.portraitImg.sprite.name);
		Assert.StartsWith("气血:", d.propText.text);
		Assert.Equal(" 罗汉拳 追风腿 伏虎棍法", d.skillText.text);
		Assert.Equal("Images/Utility/money", d.needImg.sprite.name);
		Assert.Equal(new[] { "200", "300", "结交" }, new[] { d.needNumText.text, d.haveNumText.text, d.doingBtnText.text });
		// 300 held minus the 200 shown as needed leaves the 100 asserted below, and the detail
		// panel closes itself after a success.
		Tap(d.doingBtn);
		Assert.Equal(1, UtilityFunc.FriendLevel(2));
		Assert.Equal(100, PlayerPrefs.GetInt("playermoney"));
		Assert.True(Shown("恭喜结交！"));
		Assert.Null(Play.Any<RoleDetailOC>());
		Assert.Empty(EngineHost.errors);
	}

	// P1: each friendNeed kind, and its refusal when short.
	[Theory]
	[InlineData(6, 20, true, "恭喜结交！", 20)]
	[InlineData(6, 19, false, "异性缘不足！", 19)]
	[InlineData(29, 49, false, "元宝不足", 49)]
	[InlineData(2, 199, false, "铜钱不足", 199)]
	[InlineData(17, 1, true, "恭喜结交！", 0)]
	[InlineData(17, 0, false, "青玉佩不足", 0)]
	[InlineData(93, 20, true, "忘年之交！", 0)]
	[InlineData(0, 0, false, null, 0)]
	public void RoleDetail_BefriendByNeedKind(int role, int have, bool friend, string text, int left)
	{
		Play.Begin();
		// The kind is read from the role's own data. A positive friendNeed is a goods id; -4 and
		// -2 select the playerlove and playergold counters; any other value falls back to
		// playermoney.
		int need = FileC.instance.jsonRoleArr[role].friendNeed;
		string key = need == -4 ? "playerlove" : need == -2 ? "playergold" : "playermoney";
		// Goods needs are stocked through ChangeGoods so the bag holds exactly have of them, and
		// currency needs are written straight to the matching key.
		if (need > 0) UtilityFunc.ChangeGoods(need, have); else PlayerPrefs.SetInt(key, have);
		Play.Load("Main");
		UtilityFunc.ShowRoleDetail(role);
		RoleDetailOC d = Play.Any<RoleDetailOC>();
		// The button shows only for a non-zero friendNeed. In the last row nothing is befriended,
		// nothing is spent and no tip text is checked.
		Assert.Equal(need != 0, d.doingBtn.gameObject.activeSelf);
		Tap(d.doingBtn);
		Assert.Equal(friend ? 1 : 0, UtilityFunc.FriendLevel(role));
		// The rows show which kinds are spent. Role 6 keeps its 20 after befriending, so that
		// counter is only checked; role 17's single goods and role 93's 20 are used up.
		Assert.Equal(left, need > 0 ? UtilityFunc.GoodsAmount(need) : PlayerPrefs.GetInt(key));
		if (text != null) Assert.True(Shown(text), text);
	}

	// P1: role 5 is befriended by the name typed in the input dialog.
	[Fact]
	public void RoleDetail_BefriendByTypedName()
	{
		Play.Begin();
		Play.Load("Main");
		UtilityFunc.ShowRoleDetail(5);
		Tap(Play.Any<RoleDetailOC>().doingBtn);
		// The tap creates the input dialog, which is found by its clone name.
		Transform dialog = Live("InputDialog(Clone)").transform;
		Assert.Equal("大家都叫我小白，可我没有真正的名字，给我取个名字吧！", dialog.Find("TipText").GetComponent<Text>().text);
		// Confirming with the field still empty shows 请取名~ and keeps the dialog open, so the same
		// SureBtn is tapped again below.
		Tap(dialog.Find("SureBtn").GetComponent<Button>());
		Assert.True(Shown("请取名~"));
		dialog.Find("InputText").GetComponent<InputField>().text = "雪儿";
		Tap(dialog.Find("SureBtn").GetComponent<Button>());
		// The typed name is stored under playerxiaobainame, the key StringTransform reads for its
		// #xiaobai# marker.
		Assert.Equal("雪儿", PlayerPrefs.GetString("playerxiaobainame"));
		Assert.Equal(1, UtilityFunc.FriendLevel(5));
		Assert.Null(Live("InputDialog(Clone)"));
		// Reopening the detail shows the typed name in place of the role's data name.
		UtilityFunc.ShowRoleDetail(5);
		Assert.Equal("雪儿", Play.Any<RoleDetailOC>().nameText.text);
	}

	// P1: raising a companion with wine (male) or flowers (female), on the companions screen or the Map;
	// love only across sexes; refused when short.
	[Theory]
	[InlineData(2, 1, 52, 5, "Friends")]
	[InlineData(6, 1, 51, 0, "Map")]
	public void P1_RoleDetail_RaisesFriendLevel(int role, int playerSex, int gift, int love, string scene)
	{
		Play.Begin();
		PlayerPrefs.SetInt("playersex", playerSex);
		PlayerPrefs.SetInt("playerteampoint", 1);
		// AddFriend starts the role at level 1, and the five gifts stocked next are exactly the
		// five shown as needed for that level.
		UtilityFunc.AddFriend(role);
		UtilityFunc.ChangeGoods(gift, 5);
		Play.Load(scene);
		UtilityFunc.ShowRoleDetail(role);
		RoleDetailOC d = Play.Any<RoleDetailOC>();
		Assert.Equal(new[] { "1", "5", "5", "升级" }, new[] { d.levelText.text, d.needNumText.text, d.haveNumText.text, d.doingBtnText.text });
		Assert.Equal("Images/Goods/goods" + gift + "m", d.needImg.sprite.name);
		// The upgrade spends all five gifts, and the next level needs 15, the value
		// FriendUpLevelExp(2) returns in the rule tests.
		Tap(d.doingBtn);
		Assert.Equal(2, UtilityFunc.FriendLevel(role));
		Assert.Equal(0, UtilityFunc.GoodsAmount(gift));
		// Only the first row adds love, 5 after five wines; the second row, on the Map with
		// flowers, adds none.
		Assert.Equal(love, PlayerPrefs.GetInt("playerlove"));
		Assert.Equal(new[] { "2", "15", "0" }, new[] { d.levelText.text, d.needNumText.text, d.haveNumText.text });
		Assert.NotNull(Live("BigGif(Clone)"));
		// With 0 held against 15 needed, the second tap is refused with the gift's own name in the
		// tip, and the level stays at 2.
		Tap(d.doingBtn);
		Assert.True(Shown((gift == 52 ? "美酒" : "鲜花") + "不足"));
		Assert.Equal(2, UtilityFunc.FriendLevel(role));
		// A companion's skill opens its detail without the upgrade.
		Tap(d.skillBtn0);
		// Assert.Single also proves that the skill tap opened exactly one detail under View.
		SkillDetailOC s = Assert.Single(GameObject.Find("View").GetComponentsInChildren<SkillDetailOC>());
		Assert.False(s.upBtn.gameObject.activeSelf);
		Assert.Equal("", s.upNeedText.text);
		Assert.Empty(EngineHost.errors);
	}

	// P1: the relation by friend level tier and sexes, the skills by friend level, and the top level.
	[Theory]
	[InlineData(2, 0, 1, "萍水相逢", "罗汉拳[1]", "5")]
	[InlineData(6, 1, 50, "情同手足", "折扇点穴[9]", "不需要了,已至顶级")]
	public void RoleDetail_RelationAndSkillsByLevel(int role, int playerSex, int level, string relation, string skill0, string need)
	{
		Play.Begin();
		PlayerPrefs.SetInt("playersex", playerSex);
		UtilityFunc.AddFriend(role);
		// Each FriendUpLevel call is given the role's current level, so the loop raises it one
		// step at a time from 1 to the target.
		for (int l = 1; l < level; l++) UtilityFunc.FriendUpLevel(role, l);
		Play.Load("Friends");
		UtilityFunc.ShowRoleDetail(role);
		RoleDetailOC d = Play.Any<RoleDetailOC>();
		Assert.Equal(new[] { relation, skill0, need }, new[] { d.relativeText.text, d.skillBtn0Text.text, d.needNumText.text });
		// The background index is level / 10 with integer division: level 1 gives bg_relative0,
		// and level 50 gives bg_relative5.
		Assert.Equal("Images/Bg/bg_relative" + level / 10, d.relativeImg.sprite.name);
		// At the top level of 50 the upgrade button is hidden, and the need text reports the top
		// level instead of a number.
		Assert.Equal(level < 50, d.doingBtn.gameObject.activeSelf);
		if (level == 50) Assert.Equal("好友等级已至顶级", d.snText.text);
	}

	// P1 the duel: role 28 after three wins plays DuGuShuai, which leads to the fight with 95.
	[Theory]
	[InlineData(3, 95)]
	[InlineData(2, 28)]
	public void P1_RoleDetail_Duel(int wins, int enemy)
	{
		Play.Begin();
		// Each call records one won one-on-one fight against role 28; the two rows compare three
		// wins with two.
		for (int i = 0; i < wins; i++) UtilityFunc.FightOneVOneResult(28, 1, true);
		// Music is switched on so the change to the danger track and back can be read from
		// bgMusic's clip.
		PlayerPrefs.SetInt("bgMusicOn", 1);
		Play.Load("Main");
		UtilityFunc.ShowRoleDetail(28);
		Tap(Play.Any<RoleDetailOC>().fightBtn);
		// Only after three wins does the fight button play the DuGuShuai scene before the fight;
		// with two wins it goes straight to a fight with role 28.
		if (wins == 3) {
			DuGuShuaiOC du = Play.Any<DuGuShuaiOC>();
			EngineHost.Step();
			Assert.Equal("Sound/danger", FileC.instance.bgMusic.clip.name);
			EngineHost.Run(5);
			Assert.Equal("小子 忍你很久了！", du.snText.text);
			// Steps at most 450 frames and stops once the scene is no longer Main, so a scene that
			// never ends fails on the assertions below instead of hanging.
			for (int i = 0; i < 450 && EngineHost.CurrentScene == "Main"; i++) EngineHost.Step();
			Assert.Equal("Sound/bg", FileC.instance.bgMusic.clip.name);
		}
		Assert.Equal("Fighting", EngineHost.CurrentScene);
		// Both teams have ten slots. The chosen enemy sits in slot 0, and the player's slot 0
		// holds -1.
		Assert.Equal(new[] { enemy, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, UtilityC.instance.enemyTeam);
		Assert.Equal(new[] { -1, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, UtilityC.instance.playerTeam);
	}

	// P2 the skill list of a type, a tile's detail, upgrading with WXD, refused when short.
	[Fact]
	public void P2_Skills_ListDetailAndUpgrade()
	{
		Play.Begin();
		// Learns skills 0, 1 and 3, yet the outer-skill list shows only two tiles, so one of these
		// three belongs to another type.
		UtilityFunc.UpSkillLevel(0);
		UtilityFunc.UpSkillLevel(1);
		UtilityFunc.UpSkillLevel(3);
		PlayerPrefs.SetInt("playerWXD", 200);
		Play.Load("Skill");
		SkillsOC list = Open<SkillsOC>("Skills");
		list.InitSkillsView(SkillType.SkillTypeOut);
		Assert.Equal("外功", list.typeText.text);
		SkillRectOC[] tiles = list.content.GetComponentsInChildren<SkillRectOC>();
		// The names are sorted because tile order is not what this test checks.
		Assert.Equal(new[] { "流云剑法", "罗汉拳" }, tiles.Select(t => t.NameText.text).OrderBy(s => s).ToArray());
		SkillRectOC tile = tiles.First(t => t.ids == 1);
		Assert.Equal("Images/Skill/skill1m", tile.skillImg.sprite.name);
		// A default PointerEventData is enough to trigger the tile's click handler, and the next
		// frame lets the detail panel appear.
		tile.OnPointerClick(new UnityEngine.EventSystems.PointerEventData());
		EngineHost.Step();
		SkillDetailOC d = Live("SkillDetail(Clone)").GetComponent<SkillDetailOC>();
		// The cost is taken from UtilityFunc at skill 1, level 1, so the expected texts follow
		// that formula rather than a fixed number.
		int cost = UtilityFunc.WXDtoUpSkill(1, 1);
		Assert.Equal(new[] { "流云剑法", "1", "此层功力:对敌人增加40% 基础伤害.", "下层功力:对敌人增加48% 基础伤害.", "升级需要:" + cost + "武学点", "当前拥有:200武学点" },
			new[] { d.nameText.text, d.levelNumText.text, d.preLevel.text, d.nextLevel.text, d.upNeedText.text, d.preHaveText.text });
		// After the upgrade the detail redraws in place: level 2, the former next-level text as
		// the current one, and the reduced WXD.
		Tap(d.upBtn);
		Assert.Equal(2, UtilityFunc.PlayerSkillLevel(1));
		Assert.Equal(200 - cost, PlayerPrefs.GetInt("playerWXD"));
		Assert.Equal(new[] { "2", "此层功力:对敌人增加48% 基础伤害.", "当前拥有:" + (200 - cost) + "武学点" }, new[] { d.levelNumText.text, d.preLevel.text, d.preHaveText.text });
		// The level-2 cost is more than the 200 - cost still held, so this tap is refused and the
		// level stays at 2.
		Tap(d.upBtn);
		Assert.True(Shown("武学点不足!"));
		Assert.Equal(2, UtilityFunc.PlayerSkillLevel(1));
		Tap(d.closeBtn);
		Assert.Null(Live("SkillDetail(Clone)"));
		Assert.Empty(EngineHost.errors);
	}

	// P2: the effect texts by fight type, target and level.
	[Theory]
	[InlineData(3, 2, "此层功力:对队友提升25% 气血.", "下层功力:对队友提升30% 气血.")]
	[InlineData(14, 1, "此层功力:对所有敌人增加20% 基础伤害.", "下层功力:对所有敌人增加25% 基础伤害.")]
	[InlineData(12, 1, "此层功力:对自己增加5%攻击力", "下层功力:对自己增加7%攻击力")]
	[InlineData(5, 7, "此层功力:中毒4回合", "每三级升级一回合")]
	[InlineData(7, 3, "此层功力:眩晕2回合", "每三级升级一回合")]
	[InlineData(29, 1, "此层功力:减少自身50%气血，减少对方50%气血。", "下层功力:减少自身50%气血，减少对方50%气血。")]
	public void SkillDetail_EffectTexts(int skill, int level, string pre, string next)
	{
		Play.Begin();
		Play.Load("Skill");
		SkillDetailOC d = Open<SkillDetailOC>("SkillDetail");
		// InitView is called directly with any skill and level, without learning the skill first.
		// For the poison and stun rows, the next-level text is a fixed note.
		d.InitView(skill, level);
		Assert.Equal(pre, d.preLevel.text);
		Assert.Equal(next, d.nextLevel.text);
	}

	// P3 the bag: goods with counts, a tab, the detail and selling one or all after the confirm.
	[Fact]
	public void P3_Bag_ListsTabsAndSells()
	{
		Play.Begin();
		// Three wines, one goods 21 and one goods 1 are stocked. The list shows them in ascending
		// id order, and a single item's count text is blank.
		UtilityFunc.ChangeGoods(52, 3);
		UtilityFunc.ChangeGoods(21, 1);
		UtilityFunc.ChangeGoods(1, 1);
		PlayerPrefs.SetInt("playergold", 7);
		Play.Load("Main");
		BagOC bag = Open<BagOC>("Bag");
		Transform content = bag.transform.Find("GoodsSV/Content");
		GoodsOC[] cells = content.GetComponentsInChildren<GoodsOC>();
		Assert.Equal(new[] { "木剑", "《流云剑谱》", "美酒" }, cells.Select(c => c.goodsNameText.text).ToArray());
		Assert.Equal(new[] { "", "", "3" }, cells.Select(c => c.goodsNumText.text).ToArray());
		// No money was set, so copper shows 0 next to the 7 gold.
		Assert.Equal(new[] { "0", "7" }, new[] { bag.moneyText.text, bag.goldText.text });
		// The book tab leaves only the 《流云剑谱》 cell, and the all tab restores the full list before
		// the wine is picked.
		Tap(bag.typeBookBtn);
		Assert.Equal(new[] { "《流云剑谱》" }, content.GetComponentsInChildren<GoodsOC>().Select(c => c.goodsNameText.text).ToArray());
		Tap(bag.typeAllBtn);
		GoodsOC wine = content.GetComponentsInChildren<GoodsOC>().Single(c => c.ids == 52);
		wine.OnPointerClick(new UnityEngine.EventSystems.PointerEventData());
		EngineHost.Step();
		GoodsDetailOC d = Play.Any<GoodsDetailOC>();
		Assert.Equal(new[] { "美酒", "10铜币" }, new[] { d.nameText.text, d.priceText.text });
		// Selling asks first, and the right button confirms one sale at the shown price of 10.
		Tap(d.sellBtn);
		Assert.Equal(new[] { "确定卖出一个美酒?", "卖出可得 10铜钱" }, new[] { Confirm().titleText.text, Confirm().contentText.text });
		Tap(Confirm().rightBtn);
		Assert.Equal(10, PlayerPrefs.GetInt("playermoney"));
		Assert.Equal(2, UtilityFunc.GoodsAmount(52));
		Assert.True(Shown("铜钱 +10"));
		Tap(d.sellAllBtn);
		// The left button cancels, so both remaining wines stay.
		Tap(Confirm().leftBtn);
		Assert.Equal(2, UtilityFunc.GoodsAmount(52));
		Tap(d.sellAllBtn);
		// Selling the two remaining wines adds 2 × 10 = 20 to the 10 already earned, giving 30.
		Tap(Confirm().rightBtn);
		Assert.Equal(30, PlayerPrefs.GetInt("playermoney"));
		Assert.Equal(0, UtilityFunc.GoodsAmount(52));
		Tap(bag.closeBtn);
		Assert.Null(Live("BagView"));
		Assert.Empty(EngineHost.errors);
	}

	// P3 using goods: a book learns its skill, a body medicine adds body experience, item 72 refused to a female player.
	[Theory]
	[InlineData(21, 0, false, "恭喜习得", 1)]
	[InlineData(21, 0, true, "习得《流云剑谱》", 1)]
	[InlineData(72, 1, false, "女子不可习！", 0)]
	[InlineData(29, 0, false, "体质+100", 0)]
	public void GoodsDetail_Use(int goods, int sex, bool knowsSkill, string text, int skillLevel)
	{
		Play.Begin();
		PlayerPrefs.SetInt("playersex", sex);
		if (knowsSkill) UtilityFunc.UpSkillLevel(0);
		UtilityFunc.ChangeGoods(goods, 2);
		Play.Load("Main");
		Open<BagOC>("Bag");
		Play.Any<GoodsOC>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData());
		EngineHost.Step();
		GoodsDetailOC d = Play.Any<GoodsDetailOC>();
		// Medicine 29 uses the use-all button and consumes both items; the other goods use one
		// item each.
		Tap(goods == 29 ? d.useAllBtn : d.useBtn);
		// Item 72 is refused to a female player before any confirm dialog appears, so there is
		// nothing to tap.
		if (goods != 72) Tap(Confirm().rightBtn);
		Assert.True(Shown(text), text);
		// The goods' attack field is read as the id of the skill it teaches.
		int skill = FileC.instance.jsonGoodsArr[goods].attack;
		Assert.Equal(skillLevel, goods == 29 ? 0 : UtilityFunc.PlayerSkillLevel(skill));
		Assert.Equal(goods == 72 ? 2 : goods == 29 ? 0 : 1, UtilityFunc.GoodsAmount(goods));
		if (goods == 29) Assert.Equal(new[] { 1, 0 }, new[] { PlayerPrefs.GetInt("playerbodyLevel"), PlayerPrefs.GetInt("playerbodyValue") });
		// Learning a skill the player did not know opens a second confirm, and accepting it loads
		// the Skill scene after a frame.
		if (text == "恭喜习得") {
			Tap(Confirm().rightBtn);
			EngineHost.Step();
			Assert.Equal("Skill", EngineHost.CurrentScene);
		}
	}

	// P3: the sell price by kind and currency; goods without a price can't be sold.
	[Theory]
	[InlineData(9, "350铜币", true)]
	[InlineData(23, "25元宝", true)]
	[InlineData(36, "", false)]
	public void GoodsDetail_PriceAndSellable(int goods, string price, bool sellable)
	{
		Play.Begin();
		UtilityFunc.ChangeGoods(goods, 1);
		Play.Load("Main");
		Open<BagOC>("Bag");
		Play.Any<GoodsOC>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData());
		EngineHost.Step();
		GoodsDetailOC d = Play.Any<GoodsDetailOC>();
		// Goods 36 shows an empty price and no sell button; the other two rows show a price in
		// copper or gold.
		Assert.Equal(price, d.priceText.text);
		Assert.Equal(sellable, d.sellBtn.gameObject.activeSelf);
	}

	// P4 the story book's current group and a goods task's prize claimed.
	[Fact]
	public void P4_StoryBook_ClaimsGoodsTask()
	{
		Play.Begin();
		// With story index 4, stories 0 to 4 are listed as children named by their digits.
		PlayerPrefs.SetInt("playerStoryIndex", 4);
		UtilityFunc.ChangeGoods(32, 3);
		Play.Load("Main");
		StoryBookOC book = Open<StoryBookOC>("StoryBook");
		Assert.Equal("年少轻狂", book.headText.text);
		Assert.Equal(new[] { "0", "1", "2", "3", "4" }, book.transform.Cast<Transform>().Select(t => t.name).Where(n => char.IsDigit(n[0])).ToArray());
		Transform item = book.transform.Find("4");
		// The child named 4 shows its number as 五, one more than its name.
		Assert.Equal(new[] { "五", "采药救人" }, new[] { item.Find("Index").GetComponent<Text>().text, item.Find("Title").GetComponent<Text>().text });
		Tap(item.GetComponent<Button>());
		StoryDetailOC d = Play.Any<StoryDetailOC>();
		Assert.Equal("采药救人", d.nameText.text);
		Assert.Equal("领取奖励", d.prizeBtn.GetComponentInChildren<Text>().text);
		Assert.Equal("Images/Bg/bg_relative2", d.btnBg.sprite.name);
		// Claiming takes all three goods 32, gives one goods 29, moves the index to 5 and replaces
		// the detail with the prize panel.
		Tap(d.prizeBtn);
		Assert.Equal(0, UtilityFunc.GoodsAmount(32));
		Assert.Equal(1, UtilityFunc.GoodsAmount(29));
		Assert.Equal(5, PlayerPrefs.GetInt("playerStoryIndex"));
		PrizeGetOC prize = Play.Any<PrizeGetOC>();
		Assert.Equal(new[] { "老郎中", "草药够了，病人有救了。", "大力丸 +1" }, new[] { prize.nameText.text, prize.contentText.text, prize.goodsText.text });
		Assert.Null(Play.Any<StoryDetailOC>());
		Assert.Empty(EngineHost.errors);
	}

	// P4: a task not met, the right and a wrong choice, a past story, the ending movie.
	[Theory]
	[InlineData(4, 4, "prizeBtn", "要求还没达到哦~", 4, 0)]
	[InlineData(8, 8, "selectBtn0", "元宝 +5", 9, 5)]
	[InlineData(8, 8, "selectBtn2", "唉，你再想想吧。", 9, 0)]
	[InlineData(5, 3, "prizeBtn", "已完结", 5, 0)]
	[InlineData(89, 89, "prizeBtn", "#Movie(Clone)", 89, 0)]
	public void StoryDetail_Rules(int index, int story, string button, string shows, int newIndex, int gold)
	{
		Play.Begin();
		PlayerPrefs.SetInt("playerStoryIndex", index);
		Play.Load("Main");
		StoryBookOC book = Open<StoryBookOC>("StoryBook");
		Tap(book.transform.Find(story.ToString()).GetComponent<Button>());
		StoryDetailOC d = Play.Any<StoryDetailOC>();
		// The button is fetched by its public field name through reflection, so each row names the
		// StoryDetailOC field to tap.
		Tap((Button)typeof(StoryDetailOC).GetField(button).GetValue(d));
		// A leading # marks an object name that must exist; any other value is text that must be
		// on screen.
		Assert.True(shows.StartsWith("#") ? Live(shows.Substring(1)) != null : Shown(shows), shows);
		// An unmet task keeps index 4, and both story-8 choices advance to 9 with gold only for
		// selectBtn0. A past story opened at index 5 changes nothing, and story 89 plays the
		// movie.
		Assert.Equal(newIndex, PlayerPrefs.GetInt("playerStoryIndex"));
		Assert.Equal(gold, PlayerPrefs.GetInt("playergold"));
	}

	// P5 settings: three switches saved and shown, the music stopping and playing; the cast list scrolling and pausing.
	[Fact]
	public void P5_Config_SwitchesAndCredits()
	{
		Play.Begin();
		// gameMusicOn is not written, and the panel opens with its switch showing off.
		PlayerPrefs.SetInt("bgMusicOn", 1);
		PlayerPrefs.SetInt("roleSoundOn", 1);
		Play.Load("Main");
		UtilityFunc.PlayBgMusic("bg");
		ConfigOC c = Open<ConfigOC>("Config");
		Assert.Equal("Images/Btn/btn_swith_off", c.gameMusicImg.sprite.name);
		// The music switch has no sprite when the panel opens, even though music is on; its sprite
		// appears after the first tap.
		Assert.Null(c.bgMusicImg.sprite);
		Tap(c.bgMusicBtn);
		Assert.Equal(0, PlayerPrefs.GetInt("bgMusicOn"));
		Assert.Equal("Images/Btn/btn_swith_off", c.bgMusicImg.sprite.name);
		// Turning music off stops bgMusic, and the next tap starts it again.
		Assert.False(FileC.instance.bgMusic.isPlaying);
		Tap(c.bgMusicBtn);
		Assert.True(FileC.instance.bgMusic.isPlaying);
		Tap(c.gameMusicBtn);
		Tap(c.roleSoundBtn);
		// After two music taps and one tap each on the other switches, music and game sounds are
		// on and voices are off.
		Assert.Equal(new[] { 1, 1, 0 }, new[] { "bgMusicOn", "gameMusicOn", "roleSoundOn" }.Select(PlayerPrefs.GetInt).ToArray());
		Assert.Equal(new[] { "Images/Btn/btn_swith_on", "Images/Btn/btn_swith_on", "Images/Btn/btn_swith_off" },
			new[] { c.bgMusicImg, c.gameMusicImg, c.roleSoundImg }.Select(i => i.sprite.name).ToArray());
		Tap(c.rolesBtn);
		SoundRoleNameViewOC credits = Play.Any<SoundRoleNameViewOC>();
		EngineHost.Step();
		// One frame after opening, the rows exist, one per jsonCVArr entry, and the last row
		// matches the last entry.
		SoundRoleNameOC[] rows = credits.contentRT.GetComponentsInChildren<SoundRoleNameOC>();
		Assert.Equal(FileC.instance.jsonCVArr.Length, rows.Length);
		CV last = FileC.instance.jsonCVArr.Last();
		Assert.Equal(new[] { last.name, last.cv }, new[] { rows.Last().gameRoleNameText.text, rows.Last().soundRoleNameText.text });
		EngineHost.Run(3);
		float y = credits.contentRT.localPosition.y;
		// After three seconds the list has scrolled away from y = 0, and while paused the position
		// holds.
		Assert.NotEqual(0, y);
		Tap(credits.pauseBtn);
		EngineHost.Run(2);
		Assert.Equal(y, credits.contentRT.localPosition.y);
		// Unity's overloaded == reports a destroyed object as null, so this passes whether the
		// pause button was destroyed or the field was cleared.
		Assert.True(credits.pauseBtn == null);
		Tap(credits.closeBtn);
		Tap(c.closeBtn);
		Assert.Null(Live("Config(Clone)"));
		Assert.Null(Live("SoundRolesNames(Clone)"));
		Assert.Empty(EngineHost.errors);
	}

	// P6 the loading screen: each login shows the next role's portrait and saying, 94 logins cycle back to role 1.
	[Fact]
	public void P6_Loading_NextRoleEachLogin()
	{
		Play.Begin();
		// Each opening of Loading increments LoginNum and shows the next role: 4 shows role 5,
		// then role 6. From 93 it wraps to role 1 while LoginNum stores 94.
		PlayerPrefs.SetInt("LoginNum", 4);
		PlayerPrefs.SetInt("roleSoundOn", 1);
		Play.Load("Main");
		LoadingOC l = Open<LoadingOC>("Loading");
		Assert.Equal("Images/Role/role5m", l.gifImage.sprite.name);
		Assert.Equal(FileC.instance.jsonRoleArr[5].saying, l.wordsText.text);
		Assert.Equal("Sound/cv/5", FileC.instance.roleSaySound.clip.name);
		Assert.Equal("Images/Role/role6m", Open<LoadingOC>("Loading").gifImage.sprite.name);
		PlayerPrefs.SetInt("LoginNum", 93);
		Assert.Equal("Images/Role/role1m", Open<LoadingOC>("Loading").gifImage.sprite.name);
		Assert.Equal(94, PlayerPrefs.GetInt("LoginNum"));
	}

	// P7 tips and dialogs: each shows, then removes itself or closes on its button.
	[Fact]
	public void P7_TipsAndDialogs()
	{
		Play.Begin();
		Play.Load("Main");
		Transform view = GameObject.Find("View").transform;
		UtilityFunc.ShowTipText("一");
		UtilityFunc.ShowTipTextNobg("二");
		UtilityFunc.ShowTimeTipText("三", 1);
		EngineHost.Step();
		// ShowTimeTipText is given 1 second, and after two seconds all three tips have removed
		// themselves, leaving View empty.
		Assert.True(new[] { "一", "二", "三" }.All(Shown));
		EngineHost.Run(2);
		Assert.Equal(0, view.childCount);
		UtilityFunc.ShowTip("标题", "内容", view);
		Assert.True(Shown("标题") && Shown("内容"));
		// A plain tip hides its left button and closes on its right button.
		Assert.False(Live("Dialog(Clone)").transform.Find("LeftBtn").gameObject.activeSelf);
		Tap(Live("Dialog(Clone)").transform.Find("RightBtn").GetComponent<Button>());
		Assert.Equal(0, view.childCount);
		int right = 0;
		// The callback runs only through the right button: cancelling leaves right at 0, and
		// confirming makes it 1.
		UtilityFunc.SureTip(view, "确定?", "", () => right++);
		Tap(Confirm().leftBtn);
		Assert.Equal(0, view.childCount);
		UtilityFunc.SureTip(view, "确定?", "", () => right++);
		Tap(Confirm().rightBtn);
		Assert.Equal(1, right);
		Assert.Equal(0, view.childCount);
		UtilityFunc.ShowMsg("俗世如浮云~");
		Assert.True(Shown("俗世如浮云~"));
		Tap(Play.Any<TextMsgOC>().closeBtn);
		Assert.Equal(0, view.childCount);
		UtilityFunc.ShowGoodsGet(52, 2);
		GoodsGetOC g = Play.Any<GoodsGetOC>();
		Assert.Equal(new[] { "美酒 +2", "Images/Goods/goods52m", "Images/Bg/goods0bg" }, new[] { g.goodsText.text, g.goodsImg.sprite.name, g.goodsBg.sprite.name });
		Tap(g.closeBtn);
		// Goods id -2 uses the gold image and its currency name instead of a goods picture.
		UtilityFunc.ShowGoodsGet(-2, 5);
		Assert.Equal(new[] { "元宝 +5", "Images/Utility/gold" }, new[] { Play.Any<GoodsGetOC>().goodsText.text, Play.Any<GoodsGetOC>().goodsImg.sprite.name });
		Assert.Empty(EngineHost.errors);
	}

	// P7 animations: level-up, full-screen gif and movie, GifImage, a saying, RoleInBook.
	[Fact]
	public void P7_Animations()
	{
		Play.Begin();
		PlayerPrefs.SetInt("roleSoundOn", 1);
		Play.Load("Main");
		UtilityFunc.LevelUpGif();
		BigGifOC up = Play.Any<BigGifOC>();
		// Half a second in, the level-up animation shows one of its up frames.
		EngineHost.Run(0.5f);
		Assert.StartsWith("Images/Gif/up", up.playImg.sprite.name);
		UtilityFunc.ShowIceBoxGif();
		UtilityFunc.ShowFullScreenMovie("ks1", "skill_sword");
		Assert.Equal("Images/Utility/ks1", Play.Any<FullScreenMovieOC>().movingImg.sprite.name);
		RoleSayingOC say = Open<RoleSayingOC>("RoleSaying");
		say.InitView(2);
		// The shown line is one of the role's sayings split on '；', and the role's voice clip is
		// loaded with it.
		Assert.Contains(say.sayingText.text, FileC.instance.jsonRoleArr[2].saying.Split('；'));
		Assert.Equal("Sound/cv/2", FileC.instance.roleSaySound.clip.name);
		GifImage gif = Open<GifImage>("GifImage");
		// The dead animation is placed as a child of the GifImage's own transform and starts on
		// frame dead0.
		gif.InitGifImage(GifImage.GifType.GifTypeDead, new Vector3(0, 0, 0), gif.transform);
		Assert.Equal("Images/Gif/dead0", gif.transform.GetChild(0).GetComponent<Image>().sprite.name);
		// After four seconds every timed animation has removed itself, including that GifImage
		// child.
		EngineHost.Run(4);
		Assert.Null(Live("BigGif(Clone)"));
		Assert.Null(Live("FullScreenGif(Clone)"));
		Assert.Null(Live("FullScreenMovie(Clone)"));
		Assert.Null(Live("RoleSaying(Clone)"));
		Assert.Equal(0, gif.transform.childCount);
		RoleInBook inBook = Open<RoleInBook>("RoleInBook");
		// With the last argument true, the background image is drawn at alpha 0.2, compared to
		// three decimal places.
		inBook.InitView(28, "独孤丑", "胜", true);
		Assert.Equal(new[] { "独孤丑", "胜", "Images/Role/role28m" }, new[] { inBook.nameText.text, inBook.snText.text, inBook.roleImg.sprite.name });
		Assert.Equal(0.2f, inBook.roleBgImg.color.a, 3);
		Assert.Empty(EngineHost.errors);
	}

	// P8: music, game sounds and voices each play only while their own switch is on.
	[Theory]
	[InlineData(1, 0, 0)]
	[InlineData(0, 1, 0)]
	[InlineData(0, 0, 1)]
	public void P8_SoundsFollowTheirSwitches(int bg, int game, int voice)
	{
		// Each row turns on one switch. ShowTip plays dialog2 on gameSound and CVbtn plays cv/2,
		// while silent sources have no clip at all, not only a stopped one.
		Play.Begin();
		PlayerPrefs.SetInt("bgMusicOn", bg);
		PlayerPrefs.SetInt("gameMusicOn", game);
		PlayerPrefs.SetInt("roleSoundOn", voice);
		Play.Load("Main");
		UtilityFunc.PlayBgMusic("bg");
		UtilityFunc.ShowTip("标题", "内容", GameObject.Find("View").transform);
		UtilityFunc.ShowRoleDetail(2);
		Tap(Play.Any<RoleDetailOC>().CVbtn);
		FileC f = FileC.instance;
		Assert.Equal(new[] { bg == 1, game == 1, voice == 1 }, new[] { f.bgMusic.isPlaying, f.gameSound.isPlaying, f.roleSaySound.isPlaying });
		Assert.Equal(new[] { bg == 1 ? "Sound/bg" : null, game == 1 ? "Sound/dialog2" : null, voice == 1 ? "Sound/cv/2" : null },
			new[] { f.bgMusic, f.gameSound, f.roleSaySound }.Select(a => a.clip == null ? null : a.clip.name).ToArray());
	}
}
