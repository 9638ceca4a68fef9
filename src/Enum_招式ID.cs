/// <summary>
/// 敌人招式ID(和SOData_Enemy的招式数值对应)/
/// </summary>
public static class Enum_招式ID
{
    /// <summary>
    /// The values are keys into the enemy move data, so each must stay equal to its entry there;
    /// they run in order from 2030101 to 2030116, one per move.
    /// </summary>
    public const int 亢金龙_雷球 = 2030101;
    public const int 亢金龙_电疗针 = 2030102;
    public const int 亢金龙_小落雷 = 2030103;
    public const int 亢金龙_电场 = 2030104;
    public const int 亢金龙_大落雷 = 2030105;
    public const int 亢金龙_三连1 = 2030106;
    public const int 亢金龙_三连2 = 2030107;
    public const int 亢金龙_三连3 = 2030108;
    public const int 亢金龙_X = 2030109;
    public const int 亢金龙_自爆 = 2030110;
    public const int 亢金龙_电圈 = 2030111;
    public const int 亢金龙_龙车 = 2030112;
    public const int 亢金龙_二连 = 2030113;
    public const int 亢金龙_龙爪 = 2030114;
    public const int 亢金龙_龙尾 = 2030115;
    public const int 亢金龙_龙息 = 2030116;
}
