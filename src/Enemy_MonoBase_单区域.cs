/// <summary>
/// 只有一个攻击区域的敌人组件(精魄用)/
/// </summary>
public class Enemy_MonoBase_单区域 : EnemyMono组件
{
}
