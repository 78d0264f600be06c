// Stand-in for GameFramework's procedure manager: one state machine whose states are procedures.
using System;
using GameFramework.Fsm;
using GameFramework.Procedure;

namespace GameFramework
{
    /// <summary>
    /// Runs procedures on a state machine created in a given FsmManager, which ticks them.
    /// Used by ProcedureComponent and by the hot-fix entry.
    /// </summary>
    public sealed class ProcedureManager : IProcedureManager
    {
        private FsmManager m_FsmManager;
        private IFsm<IProcedureManager> m_ProcedureFsm;

        /// <summary>
        /// Creates the procedure machine in fsmManager; each procedure gets OnInit.
        /// </summary>
        public void Initialize(FsmManager fsmManager, params ProcedureBase[] procedures)
        {
            if (fsmManager == null)
            {
                throw new GameFrameworkException("FSM manager is invalid.");
            }

            if (m_ProcedureFsm != null)
            {
                throw new GameFrameworkException("Procedure manager is already initialized.");
            }

            m_FsmManager = fsmManager;
            m_ProcedureFsm = fsmManager.CreateFsm<IProcedureManager>("Procedure", this, procedures);
        }

        /// <summary>
        /// Enters the procedure of type T.
        /// </summary>
        public void StartProcedure<T>() where T : ProcedureBase
        {
            StartProcedure(typeof(T));
        }

        /// <summary>
        /// Enters the procedure of the given type.
        /// </summary>
        public void StartProcedure(Type procedureType)
        {
            if (m_ProcedureFsm == null)
            {
                throw new GameFrameworkException("You must initialize procedure first.");
            }

            ((Fsm<IProcedureManager>)m_ProcedureFsm).Start(procedureType);
        }

        /// <summary>
        /// Destroys the procedure machine: the current procedure leaves, every procedure gets OnDestroy.
        /// </summary>
        public void Shutdown()
        {
            if (m_ProcedureFsm == null)
            {
                return;
            }

            m_FsmManager.DestroyFsm(m_ProcedureFsm);
            m_ProcedureFsm = null;
            m_FsmManager = null;
        }
    }
}
