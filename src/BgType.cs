/// <summary>
/// Background kind a camera point carries; only the underground point is set to Dark.
/// </summary>
public enum BgType
{
    Light,
    Dark
}
