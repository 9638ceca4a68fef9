/// <summary>
/// 影响定身术的接口/
/// </summary>
public interface I定身术
{
    bool _Is被定 { get; set; }
    void F_定身(float 时间);
    /// <summary>
    /// The faction comes back as a plain int.
    /// </summary>
    int F_得到阵营();
}
