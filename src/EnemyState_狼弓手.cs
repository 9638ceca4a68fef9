/// <summary>
/// Empty shared base for the archer-style enemy states; it adds no members.
/// </summary>
public abstract class EnemyState_狼弓手 : EnemyState_Base
{

}
