/// <summary>
/// Way a deep hole sends the player out; the stage's hole uses Down.
/// </summary>
public enum DeepOutType
{
    Up,
    Down
}
