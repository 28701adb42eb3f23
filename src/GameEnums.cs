using UnityEngine;

/// <summary>
/// The game's kinds. The numbers are the ones stored in the JSON tables and the save tables.
/// </summary>
public enum GoodsType
{
    GoodsTypeWeapon = 0,        //装备（武器、衣服、宝物，type2 分 0、1、2）
    /// <summary>
    /// Same value as GoodsTypeWeapon, so a switch may use only one of the two as a case label, and
    /// ToString of 0 may give either name.
    /// </summary>
    GoodsTypeEquip = 0,
    GoodsTypeBook = 1,
    GoodsTypeUtility = 2,
}

public enum PriceType
{
    PriceTypeMoney = 0,
    PriceTypeGold = 1,
}

public enum PointGoodsType
{
    PointGoodsGold = 0,
    PointGoodsMoney = 1,
    PointGoodsWXD = 2,
}

public enum SkillType
{
    SkillTypeIn = 0,
    SkillTypeOut = 1,
    SkillTypeHeart = 2,         //心法：不上阵，只在 FightDataRefresh 里加成
}

public enum SkillType2
{
    /// <summary>
    /// The numbers are explicit and stored in the tables, so a new kind takes the next free number,
    /// as Axe, Stick and Fan did after the alphabetical run.
    /// </summary>
    SkillType2AnQi = 0,
    SkillType2BianFa = 1,
    SkillType2DianXue = 2,
    SkillType2Finger = 3,
    SkillType2Fist = 4,
    SkillType2Hand = 5,
    SkillType2Heart = 6,
    SkillType2Knife = 7,
    SkillType2Leg = 8,
    SkillType2Moon = 9,
    SkillType2QiangFa = 10,
    SkillType2QingGong = 11,
    SkillType2Sun = 12,
    SkillType2SunAndMoon = 13,
    SkillType2Sword = 14,
    SkillType2YiRong = 15,
    SkillType2Axe = 16,
    SkillType2Stick = 17,
    SkillType2Fan = 18,
}

public enum SkillFightType
{
    SkillFTAddDefend = 0,
    SkillFTAddHP = 1,
    SkillFTAttack = 2,
    SkillFTDrug = 3,
    SkillFTReduceDefend = 4,
    SkillFTShield = 5,
    SkillFTSleep = 6,
    SkillAddMp = 7,
    SkillSpecial = 8,
    SkillAddAttack = 9,
    SkillReduceAttack = 10,
}

public enum StoryTaskType
{
    StoryTaskTypePlace = 0,
    StoryTaskTypeRole = 1,
    StoryTaskTypeGoods = 2,
    StoryTaskTypeFriend = 3,
    StoryTaskTypePref = 4,
    StoryTaskTypeFight = 5,
    StoryTaskTypeManyRoles = 6,
    StoryTaskTypeInputPlayerPref = 7,
    StoryTaskTypeMovie = 8,
    StoryTaskTypeAllMap = 9,
    StoryTaskTypeBtns = 10,
}

public enum PlaceType
{
    PlaceTypeComplex = 0,
    PlaceTypeFight = 1,
    PlaceTypeMap = 2,
    PlaceTypeMenpai = 3,
    PlaceTypeStore = 4,
    PlaceTypeNPC = 5,
    PlaceTypeNPCMap = 6,
}

/// <summary>
/// A hidden place's need; its needNum is the value the condition asks for.
/// </summary>
public enum PlaceNeedType
{
    placeNeedTypeWeather = 0,
    placeNeedTypeHour = 1,
    placeNeedTypeBorn = 2,
    placeNeedTypeStory = 3,
    placeNeedTypeFriend = 4,
}

/// <summary>
/// A complex place's kind: the first entry of its typeList.
/// </summary>
public enum PlaceComplexType
{
    /// <summary>
    /// The number is the first entry of a place's typeList, so these values must stay as they are
    /// while the tables hold them.
    /// </summary>
    PlaceComplexIDTypeCheckOnly = 0,
    PlaceComplexIDTypeCheck = 1,
    PlaceComplexIDTypeCheckNoTran = 2,
    PlaceComplexIDTypeCheckGoods = 3,
    PlaceComplexIDTypeCheckCost = 4,
    PlaceComplexIDTypeCheckRandom = 5,
    PlaceComplexIDTypeAnswerOnce = 6,
    PlaceComplexIDTypeAnswerByGoodsAlways = 7,
    PlaceComplexIDTypeAnswerAlways = 8,
    PlaceComplexIDTypeCheckCostReceiveRandom = 9,
    PlaceComplexIDTypePoint = 10,
    PlaceComplexIDTypeRich = 11,
    PlaceComplexIDTypeCheckOrCost = 12,
    PlaceComplexIDTypeBtnWithLevel = 13,
    PlaceComplexIDTypeStoryGet = 14,
    PlaceComplexIDTypeCheckGoodsAlwaysLackAdd = 15,
    PlaceComplexIDTypeTianWaiTian = 16,
}

public enum RoleType
{
    RoleTyePlayer = 0,
    RoleTyeFriend = 1,
    RoleTyeEnemy = 2,
}

/// <summary>
/// A state shown on a fighting role; RoleState finds its icon by the member's name.
/// </summary>
public enum AddStateType
{
    /// <summary>
    /// Renaming a member breaks its icon lookup in RoleState, which goes by the member's name.
    /// </summary>
    AddStateTypeShield = 0,
    AddStateTypeDrug = 1,
    AddStateTypeSleep = 2,
    AddStateTypeAddDefend = 3,
    AddStateTypeReduceDefend = 4,
    AddStateTypeReduceAttack = 5,
    AddStateTypeSpecial1 = 6,
    AddStateTypeAddAttack = 7,
}

public enum TeamWorkType
{
    teamWorkTypeAttack = 0,
    teamWorkTypeDefend = 1,
    teamWorkTypeHp = 2,
    teamWorkTypeMp = 3,
}
