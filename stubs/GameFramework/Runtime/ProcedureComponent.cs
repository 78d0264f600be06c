// Stand-in for UnityGameFramework.Runtime's ProcedureComponent: creates the game's procedures and starts the entrance one.
using System;
using System.Collections;
using System.Reflection;
using GameFramework;
using GameFramework.Procedure;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// In Start it creates one procedure per name in AvailableProcedureTypeNames (full type names,
    /// found in every loaded assembly) and starts EntranceProcedureTypeName at the end of the first
    /// frame. The procedures run on the framework's FSM manager, which BaseComponent ticks each frame.
    /// </summary>
    public class ProcedureComponent : GameFrameworkComponent
    {
        /// <summary>
        /// Full names of the procedure types to create.
        /// </summary>
        public string[] AvailableProcedureTypeNames = new string[0];

        /// <summary>
        /// Full name of the procedure to start with; it must be one of the available ones.
        /// </summary>
        public string EntranceProcedureTypeName = null;

        private ProcedureManager m_ProcedureManager = null;
        private ProcedureBase m_EntranceProcedure = null;

        protected override void Awake()
        {
            base.Awake();
            m_ProcedureManager = new ProcedureManager();
        }

        private void Start()
        {
            ProcedureBase[] procedures = new ProcedureBase[AvailableProcedureTypeNames.Length];
            for (int i = 0; i < AvailableProcedureTypeNames.Length; i++)
            {
                Type procedureType = FindType(AvailableProcedureTypeNames[i]);
                if (procedureType == null)
                {
                    Log.Error("Can not find procedure type '{0}'.", AvailableProcedureTypeNames[i]);
                    return;
                }

                procedures[i] = (ProcedureBase)Activator.CreateInstance(procedureType);
                if (procedures[i] == null)
                {
                    Log.Error("Can not create procedure instance '{0}'.", AvailableProcedureTypeNames[i]);
                    return;
                }

                if (EntranceProcedureTypeName == AvailableProcedureTypeNames[i])
                {
                    m_EntranceProcedure = procedures[i];
                }
            }

            if (m_EntranceProcedure == null)
            {
                Log.Error("Entrance procedure is invalid.");
                return;
            }

            m_ProcedureManager.Initialize(FrameworkModules.FsmManager, procedures);
            StartCoroutine(StartEntranceAtEndOfFrame());
        }

        private IEnumerator StartEntranceAtEndOfFrame()
        {
            yield return new WaitForEndOfFrame();
            m_ProcedureManager.StartProcedure(m_EntranceProcedure.GetType());
        }

        private static Type FindType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }

            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName);
                if (type != null)
                {
                    return type;
                }
            }

            return null;
        }
    }
}
