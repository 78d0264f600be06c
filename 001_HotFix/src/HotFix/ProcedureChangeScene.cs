using GameFramework.Fsm;
using GameFramework.Procedure;
using UnityEngine;

namespace HotFix
{
    /// <summary>
    /// Waits for the main scene to run (ProjectEnter, the main form and the GameControl object), then
    /// starts the schedulers nothing else starts: the UFO, the interstitial trigger and the boss
    /// countdown.
    /// </summary>
    public class ProcedureChangeScene : GameFramework.Procedure.ProcedureBase
    {
        private bool m_started;

        protected override void OnEnter(IFsm<IProcedureManager> procedureOwner)
        {
            base.OnEnter(procedureOwner);
            m_started = false;
        }

        protected override void OnUpdate(IFsm<IProcedureManager> procedureOwner, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(procedureOwner, elapseSeconds, realElapseSeconds);
            if (m_started)
            {
                return;
            }
            if (ProjectEnter.Ins == null || MainUIForm.Current == null || GameObject.Find("GameControl") == null)
            {
                return;
            }
            m_started = true;
            GameMain.GameEntry.OtherData.StartExcuteUFO();
            GameMain.GameEntry.OtherData.StartExcuteTriggerUIInterstitialAdmob();
            GameMain.GameEntry.OtherData.StartCountDown();
            Debug.Log("HotFix: main scene running, UFO, interstitial trigger and boss countdown started");
        }
    }
}
