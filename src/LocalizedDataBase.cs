using UnityEngine;
using Mono.Data.Sqlite;

public class DbGoods
{
    public int ids;//id
    public int num;//数量
    /// <summary>
    /// 1 means equipment and 2 means material; type2 gives the finer kind.
    /// </summary>
    public int type;//类型 1装备 2材料
    public int type2;//类型 1头冠 2衣服 3手持 4部落训练书 20金币 21体力 22文件 23辉石 24探险许可
    public int type3; //扩展参数
    public int star;//星级
}
public class DbSkill
{
    public int ids;//技能id
    public int level;//等级
    public int type;//类型
    public int type2;//类型
    public int star;//星级
}

public class DbFriend
{
    /// <summary>
    /// 将领ID
    /// </summary>
    public int ids;
    /// <summary>
    /// 等级
    /// </summary>
    public int level;
    /// <summary>
    /// 当前星级，是character的升星星级， LockStar才是近卫可升星的上限
    /// </summary>
    public int teamPoint;
    /// <summary>
    /// 0在阵中,1候选阵营,2合成材料
    /// </summary>
    public int state;
}

public class DbPlace
{
    public int ids;//experienceid
    public int level;//关卡
}

public class DbTeam
{
    public int ids;
    public int level;
    /// <summary>
    /// -1 means the slot is not opened; 1 and 2 mean the skill position is not yet assigned or
    /// already assigned.
    /// </summary>
    public int use;//-1:不开启, 1:技能位置未派发, 2:技能位置已派发
}

public class DbFight
{
    public int ids;//战队id
    /// <summary>
    /// These fields are ints, so the multipliers shown in these comments cannot be stored in them
    /// directly.
    /// </summary>
    public int gentle;//1.000
    public int lose;//1.3333
    public int win;//1.0666
}
