/// <summary>
/// The three technologies of the base screen. Values start at 1 because the systems walk them as
/// (TechnologyType)(i + 1) and the config's Type column holds 1..3.
/// </summary>
public enum TechnologyType
{
    ProductRatio = 1,
    Offline,
    SuperMineProfitability,
}
