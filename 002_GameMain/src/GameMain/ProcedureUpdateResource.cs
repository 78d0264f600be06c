/*
 * A startup procedure that checks remote resources and, if needed, downloads them before moving on
 * to preloading. OnEnter subscribes to the update events and starts the check. The check callback
 * either finishes at once or asks for an update, showing a prompt first on carrier data. The
 * download's completion callback, a no-network path and a nothing-to-update result all set one
 * flag. OnUpdate polls that flag every frame and switches to ProcedurePreloadAllAssetsBundle. Each
 * successful resource fires a progress event with running totals. A failure with no retries left
 * shows a confirm box that quits the game.
 */
using GameFramework;
using GameFramework.Download;
using GameFramework.Event;
using GameFramework.Fsm;
using GameFramework.Procedure;
using GameFramework.Resource;
using UnityEngine;
using UnityGameFramework.Runtime;
using DownloadFailureEventArgs = UnityGameFramework.Runtime.DownloadFailureEventArgs;
using DownloadStartEventArgs = UnityGameFramework.Runtime.DownloadStartEventArgs;
using DownloadSuccessEventArgs = UnityGameFramework.Runtime.DownloadSuccessEventArgs;
using DownloadUpdateEventArgs = UnityGameFramework.Runtime.DownloadUpdateEventArgs;
using ResourceUpdateChangedEventArgs = UnityGameFramework.Runtime.ResourceUpdateChangedEventArgs;
using ResourceUpdateFailureEventArgs = UnityGameFramework.Runtime.ResourceUpdateFailureEventArgs;
using ResourceUpdateStartEventArgs = UnityGameFramework.Runtime.ResourceUpdateStartEventArgs;
using ResourceUpdateSuccessEventArgs = UnityGameFramework.Runtime.ResourceUpdateSuccessEventArgs;

namespace GameMain
{
    public class ProcedureUpdateResource : ProcedureBase
    {
        /// <summary>
        /// Set only by the no-network paths, by a check that finds nothing to update, and by the
        /// update-complete callback. OnUpdate reads it to leave.
        /// </summary>
        private bool m_UpdateAllComplete;
        private int m_needRemoveRosourcesCount;
        private long m_needUpdateTotalResourcesSize;
        /// <summary>
        /// This is an int that accumulates each resource's ZipLength, while the total it is
        /// compared against is a long.
        /// </summary>
        private int m_currentUpdatedTotalResourcesSize;

        private int m_needUpdateTotalResourcesCount;
        private int m_currentUpdatedTotalResourcesCount;

        private long m_needUpdateTotalResourcesZipSize;

        public override bool UseNativeDialog
        {
            get { return false; }
        }
        
        protected override void OnEnter(IFsm<IProcedureManager> procedureOwner)
        {
            base.OnEnter(procedureOwner);

            // Turns on the update UI's event handling before any check starts. OnLeave turns it
            // off again.
            UpdateResourcesUIForm.Instance.SetEvent(true);
            
            m_UpdateAllComplete = false;
            m_needUpdateTotalResourcesSize = 0;


            // These subscriptions are made before CheckResources runs. OnLeave must remove each
            // one using the same handler.
            GameEntry.Event.Subscribe(ResourceUpdateStartEventArgs.EventId, OnResourceUpdateStart);
            GameEntry.Event.Subscribe(ResourceUpdateChangedEventArgs.EventId, OnResourceUpdateChanged);
            GameEntry.Event.Subscribe(ResourceUpdateSuccessEventArgs.EventId, OnResourceUpdateSuccess);
            GameEntry.Event.Subscribe(ResourceUpdateFailureEventArgs.EventId, OnResourceUpdateFailure);

            // With no network the check is skipped, and the next OnUpdate goes straight to
            // preloading with whatever resources are already local.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                GameEntry.Resource.CheckResources(OnCheckResourcesCompleteCallBack);
               
            }
            else
            {
                //如果无网
                m_UpdateAllComplete = true;
            }
        }
   

        protected override void OnUpdate(IFsm<IProcedureManager> procedureOwner, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(procedureOwner, elapseSeconds, realElapseSeconds);

            // The procedure stays here until one of the completion paths sets the flag.
            if (!m_UpdateAllComplete)
            {
                return;
            }
            ChangeState<ProcedurePreloadAllAssetsBundle>(procedureOwner);
        }

        protected override void OnLeave(IFsm<IProcedureManager> procedureOwner, bool isShutdown)
        {
            base.OnLeave(procedureOwner, isShutdown);

            GameEntry.Event.Unsubscribe(ResourceUpdateStartEventArgs.EventId, OnResourceUpdateStart);
            GameEntry.Event.Unsubscribe(ResourceUpdateChangedEventArgs.EventId, OnResourceUpdateChanged);
            GameEntry.Event.Unsubscribe(ResourceUpdateSuccessEventArgs.EventId, OnResourceUpdateSuccess);
            GameEntry.Event.Unsubscribe(ResourceUpdateFailureEventArgs.EventId, OnResourceUpdateFailure);

            // The update UI is hidden whenever this procedure is left, whether or not a download
            // ran.
            UpdateResourcesUIForm.Instance?.ShowOrHide(false);
            UpdateResourcesUIForm.Instance.SetEvent(false);
        }


        private void OnCheckResourcesCompleteCallBack(bool needUpdateResources, int removedCount, int updateCount,
            long updateTotalLength, long updateTotalZipLength)
        {
            m_needRemoveRosourcesCount = removedCount;
            m_needUpdateTotalResourcesCount = updateCount;
            // Both size fields take the compressed length, so progress is counted in download
            // bytes. This matches adding ZipLength on each success.
            m_needUpdateTotalResourcesSize = updateTotalZipLength;
            m_needUpdateTotalResourcesZipSize = updateTotalZipLength;


            // The done-counters restart at zero, so progress begins at 0 of the totals found by
            // this check.
            m_currentUpdatedTotalResourcesSize = 0;
            m_currentUpdatedTotalResourcesCount = 0;
            Debug.Log(string.Format("是否需要更新？{0}，移除旧资源数量{1}，需要更新资源数量{2}," +
                                    "需要更新资源大小{3},需要更新资源压缩包大小{4}", needUpdateResources,
                m_needRemoveRosourcesCount,
                m_needUpdateTotalResourcesCount, m_needUpdateTotalResourcesSize, m_needUpdateTotalResourcesZipSize));

            if (needUpdateResources)
            {
                // OnResourceCheckComplete only decides how to start the download. The flag is set
                // later by ProcessUpdateAllComplete.
                OnResourceCheckComplete();

            
                //发送 资源进度改变事件
                GameEntry.Event.Fire(this,
                    new UpdateResourcesProcessEventArgs(m_needUpdateTotalResourcesCount,
                        m_currentUpdatedTotalResourcesCount, m_needUpdateTotalResourcesSize,
                        m_currentUpdatedTotalResourcesSize));
 
            }
            else
            {
                m_UpdateAllComplete = true;
            }
        }


        private void OnResourceCheckComplete()
        {
            
            // Reachability is checked again because it may have changed while the check was
            // running.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
                {
                    string titleLocalekey = "UpdateResourceViaCarrierDataNetwork.Title";
                    string messageLocaleKey = "UpdateResourceViaCarrierDataNetwork.Message";
                    // On mobile data the player must agree first. One button's callback starts the
                    // update and the other quits the game.
                    MessageBoxUIForm.Instance.AddMessageBoxDataAndShow(MessageBoxType.ConfirmCancel,
                        titleLocalekey, messageLocaleKey,
                        StartUpdateResources, null, (obj) =>
                        {
                            GameEntry.Shutdown(ShutdownType.Quit);
                        }, null, true);
                }
                else
                {
                    // On any other reachable network the update starts at once. userData is null
                    // because StartUpdateResources does not read it.
                    StartUpdateResources(null);
                }
            }
            else
            {
                m_UpdateAllComplete = true;
            }
            
         
       
        }


        /// <summary>
        /// It takes an object parameter so it can serve directly as the message-box callback.
        /// </summary>
        private void StartUpdateResources(object userData)
        {
            // ProcessUpdateAllComplete runs once the resource manager reports the whole update has
            // finished.
            GameEntry.Resource.UpdateResources(ProcessUpdateAllComplete);
            Log.Info("Start update resources...");

           UpdateResourcesUIForm.Instance?.ShowOrHide(true);
        }

        private void ProcessUpdateAllComplete()
        {
            // The next OnUpdate sees this and changes state.
            m_UpdateAllComplete = true;
            Debug.Log("更新资源完成");
        }

 #region 事件处理

        private void OnResourceUpdateStart(object sender, GameEventArgs e)
        {
            // The cast holds because this handler is subscribed only to this event id.
            ResourceUpdateStartEventArgs ne = (ResourceUpdateStartEventArgs) e;
            Debug.Log(("开始更新资源：" + ne.Name));
        }

        private void OnResourceUpdateChanged(object sender, GameEventArgs e)
        {
            ResourceUpdateChangedEventArgs ne = (ResourceUpdateChangedEventArgs) e;
            Debug.Log(("更新资源改变：" + ne.Name));

        }


        private void OnResourceUpdateSuccess(object sender, GameEventArgs e)
        {
            ResourceUpdateSuccessEventArgs ne = (ResourceUpdateSuccessEventArgs) e;
            
            // Count and size both include this resource.
            GameEntry.Event.Fire(this,new UpdateResourcesProcessEventArgs(m_needUpdateTotalResourcesCount,
                ++m_currentUpdatedTotalResourcesCount, m_needUpdateTotalResourcesSize,
                m_currentUpdatedTotalResourcesSize+= ne.ZipLength));
            
            Debug.Log(("更新资源成功：" + ne.Name));
        }


        private void OnResourceUpdateFailure(object sender, GameEventArgs e)
        {
            ResourceUpdateFailureEventArgs ne = (ResourceUpdateFailureEventArgs) e;
            // A resource counts as a final failure once its retries are used up. For example, with
            // TotalRetryCount 3, the failure reporting RetryCount 3 lands here.
            if (ne.RetryCount >= ne.TotalRetryCount)
            {
                //提示框确定后关游戏
                string titleLocalekey = "UpdateResourceFailure.Title";
                string messageLocaleKey = "UpdateResourceFailure.Message";
        
                
                // This box offers only a confirm button, and confirming quits the game, so the
                // procedure never leaves normally after this.
                MessageBoxUIForm.Instance.AddMessageBoxDataAndShow(MessageBoxType.Confirm,titleLocalekey,messageLocaleKey,(obj)=>
                    {
                        GameEntry.Shutdown(ShutdownType.Quit);
                    }, useLocalLanguage: true);

    
                Log.Error("Update resource '{0}' failure from '{1}' with error message '{2}', retry count '{3}'.",
                    ne.Name, ne.DownloadUri, ne.ErrorMessage, ne.RetryCount.ToString());
                return;
            }

            // Failures that still have retries left are only logged at info level, and nothing
            // else happens here.
            Log.Info("Update resource '{0}' failure from '{1}' with error message '{2}', retry count '{3}'.", ne.Name,
                ne.DownloadUri, ne.ErrorMessage, ne.RetryCount.ToString());
        }
        

        #endregion
    }
}
