/// <summary>
/// Languages the game can be forced to for testing (OtherFrameWorkDataComponent.m_language).
/// </summary>
public enum TestLanguageType
{
    English,
    Chinese0,
    Chinese1,
    De,
    Fr,
    Ja,
    Jr,
}
