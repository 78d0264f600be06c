// Stand-in for UnityGameFramework.Runtime's ResourceComponent: loads "Assets/..." files as the editor resource mode does;
// resource updates come from a folder standing in for the update server.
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
    /// later frame, and its callback is called then. Resource updates come from the folder at
    /// UpdatePrefixUri: its version list (version.txt, one line a resource: name, length, hash) is
    /// compared with the one kept in Application.persistentDataPath, where updated resources are copied.
    /// </summary>
    public class ResourceComponent : GameFrameworkComponent
    {
        private sealed class PendingTask
        {
            public int Frame;
            public Action Run;
        }

        private const string VersionListName = "version.txt";
        private const int UpdateRetryCount = 3;

        private readonly List<PendingTask> m_PendingTasks = new List<PendingTask>();
        private Dictionary<string, string> m_KeptVersions;
        private List<KeyValuePair<string, string>> m_UpdateVersions;

        /// <summary>
        /// Where the resources are updated from: here a folder holding the version list and the resources.
        /// </summary>
        public string UpdatePrefixUri
        {
            get;
            set;
        }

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
        /// On the next frame, compares the server's version list with the kept one: the kept resources
        /// that the server no longer lists are removed, the ones that are new or differ are to update,
        /// and the callback gets their count and total length (nothing is compressed here).
        /// </summary>
        public void CheckResources(CheckResourcesCompleteCallback checkResourcesCompleteCallback)
        {
            if (checkResourcesCompleteCallback == null)
            {
                throw new GameFrameworkException("Check resources complete callback is invalid.");
            }

            Defer(() =>
            {
                Dictionary<string, string> serverVersions = ReadVersionList(Path.Combine(UpdatePrefixUri, VersionListName));
                string keptPath = Path.Combine(Application.persistentDataPath, VersionListName);
                m_KeptVersions = File.Exists(keptPath) ? ReadVersionList(keptPath) : new Dictionary<string, string>();
                int removedCount = 0;
                foreach (string name in new List<string>(m_KeptVersions.Keys))
                {
                    if (!serverVersions.ContainsKey(name))
                    {
                        File.Delete(Path.Combine(Application.persistentDataPath, name));
                        m_KeptVersions.Remove(name);
                        removedCount++;
                    }
                }
                WriteKeptVersionList();
                m_UpdateVersions = new List<KeyValuePair<string, string>>();
                long updateTotalLength = 0L;
                foreach (KeyValuePair<string, string> version in serverVersions)
                {
                    string kept;
                    if (!m_KeptVersions.TryGetValue(version.Key, out kept) || kept != version.Value)
                    {
                        m_UpdateVersions.Add(version);
                        updateTotalLength += LengthOf(version.Value);
                    }
                }
                checkResourcesCompleteCallback(m_UpdateVersions.Count > 0, removedCount, m_UpdateVersions.Count, updateTotalLength, updateTotalLength);
            });
        }

        /// <summary>
        /// Copies the resources found by the check from the server folder into the data folder, one a
        /// frame, firing ResourceUpdateStart, Changed and Success for each and keeping its line of the
        /// version list. A resource missing from the server fails with ResourceUpdateFailure, retried on
        /// the next frames until its retry count reaches the total. The callback is called once all are updated.
        /// </summary>
        public void UpdateResources(UpdateResourcesCompleteCallback updateResourcesCompleteCallback)
        {
            if (updateResourcesCompleteCallback == null)
            {
                throw new GameFrameworkException("Update resources complete callback is invalid.");
            }

            Defer(() => UpdateResource(0, 0, true, updateResourcesCompleteCallback));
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

        private void UpdateResource(int index, int retryCount, bool allUpdated, UpdateResourcesCompleteCallback updateResourcesCompleteCallback)
        {
            if (index == m_UpdateVersions.Count)
            {
                if (allUpdated)
                {
                    updateResourcesCompleteCallback();
                }
                return;
            }

            EventComponent eventComponent = GameFrameworkComponents.Get<EventComponent>();
            string name = m_UpdateVersions[index].Key;
            string downloadUri = Path.Combine(UpdatePrefixUri, name);
            eventComponent.Fire(this, new ResourceUpdateStartEventArgs(name));
            if (!File.Exists(downloadUri))
            {
                retryCount++;
                eventComponent.Fire(this, new ResourceUpdateFailureEventArgs(name, downloadUri, retryCount, UpdateRetryCount, "File does not exist."));
                if (retryCount < UpdateRetryCount)
                {
                    Defer(() => UpdateResource(index, retryCount, allUpdated, updateResourcesCompleteCallback));
                }
                else
                {
                    Defer(() => UpdateResource(index + 1, 0, false, updateResourcesCompleteCallback));
                }
                return;
            }

            string path = Path.Combine(Application.persistentDataPath, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Copy(downloadUri, path, true);
            eventComponent.Fire(this, new ResourceUpdateChangedEventArgs(name));
            eventComponent.Fire(this, new ResourceUpdateSuccessEventArgs(name, (int)LengthOf(m_UpdateVersions[index].Value)));
            m_KeptVersions[name] = m_UpdateVersions[index].Value;
            WriteKeptVersionList();
            Defer(() => UpdateResource(index + 1, 0, allUpdated, updateResourcesCompleteCallback));
        }

        /// <summary>
        /// A version list by resource name: each line's length and hash, as the line gives them.
        /// </summary>
        private static Dictionary<string, string> ReadVersionList(string path)
        {
            Dictionary<string, string> versions = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 3)
                {
                    versions[words[0]] = words[1] + " " + words[2];
                }
            }
            return versions;
        }

        private void WriteKeptVersionList()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> version in m_KeptVersions)
            {
                lines.Add(version.Key + " " + version.Value);
            }
            File.WriteAllLines(Path.Combine(Application.persistentDataPath, VersionListName), lines);
        }

        private static long LengthOf(string version)
        {
            return long.Parse(version.Split(' ')[0]);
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
