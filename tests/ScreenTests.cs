// The info, companions and chapters screens (jobs I1, I2, R1, R2, R3, J1, J2, J3), each run as a
// player would: the start, a save, the scene, taps and frames.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test writes a save through the helpers below, loads a scene, then drives it with clicks,
/// pointer events and frame steps before reading texts, sprites and prefs back; most end by
/// checking that EngineHost.errors stayed empty.
/// </summary>
public class ScreenTests
{
	// A save as a player would have it: a named level-20 hero of birth 0 standing at team point 1.
	static void Save(int level = 20)
	{
		Play.Begin();
		PlayerPrefs.SetString("playername", "云飞");
		PlayerPrefs.SetInt("playerlevel", level);
		PlayerPrefs.SetInt("playerteampoint", 1);
	}

	static string Text(string path) { return Play.Get<Text>(path).text; }

	/// <summary>
	/// GetComponentsInChildren also returns a component on the found object itself and, by default,
	/// skips inactive children, so hidden cards are not counted.
	/// </summary>
	static T[] Under<T>(string path) { return GameObject.Find(path).GetComponentsInChildren<T>(); }

	[Theory]
	[InlineData(12, 0, "等级: 12 (40/2046)", "门派: 无")]
	[InlineData(500, 1, "等级：500 (已至顶级，你还想再活500年？！）", "门派: ")]
	public void I1_CharacterSheet(int level, int menpai, string levelLine, string menpaiLine)
	{
		Save(level);
		PlayerPrefs.SetInt("playerexp", 40);
		PlayerPrefs.SetInt("playerhonor", 600);
		PlayerPrefs.SetInt("playermenpai", menpai);
		PlayerPrefs.SetInt("playergroup", 1);
		PlayerPrefs.SetInt("playerWeapon", 5);
		PlayerPrefs.SetInt("playerClothes", 12);
		PlayerPrefs.SetInt("playerTreasure1", 18);
		PlayerPrefs.SetInt("playerTreasure2", 19);
		// Stats are recomputed only after every equipment key is written, so the scene shows these
		// values on load.
		UtilityFunc.FightDataRefresh();
		Play.Load("Info");

		Assert.Empty(EngineHost.errors);
		Assert.Equal("云飞", Text("Controller/nameText"));
		Assert.Equal(levelLine, Text("Controller/levelText"));
		// Menpai 0 expects the bare "门派: 无"; any other menpai appends jsonPlaceArr[menpai].name to
		// the prefix, so the expected text follows the data file.
		Assert.Equal(menpaiLine + (menpai == 0 ? "" : FileC.instance.jsonPlaceArr[menpai].name), Text("Controller/menpaiText"));
		Assert.Equal("声望: 崭露头角 (600)", Text("Controller/honorText"));
		Assert.Equal("势力：正派", Text("Controller/groupText"));
		string[] stats = { "hp", "mp", "attack", "defend", "avoid", "hitOk", "drugOut", "useDrug", "luck", "blood", "rebound" };
		// Worked for level 12: hp 300+480 = 780, mp 100+120 = 220, attack 30+60+40 = 130, defend
		// 20+36+12 = 68; the extra 40 on attack is the same amount I2 shows weapon 5 adding.
		Assert.Equal(new[] { "气血: " + (300 + level * 40), "内力: " + (100 + level * 10), "伤害: " + (30 + level * 5 + 40), "防护: " + (20 + level * 3 + 12),
			"身法: 0", "精准: 14", "御毒: 15", "带毒: 0", "运气: 5", "嗜血: 0", "反伤: 0" }, stats.Select(k => Text("Controller/" + k + "Text")));
		Assert.Equal(new[] { "Images/Goods/goods5m", "Images/Goods/goods12m", "Images/Goods/goods18m", "Images/Goods/goods19m" },
			new[] { "Weapon", "Clothes", "Treasure1", "Treasure2" }.Select(k => Play.Get<Image>("View/Equip/" + k).sprite.name));
		Assert.Equal("Images/Bg/goods2bg", Play.Get<Image>("View/EquipBg/Down0").sprite.name);
	}

	[Fact]
	public void I2_PutEquipmentOnAndOff()
	{
		Save();
		PlayerPrefs.SetInt("playerWeapon", 1);
		// Weapon 1 stays worn while goods 5, 2 (twice) and 12 go into the bag; only two cells
		// appear below, so one kind given here is not offered for the weapon slot.
		UtilityFunc.ChangeGoods(5, 1);
		UtilityFunc.ChangeGoods(2, 2);
		UtilityFunc.ChangeGoods(12, 1);
		UtilityFunc.FightDataRefresh();
		Play.Load("Info");

		Play.Click("View/Equip/Weapon");
		EquipCellOC[] cells = Under<EquipCellOC>("View/EquipDoing");
		Assert.Equal(new[] { "青锋剑", "铁剑" }, cells.Select(c => c.nameText.text));
		Assert.Equal("木剑", Text("View/EquipDoing/oldEquipName"));
		// Putting on the first cell swaps weapons: goods 5 leaves the bag and the old weapon,
		// goods 1, returns to it.
		cells[0].putOnBtn.onClick.Invoke();
		// The swap is checked only after a frame has run.
		EngineHost.Step();

		Assert.Equal(5, PlayerPrefs.GetInt("playerWeapon"));
		Assert.Equal(0, UtilityFunc.GoodsAmount(5));
		Assert.Equal(1, UtilityFunc.GoodsAmount(1));
		// 170 = base 30 + level 20 × 5 + 40 for weapon 5; after taking it off the value drops to
		// 130.
		Assert.Equal("伤害: " + (30 + 100 + 40), Text("Controller/attackText"));
		Assert.Equal("Images/Goods/goods5m", Play.Get<Image>("View/Equip/Weapon").sprite.name);
		// The choice panel closes itself after a swap.
		Assert.Null(Play.Any<EquipDoingOC>());

		Play.Click("View/Equip/Weapon");
		// Removing the weapon sets the key to 0, returns goods 5 to the bag and restores the
		// empty-slot button image and background.
		Play.Click("View/EquipDoing/downBtn");
		Assert.Equal(0, PlayerPrefs.GetInt("playerWeapon"));
		Assert.Equal(1, UtilityFunc.GoodsAmount(5));
		Assert.Equal("伤害: 130", Text("Controller/attackText"));
		Assert.Equal("Images/Btn/btn_weapon", Play.Get<Image>("View/Equip/Weapon").sprite.name);
		Assert.Equal("Images/Bg/goodsNone", Play.Get<Image>("View/EquipBg/Down0").sprite.name);
		Assert.Empty(EngineHost.errors);
	}

	// Companions 5 and 17 resting (17 captured), 6 at team point 3.
	static void Companions()
	{
		Save();
		UtilityFunc.AddFriend(5);
		UtilityFunc.AddFriend(6);
		UtilityFunc.AddFriend(17);
		UtilityFunc.PutRoleToTeam(6, 3);
		UtilityFunc.FriendStateChange(17, 1);
	}

	/// <summary>
	/// Picks a card by companion id anywhere under View; -1 is the player's own card.
	/// </summary>
	static FRoleOC Card(int id) { return Under<FRoleOC>("View").First(r => r.ids == id); }

	[Fact]
	public void R1_TeamAndRestingCompanions()
	{
		Companions();
		PlayerPrefs.SetInt("playeravoid", 21);
		PlayerPrefs.SetInt("playerlove", 7);
		UtilityFunc.ChangeGoods(51, 3);
		UtilityFunc.ChangeGoods(52, 2);
		Play.Load("Friends");

		// The player (-1) and companion 6 sit in the team view, while 5 and 17 rest in the scroll
		// list; ids are sorted because child order is not asserted.
		Assert.Equal(new[] { -1, 6 }, Under<FRoleOC>("View/TeamView").Select(r => r.ids).OrderBy(i => i));
		Assert.Equal(new[] { 5, 17 }, Under<FRoleOC>("View/FriendsSV/FriendsRect").Select(r => r.ids).OrderBy(i => i));
		Assert.Equal("云飞", Card(-1).transform.Find("Name").GetComponent<Text>().text);
		Assert.Equal("Images/Role/role6m", Card(6).transform.Find("Portrait").GetComponent<Image>().sprite.name);
		// Team point 3's position is compared by its text form, not by float equality.
		Assert.Equal("(0.97, 1.525, 0)", Card(6).transform.position.ToString());
		Assert.True(Card(17).jailImg.gameObject.activeSelf);
		Assert.Equal("3", Text("Controller/friendNumText"));
		// 62 / 4 with integer division gives 15: the player's 21 plus three further values, one
		// per companion.
		Assert.Equal(((21 + 10 + 17 + 14) / 4).ToString(), Text("Controller/avoidText"));
		Assert.Equal("7", Text("Controller/sexText"));
		// Wine and flower counts come from goods 52 (2) and 51 (3).
		Assert.Equal("2", Text("Controller/wineText"));
		Assert.Equal("3", Text("Controller/flowerText"));

		RoleSayingOC saying = null;
		// Waits up to 75 frames for a companion bubble; the bubble then has to quote one of the
		// sayings of 5, 6 or 17.
		for (int i = 0; i < 75 && saying == null; i++) {
			EngineHost.Step();
			saying = Play.Any<RoleSayingOC>();
		}
		Assert.Contains(saying.sayingText.text, new[] { 5, 6, 17 }.SelectMany(id => UtilityFunc.StringToStringArray(FileC.instance.jsonRoleArr[id].saying)));
		// After 2.5 seconds the bubble is expected to be gone.
		Play.Run(2.5f);
		Assert.Null(Play.Any<RoleSayingOC>());
		Assert.Empty(EngineHost.errors);
	}

	// The hit rects the scene holds under View/TeamHitPlace, one per team point.
	static HitRectOC[] HitRects()
	{
		// Eleven entries so that the index equals the team point; index 0 stays null, and each
		// rect's point is set here rather than taken from the scene.
		HitRectOC[] hits = new HitRectOC[11];
		for (int i = 1; i <= 10; i++) {
			hits[i] = GameObject.Find("View").transform.Find("TeamHitPlace/Hit" + i).GetComponent<HitRectOC>();
			hits[i].point = i;
		}
		return hits;
	}

	// A long press, then a drag released over the slot's hit rect, or over no slot for null.
	static void LongDrag(FRoleOC role, HitRectOC slot)
	{
		role.OnPointerDown(new PointerEventData());
		// 0.7 seconds of holding turns the press into a long press before the drag starts.
		Play.Run(0.7f);
		role.OnBeginDrag(new PointerEventData());
		role.OnDrag(new PointerEventData { position = new Vector2(3, 4) });
		// Entering the slot before the drag ends makes it the drop target; with no slot the card
		// is dropped on nothing.
		if (slot != null) slot.OnPointerEnter(new PointerEventData());
		role.OnEndDrag(new PointerEventData { position = new Vector2(3, 4) });
		EngineHost.Step();
	}

	/// <summary>
	/// Team points ordered by companion id, so the array reads (5, 6, 17); 0 means resting.
	/// </summary>
	static int[] TeamPoints() { return UtilityFunc.FriendsAll().OrderBy(f => f.ids).Select(f => f.teamPoint).ToArray(); }

	[Fact]
	public void R2_RearrangeTheTeamByLongPressAndDrag()
	{
		Companions();
		Play.Load("Friends");
		HitRectOC[] hits = HitRects();

		LongDrag(Card(5), hits[2]);
		// Worked: 5 dropped on point 2 gives (2, 3, 0), and playerTeam index i holds point i+1, so
		// it reads -1, 5, 6, 0.
		Assert.Equal(new[] { 2, 3, 0 }, TeamPoints());
		Assert.Equal(new[] { -1, 5, 6, 0 }, UtilityC.instance.playerTeam.Take(4));
		Assert.Equal("Images/Bg/team_bg_blue", Play.Get<Image>("View/TeamViewBg/Bg2").sprite.name);

		// Dropping 6 on point 1, where the player stands, swaps them: the player moves to 6's old
		// point 3.
		LongDrag(Card(6), hits[1]);
		Assert.Equal(new[] { 2, 1, 0 }, TeamPoints());
		Assert.Equal(3, PlayerPrefs.GetInt("playerteampoint"));
		Assert.Equal(new[] { 6, 5, -1, 0 }, UtilityC.instance.playerTeam.Take(4));

		// Dropping on no slot sends 5 back to rest at point 0, back under FriendsRect.
		LongDrag(Card(5), null);
		Assert.Equal(new[] { 0, 1, 0 }, TeamPoints());
		Assert.Equal(new[] { 6, 0, -1, 0 }, UtilityC.instance.playerTeam.Take(4));
		Assert.Equal("FriendsRect", Card(5).transform.parent.name);

		// Dropping 5 on point 1, held by companion 6, sends 6 to rest instead of swapping points
		// as the player did.
		LongDrag(Card(5), hits[1]);
		Assert.Equal(new[] { 1, 0, 0 }, TeamPoints());
		Assert.Equal("FriendsRect", Card(6).transform.parent.name);
		Assert.Equal("TeamView", Card(5).transform.parent.name);

		Vector3 restAt = Card(17).transform.position;
		// A captured companion cannot join: after 0.6 seconds its card is back at its old position
		// and no point has changed.
		LongDrag(Card(17), null);
		Play.Run(0.6f);
		Assert.Equal(restAt.ToString(), Card(17).transform.position.ToString());
		Assert.Equal(new[] { 1, 0, 0 }, TeamPoints());

		// A long press released without a drag puts the card back as it was, first in its list.
		FRoleOC card = Card(6);
		card.OnPointerDown(new PointerEventData());
		Play.Run(0.7f);
		card.OnPointerUp(new PointerEventData());
		Assert.True(card.bgImg.gameObject.activeSelf);
		Assert.False(card.ChooseImg.gameObject.activeSelf);
		// Enumerating a Transform yields its children, so this checks that the card is the first
		// entry in the resting list.
		Assert.Same(card.transform, Play.Get<Transform>("View/FriendsSV/FriendsRect").Cast<Transform>().First());
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void R3_TapACompanion()
	{
		Companions();
		Play.Load("Friends");
		Card(6).OnPointerClick(new PointerEventData());
		EngineHost.Step();
		// A resting card opens a detail view for that companion, while the captured 17 gets only a
		// tip text.
		Assert.Equal("花想容", Play.Any<RoleDetailOC>().nameText.text);

		Card(17).OnPointerClick(new PointerEventData());
		EngineHost.Step();
		Assert.Contains("已被抓走！", Play.Texts());
		Assert.Empty(EngineHost.errors);
	}

	// Chapters 0 and 1 cleared, chapter 2 reached at its second stage.
	static ChapterOC[] Chapters()
	{
		Save();
		// Chapter 2 at stage index 1 means 0 and 1 are cleared; the list shows that stage as 2/3.
		PlayerPrefs.SetInt("playerTxdyChapter", 2);
		PlayerPrefs.SetInt("playerTxdyChapterLevel", 1);
		// 1500 coins covers one sweep (J3 expects 500 left), and 999 does not.
		PlayerPrefs.SetInt("playermoney", 1500);
		Play.Load("JiangHu");
		return Under<ChapterOC>("Controller/content");
	}

	[Fact]
	public void J1_ChapterList()
	{
		ChapterOC[] cards = Chapters();
		Assert.Equal(new[] { "初入江湖", "山贼横行", "毒蛇出洞" }, cards.Select(c => c.nameText.text));
		Assert.Equal(new[] { "已通关", "已通关", "关卡:2/3" }, cards.Select(c => c.levelText.text));
		Assert.Equal("Images/Chapter/chapter2", cards[2].chapterImg.sprite.name);
		Assert.Empty(EngineHost.errors);
	}

	static ChapterDetailOC Detail(ChapterOC card)
	{
		card.OnPointerClick(new PointerEventData());
		EngineHost.Step();
		return Play.Any<ChapterDetailOC>();
	}

	[Fact]
	public void J2_ChapterStagesAndTheirFights()
	{
		ChapterDetailOC detail = Detail(Chapters()[2]);
		ChapterRolesOC[] stages = detail.svContent.GetComponentsInChildren<ChapterRolesOC>();
		Assert.Equal("毒蛇出洞", detail.nameText.text);
		Assert.Equal(new[] { "1", "2", "3" }, stages.Select(s => s.levelText.text));
		Assert.Equal("Images/Bg/num_bg3", stages[2].bgImg.sprite.name);

		// The stage past the reached one refuses with a tip; the reached stage records chapter,
		// stage and enemy team, then switches scenes on the next frame.
		stages[2].OnPointerClick(new PointerEventData());
		Assert.Contains("不可挑战", Play.Texts());

		stages[1].OnPointerClick(new PointerEventData());
		Assert.Equal(2, UtilityC.instance.preChapter);
		Assert.Equal(1, UtilityC.instance.preLevel);
		Assert.Equal(new[] { 12, 11, 0 }, UtilityC.instance.enemyTeam.Take(3));
		EngineHost.Step();
		Assert.Equal("Fighting", EngineHost.CurrentScene);
	}

	[Fact]
	public void J3_SweepAClearedChapter()
	{
		Detail(Chapters()[0]);
		// Exp exactly at the level-20 requirement makes the first round's reward trigger a
		// level-up.
		PlayerPrefs.SetInt("playerexp", UtilityFunc.UpLevelNeedExp(20));
		Play.Click("View/ChapterDetail(Clone)/sd1");
		// Starting the sweep takes 1000 coins at once, before any round is shown.
		Assert.Equal(500, PlayerPrefs.GetInt("playermoney"));
		string[] rounds = new string[0];
		for (int i = 0; i < 330; i++) {
			EngineHost.Step();
			// Union keeps each distinct round line seen across 330 frames, so repeated frames of
			// the same text count once.
			rounds = rounds.Union(Play.Texts().Where(t => t.Contains("次扫荡："))).ToArray();
		}
		Assert.Equal(10, rounds.Length);
		Assert.Contains("扫荡完成！", Play.Texts());
		// The first round (roles 7 and 9: 18) levels up: the stats are those of level 21.
		Assert.Equal(198 - 18, PlayerPrefs.GetInt("playerexp"));
		Assert.Equal(300 + 21 * 40, PlayerPrefs.GetInt("playerhp"));
		Assert.Equal(50, PlayerPrefs.GetInt("playerWXD"));
		Assert.Equal(10, UtilityFunc.GoodsByType(GoodsType.GoodsTypeEquip).Sum(g => g.num));
		// Takes the text after each round's last "+" and sums it only where it is a single
		// character; that sum must equal the goods 51 and 52 now held.
		int extras = rounds.Select(r => r.Split("+").Last()).Where(n => n.Length == 1).Sum(int.Parse);
		Assert.Equal(extras, UtilityFunc.GoodsAmount(51) + UtilityFunc.GoodsAmount(52));
		Assert.Empty(EngineHost.errors);
	}

	[Theory]
	[InlineData(2, 1500, "尚未通关！")]
	[InlineData(0, 999, "铜币不足哦！")]
	public void J3_SweepRefused(int chapter, int money, string tip)
	{
		ChapterOC[] cards = Chapters();
		// Money is changed after the scene has loaded, so the refusal reflects the value at the
		// time of the sweep; the chapter 2 case fails because it is not cleared.
		PlayerPrefs.SetInt("playermoney", money);
		Detail(cards[chapter]);
		Play.Click("View/ChapterDetail(Clone)/sd1");
		Assert.Contains(tip, Play.Texts());
		// A refused sweep leaves the coins untouched.
		Assert.Equal(money, PlayerPrefs.GetInt("playermoney"));
	}
}
