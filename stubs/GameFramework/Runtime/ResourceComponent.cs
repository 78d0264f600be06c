// Stand-in for UnityGameFramework.Runtime's ResourceComponent: loads "Assets/..." files as the editor resource mode does; no update server.
using System;
using System.Collections.Generic;
using System.IO;
using GameFramework;
using GameFramework.Resource;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// Loads assets by their "Assets/..." path in the project folder (the folder holding
    /// Application.dataPath). Work asked for in a frame is done in the component's Update of a
    /// later frame, and its callback is called then. There is no resource server, so a resource
    /// check finds nothing to update.
    /// </summary>
    public class ResourceComponent : GameFrameworkComponent
    {
        private sealed class PendingTask
        {
            public int Frame;
            public Action Run;
        }

        private readonly List<PendingTask> m_PendingTasks = new List<PendingTask>();

        /// <summary>
        /// Loads the asset on the next frame, then calls the success callback with it (a TextAsset
        /// for .bytes and .txt, a GameObject for a .prefab view...) or the failure callback with
        /// LoadResourceStatus.NotExist when there is no such file.
        /// </summary>
        public void LoadAsset(string assetName, LoadAssetCallbacks loadAssetCallbacks)
        {
            LoadAsset(assetName, loadAssetCallbacks, null);
        }

        /// <summary>
        /// As LoadAsset(assetName, loadAssetCallbacks), handing userData to the callback.
        /// </summary>
        public void LoadAsset(string assetName, LoadAssetCallbacks loadAssetCallbacks, object userData)
        {
            if (string.IsNullOrEmpty(assetName))
            {
                throw new GameFrameworkException("Asset name is invalid.");
            }

            if (loadAssetCallbacks == null)
            {
                throw new GameFrameworkException("Load asset callbacks is invalid.");
            }

            float startTime = Time.realtimeSinceStartup;
            Defer(() => LoadAssetNow(assetName, loadAssetCallbacks, userData, startTime));
        }

        /// <summary>
        /// Checks the resources against the update server. There is none, so on the next frame the
        /// callback says that nothing needs updating.
        /// </summary>
        public void CheckResources(CheckResourcesCompleteCallback checkResourcesCompleteCallback)
        {
            if (checkResourcesCompleteCallback == null)
            {
                throw new GameFrameworkException("Check resources complete callback is invalid.");
            }

            Defer(() =>
            {
                Log.Info("Check resources: there is no resource update server, nothing to update.");
                checkResourcesCompleteCallback(false, 0, 0, 0L, 0L);
            });
        }

        /// <summary>
        /// Updates the resources found by the check. Nothing is ever found, so on the next frame
        /// the callback says the update is done.
        /// </summary>
        public void UpdateResources(UpdateResourcesCompleteCallback updateResourcesCompleteCallback)
        {
            if (updateResourcesCompleteCallback == null)
            {
                throw new GameFrameworkException("Update resources complete callback is invalid.");
            }

            Defer(() =>
            {
                Log.Info("Update resources: nothing to update.");
                updateResourcesCompleteCallback();
            });
        }

        private void Update()
        {
            int frame = Time.frameCount;
            int index = 0;
            while (index < m_PendingTasks.Count)
            {
                PendingTask task = m_PendingTasks[index];
                if (task.Frame >= frame)
                {
                    index++;
                    continue;
                }

                m_PendingTasks.RemoveAt(index);
                try
                {
                    task.Run();
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
        }

        private void Defer(Action run)
        {
            m_PendingTasks.Add(new PendingTask { Frame = Time.frameCount, Run = run });
        }

        private void LoadAssetNow(string assetName, LoadAssetCallbacks loadAssetCallbacks, object userData, float startTime)
        {
            string projectPath = Path.GetDirectoryName(Application.dataPath);
            string fullPath = Path.Combine(projectPath, assetName.Replace('\\', '/'));
            UnityEngine.Object asset = File.Exists(fullPath) ? EngineHost.LoadAssetFile(fullPath, typeof(UnityEngine.Object)) : null;
            if (asset != null)
            {
                loadAssetCallbacks.LoadAssetSuccessCallback(assetName, asset, Time.realtimeSinceStartup - startTime, userData);
                return;
            }

            LoadResourceStatus status = File.Exists(fullPath) ? LoadResourceStatus.AssetError : LoadResourceStatus.NotExist;
            string errorMessage = status == LoadResourceStatus.NotExist
                ? string.Format("Can not load asset '{0}': file '{1}' does not exist.", assetName, fullPath)
                : string.Format("Can not load asset '{0}': file '{1}' is not an asset.", assetName, fullPath);
            if (loadAssetCallbacks.LoadAssetFailureCallback != null)
            {
                loadAssetCallbacks.LoadAssetFailureCallback(assetName, status, errorMessage, userData);
                return;
            }

            Log.Error(errorMessage);
        }
    }
}
