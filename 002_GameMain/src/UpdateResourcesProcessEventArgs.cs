/*
 * Event arguments for resource update progress, carrying the total file count and byte size needed
 * plus how much has been updated so far. Every instance reports the same Id, taken from the type's
 * hash code, so subscribers match on EventId. Clear zeroes all four values for reuse, and Fill
 * copies them from another instance and returns this for chaining.
 */
using GameFramework.Event;

public sealed class UpdateResourcesProcessEventArgs : GameEventArgs
{
    public UpdateResourcesProcessEventArgs(int needUpdateCount, int currentUpdatedCount, long needUpdateSize, long currentUpdatedSize)
    {
        NeedUpdateResourcesTotalCount = needUpdateCount;
        CurrentUpdatedResourcesTotalCount = currentUpdatedCount;
        NeedUpdateResourcesTotalSize = needUpdateSize;
        CurrentUpdatedResourcesTotalSize = currentUpdatedSize;
    }
    /// <summary>
    /// Computed once when the type initialises and shared by all instances.
    /// </summary>
    public static readonly int EventId = typeof(UpdateResourcesProcessEventArgs).GetHashCode();

    public override int Id
    {
        get
        {
            return EventId;
        }
    }
    public int NeedUpdateResourcesTotalCount
    {
        get;
        private set;
    }
    public int CurrentUpdatedResourcesTotalCount
    {
        get;
        private set;
    }
    public long NeedUpdateResourcesTotalSize
    {
        get;
        private set;
    }
    public long CurrentUpdatedResourcesTotalSize
    {
        get;
        private set;
    }
    public override void Clear()
    {
        NeedUpdateResourcesTotalCount = 0;
        CurrentUpdatedResourcesTotalCount = 0;
        NeedUpdateResourcesTotalSize = 0L;
        CurrentUpdatedResourcesTotalSize = 0L;
    }
    /// <summary>
    /// Passing null throws when the first property is read.
    /// </summary>
    public UpdateResourcesProcessEventArgs Fill(UpdateResourcesProcessEventArgs e)
    {
        NeedUpdateResourcesTotalCount = e.NeedUpdateResourcesTotalCount;
        CurrentUpdatedResourcesTotalCount = e.CurrentUpdatedResourcesTotalCount;
        NeedUpdateResourcesTotalSize = e.NeedUpdateResourcesTotalSize;
        CurrentUpdatedResourcesTotalSize = e.CurrentUpdatedResourcesTotalSize;
        return this;
    }
}
