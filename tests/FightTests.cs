// The fight screen's jobs F1 to F6 (FightingSC), each run as a player would: a save, the fight
// handed over through UtilityFunc.GoToFight as its callers do, taps on the panels, seeded frames.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests
{
	const string Field = "Controller/fightPlaceTrans/";
	const string Panel = Field + "SkillPanel/";
	const string Result = Field + "FightResult(Clone)/";

	/// <summary>A save after the birth screen: the player at stand point 1 with the stats of its level.</summary>
	static void Save(int level, int seed = 1, int sex = 0)
	{
		Play.Begin(seed);
		PlayerPrefs.SetString("playername", "阿飞");
		PlayerPrefs.SetInt("playersex", sex);
		PlayerPrefs.SetInt("playerlevel", level);
		PlayerPrefs.SetInt("playerteampoint", 1);
		UtilityFunc.FightDataRefresh();
	}

	static void Fight(int[] enemies, int place = -1, int chapter = -1, int stage = -1)
	{
		EngineHost.Step();
		UtilityFunc.GoToFight(enemies.Concat(new int[10 - enemies.Length]).ToArray(), place, chapter, stage);
		EngineHost.Run(0.05f);
	}

	static RoleState Role(int id) { return Play.Get<RoleState>(Field + "role" + id); }

	/// <summary>Runs frames until the skill panel asks for a tap (true) or the fight is over (false).</summary>
	static bool Next()
	{
		for (int i = 0; i < 900; i++) {
			if (GameObject.Find("SkillPanel") != null) return true;
			if (GameObject.Find("FightResult(Clone)") != null || GameObject.Find("PrizeGet(Clone)") != null) return false;
			EngineHost.Step();
		}
		Assert.Fail("the fight stalls");
		return false;
	}

	static void ToEnd()
	{
		while (Next()) Play.Click(Panel + "Skills/Btn1");
		EngineHost.Step();
		Assert.Empty(EngineHost.errors);
	}

	static (float, float) At(int id)
	{
		Vector3 p = Role(id).transform.position;
		return ((float)System.Math.Round(p.x, 3), (float)System.Math.Round(p.y, 3));
	}

	/// <summary>The state icons a role shows.</summary>
	static string[] States(int id)
	{
		return Role(id).stateView.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
	}

	static string Text(string path) { return Play.Get<Text>(path).text; }

	[Fact]
	public void F1_a_place_fight_runs_to_its_end()
	{
		Save(30);
		UtilityFunc.AddFriend(51);
		UtilityFunc.FriendUpLevel(51, 1);
		UtilityFunc.FriendUpLevel(51, 2);
		UtilityFunc.PutRoleToTeam(51, 2);
		foreach (int skill in new[] { 0, 1, 2, 16, 19 }) {
			UtilityFunc.UpSkillLevel(skill);
			UtilityFunc.UseSkill(-1, skill);
		}
		Fight(new[] { 12, 11, 11 }, 47);

		Assert.Equal(PlayerPrefs.GetInt("playerattack"), Role(-1).attack);
		Assert.Equal(420 + 2 * 40, Role(51).originHP);
		Assert.Equal(55 + 2 * 5, Role(51).attack);
		Assert.Equal(new[] { 5, 6 }, Role(12).skillList);

		// The enemies' average avoid is higher: they act first, by themselves.
		Assert.True(Next());
		Assert.Equal((0f, -2.06f), At(-1));
		Assert.Equal((-1.536f, -2.06f), At(51));
		Assert.Equal((0f, 2.06f), At(12));
		Assert.True(Role(-1).Hp < Role(-1).originHP || Role(51).Hp < Role(51).originHP);
		Assert.Equal(5, Play.Get<Transform>(Panel + "Skills").childCount);
		Assert.Equal("伏虎棍法", Text(Panel + "Skills/2/Name"));
		Assert.DoesNotContain("罗汉拳", Play.Texts());
		ToEnd();
		Assert.All(new[] { 12, 11 }, id => Assert.True(Role(id).Hp <= 0));
		Assert.Equal("Images/Bg/bg_win", Play.Get<Image>(Result + "resultImg").sprite.name);
	}

	[Fact]
	public void F2_a_win_pays_out_and_levels_up()
	{
		Save(5);
		PlayerPrefs.SetInt("playerexp", UtilityFunc.UpLevelNeedExp(5) - 1);
		Fight(new[] { 7, 7, 8 }, 8);
		ToEnd();

		Assert.Equal(6, PlayerPrefs.GetInt("playerlevel"));
		Assert.Equal(300 + 6 * 40, PlayerPrefs.GetInt("playerhp"));
		Assert.Equal("Images/Gif/up0", Play.Get<Image>("View/BigGif(Clone)/playImg").sprite.name);
		Assert.Equal("+" + (1 + 1 + 4) * 6, Text(Result + "expText"));
		Assert.Equal("+" + (1 + 1 + 4) * 2, Text(Result + "honorText"));
		Assert.Equal(12, PlayerPrefs.GetInt("playerhonor"));
		Assert.Equal(Text(Result + "moneyText"), "+" + PlayerPrefs.GetInt("playermoney"));
		Assert.Equal(Text(Result + "wxdText"), "+" + PlayerPrefs.GetInt("playerWXD"));
		Assert.Equal(Text(Result + "bodyText"), "+" + PlayerPrefs.GetInt("playerbodyValue"));
		GoodsOC[] won = Play.Get<Transform>(Result + "goodsContent").GetComponentsInChildren<GoodsOC>();
		Assert.NotEmpty(won);
		Assert.Equal(0, FileC.instance.jsonGoodsArr[won[0].ids].star);
		Assert.All(won, g => Assert.True(UtilityFunc.GoodsAmount(g.ids) > 0));
		Assert.Equal(1, UtilityFunc.PlaceLevel(8));
		Play.Click(Result + "backBtn");
		Assert.Equal("Map", EngineHost.CurrentScene);
	}

	[Fact]
	public void F3_a_loss_gives_nothing()
	{
		Save(1);
		Fight(new[] { 79, 78, 78 }, 52);
		ToEnd();

		Assert.True(Role(-1).Hp <= 0);
		Assert.Equal("Images/Bg/bg_lose", Play.Get<Image>(Result + "resultImg").sprite.name);
		Assert.All(new[] { "moneyText", "expText", "bodyText", "wxdText", "honorText" }, t => Assert.Equal("+0", Text(Result + t)));
		Assert.Null(GameObject.Find(Result + "nextBtn"));
		Assert.Empty(Play.Get<Transform>(Result + "goodsContent").GetComponentsInChildren<GoodsOC>());
		Assert.Equal(0, PlayerPrefs.GetInt("playerexp") + PlayerPrefs.GetInt("playermoney") + PlayerPrefs.GetInt("playerhonor"));
		Assert.Equal(0, UtilityFunc.PlaceLevel(52));
		Assert.Equal(0, UtilityFunc.GoodsAmount(25));
	}

	[Fact]
	public void F4_a_skill_costs_mp_and_hits_harder()
	{
		Save(10);
		PlayerPrefs.SetInt("gameMusicOn", 1);
		UtilityFunc.UpSkillLevel(1);
		UtilityFunc.UseSkill(-1, 1);
		Fight(new[] { 72 }, -2);
		Assert.True(Next());
		Play.Click(Panel + "Skills/1");

		// mpNeed 10 + star 1 * 10 + level 1 * 5 + 10; the normal 145 times (100 + 40) %.
		Assert.Equal(200 - 35, Role(-1).Mp);
		Assert.Equal(460 - 203, Role(72).Hp);
		Assert.Equal("流云剑法", Text("Controller/fightPlaceTrans/FightWords(Clone)/skillName"));
		Assert.Equal("Sound/skill_sword", FileC.instance.gameSound.clip.name);
		Assert.Null(GameObject.Find("SkillPanel"));
		ToEnd();
	}

	[Fact]
	public void F5_sparing_a_turn_multiplies_honour()
	{
		Save(30, 1, 1);
		UtilityFunc.AddFriend(51);
		UtilityFunc.PutRoleToTeam(51, 2);
		Fight(new[] { 9, 0, 9 }, 9);
		Assert.True(Next());
		Play.Click(Panel + "gentleBtn");
		Assert.Contains("让你一招又何妨！", Play.Texts());

		// The turn passes to the companion, who has no such button; the wolf took nothing.
		Assert.True(Next());
		Assert.False(Play.Get<SkillPanelOC>(Field + "SkillPanel").gentleBtn.gameObject.activeSelf);
		Assert.Equal(180, Role(9).Hp);
		ToEnd();
		Assert.Equal("让对手1招，声望+1倍,异性缘+2", Text(Result + "snText"));
		Assert.Equal((2 + 2) * 2 * (1 + 1), PlayerPrefs.GetInt("playerhonor"));
		Assert.Equal(2, PlayerPrefs.GetInt("playerlove"));
	}

	[Fact]
	public void F6_a_chapter_goes_on_to_its_next_stage_then_back()
	{
		Save(30);
		Txdy chapter = FileC.instance.jsonTxdyArr[0];
		Fight(UtilityFunc.EnemyTeamSort(UtilityFunc.StringToStringArray(chapter.fighters)[0]), -1, 0, 0);
		ToEnd();
		Play.Click(Result + "nextBtn");

		Assert.Contains("第2关", Play.Texts());
		Assert.Equal(180, Role(9).Hp);
		ToEnd();
		Assert.Equal(2, PlayerPrefs.GetInt("playerTxdyChapterLevel"));
		Play.Click(Result + "backBtn");
		Assert.Equal("JiangHu", EngineHost.CurrentScene);
	}

	// A normal hit: 20 * attack / defend, + 2 * (attack - defend) past the defence, + attack / 10 + √attack;
	// role 88 takes 30% less, role 87's shield takes it to 0.
	[Theory]
	[InlineData(72, 145)]
	[InlineData(88, 23)]
	[InlineData(87, 0)]
	public void Normal_damage_and_the_starting_shield_and_reduction(int enemy, int loss)
	{
		Save(10);
		Fight(new[] { enemy }, -2);
		Assert.True(Next());
		int hp = Role(enemy).Hp;
		Play.Click(Panel + "Skills/Btn1");
		Assert.Equal(hp - loss, Role(enemy).Hp);
		Assert.Equal(enemy == 87 ? new[] { "AddStateTypeShield" } : enemy == 88 ? new[] { "AddStateTypeSpecial1" } : new string[0], States(enemy));
		Assert.Equal(enemy == 88 ? 30 : 0, Role(enemy).reduceAttackedHP);
	}

	static void Learn(int skill, int level = 1)
	{
		for (int i = 0; i < level; i++) UtilityFunc.UpSkillLevel(skill);
		UtilityFunc.UseSkill(-1, skill);
	}

	/// <summary>Taps the skill's button, and the player's own RoleChooseOC when the skill waits for an ally.</summary>
	static void Cast(int skill)
	{
		Play.Click(Panel + "Skills/" + skill);
		if (FileC.instance.jsonSkillArr[skill].toFriend && !FileC.instance.jsonSkillArr[skill].toAll) {
			Play.Get<RoleChooseOC>("View/FullScreenBg(Clone)/RoleChoose(Clone)").btn.onClick.Invoke();
			EngineHost.Step();
		}
	}

	static int Value(int id, string member)
	{
		RoleState r = Role(id);
		System.Reflection.FieldInfo f = typeof(RoleState).GetField(member);
		return (int)(f != null ? f.GetValue(r) : typeof(RoleState).GetProperty(member).GetValue(r));
	}

	// The player (level 10: hp 700, mp 200, attack 80, defend 50) against role 72 (hp 460, attack 60,
	// defend 37), whose first hit leaves 643; a normal hit on 72 is 145.
	[Theory]
	[InlineData(14, 72, "Hp", 460 - 174)]
	[InlineData(5, 72, "Hp", 460 - 14)]
	[InlineData(7, 72, "Hp", 460 - 43)]
	[InlineData(6, 72, "defend", 29)]
	[InlineData(6, 72, "defend", 27, 3)]
	[InlineData(11, 72, "attack", 48)]
	[InlineData(3, -1, "Hp", 643 + 140)]
	[InlineData(15, -1, "Hp", 643 + 70)]
	[InlineData(4, -1, "defend", 60)]
	[InlineData(10, -1, "attack", 88)]
	[InlineData(8, -1, "Shield", 2)]
	[InlineData(9, -1, "Mp", 200 + 30 - 15)]
	public void Each_fight_type_does_its_effect(int skill, int target, string member, int value, int level = 1)
	{
		Save(10);
		Learn(skill, level);
		Fight(new[] { 72 }, -2);
		Assert.True(Next());
		Assert.Equal(643, Role(-1).Hp);
		Cast(skill);
		Assert.Equal(value, Value(target, member));
		Assert.Equal(target == -1 ? "Images/Gif/mskill0" : "Images/Gif/nskill0", Play.Get<Image>(Field + "GifImage(Clone)").sprite.name);
		Assert.Empty(EngineHost.errors);
	}

	// Role 72 given 铁布衫 (level 2 for its level 9: defend 125%) casts it on itself, with no tap asked.
	[Fact]
	public void An_enemy_skill_for_its_own_side_works_on_the_caster()
	{
		Save(10, 2);
		FileC.instance.jsonRoleArr[72].skillList = "4";
		Fight(new[] { 72 }, -2);
		Assert.True(Next());
		Assert.Equal(new[] { "AddStateTypeAddDefend" }, States(72));
		Assert.Equal(37 * 125 / 100, Role(72).defend);
		Assert.Equal(700, Role(-1).Hp);
	}

	[Fact]
	public void A_role_short_of_mp_is_told_and_keeps_its_panel()
	{
		Save(1);
		Learn(14);
		Fight(new[] { 72 }, -2);
		Assert.True(Next());
		Cast(14);
		Assert.Equal(110 - 85, Role(-1).Mp);
		Assert.True(Next());
		int hp = Role(72).Hp;
		Play.Click(Panel + "Skills/14");
		Assert.Contains("内力不足！", Play.Texts());
		Assert.NotNull(GameObject.Find("SkillPanel"));
		Assert.Equal(hp, Role(72).Hp);
		Assert.Equal(110 - 85, Role(-1).Mp);
	}

	// Sleep skips 72's next action; poison hurts it again on its action; a shield (2 at level 1) takes its hit to 0.
	// Each has run out by the player's next turn; the ally choice's outline is off once chosen and lit at the next choice.
	[Theory]
	[InlineData(7, 1, 460 - 43, 0)]
	[InlineData(5, 1, 460 - 14 - 14, 57)]
	[InlineData(8, 1, 460, 0)]
	public void Sleep_poison_and_shield_count_down(int skill, int level, int enemyHp, int playerLoss)
	{
		Save(10);
		Learn(skill, level);
		Fight(new[] { 72 }, -2);
		Assert.True(Next());
		Cast(skill);
		Assert.False(Role(-1).chooseOutline.gameObject.activeSelf);
		Assert.True(Next());
		Assert.Equal(enemyHp, Role(72).Hp);
		Assert.Equal(643 - playerLoss, Role(-1).Hp);
		Assert.Empty(States(72));
		Assert.Empty(States(-1));
		Play.Click(Panel + "Skills/" + skill);
		Assert.Equal(skill == 8, Role(-1).chooseOutline.gameObject.activeSelf);
	}

	// 29 costs the caster half its hp and takes half the target's; 33 burns role 79's whole hp with a
	// word; 39 clears every state (88's damage reduction) after a hit computed with it.
	[Theory]
	[InlineData(29, 72, 10, 460 - 230, "-230")]
	[InlineData(33, 79, 40, 0, "燃心之怒！")]
	[InlineData(39, 88, 10, 1100 - 23, "-23")]
	public void The_special_skills(int skill, int enemy, int level, int enemyHp, string shown)
	{
		Save(level);
		Learn(skill);
		Fight(new[] { enemy }, -2);
		Assert.True(Next());
		int hp = Role(-1).Hp;
		Cast(skill);
		Assert.Equal(enemyHp, Role(enemy).Hp);
		Assert.Contains(shown, Play.Texts());
		Assert.Empty(States(enemy));
		Assert.Equal(0, Role(enemy).reduceAttackedHP);
		if (skill == 29) Assert.Equal(hp - 350, Role(-1).Hp);
	}

	// At place 9, companion 88 lifts the team's average avoid over the wolves': the player's side starts,
	// by stand point (the player's hit 73, then 88's), then the wolf left acts.
	[Fact]
	public void Turns_go_by_stand_point_then_to_the_other_team()
	{
		Save(0);
		UtilityFunc.AddFriend(88);
		UtilityFunc.PutRoleToTeam(88, 2);
		Fight(new[] { 9, 0, 9 }, 9);
		RoleState[] wolves = Play.Get<Transform>("Controller/fightPlaceTrans").GetComponentsInChildren<RoleState>().Where(r => r.ids == 9).ToArray();
		Assert.True(Next());
		Assert.True(Play.Get<SkillPanelOC>(Field + "SkillPanel").gentleBtn.gameObject.activeSelf);
		Assert.All(wolves, w => Assert.Equal(180, w.Hp));
		Play.Click(Panel + "Skills/Btn1");
		Assert.True(Next());
		Assert.False(Play.Get<SkillPanelOC>(Field + "SkillPanel").gentleBtn.gameObject.activeSelf);
		Assert.Equal(180 - 73, wolves[0].Hp);
		Assert.Equal(Role(-1).originHP + Role(88).originHP, Role(-1).Hp + Role(88).Hp);
		Play.Click(Panel + "Skills/Btn1");
		Assert.True(Next());
		Assert.True(wolves[0].Hp <= 0);
		Assert.True(Role(-1).Hp + Role(88).Hp < Role(-1).originHP + Role(88).originHP);
		Assert.True(Play.Get<SkillPanelOC>(Field + "SkillPanel").gentleBtn.gameObject.activeSelf);
	}

	// Role 80 (blood 3, rebound 5, luck 30) hits the player first and steals 33; the player (level 20,
	// treasure 20: blood 5) hits back for 151, steals 5% of 80's hp, and is struck back on a roll under 30.
	[Theory]
	[InlineData(1, false)]
	[InlineData(3, true)]
	public void Life_steal_and_rebound(int seed, bool rebound)
	{
		Save(20, seed);
		PlayerPrefs.SetInt("playerTreasure1", 20);
		UtilityFunc.FightDataRefresh();
		Fight(new[] { 80 }, -2);
		Assert.True(Next());
		Assert.Equal(1060 + 33, Role(80).Hp);
		Assert.Equal(1100 - 144, Role(-1).Hp);
		Play.Click(Panel + "Skills/Btn1");
		Assert.Equal(1093 - 151, Role(80).Hp);
		Assert.Equal(956 + 54 - (rebound ? 55 : 0), Role(-1).Hp);
		Assert.Equal(rebound, Play.Texts().Contains("反伤 -55"));
	}

	// The player (weapon 4 and treasure 17: avoid 7) starts and fells role 7 at once, so the lifetime
	// round count stays as saved: flowers or wine on its multiples of 3, 10, 50 and 100.
	[Theory]
	[InlineData(7, 0)]
	[InlineData(9, 1)]
	[InlineData(10, 2)]
	[InlineData(50, 3)]
	[InlineData(100, 5)]
	public void Flowers_or_wine_on_the_round_multiples(int round, int count)
	{
		Save(30);
		PlayerPrefs.SetInt("playerWeapon", 4);
		PlayerPrefs.SetInt("playerTreasure1", 17);
		PlayerPrefs.SetInt("playerfightRound", round);
		UtilityFunc.FightDataRefresh();
		Fight(new[] { 7 }, -2);
		ToEnd();
		Assert.Equal(round, PlayerPrefs.GetInt("playerfightRound"));
		Assert.Equal(count, UtilityFunc.GoodsAmount(51) + UtilityFunc.GoodsAmount(52));
	}

	// Place 18 drops goods 37 at 100%, only while the place's level is 0; from level 2 on its foes greet
	// the player with a line.
	[Theory]
	[InlineData(0, 1)]
	[InlineData(2, 0)]
	public void A_once_only_place_drop(int cleared, int got)
	{
		Save(30);
		for (int i = 0; i < cleared; i++) UtilityFunc.PlaceLevelAdd(18);
		Fight(new[] { 21, 7, 7 }, 18);
		Assert.Equal(cleared == 2, Play.Texts().Contains("你咋又来打我们？！"));
		ToEnd();
		Assert.Equal(got, UtilityFunc.GoodsAmount(37));
		Assert.Equal(cleared + 1, UtilityFunc.PlaceLevel(18));
	}

	// Chapter 0 has three stages and top goods 16: progress moves on only from the saved stage.
	[Theory]
	[InlineData(1, 2, 0, 2, 1, 0, true)]
	[InlineData(3, 2, 0, 2, 1, 0, false)]
	[InlineData(1, 0, 0, 2, 0, 2, false)]
	public void A_chapter_win_moves_the_saved_progress(int seed, int stage, int savedChapter, int savedStage, int chapter, int level, bool top)
	{
		Save(30, seed);
		PlayerPrefs.SetInt("playerTxdyChapter", savedChapter);
		PlayerPrefs.SetInt("playerTxdyChapterLevel", savedStage);
		Fight(UtilityFunc.EnemyTeamSort(UtilityFunc.StringToStringArray(FileC.instance.jsonTxdyArr[0].fighters)[stage]), -1, 0, stage);
		ToEnd();
		Assert.Equal(chapter, PlayerPrefs.GetInt("playerTxdyChapter"));
		Assert.Equal(level, PlayerPrefs.GetInt("playerTxdyChapterLevel"));
		GoodsOC[] won = Play.Get<Transform>(Result + "goodsContent").GetComponentsInChildren<GoodsOC>();
		Assert.Equal(top, won.Skip(1).Any(g => g.ids == 16));
		Assert.Equal(stage < 2, GameObject.Find(Result + "nextBtn") != null);
	}

	// A duel (as RoleDetailOC starts it) counts its win with the turns spared, or its loss, on a first
	// record or on one kept from an earlier win; back goes to Map.
	[Theory]
	[InlineData(53, 30, 0, 1, 0, 1)]
	[InlineData(83, 0, 0, 0, 1, 0)]
	[InlineData(83, 0, 1, 1, 1, 0)]
	public void A_duel_is_recorded(int foe, int level, int wonBefore, int win, int lose, int gentle)
	{
		Save(level);
		if (wonBefore > 0) UtilityFunc.FightOneVOneResult(foe, 0, true);
		Fight(new[] { foe }, -2);
		if (Next()) Play.Click(Panel + "gentleBtn");
		ToEnd();
		DbAccess db = new DbAccess(UtilityFunc.PreDbPathName());
		// The test project has no reference to the SQLite assembly: the game's reader is read as an IDataReader.
		System.Data.IDataReader row = (System.Data.IDataReader)typeof(DbAccess).GetMethod("SelectWhere")
			.Invoke(db, new object[] { "fight", null, new[] { "ids" }, new[] { "=" }, new[] { foe.ToString() } });
		Assert.True(row.Read());
		Assert.Equal(new[] { win, lose, gentle }, new[] { row.GetInt32(row.GetOrdinal("win")), row.GetInt32(row.GetOrdinal("lose")), row.GetInt32(row.GetOrdinal("gentle")) });
		db.CloseSqlConnection();
		Play.Click(Result + "backBtn");
		Assert.Equal("Map", EngineHost.CurrentScene);
	}

	// Places 161 and 199 play their scenes and give their prizes instead of the result panel; closing goes to Map.
	[Theory]
	[InlineData(161, new[] { 76, 76 }, "冰封老人", 93, 1)]
	[InlineData(199, new[] { 87, 75, 75 }, "傅小希", 52, 10)]
	public void Places_161_and_199_give_their_own_prizes(int place, int[] enemies, string giver, int goods, int num)
	{
		Save(60);
		UtilityFunc.AddFriend(5);
		Fight(enemies, place);
		ToEnd();
		Assert.Null(GameObject.Find("FightResult(Clone)"));
		Assert.Equal(giver, Text("View/PrizeGet(Clone)/nameText"));
		Assert.Equal(num, UtilityFunc.GoodsAmount(goods));
		Assert.Equal(1, UtilityFunc.PlaceLevel(place));
		Assert.Equal(place == 199 ? 1 : 0, UtilityFunc.FriendState(5));
		Play.Click("View/PrizeGet(Clone)/closeBtn");
		Assert.Equal("Map", EngineHost.CurrentScene);
	}

	// Place 8's fight runs back to Map, chapter 0's first stage to JiangHu.
	[Theory]
	[InlineData(8, -1, new[] { 7, 7, 8 }, "Map")]
	[InlineData(-1, 0, new[] { 7 }, "JiangHu")]
	public void The_run_button_leaves(int place, int chapter, int[] enemies, string scene)
	{
		Save(10);
		Fight(enemies, place, chapter, chapter < 0 ? -1 : 0);
		Assert.True(Next());
		EngineHost.Step();
		Play.Click(Panel + "runBtn");
		Assert.Equal(scene, EngineHost.CurrentScene);
	}
}
