/// <summary>
/// The mission destinations; a mission point's name is "(n) Word" with one of these words.
/// </summary>
public enum PointType
{
    Farm,
    Village,
    Lake,
    Bridge,
    Camp,
    Tower
}
