/// <summary>
/// 战斗阵营/ 玩家1 敌人2 中立3
/// </summary>
public enum E_战斗阵营
{
    玩家 = 1,
    友方NPC = 1,
    敌人 = 2,
    中立 = 3,
}

/// <summary>
/// 阵营编号，和int互相转换/
/// </summary>
public struct Enum_阵营
{
    private int _Val;
    public static implicit operator int(Enum_阵营 阵营) => 阵营._Val;
    public static implicit operator Enum_阵营(int val) => new Enum_阵营 { _Val = val };
}
