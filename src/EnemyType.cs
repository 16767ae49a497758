/// <summary>
/// Enemy movement kind; the stage builds one of each, giving ByPath a kinematic body.
/// </summary>
public enum EnemyType
{
    Walk,
    WalkRevert,
    ByPath
}
