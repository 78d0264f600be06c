// Stand-in for GameFramework's asset loading callbacks (GameFramework.Resource).
namespace GameFramework.Resource
{
    /// <summary>
    /// Called when an asset has loaded: its name, the asset, the seconds the load took and the
    /// caller's user data.
    /// </summary>
    public delegate void LoadAssetSuccessCallback(string assetName, object asset, float duration, object userData);

    /// <summary>
    /// Called when an asset could not load: its name, why, a message and the caller's user data.
    /// </summary>
    public delegate void LoadAssetFailureCallback(string assetName, LoadResourceStatus status, string errorMessage, object userData);

    /// <summary>
    /// Called when the resource check is done: whether anything needs updating, how many resources
    /// would be removed and updated, and the update's total and compressed sizes in bytes.
    /// </summary>
    public delegate void CheckResourcesCompleteCallback(bool needUpdateResources, int removedCount, int updateCount, long updateTotalLength, long updateTotalZipLength);

    /// <summary>
    /// Called when every resource update is done.
    /// </summary>
    public delegate void UpdateResourcesCompleteCallback();

    /// <summary>
    /// Why a resource could not load.
    /// </summary>
    public enum LoadResourceStatus
    {
        NotExist,
        AssetError,
    }

    /// <summary>
    /// The pair of callbacks given to one asset load.
    /// </summary>
    public sealed class LoadAssetCallbacks
    {
        public LoadAssetCallbacks(LoadAssetSuccessCallback loadAssetSuccessCallback, LoadAssetFailureCallback loadAssetFailureCallback)
        {
            if (loadAssetSuccessCallback == null)
            {
                throw new GameFrameworkException("Load asset success callback is invalid.");
            }

            LoadAssetSuccessCallback = loadAssetSuccessCallback;
            LoadAssetFailureCallback = loadAssetFailureCallback;
        }

        public LoadAssetSuccessCallback LoadAssetSuccessCallback
        {
            get;
            private set;
        }

        public LoadAssetFailureCallback LoadAssetFailureCallback
        {
            get;
            private set;
        }
    }
}
