/// <summary>
/// Contract with a single parameterless Init method for implementing types.
/// </summary>
public interface IBoss生成器
{
    void Init();
}
