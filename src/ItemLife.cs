/// <summary>
/// Life pickup with no members of its own beyond ItemBase.
/// </summary>
public class ItemLife : ItemBase
{
}
