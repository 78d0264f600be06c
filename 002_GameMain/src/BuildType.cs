/// <summary>
/// What stands on a path point: nothing, or a tower (TotalPointNodes keeps those in TowerList).
/// </summary>
public enum BuildType
{
    None,
    Tower,
}
