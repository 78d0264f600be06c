// Stand-in for UnityGameFramework.Runtime's resource update and download events. No update server
// exists here, so nothing fires them; ProcedureUpdateResource subscribes to them by Id.
using GameFramework.Event;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// A resource starts to download.
    /// </summary>
    public sealed class ResourceUpdateStartEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(ResourceUpdateStartEventArgs).GetHashCode();

        public ResourceUpdateStartEventArgs(string name)
        {
            Name = name;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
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
    public sealed class ResourceUpdateChangedEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(ResourceUpdateChangedEventArgs).GetHashCode();

        public ResourceUpdateChangedEventArgs(string name)
        {
            Name = name;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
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
    public sealed class ResourceUpdateSuccessEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(ResourceUpdateSuccessEventArgs).GetHashCode();

        public ResourceUpdateSuccessEventArgs(string name, int zipLength)
        {
            Name = name;
            ZipLength = zipLength;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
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
    public sealed class ResourceUpdateFailureEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(ResourceUpdateFailureEventArgs).GetHashCode();

        public ResourceUpdateFailureEventArgs(string name, string downloadUri, int retryCount, int totalRetryCount, string errorMessage)
        {
            Name = name;
            DownloadUri = downloadUri;
            RetryCount = retryCount;
            TotalRetryCount = totalRetryCount;
            ErrorMessage = errorMessage;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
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
    public sealed class DownloadStartEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(DownloadStartEventArgs).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }
    }

    /// <summary>
    /// A download progressed.
    /// </summary>
    public sealed class DownloadUpdateEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(DownloadUpdateEventArgs).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }
    }

    /// <summary>
    /// A download finished.
    /// </summary>
    public sealed class DownloadSuccessEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(DownloadSuccessEventArgs).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }
    }

    /// <summary>
    /// A download failed.
    /// </summary>
    public sealed class DownloadFailureEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(DownloadFailureEventArgs).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }
    }
}
