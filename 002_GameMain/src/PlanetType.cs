/// <summary>
/// Holds string constants that name the scene planet models.
/// </summary>
public class PlanetType
{
    // 舞台1
    public const string star1 = "secen_star_001";
    // 舞台2
    public const string star2 = "secen_star_002";
    // 舞台3
    public const string star3 = "secen_star_003";
    // 最后舞台
    public const string star4 = "secen_star_004";
    // 场景模型101
    public const string star101 = "secen_star_101";
}
/// <summary>
/// Prefix string for harvester model names.
/// </summary>
public class HarvesterType
{
    // 矿机
    public const string harType = "MC_";

}
