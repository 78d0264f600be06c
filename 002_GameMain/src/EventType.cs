/// <summary>
/// Core event ids of the base system, sent through EventMgr as ints. The values match EventID, so
/// (int)EventType.UpgradeBaseSys and EventID.EID_BasesystemUpgrade reach the same listeners.
/// </summary>
public enum EventType
{
    UpgradeTechnologySys = EventID.EID_TechnologyUpgrade,
    UpgradeBaseSys = EventID.EID_BasesystemUpgrade,
    ArchiveTrigger = EventID.EID_BasesystemArchive,
    LoadMemory = EventID.EID_BasesystemRenew,
    SucceedUpgrade = EventID.EID_BasesystemUpgradeSucceed,
}
