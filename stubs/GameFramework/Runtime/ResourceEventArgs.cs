// Stand-in for UnityGameFramework.Runtime's resource update and download events. The resource component fires
// the resource update events; ProcedureUpdateResource subscribes to them by Id.
using GameFramework.Event;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// A resource event whose id is its type's, so that each kind of event has its own.
    /// </summary>
    public abstract class ResourceEventArgsBase<T> : GameEventArgs where T : GameEventArgs
    {
        public static readonly int EventId = typeof(T).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
    }

    /// <summary>
    /// A resource starts to download.
    /// </summary>
    public sealed class ResourceUpdateStartEventArgs : ResourceEventArgsBase<ResourceUpdateStartEventArgs>
    {
        public ResourceUpdateStartEventArgs(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The resource's name.
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        public override void Clear()
        {
            Name = null;
        }
    }

    /// <summary>
    /// A resource's download progressed.
    /// </summary>
    public sealed class ResourceUpdateChangedEventArgs : ResourceEventArgsBase<ResourceUpdateChangedEventArgs>
    {
        public ResourceUpdateChangedEventArgs(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The resource's name.
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        public override void Clear()
        {
            Name = null;
        }
    }

    /// <summary>
    /// A resource was downloaded.
    /// </summary>
    public sealed class ResourceUpdateSuccessEventArgs : ResourceEventArgsBase<ResourceUpdateSuccessEventArgs>
    {
        public ResourceUpdateSuccessEventArgs(string name, int zipLength)
        {
            Name = name;
            ZipLength = zipLength;
        }

        /// <summary>
        /// The resource's name.
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// The downloaded (compressed) size in bytes.
        /// </summary>
        public int ZipLength
        {
            get;
            private set;
        }

        public override void Clear()
        {
            Name = null;
            ZipLength = 0;
        }
    }

    /// <summary>
    /// A resource's download failed.
    /// </summary>
    public sealed class ResourceUpdateFailureEventArgs : ResourceEventArgsBase<ResourceUpdateFailureEventArgs>
    {
        public ResourceUpdateFailureEventArgs(string name, string downloadUri, int retryCount, int totalRetryCount, string errorMessage)
        {
            Name = name;
            DownloadUri = downloadUri;
            RetryCount = retryCount;
            TotalRetryCount = totalRetryCount;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// The resource's name.
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Where it was downloaded from.
        /// </summary>
        public string DownloadUri
        {
            get;
            private set;
        }

        /// <summary>
        /// How many times the download has been retried.
        /// </summary>
        public int RetryCount
        {
            get;
            private set;
        }

        /// <summary>
        /// How many retries are allowed.
        /// </summary>
        public int TotalRetryCount
        {
            get;
            private set;
        }

        /// <summary>
        /// Why it failed.
        /// </summary>
        public string ErrorMessage
        {
            get;
            private set;
        }

        public override void Clear()
        {
            Name = null;
            DownloadUri = null;
            RetryCount = 0;
            TotalRetryCount = 0;
            ErrorMessage = null;
        }
    }

    /// <summary>
    /// A download started.
    /// </summary>
    public sealed class DownloadStartEventArgs : ResourceEventArgsBase<DownloadStartEventArgs>
    {
        public override void Clear()
        {
        }
    }

    /// <summary>
    /// A download progressed.
    /// </summary>
    public sealed class DownloadUpdateEventArgs : ResourceEventArgsBase<DownloadUpdateEventArgs>
    {
        public override void Clear()
        {
        }
    }

    /// <summary>
    /// A download finished.
    /// </summary>
    public sealed class DownloadSuccessEventArgs : ResourceEventArgsBase<DownloadSuccessEventArgs>
    {
        public override void Clear()
        {
        }
    }

    /// <summary>
    /// A download failed.
    /// </summary>
    public sealed class DownloadFailureEventArgs : ResourceEventArgsBase<DownloadFailureEventArgs>
    {
        public override void Clear()
        {
        }
    }
}
