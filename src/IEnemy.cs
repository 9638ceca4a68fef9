/// <summary>
/// Contract of three parameterless methods, F_隐藏, F_显示 and F_重置, for enemy types.
/// </summary>
public interface IEnemy
{
    void F_隐藏();
    void F_显示();
    void F_重置();
}
