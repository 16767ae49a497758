/// <summary>
/// Star pickup with no members of its own beyond ItemBase.
/// </summary>
public class ItemStar : ItemBase
{
}
