/// <summary>
/// Single member Mara is 1, so a default value of 0 names no member.
/// </summary>
public enum PlayerStatus
{
    Mara = 1
}
