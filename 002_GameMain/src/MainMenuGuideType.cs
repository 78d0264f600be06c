/// <summary>
/// The main-screen features that SuperMineGuideTip points at when they unlock.
/// </summary>
public enum MainMenuGuideType
{
    SuperMiner,
    Task,
    TurnTable,
}
