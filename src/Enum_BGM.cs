/// <summary>
/// Background music choices; NULL is 0, so it is the default value.
/// </summary>
public enum Enum_BGM
{
    NULL,
    黑神话_悟空,
    云宫迅音,
    主题曲,
    陕北说书,
    好运来,
    大圣残躯,
}
