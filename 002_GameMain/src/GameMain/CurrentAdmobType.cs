namespace GameMain
{
    /// <summary>
    /// The ad network in use, chosen by HotFixEntry.m_admobType. Normal means no network: ad
    /// buttons route nowhere.
    /// </summary>
    public enum CurrentAdmobType
    {
        Normal,
        GoogleAdmob,
        FaceBookAdmob,
    }
}
