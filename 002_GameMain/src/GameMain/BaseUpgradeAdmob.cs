namespace GameMain
{
    /// <summary>
    /// Which rewarded discount an ad was watched for. The Skill flags are or-ed into
    /// OtherFrameWorkDataComponent.BaseUpgradeAdmobType (one per technology of the base screen);
    /// Diamond marks the shop's discount ad, whose reward goes to the ItemRender that asked for it.
    /// </summary>
    [System.Flags]
    public enum BaseUpgradeAdmob
    {
        Null = 0,
        Skill0 = 1,
        Skill1 = 2,
        Skill2 = 4,
        Diamond = 8,
    }
}
