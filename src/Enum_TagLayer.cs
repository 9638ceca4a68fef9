/// <summary>
/// 层级(和ProjectSettings的Layers一致)/
/// </summary>
public enum Enum_TagLayer
{
    Default = 0,
    Player = 3,
    Enemy = 6,
    InteractPoint = 8,
}
